/*
 * Tests of the trivia game's rules, run against a live game that GameRunner starts and disposes
 * for each test. Some tests set the static match state in GameTrivia (partida, player, casilla)
 * directly and call one component's Update with the fixed Frame. Others press keys and wait for
 * screens, as a player would. Checks run inside a frame through In, which carries any failure back
 * to the test. Static switches such as GameTrivia.prueba, tiempoTecla and bigButton are reset
 * after use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace trivia.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Fixed time passed to every direct Update call: 100 s of total game time and a 16 ms
        /// step.
        /// </summary>
        static readonly GameTime Frame = new GameTime(TimeSpan.FromSeconds(100), TimeSpan.FromMilliseconds(16));

        // Runs the checks inside a frame; a failed one fails the test, not the game.
        static void In(GameRunner g, Action checks)
        {
            // The closure records the exception so the frame itself ends normally;
            // ExceptionDispatchInfo.Throw rethrows it after g.Do returns, keeping its original
            // stack trace.
            Exception failed = null;
            g.Do(() =>
            {
                try { checks(); }
                catch (Exception e) { failed = e; }
            });
            if (failed != null)
                ExceptionDispatchInfo.Throw(failed);
        }

        /// <summary>
        /// Sends the keys one at a time, in the order given.
        /// </summary>
        static void Press(GameRunner g, params Keys[] keys)
        {
            foreach (Keys key in keys)
                g.Press(key);
        }

        [Fact]
        public void WheelAngleGivesEachBlockOfFiveSquaresItsValue()
        {
            // The wheel's values in order; 6 is the star, which draws 4, 3, 10 or 5.
            int[] rueda = { 7, 10, 5, 4, 5, 3, 0, 5 };
            using (GameRunner g = GameRunner.Start())
                In(g, () =>
                {
                    // 360 must act like 0, and 100, which is not a multiple of 45, is expected to
                    // give the same values as 0.
                    foreach (float giro in new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f, 360f, 100f })
                    {
                        GameTrivia.partida.ruletaGiro = giro;
                        GameTrivia.camara.valorCasilla();
                        // Each multiple of 45 turns the wheel one place: 135 gives paso 3, and 360
                        // gives 8 % 8 = 0.
                        int paso = giro % 45 == 0 ? (int)giro / 45 % 8 : 0;
                        // Squares 38 to 2 are the first block, 3 to 7 the second ... 33 to 37 the last.
                        for (int c = 1; c <= 40; c++)
                        {
                            // For example, square 10 at 90 degrees gives (12 / 5 + 2) % 8 = 4, so
                            // its value must be rueda[4] = 5; square 38 gives 40 % 40 / 5 = 0, the
                            // first block.
                            int k = ((c + 2) % 40 / 5 + paso) % 8, valor = GameTrivia.casilla[c].valor;
                            // The star block can give any of its four values, so only membership
                            // is checked.
                            Assert.True(k == 6 ? new[] { 3, 4, 5, 10 }.Contains(valor) : rueda[k] == valor, "square " + c + " at " + giro);
                        }
                    }
                });
        }

        [Fact]
        public void TurnPassesOverInactivePlayersAndStaysWithTheDoubleThrow()
        {
            using (GameRunner g = GameRunner.Start())
                In(g, () =>
                {
                    // Player 1 holds card 3, but usaObjeto is off for the first three calls.
                    GameTrivia.partida.textos = string.Empty; GameTrivia.partida.usaObjeto = false;
                    GameTrivia.player[1].Objeto = 3;
                    // From turn 0, inactive player 1 is skipped, giving 2; the next two calls wrap
                    // past player 3 back to 0.
                    Assert.Equal(2, Pasa(0, true, false, true, false));
                    Assert.Equal(0, Pasa(3, true, true, false, true));
                    Assert.Equal(0, Pasa(1, true, true, false, false));
                    // A card that is held but not in use is left alone.
                    Assert.Equal(3, GameTrivia.player[1].Objeto);
                    // The double throw in use keeps the turn and is spent.
                    GameTrivia.partida.usaObjeto = true;
                    Assert.Equal(1, Pasa(1, true, true, false, false));
                    Assert.Equal((false, 0), (GameTrivia.partida.usaObjeto, GameTrivia.player[1].Objeto));
                });
        }

        /// <summary>
        /// Needs at least four flags, one per player; it runs a single Update of a new Pasaturno
        /// and returns the turn it left.
        /// </summary>
        static int Pasa(int turno, params bool[] activos)
        {
            for (int i = 0; i < 4; i++)
                GameTrivia.player[i].Activo = activos[i];
            GameTrivia.partida.turno = turno;
            new Pasaturno(GameTrivia.game).Update(Frame);
            return GameTrivia.partida.turno;
        }

        [Fact]
        public void RollScoresInTheLastFiveRoundsAndWithTheWinAndStealCards()
        {
            using (GameRunner g = GameRunner.Start())
                In(g, () =>
                {
                    // The finally clears test mode even when an assertion fails.
                    GameTrivia.prueba = true;
                    // Round 14 scores nothing and round 15 scores the roll. Card 6 doubles it, and
                    // card 4 takes the double, capped at the rival's 5 points: a roll of 4 gives
                    // min(8, 5) = 5 and leaves player 1 with 0.
                    try { Tira(14, 0, d => 0); Tira(15, 0, d => d); Tira(1, 6, d => 2 * d); Tira(1, 4, d => Math.Min(2 * d, 5)); }
                    finally { GameTrivia.prueba = false; }
                });
        }

        // Player 0 rolls (test mode) in round ronda of 20 with card carta against player 1, who has
        // 5 points; a 7 never scores.
        static void Tira(int ronda, int carta, Func<int, int> gana)
        {
            juego p = GameTrivia.partida;
            // Forty rolls are checked, so several dice values go through each rule.
            for (int i = 0; i < 40; i++)
            {
                // Every field a roll can change is set again, so each pass starts from the same
                // state.
                p.estado = 2; p.textos = string.Empty; p.escogePlayer = false; GameTrivia.pausa = false;
                p.turno = 0; p.otroPlayer = 1; p.turnos = 20; p.turnosJugados = ronda;
                GameTrivia.player[0].Puntos = 0; GameTrivia.player[1].Puntos = 5;
                // Card 0 means no card, so usaObjeto is on only when a card is held.
                GameTrivia.player[0].Objeto = carta; p.usaObjeto = carta != 0;
                // Each roll uses a new Dados that is initialized, updated once and disposed.
                using (Dados dados = new Dados(GameTrivia.game))
                {
                    dados.Initialize();
                    dados.Update(Frame);
                }
                int gano = p.tirada == 7 ? 0 : gana(p.tirada);
                // The rival loses points only under card 4, and loses exactly what player 0
                // gained.
                Assert.Equal((gano, carta == 4 ? 5 - gano : 5), (GameTrivia.player[0].Puntos, GameTrivia.player[1].Puntos));
                // After any roll the card is spent and the flag cleared, even when no card was
                // held.
                Assert.Equal((0, false), (GameTrivia.player[0].Objeto, p.usaObjeto));
            }
        }

        [Fact]
        public void MissOnARivalSquarePaysItsValueCappedAtOnesPoints()
        {
            using (GameRunner g = GameRunner.Start())
            {
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
                g.Do(() =>
                {
                    // Only players 0 and 1 take part in the match.
                    for (int i = 0; i < 4; i++)
                        GameTrivia.player[i].Activo = i < 2;
                    LoadingScreen.Load(GameTrivia.screenManager, true, PlayerIndex.One, new GameplayScreen());
                });
                g.WaitFor(() => g.Shows<GameplayScreen>(), 30, "the match");
                // With 3 points player 0 can pay only 3, so the result is 0 and 2 + 3 = 5; with 17
                // he pays the full 5, giving 12 and 7.
                Assert.Equal((0, 5), Falla(g, 3));
                Assert.Equal((12, 7), Falla(g, 17));
            }
        }

        // Player 0, with the given points, misses on square 5 (value 5) of player 1, who has 2.
        static (int, int) Falla(GameRunner g, int puntos)
        {
            // The setup runs inside a frame; estado 5 is the state in which the game settles the
            // miss.
            g.Do(() =>
            {
                juego p = GameTrivia.partida;
                p.turno = 0; p.acierto = false; p.escogePlayer = false;
                GameTrivia.player[0].Casilla = 5; GameTrivia.casilla[5].dueno = 1; GameTrivia.casilla[5].valor = 5;
                GameTrivia.player[0].Puntos = puntos; GameTrivia.player[1].Puntos = 2;
                p.estado = 5;
            });
            (int, int) r = default;
            // The points are read on every poll, so r holds the values seen once estado reaches 6.
            g.WaitFor(() =>
            {
                r = (GameTrivia.player[0].Puntos, GameTrivia.player[1].Puntos);
                return GameTrivia.partida.estado == 6;
            }, 20, "the miss to be paid");
            return r;
        }

        [Fact]
        public void OnePlayerScoresTriesMissesAndTimeBonus()
        {
            using (GameRunner g = GameRunner.Start())
            {
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
                // Enter on the main menu starts the one-player round, which the next wait
                // confirms.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<unJugador>() != null, 30, "the round");
                // The last question comes from the last file read.
                string ultima = null;
                int fichero = 0;
                g.Do(() =>
                {
                    // The question is normalized as the file test below expects: newlines removed
                    // and trailing spaces trimmed.
                    ultima = Preguntas(g.Top<unJugador>())[9].pre.Replace("\n", "").TrimEnd();
                    fichero = (int)typeof(unJugador).GetField("numFichero", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g.Top<unJugador>());
                });
                // The file is UTF-16; a question is the text before the first quote, with 'Š' made
                // a space and upper-cased.
                Assert.Contains(ultima, File.ReadAllLines("Content/preg" + fichero, Encoding.Unicode).Select(l => l.Split('"')[0].Replace('Š', ' ').ToUpper()));
                // Y stays held while Juega plays, so any answer not given by test mode is a miss.
                g.KeyDown(Keys.Y);
                try
                {
                    // Juega plays the whole round within one poll; the finally releases Y and
                    // clears the test switches whether or not it finished.
                    g.WaitFor(() => GameTrivia.partida.estado == 2 && Juega(g.Top<unJugador>()), 60, "the questions");
                }
                finally
                {
                    g.KeyUp(Keys.Y);
                    GameTrivia.prueba = false;
                    GameTrivia.tiempoTecla = 0;
                }
                // Three misses -45, eight right at once 160, one at the 2nd try 10, one at the 3rd
                // 1, and the time bonus 100 - (40 - 10) s = 70.
                g.WaitFor(() => g.Saved("Elite Trivia - Scores", "punt.cfg")?.Contains("<int>196</int>") == true, 20, "the score saved");
            }
        }

        // The round's ten questions (unJugador's private field pregs).
        static unJugador.preguntas[] Preguntas(unJugador u)
        {
            return (unJugador.preguntas[])typeof(unJugador).GetField("pregs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(u);
        }

        // Plays the ten questions in the frame they start, on a clock of its own. The right answer
        // is X; the held Y misses answers 1, 2 and 11, test mode gives the others.
        static bool Juega(unJugador u)
        {
            // Each question's right answer is put in slot 1.
            var pregs = Preguntas(u);
            foreach (unJugador.preguntas q in pregs)
                q.lugarBuena = 1;
            while (GameTrivia.partida.estado == 2)
            {
                // dadas counts from 0, so the values 0, 1 and 10 are answers 1, 2 and 11. Answers
                // 1 to 3 settle one question at the third try, and answers 11 and 12 settle one at
                // the second try.
                int dadas = pregs.Sum(q => q.intentos) - 10;
                GameTrivia.prueba = dadas != 0 && dadas != 1 && dadas != 10;
                GameTrivia.tiempoTecla = GameTrivia.prueba ? 1e12 : 0;
                // The clock reads 10 s until dadas reaches 11 and 40 s after that, so the last
                // answers come 30 s after the first.
                u.Update(new GameTime(TimeSpan.FromSeconds(dadas < 11 ? 10 : 40), TimeSpan.FromMilliseconds(16)), false, false);
            }
            GameTrivia.prueba = false;
            // Returning true ends the WaitFor that called it.
            return true;
        }

        [Fact]
        public void QuestionLineSplitsOnQuotesAndTheRightAnswerTakesItsButtonsSlot()
        {
            // Slots of X, B, Y and A: two columns, or one column with the Big Button pad.
            Vector2[] pad = { new Vector2(215, 297), new Vector2(714, 362), new Vector2(714, 297), new Vector2(215, 362) };
            // In the Big Button layout all four slots share x = 724.
            Vector2[] big = { new Vector2(724, 290), new Vector2(724, 223), new Vector2(724, 357), new Vector2(724, 155) };
            string[] lineas = File.ReadAllLines("Content/demo", Encoding.Unicode);
            using (GameRunner g = GameRunner.Start())
                In(g, () =>
                {
                    juego p = GameTrivia.partida;
                    listapreguntas lista = new listapreguntas(GameTrivia.game);
                    bool[] elegido = new bool[4];
                    for (int i = 0; i < 100; i++)
                    {
                        GameTrivia.bigButton = i % 2 == 1;
                        // Set on every pass after the first, when Update rather than Initialize
                        // loads the question.
                        GameTrivia.cambiaPregunta = i > 0;
                        if (i == 0)
                            lista.Initialize();
                        else
                            lista.Update(Frame);
                        // Single fails if no line, or more than one line, matches the question
                        // shown.
                        string[] partes = lineas.Select(l => l.Split('"')).Single(x => x[0].ToUpper() == p.preguntaActual.Replace("\n", "").TrimEnd());
                        // The line must have exactly four parts after its question: the right
                        // answer first, then the three wrong ones.
                        Assert.Equal(partes.Skip(1), new[] { p.respuestaActual, p.respuestaMala1, p.respuestaMala2, p.respuestaMala3 });
                        Vector2[] huecos = GameTrivia.bigButton ? big : pad;
                        Assert.Equal(huecos[p.lugarBuena - 1], p.posicionBuena);
                        // The four answers must fill all four slots of the layout in use, one
                        // answer per slot.
                        Assert.Equal(4, huecos.Intersect(new[] { p.posicionBuena, p.posicionMala1, p.posicionMala2, p.posicionMala3 }).Count());
                        elegido[p.lugarBuena - 1] = true;
                    }
                    GameTrivia.bigButton = false;
                    // Over 100 questions, each of the four slots must have held the right answer
                    // at least once.
                    Assert.All(elegido, Assert.True);
                });
        }

        /// <summary>
        /// The ten scores are distinct, which lets Array.IndexOf map each one back to its name.
        /// </summary>
        static readonly int[] Marcas = { 30, 90, 10, 70, 50, 20, 100, 40, 80, 60 };

        [Fact]
        public void ScoreBoardsLoadBestFirstWithTheirNames()
        {
            string datos = Directory.CreateTempSubdirectory("trivia-test").FullName;
            // Score files are expected under trivia/Elite Trivia - Scores in the data folder.
            string carpeta = Directory.CreateDirectory(Path.Combine(datos, "trivia", "Elite Trivia - Scores")).FullName;
            using (FileStream f = File.Create(Path.Combine(carpeta, "punt.cfg")))
                new XmlSerializer(typeof(unJugador.SaveGameData2)).Serialize(f, new unJugador.SaveGameData2 { lista = Marcas.Select((m, i) => "a" + i).ToArray(), puntis = Marcas });
            using (FileStream f = File.Create(Path.Combine(carpeta, "punt2.cfg")))
                new XmlSerializer(typeof(FinJuego.SaveGameData2)).Serialize(f, new FinJuego.SaveGameData2 { lista2 = Marcas.Select((m, i) => "b" + i).ToArray(), puntis2 = Marcas });
            using (GameRunner g = GameRunner.Start(dataFolder: datos))
            {
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
                // The third item of the main menu opens the score boards.
                Press(g, Keys.Down, Keys.Down, Keys.Enter);
                g.WaitFor(() => g.Top<PuntMenuScreen>() != null, 10, "the scores");
                MejorPrimero(PuntMenuScreen.puntos, PuntMenuScreen.nombres, "a");
                MejorPrimero(PuntMenuScreen.puntos2, PuntMenuScreen.nombres2, "b");
                // Creating and disposing a FinJuego inside a frame fills its static board from
                // punt2.cfg.
                In(g, () => new FinJuego(GameTrivia.game).Dispose());
                MejorPrimero(FinJuego.puntos, FinJuego.nombres, "b");
            }
        }

        static void MejorPrimero(int[] puntos, string[] nombres, string prefijo)
        {
            Assert.Equal(Marcas.OrderByDescending(m => m), puntos);
            // Each name must follow its score, so 100 at index 6 must come with "a6".
            Assert.Equal(puntos.Select(m => prefijo + Array.IndexOf(Marcas, m)), nombres);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TrialRefusesPenaltiesAndAThirdPlayer(bool trial)
        {
            using (GameRunner g = GameRunner.Start(trial: trial))
            {
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
                Press(g, Keys.Down, Keys.Enter);
                g.WaitFor(() => g.Shows<menuJuego>(), 10, "the match set-up");
                // The second item of the set-up opens either a message box or the on-screen
                // keyboard.
                Press(g, Keys.Down, Keys.Enter);
                g.Frames(10);
                In(g, () => Assert.Equal((trial, !trial), (g.Top<MessageBoxScreen>() != null, GameTrivia.game.Components.OfType<OnscreenKeyboard>().Any(k => k.Enabled))));
                // Escape closes whichever one opened.
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Shows<menuJuego>(), 10, "the set-up again");
                Press(g, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                g.WaitFor(() => g.Shows<menuJugadores>(), 10, "the players");
                // Pads for slots 1 to 3, then Start.
                Press(g, Keys.Enter, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);
                g.Frames(10);
                // In trial the message box blocks the start; in the full game the match begins
                // loading.
                In(g, () => Assert.Equal((trial, !trial), (g.Top<MessageBoxScreen>() != null, GameTrivia.screenManager.GetScreens().Any(s => s is LoadingScreen || s is GameplayScreen))));
            }
        }
    }
}
