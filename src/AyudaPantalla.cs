/*
 * Shows a fading help panel with a tip of one to three lines, chosen from the match state held in
 * GameTrivia. Update runs each frame and writes texto from GameTrivia.partida.estado, the language
 * and the big-button setting. In state 2 it also uses either a random tip index or the item held
 * by the player whose turn it is. It then steps the panel alpha through fade-in, hold and
 * fade-out. Draw reads the same alpha and texto, so panel and text fade together, and draws only
 * while aparece is set and GameTrivia.ayudaEnPantalla is true. Leaving states 1 and 2 resets the
 * fade and draws the next random tip.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using System;
using System.Diagnostics;

namespace trivia
{
    /// <summary>
    /// LoadContent must run before Draw, since the texture, font and SpriteBatch are created there.
    /// </summary>
    public class AyudaPantalla : DrawableGameComponent
    {
        /// <summary>
        /// Panel background, picked by language in LoadContent and drawn at (10, 10) tinted by
        /// colorAyuda.
        /// </summary>
        Texture2D ayuda;
        SpriteFont font;
        ContentManager content;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Frames the panel has stayed fully opaque; at 400 the fade-out starts. State 1 and every
        /// state other than 1 and 2 set it back to 0.
        /// </summary>
        int contador;
        Random rand = new Random();

        /// <summary>
        /// Only the alpha byte changes. It starts at 0 (invisible), rises by 5 per frame to 255 and
        /// falls by 1 per frame during fade-out. The text outline reuses the same alpha.
        /// </summary>
        Color colorAyuda = new Color(255, 255, 255, 0);

        /// <summary>
        /// Whether Update runs the fade and Draw shows anything; set in states 1 and 2, cleared in
        /// every other state.
        /// </summary>
        bool aparece = false;
        /// <summary>
        /// Once true, the panel fades out instead of holding at full opacity.
        /// </summary>
        bool atras = false;
        
        string texto = string.Empty;
        string antTexto = string.Empty;

        /// <summary>
        /// Tip index from 1 to 7, used in state 2 when the player holds no item. It is redrawn only
        /// on frames outside states 1 and 2, so one tip stays for a whole stay in state 2; until
        /// such a frame happens it is 1.
        /// </summary>
        int aleatorio = 1;

        public AyudaPantalla(Game game)
            : base(game)
        {
            // A private ContentManager, so UnloadContent releases only this panel's texture and
            // font.
            content = new ContentManager(game.Services);
        }

        /// <summary>
        /// In states 1 and 2, Update overwrites texto every frame, except for an item number with
        /// no case. A value set here therefore lasts only while those cases don't apply.
        /// </summary>
        public string queTexto
        {
            get { return texto; }
            set { texto = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Any idioma other than "es" gets the English panel texture.
            if (GameTrivia.idioma == "es")
            {
                ayuda = content.Load<Texture2D>("Content/tablero/help");
            }
            else
            {
                ayuda = content.Load<Texture2D>("Content/tablero/helpEn");
            }

            // The same font draws both the outline copies and the main text.
            font = content.Load<SpriteFont>("Content/arial3");

            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            content.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// The fade steps are counted in frames, not from gameTime. How long they last in seconds
        /// depends on the update rate.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // State 1 shows the "choose who starts" tip and clears the hold counter and the fade-out
            // flag each frame, so it stays visible as long as the state lasts.
            if (GameTrivia.partida.estado == 1)
            {
                aparece = true;
                atras = false;
                contador = 0;
                if (GameTrivia.idioma == "es")
                {
                    if (!GameTrivia.bigButton)
                    {
                        texto = "Pulsa A para escoger el jugador\nque comenzará la partida.";
                    }
                    else
                    {
                        texto = "Pulsa el botón grande para escoger el\njugador que comenzará la partida.";
                    }
                }
                else
                {
                    if (GameTrivia.bigButton)
                    {
                        texto = "Press BigButton to select the\nplayer who starts the game";
                    }
                    else
                    {
                        texto = "Press A to select the player\nwho starts the game";
                    }
                }
            }
            else if (GameTrivia.partida.estado == 2)
            {
                aparece = true;
                // Objeto 0 means the current player holds no item, so a general tip is shown;
                // otherwise the tip explains the held item.
                if (GameTrivia.player[GameTrivia.partida.turno].Objeto == 0)
                {
                    // rand.Next(1, 8) can only give 1 to 7, and each has a case, so texto is
                    // always set here.
                    switch (aleatorio)
                    {
                        case 1:
                            if (GameTrivia.idioma == "es")
                            {
                                if (GameTrivia.bigButton)
                                {
                                    texto = "Pulsa el botón para lanzar. Si sale\nun asterisco, perderás el turno o\ntirarás de nuevo.";
                                }
                                else
                                {
                                    texto = "Pulsa A para lanzar. Si sale un\nasterisco, perderás el turno o\ntirarás de nuevo.";
                                }
                            }
                            else
                            {
                                if (GameTrivia.bigButton)
                                {
                                    texto = "Press BigButton to throw. If you\nget an asterisk, you'll lose your turn\nor you'll throw again.";
                                }
                                else
                                {
                                    texto = "Press A to throw. If you get an\nasterisk, you lose your turn or\nyou throw again.";
                                }
                            }
                            break;
                        case 2:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Si aciertas una pregunta, y la\ncasilla no es de nadie,\npasará a ser de tu propiedad.";
                            }
                            else
                            {
                                texto = "If you answer correctly a question,\nand the square are free,\nthe square belongs to you.";
                            }
                            break;
                        case 3:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Si tienes dudas, accede a la\nayuda en el menú pausa.";
                            }
                            else
                            {
                                texto = "If you have any doubt, take a\nlook at the help screens\nin the pause menu.";
                            }
                            break;
                        case 4:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Cuando falten cinco turnos,\nse obtendrán puntos en cada\ntirada.";
                            }
                            else
                            {
                                texto = "When 5 turns left, you obtain\nthe same amount of points\nof your throw.";
                            }
                            break;
                        // Case 5 shows an unlock message in trial mode and otherwise repeats the
                        // throw tip of case 1.
                        case 5:
                            if (Guide.IsTrialMode)
                            {
                                if (GameTrivia.idioma == "es")
                                {
                                    texto = "Obtén la versión completa para\njugar con más de 7.000\npreguntas.";
                                }
                                else
                                {
                                    texto = "Unlock the full game to\nobtain more than 5,000 questions.";
                                }
                            }
                            else
                            {
                                if (GameTrivia.idioma == "es")
                                {
                                    if (GameTrivia.bigButton)
                                    {
                                        texto = "Pulsa el botón para lanzar. Si sale\nun asterisco, perderás el turno o\ntirarás de nuevo.";
                                    }
                                    else
                                    {
                                        texto = "Pulsa A para lanzar. Si sale un\nasterisco, perderás el turno o\ntirarás de nuevo.";
                                    }
                                }
                                else
                                {
                                    if (GameTrivia.bigButton)
                                    {
                                        texto = "Press BigButton to throw. If you\nget an asterisk, you'll lose your turn\nor you'll throw again.";
                                    }
                                    else
                                    {
                                        texto = "Pres A to throw. If you get an\nasterisk, you lose your turn or\nyou throw again.";
                                    }
                                }
                            }
                            break;
                        case 6:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Usa las penitencias para escribir\ncualquier 'castigo' que deba cumplir\nquien falle.";
                            }
                            else
                            {
                                texto = "You can write 4 punishments, which\nhave to be made when a player\nanswers incorrectly.";
                            }
                            break;
                        case 7:
                            if (GameTrivia.idioma == "es")
                            {
                                if (GameTrivia.bigButton)
                                {
                                    texto = "Puedes ver el mapa pulsando la tecla\nabajo del botón grande.";
                                }
                                else
                                {
                                    texto = "Mantén pulsado el botón LT para ver\nel estado del juego.";
                                }
                            }
                            else
                            {
                                if (GameTrivia.bigButton)
                                {
                                    texto = "Press the down key in the big button\nto see the game's state.";
                                }
                                else
                                {
                                    texto = "Press LT button to see the game's\nstate";
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // Only item numbers 1 to 7 have a case; any other value leaves texto as it was
                    // on the previous frame.
                    switch (GameTrivia.player[GameTrivia.partida.turno].Objeto)
                    {
                        case 1:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Usa Cambio de posición para\nintercambiar tu posición en el\ntablero con otro jugador.";
                            }
                            else
                            {
                                texto = "Use Shift to exchange your\nposition with another player.";
                            }
                            break;
                        case 2:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Usa Al revés todos para que\ntodos los jugadores vean sus\nrespuestas al revés.";
                            }
                            else
                            {
                                texto = "If you use Backwards, all\nplayers will see their answers\nreversed.";
                            }
                            break;
                        case 3:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Usa Doble tirada para tirar\ndos veces en este mismo\nturno.";
                            }
                            else
                            {
                                texto = "Use 2xThrow to throw two\ntimes in a turn.";
                            }
                            break;
                        case 4:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Usa Roba X2 y robarás a otro\njugador el doble del número\nque saques en tu tirada.";
                            }
                            else
                            {
                                texto = "If you use Steal X2, you'll steal\nfrom another player the double\namount of points of your throw.";
                            }
                            break;
                        case 5:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Con Quitar podrás robar a otro\njugador la tarjeta que tenga\ncon él.";
                            }
                            else
                            {
                                texto = "With Remove you'll steal from\nanother player his card.";
                            }
                            break;
                        case 6:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Si usar Ganar X2, obtendrás\nel mismo número de puntos que\n el doble de tu tirada.";
                            }
                            else
                            {
                                texto = "Use GainX2 to obtain the\ndouble amount of points of your\nthrow.";
                            }
                            break;
                        case 7:
                            if (GameTrivia.idioma == "es")
                            {
                                texto = "Con 50% podrás eliminar 2\nrespuestas incorrectas mientras\nestés respondiendo.";
                            }
                            else
                            {
                                texto = "Use 50% while answering for\neliminate two wrong answers.";
                            }
                            break;
                    }
                }
            }
            else
            {
                // Outside states 1 and 2 the panel is reset to invisible with a fresh hold count.
                // The next entry to state 2 then fades in from 0 and shows a newly drawn tip.
                colorAyuda.A = 0;
                atras = false;
                contador = 0;
                aparece = false;
                // Next's upper bound is exclusive, so this yields 1 to 7, matching the cases of
                // the switch above.
                aleatorio = rand.Next(1, 8);
            }

            if (aparece)
            {
                if (!atras)
                {
                    // Fade-in goes 0, 5, ..., 250, then 255, so full opacity is reached in 51
                    // frames. The <= 250 test keeps the byte from wrapping past 255.
                    if (colorAyuda.A <= 250)
                    {
                        colorAyuda.A += 5;
                    }
                    else
                    {
                        // Hold phase, reached only once A has passed 250. In state 2 this reaches
                        // 400 after 400 opaque frames, then the fade-out begins.
                        contador++;
                        if (contador == 400)
                        {
                            atras = true;
                        }
                    }
                }
                else
                {
                    // Fade-out is one step per frame, 255 frames from full to clear. At 0 the
                    // panel stays transparent, while aparece stays true until the state changes.
                    if (colorAyuda.A >= 1)
                    {
                        colorAyuda.A -= 1;
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (aparece)
            {
                // This flag hides the panel without pausing the fade. Turning it back on shows the
                // panel at whatever alpha Update has reached meanwhile.
                if (GameTrivia.ayudaEnPantalla)
                {
                    try
                    {
                        // SaveStateMode.SaveState restores the graphics device state at End, so
                        // drawing done after this component keeps its own render states.
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                        spriteBatch.Draw(ayuda, new Vector2(10, 10), colorAyuda);

                        

                        // Eight black copies at one-pixel offsets around (80, 80) form an outline
                        // behind the final copy. They take the panel's alpha so outline and text
                        // fade together.
                        spriteBatch.DrawString(font, texto, new Vector2(80, 79), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(81, 79), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(81, 80), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(81, 81), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(80, 81), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(79, 81), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(79, 80), new Color(0, 0, 0, (int)colorAyuda.A));
                        spriteBatch.DrawString(font, texto, new Vector2(79, 79), new Color(0, 0, 0, (int)colorAyuda.A));
                        // The main text is drawn last, on top of the outline, tinted with
                        // colorAyuda.
                        spriteBatch.DrawString(font, texto, new Vector2(80, 80), colorAyuda);

                        spriteBatch.End();
                    }
                    catch (Exception e)
                    {
                        // An exception while drawing is written to debug output and the frame
                        // carries on.
                        Debug.WriteLine(e);
                    }
                }
            }
            base.Draw(gameTime);
        }
    }
}
