/*
 * Runs the animated die roll for the current player while the match is in the rolling state
 * (partida.estado 2), no message is set and no player is being picked. Before the roll, the face
 * on screen changes every third frame. The turn player's big button, GameTrivia.tecla.teclaA or
 * the prueba flag then makes the real roll, stores it in partida.tirada and applies points and
 * items. After the roll the die fades out, and Update moves the match to estado 3 and resets the
 * roll fields. Draw uses the same guard, so the die shows only while Update is stepping it.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace trivia
{
    /// <summary>
    /// Game flow state comes from GameTrivia.partida and GameTrivia.player, which this component
    /// both reads and changes.
    /// </summary>
    public class Dados : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Seven face textures: index 0 to 6 holds faces 1 to 7, so dado - 1 is the index.
        /// </summary>
        Texture2D[] dadoImg;

        /// <summary>
        /// A content manager of its own, so UnloadContent releases just these textures.
        /// </summary>
        ContentManager content;

        SpriteBatch spriteBatch;

        System.Random rand = new Random();

        /// <summary>
        /// Frame counter for the pre-roll animation; it goes back to 0 each time it reaches 3 and
        /// after the fade.
        /// </summary>
        int contador = 0;

        /// <summary>
        /// Face on screen and, after the roll, the result, from 1 to 7; a 7 adds no points.
        /// </summary>
        int dado = 1;

        int pulsos = 0;

        Color colorDado = new Color(255, 255, 255, 255);

        /// <summary>
        /// False while waiting for the roll, true during the fade-out that follows it.
        /// </summary>
        bool hecha = false;

        /// <summary>
        /// Cleared at the start of every Update and set only when the turn player's big button is
        /// down in the rolling state.
        /// </summary>
        bool palante = false;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public Dados(Game game)
            : base(game)
        {
            // Create a new content manager to load content used just by this screen.
            content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            dadoImg = new Texture2D[7];
            // Loads assets "Content/dado/1" to "Content/dado/7".
            for (int i = 0; i <= 6; i++)
            {
                dadoImg[i] = content.Load<Texture2D>("Content/dado/" + (i + 1).ToString());
            }

            base.LoadContent();
        }
        /// <summary>
        /// Unload graphics content used by the screen.
        /// </summary>
        protected override void UnloadContent()
        {
            for (int i = 0; i <= 6; i++)
            {
                dadoImg[i].Dispose();
            }

            content.Unload();

            base.UnloadContent();
        }

        #endregion

        #region Update and Draw


        public override void Update(GameTime gameTime)
        {
            palante = false;

            if (GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index).Buttons.BigButton == ButtonState.Pressed && GameTrivia.partida.estado == 2 && GameTrivia.partida.textos == string.Empty && !GameTrivia.partida.escogePlayer)
            {
                palante = true;
            }

            // Setting textos, as the item 4 branch does, stops both the fade and the drawing until
            // textos is empty again.
            if (GameTrivia.pausa == false && GameTrivia.partida.estado == 2 && GameTrivia.partida.textos == string.Empty && !GameTrivia.partida.escogePlayer) 
            {

                if (GameTrivia.vibra == true)
                {
                    // Stops the pad rumble that Pasaturno starts when the turn passes to this
                    // player.
                    GamePad.SetVibration(GameTrivia.player[GameTrivia.partida.turno].index, 0, 0);
                }
                if (hecha == false)
                {
                    contador++;

                    // With pulsos at 0, the face on screen changes on every third frame.
                    if (contador == 3 && pulsos == 0)
                    {
                        // Next(7) returns 0 to 6, so faces run from 1 to 7.
                        dado = rand.Next(7) + 1;
                        contador = 0;
                    }

                    if (palante == true || GameTrivia.tecla.teclaA(gameTime) || GameTrivia.prueba || GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index).Buttons.BigButton == ButtonState.Pressed)
                    {
                        GameTrivia.soundBank.PlayCue("efecto_5");

                        if (GameTrivia.vibra == true)
                        {
                            GamePad.SetVibration(GameTrivia.player[GameTrivia.partida.turno].index, 0, 0);
                        }
                        
                        dado = rand.Next(7) + 1;

                        GameTrivia.partida.tirada = dado;

                        // In the last five turns a roll of 1 to 6 adds its value to the turn
                        // player's points. With turnos 20 this starts once turnosJugados reaches
                        // 15, the same count at which Pasaturno adds UltTurnos.
                        if (dado != 7 && GameTrivia.partida.turnosJugados >= GameTrivia.partida.turnos - 5)
                        {
                            GameTrivia.player[GameTrivia.partida.turno].Puntos += dado;

                            GameTrivia.partida.explotaTipo = 1;
                        }

                        // Item 6 adds twice the roll on top of the bonus above: a roll of 4 in the
                        // last five turns gives 4 + 8 = 12 points. The item is used up even on a
                        // 7, which adds nothing.
                        if (GameTrivia.partida.usaObjeto == true && GameTrivia.player[GameTrivia.partida.turno].Objeto == 6)
                        {
                            if (dado != 7)
                            {
                                GameTrivia.player[GameTrivia.partida.turno].Puntos += dado * 2;

                                GameTrivia.partida.explotaTipo = 1;
                            }
                            GameTrivia.partida.usaObjeto = false;
                            GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
                        }

                        if (GameTrivia.partida.usaObjeto == true && GameTrivia.player[GameTrivia.partida.turno].Objeto == 4)
                        {
                            if (dado != 7)
                            {
                                // Item 4 takes twice the roll from otroPlayer, capped at their
                                // current points so they cannot go below zero. For example, a roll
                                // of 6 against a player with 8 points takes 8 (12, capped to 8).
                                int puntosRobados = dado * 2;
                                if (GameTrivia.player[GameTrivia.partida.otroPlayer].Puntos < puntosRobados)
                                {
                                    puntosRobados = GameTrivia.player[GameTrivia.partida.otroPlayer].Puntos;
                                }
                                GameTrivia.player[GameTrivia.partida.turno].Puntos += puntosRobados;
                                GameTrivia.player[GameTrivia.partida.otroPlayer].Puntos -= puntosRobados;
                                if (GameTrivia.idioma == "es")
                                {
                                    GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre +  ", has robado " + puntosRobados + " puntos a " + GameTrivia.player[GameTrivia.partida.otroPlayer].Nombre + ".";
                                }
                                else
                                {
                                    GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you steals " + puntosRobados + " points from " + GameTrivia.player[GameTrivia.partida.otroPlayer].Nombre + ".";
                                }

                                GameTrivia.partida.explotaTipo = 1;
                            }
                            GameTrivia.partida.usaObjeto = false;
                            GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
                        }
                        // Ends rolling for this turn; from the next frame the else branch fades
                        // the die out.
                        hecha = true;
                    }
                    else
                    {
                        palante = false;
                    }
                }
                else // Acabar 
                {
                    // Alpha drops 5 per frame from 255, which reaches exactly 0 after 51 frames.
                    // A step that does not divide 255 would wrap past 0 before matching.
                    colorDado.A -= 5;

                    if (colorDado.A == 0)
                    {
                        // Hands the turn on to estado 3 and puts the roll fields back to their
                        // starting values, so the next turn starts a fresh animation.
                        GameTrivia.partida.estado = 3;
                        hecha = false;
                        contador = 0;
                        dado = 1;
                        pulsos = 0;
                        colorDado = new Color(255, 255, 255, 255);
                    }
                }
                base.Update(gameTime);
            }
        }
               /// <summary>
        /// This is called when the screen should draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameTrivia.pausa == false && GameTrivia.partida.estado == 2 && GameTrivia.partida.textos == string.Empty && !GameTrivia.partida.escogePlayer) 
            {
                try
                {
                    // This overload blends with the alpha in colorDado, which makes the fade
                    // visible, and saves the device state so it is restored at End.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

                    // Drawn at a fixed screen position; the index is dado - 1, so dado has to stay
                    // within 1 to 7.
                    spriteBatch.Draw(dadoImg[dado - 1], new Vector2(428, 464), colorDado);

                    spriteBatch.End();
                }
                catch (Exception ex)
                {
                    // A drawing error goes to the debug output, and that frame goes on without the
                    // die.
                    System.Diagnostics.Debug.WriteLine(ex); 
                }
            }

            base.Draw(gameTime);
        }

        #endregion
    }
}
