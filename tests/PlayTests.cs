/*
 * End-to-end tests that play the real game through GameRunner: each test starts a fresh game,
 * presses keys on its window and waits for conditions checked inside the game's own frames. The
 * helpers AtMainMenu, Choose, StartMatch and PlayUntil build the key sequences the tests share.
 * The tests read and set the game's static state (GameTrivia.partida, music, prueba, components)
 * and read saved files from the runner's data folder. GameRunner resets several statics at each
 * start but not prueba, so every test that turns it on turns it off again in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Rendering;
using Xunit;

namespace trivia.Tests
{
    /// <summary>
    /// One test for each thing the game offers its players, played through its window as a player
    /// plays it.
    /// </summary>
    public class PlayTests
    {
        static GameRunner AtMainMenu(bool trial = true, string dataFolder = null)
        {
            // Trial mode unless told otherwise; passing an earlier run's dataFolder makes this
            // start read that run's saved files, as a restart would.
            GameRunner g = GameRunner.Start(dataFolder: dataFolder, trial: trial);
            // Shows needs the menu Active, so its transition has finished before the first key is
            // sent.
            g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
            return g;
        }

        /// <summary>
        /// Moves down the main menu that many entries from the one selected, then selects. From the
        /// first entry: 0 one player, 1 several, 2 scores, 3 options.
        /// </summary>
        static void Choose(GameRunner g, int entry)
        {
            // Counts from the entry now selected, not from the top: Choose(g, 0) only presses
            // Enter on whatever is highlighted.
            for (int i = 0; i < entry; i++)
                g.Press(Keys.Down);
            g.Press(Keys.Enter);
        }

        [Fact]
        public void TrialBackgroundTriesTheMarketplaceWithX()
        {
            using (GameRunner g = AtMainMenu())
            {
                g.Press(Keys.X);
                // Both must hold in the same frame: a message box on top and noCompra set mean the
                // purchase was refused.
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null && GameTrivia.noCompra, 5, "the no privileges box");
            }
        }

        [Fact]
        public void MainMenuMovesSelectsAndGoesBack()
        {
            using (GameRunner g = AtMainMenu())
            {
                // Up from the first entry wraps round to Exit, which asks first.
                g.Press(Keys.Up);
                // Enter on Exit opens a question instead of quitting.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null, 5, "the exit question");
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Top<MainMenuScreen>() != null, 5, "the menu again");
                // Down from Exit wraps round to the first entry.
                g.Press(Keys.Down);
                // After the wrap the first entry is selected, so three Downs reach options.
                Choose(g, 3);
                g.WaitFor(() => g.Shows<OptionsMenuScreen>(), 5, "options");
                g.Press(Keys.Escape);
                // Top alone would already pass while options is still leaving; Shows also waits
                // for the menu to be Active again.
                g.WaitFor(() => g.Top<MainMenuScreen>() != null && g.Shows<MainMenuScreen>(), 5, "back to the menu");
            }
        }

        [Fact]
        public void OptionsMusicIsSavedAndReadAtTheNextStart()
        {
            string folder;
            // The folder is kept so the second run reads the same config.cfg.
            using (GameRunner g = AtMainMenu())
            {
                folder = g.DataFolder;
                // GameRunner sets music on at each start, so the song plays from the menu.
                Assert.True(GameTrivia.music && GameTrivia.cancion.IsPlaying);
                Choose(g, 3);
                g.WaitFor(() => g.Shows<OptionsMenuScreen>(), 5, "options");
                // Enter on the first options entry toggles music, which is written to config.cfg
                // at once.
                g.Press(Keys.Enter);
                g.WaitFor(() => !GameTrivia.music, 5, "music off");
                Assert.False(GameTrivia.cancion.IsPlaying);
                Assert.Contains("<musica>false</musica>", g.Saved("Elite Trivia - Settings", "config.cfg"));
                // Help: seven pages, Escape closes them.
                g.Press(Keys.Down); g.Press(Keys.Down); g.Press(Keys.Down);
                // Three Downs from music reach the help entry.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<AyudaMenuScreen>() != null, 5, "the help pages");
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Top<AyudaMenuScreen>() == null, 5, "help closed");
            }
            using (GameRunner g = AtMainMenu(dataFolder: folder))
            {
                // The constructor set music to true again, so false here can only come from the
                // saved config.cfg.
                Assert.False(GameTrivia.music);
            }
        }

        [Fact]
        public void ScoresShowTheTenDefaultRowsAndClose()
        {
            using (GameRunner g = AtMainMenu())
            {
                Choose(g, 2);
                g.WaitFor(() => g.Top<PuntMenuScreen>() != null, 5, "the scores");
                Assert.Equal(10, PuntMenuScreen.nombres.Length);
                // With a fresh data folder, every name in the second column is the default dash
                // row.
                Assert.All(PuntMenuScreen.nombres2, n => Assert.Equal("--------", n));
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Top<MainMenuScreen>() != null, 5, "the menu again");
                // An unreadable score file leaves the board as it was, and is closed again.
                string punt = Path.Combine(g.DataFolder, "trivia", "Elite Trivia - Scores", "punt.cfg");
                // File.WriteAllText creates no folders, so this needs the scores folder the first
                // visit left behind.
                File.WriteAllText(punt, string.Empty);
                // The menu keeps the scores entry selected, so Enter opens the board again.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<PuntMenuScreen>() != null, 5, "the scores with an unreadable file");
                Assert.Equal(10, PuntMenuScreen.nombres.Length);
                // FileShare.None fails with an IOException if the game still holds the file open,
                // so this proves the game closed it.
                using (File.Open(punt, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
        }

        [Fact]
        public void OnePlayerRoundScoresAndSavesTheRecord()
        {
            using (GameRunner g = AtMainMenu(trial: false))
            {
                // Set only after the game has started, because the start does not reset it.
                GameTrivia.prueba = true;
                try
                {
                    Choose(g, 0);
                    // Any screen in the list is enough; the loading screen need not be on top.
                    g.WaitFor(() => GameTrivia.screenManager.GetScreens().Any(s => s is LoadingScreen), 10, "the loading screen");
                    // The score beats the board's best, so the notice shows while the results count up.
                    g.WaitFor(() => GameTrivia.game.Components.OfType<Record>().Any(), 90, "the record notice");
                    // State 4 with unJugador on top is the results.
                    g.WaitFor(() => g.Top<unJugador>() != null && GameTrivia.partida.estado == 4, 30, "the results");
                    g.WaitFor(() => g.Saved("Elite Trivia - Scores", "punt.cfg").Contains("Jugador Uno"), 5, "the saved score");
                }
                finally
                {
                    GameTrivia.prueba = false;
                }
                // A leaves the results once the round is over.
                g.Press(Keys.A);
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the menu after the round");
            }
        }
        /// <summary>
        /// Several players, Next, the first two slots on the keyboard's pad, Start; then A picks
        /// who begins.
        /// </summary>
        static void StartMatch(GameRunner g)
        {
            Choose(g, 1);
            g.WaitFor(() => g.Shows<menuJuego>(), 5, "the match set-up");
            // Five Downs from the first set-up entry reach Next.
            for (int i = 0; i < 5; i++)
                g.Press(Keys.Down);
            g.Press(Keys.Enter);
            g.WaitFor(() => g.Shows<menuJugadores>(), 5, "the players");
            // First slot, then Down and Enter for the second, then three Downs to Start.
            g.Press(Keys.Enter);
            g.Press(Keys.Down);
            g.Press(Keys.Enter);
            g.Press(Keys.Down); g.Press(Keys.Down); g.Press(Keys.Down);
            g.Press(Keys.Enter);
            // State 1 is the choice of who begins.
            g.WaitFor(() => g.Top<GameplayScreen>() != null && GameTrivia.partida.estado == 1, 30, "the match");
            // A is taken once the banner has faded in.
            for (int i = 0; i < 20 && GameTrivia.partida.estado == 1; i++)
            {
                g.Press(Keys.A);
                g.Frames(10);
            }
            g.WaitFor(() => GameTrivia.partida.estado == 2, 10, "the first roll");
        }

        [Fact]
        public void MatchSetUpSavesATypedPenaltyInTheFullVersion()
        {
            using (GameRunner g = AtMainMenu(trial: false))
            {
                Choose(g, 1);
                g.WaitFor(() => g.Shows<menuJuego>(), 5, "the match set-up");
                g.Press(Keys.Enter);
                // After Enter on the first entry the round count reads 30.
                Assert.Equal(30, GameTrivia.partida.turnos);
                g.Press(Keys.Down);
                // The second entry opens the on-screen keyboard for the first penalty.
                g.Press(Keys.Enter);
                g.WaitFor(() => GameTrivia.game.Components.OfType<OnscreenKeyboard>().Any(k => k.Enabled), 5, "the keyboard");
                // A types the highlighted letter and Right moves to the next one, giving "ab".
                g.Press(Keys.A);
                g.Press(Keys.Right);
                g.Press(Keys.A);
                g.Press(Keys.Enter);
                // The screen manager is enabled again only once the keyboard has closed.
                g.WaitFor(() => GameTrivia.screenManager.Enabled, 5, "the menu back");
                Assert.Equal("ab", GameTrivia.partida.fallo1);
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Top<MainMenuScreen>() != null, 5, "the main menu");
                // Leaving the set-up with Escape writes partida.cfg.
                Assert.Contains("<penitencia1>ab</penitencia1>", g.Saved("Elite Trivia - Settings", "partida.cfg"));
                // Cleared inside a frame, so the value checked next can only come from the file.
                g.Do(() => GameTrivia.partida.fallo1 = string.Empty);
                // The selection is still on the several-players entry, so Enter alone reopens the
                // set-up, which reads partida.cfg.
                Choose(g, 0);
                g.WaitFor(() => g.Shows<menuJuego>() && GameTrivia.partida.fallo1 == "ab", 5, "the penalty read back");
            }
        }

        /// <summary>
        /// Lets the match play on (in test mode) until the condition holds, answering each message
        /// with A as the player in turn would.
        /// </summary>
        static void PlayUntil(GameRunner g, Func<bool> condition, double seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            bool done = false;
            string texto = null;
            while (true)
            {
                // Condition and message are read in the same frame, so they describe the same
                // state.
                g.Do(() => { done = condition(); texto = GameTrivia.partida.textos; });
                if (done)
                    return;
                if (DateTime.Now > end)
                    throw new TimeoutException("played " + seconds + " s waiting for " + what);
                // A pending message is answered with A; with none, ten frames pass before the next
                // check.
                if (texto != string.Empty)
                    g.Press(Keys.A);
                else
                    g.Frames(10);
            }
        }

        [Fact]
        public void MatchPlaysToTheEndAndSavesTheScores()
        {
            using (GameRunner g = AtMainMenu())
            {
                StartMatch(g);
                GameTrivia.prueba = true;
                try
                {
                    // A message holds the match until the player in turn presses A.
                    g.WaitFor(() => GameTrivia.partida.textos != string.Empty, 120, "a message");
                    int estado = GameTrivia.partida.estado;
                    // Sixty frames with the same state and the message still shown prove the match
                    // waits for A.
                    g.Frames(60);
                    Assert.NotEqual(string.Empty, GameTrivia.partida.textos);
                    Assert.Equal(estado, GameTrivia.partida.estado);
                    g.Press(Keys.A);
                    g.WaitFor(() => GameTrivia.partida.textos == string.Empty, 5, "the message gone");

                    // A right answer on a question square makes its owner; each owned square has
                    // one owner's marker, and no other square has one.
                    PlayUntil(g, () => GameTrivia.casilla.Any(c => c != null && c.dueno != -1), 120, "an owned square");
                    (int, int) marcas = default;
                    // Both counts come from one frame: owned squares and duenos markers.
                    g.Do(() => marcas = (GameTrivia.casilla.Count(c => c != null && c.dueno != -1), GameTrivia.game.Components.OfType<duenos>().Count()));
                    Assert.Equal(marcas.Item1, marcas.Item2);

                    // Five rounds before the end the notice comes and goes; then the end.
                    g.Do(() => GameTrivia.partida.turnos = GameTrivia.partida.turnosJugados + 6);
                    PlayUntil(g, () => GameTrivia.game.Components.OfType<UltTurnos>().Any(), 120, "the last-rounds notice");
                    PlayUntil(g, () => !GameTrivia.game.Components.OfType<UltTurnos>().Any(), 10, "the notice gone");
                    // One round left ends the match after it.
                    g.Do(() => GameTrivia.partida.turnos = GameTrivia.partida.turnosJugados + 1);
                    PlayUntil(g, () => GameTrivia.game.Components.OfType<FinJuego>().Any(), 120, "the results");
                }
                finally
                {
                    GameTrivia.prueba = false;
                }
                // A, once the results have counted up, goes back to the menu.
                for (int i = 0; i < 30 && GameTrivia.partida.estado != 9 && GameTrivia.game.Components.OfType<FinJuego>().Any(); i++)
                {
                    g.Press(Keys.A);
                    g.Frames(30);
                }
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the menu after the match");
                // punt2.cfg holds the several-player scores; the two slots are named Jugador 1 and
                // 2.
                Assert.Contains("Jugador 1", g.Saved("Elite Trivia - Scores", "punt2.cfg"));
            }
        }

        [Fact]
        public void SwapCardMovesBothTokensAndReturnsToTheRoll()
        {
            using (GameRunner g = AtMainMenu())
            {
                StartMatch(g);
                int turno = 0, mine = 0, theirs = 0;
                g.Do(() =>
                {
                    turno = GameTrivia.partida.turno;
                    // Objeto set to 1 gives the player in turn the swap card, read in the same
                    // frame as both squares.
                    GameTrivia.player[turno].Objeto = 1;
                    mine = GameTrivia.player[turno].Casilla;
                    // 1 - turno is the other player, which holds because StartMatch sets up
                    // exactly two.
                    theirs = GameTrivia.player[1 - turno].Casilla;
                });
                // Space plays the card and asks for a rival.
                g.Press(Keys.Space);
                g.WaitFor(() => GameTrivia.partida.escogePlayer, 5, "the choice of a rival");
                g.Press(Keys.A);
                g.WaitFor(() => GameTrivia.partida.estado == 2 && !GameTrivia.partida.escogePlayer, 10, "the roll again");
                Assert.Equal(theirs, GameTrivia.player[turno].Casilla);
                Assert.Equal(mine, GameTrivia.player[1 - turno].Casilla);
                // The card is used up: Objeto goes back to 0.
                Assert.Equal(0, GameTrivia.player[turno].Objeto);
            }
        }

        [Fact]
        public void PauseResumesAndExitsToTheMenuAfterAsking()
        {
            using (GameRunner g = AtMainMenu())
            {
                StartMatch(g);
                // Enter in the match opens the pause menu.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<PauseMenuScreen>() != null && GameTrivia.pausa, 5, "the pause menu");
                // Back resumes. (Enter on "back to game" resumes too, but the match reads Enter as
                // held, and under Xvfb's slow drawing the frames that follow the menu's pause can
                // still see it down.)
                g.Press(Keys.Escape);
                g.WaitFor(() => g.Top<GameplayScreen>() != null && !GameTrivia.pausa, 5, "the match again");
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<PauseMenuScreen>() != null, 5, "the pause menu");
                g.Press(Keys.Up);
                // Up then Enter reaches the exit entry, which asks first.
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null, 5, "the exit question");
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
                // None of the match's components is left; the three lasting ones are.
                Type[] left = null;
                g.Do(() => left = GameTrivia.game.Components.Select(c => c.GetType()).ToArray());
                // The list is compared in order and must hold exactly these three types.
                Assert.Equal(new[] { typeof(ScreenManager), typeof(GamerServicesComponent), typeof(SplashScreenGameComponent) }, left);
            }
        }

        [Fact]
        public void ExitInTrialShowsTheBuyScreenWhichQuits()
        {
            using (GameRunner g = AtMainMenu())
            {
                // Up from the first entry wraps round to Exit.
                g.Press(Keys.Up);
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null, 5, "the exit question");
                g.Press(Keys.Enter);
                // In trial mode confirming the exit shows the buy screen instead of quitting.
                g.WaitFor(() => g.Top<Reclamo>() != null, 5, "the buy screen");
                g.Press(Keys.X);
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null && GameTrivia.noCompra, 5, "the no privileges box");
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<Reclamo>() != null, 5, "the buy screen again");
                // KeyDown rather than Press: Press waits for frames after the key goes up, and
                // those wait calls would throw once the game has ended.
                g.KeyDown(Keys.Escape);
                Assert.True(g.Ended(10));
                // The key goes up only after the end, so the display is not left with it held
                // down.
                g.KeyUp(Keys.Escape);
            }
        }

        [Fact]
        public void ExitInTheFullVersionQuits()
        {
            using (GameRunner g = AtMainMenu(trial: false))
            {
                g.Press(Keys.Up);
                g.Press(Keys.Enter);
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null, 5, "the exit question");
                // Same as the trial case: held down until the game ends, then released.
                g.KeyDown(Keys.Enter);
                Assert.True(g.Ended(10));
                g.KeyUp(Keys.Enter);
            }
        }
    }
}
