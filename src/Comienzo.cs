/*
 * Runs the "who starts" screen while the match state is 1. A banner fades in as the roulette
 * spins, and a randomly chosen active player's token flickers. A press of A or the big button on
 * any pad then fixes the first player and the roulette value. The banner and token then fade out
 * while the camera is moved on each update. When the token's alpha runs out, the component sets
 * the state to 2 and removes itself from the game's components. LoadContent picks the banner by
 * language and sets the turn from indexPrime, which decides whose pad teclaA reads during the
 * selection.
 */
namespace trivia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class Comienzo : DrawableGameComponent
    {
        private ContentManager content;
        private SpriteBatch spriteBatch;
        private Texture2D comienza;
        /// <summary>
        /// Turn slot 0 to 3, derived in LoadContent from the pad held in GameTrivia.indexPrime.
        /// </summary>
        private int indexVerdad;
        private Random rand = new Random();
        /// <summary>
        /// Banner tint; its alpha starts at 0 and drives both the fade-in and the fade-out.
        /// </summary>
        private Color color = new Color(255, 255, 255, 0);
        /// <summary>
        /// Token tint; it stays invisible until the banner is fully opaque, is then set to 255, and
        /// fades after the choice.
        /// </summary>
        private Color colorFicha = new Color(255, 255, 255, 0);
        /// <summary>
        /// Index into GameTrivia.player of the token on screen and, once chosen, of the first
        /// player.
        /// </summary>
        private int ficha = 0;
        /// <summary>
        /// Counts updates since the flickering token last changed.
        /// </summary>
        private int contador = 0;
        /// <summary>
        /// Becomes true on the selecting press and switches Update from the spinning phase to the
        /// fade-out phase.
        /// </summary>
        private bool escogido = false;
        private Vector2 posFicha = new Vector2(678f, 396f);
        private float scale = 2f;

        public Comienzo(Game game)
            : base(game)
        {
            this.content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            if (GameTrivia.indexPrime == PlayerIndex.One)
            {
                this.indexVerdad = 0;
            }


            if (GameTrivia.indexPrime == PlayerIndex.Two)
            {
                this.indexVerdad = 1;
            }
            if (GameTrivia.indexPrime == PlayerIndex.Three)
            {
                this.indexVerdad = 2;
            }
            if (GameTrivia.indexPrime == PlayerIndex.Four)
            {
                this.indexVerdad = 3;
            }
            // Setting the turn here makes teclaA, called from Update, read the owning pad until a
            // first player is chosen.
            GameTrivia.partida.turno = indexVerdad;

            if (GameTrivia.idioma == "es")
            {
                this.comienza = this.content.Load<Texture2D>("Content/interfaz/comenzaraJugando");
            }
            else
            {
                this.comienza = this.content.Load<Texture2D>("Content/interfaz/comenzaraJugandoEn");
            }

            // The draw repeats until an active player comes up, so at least one of the first four
            // players must be active for this loop to end.
            ficha = rand.Next(4);
            while (!GameTrivia.player[ficha].Activo)
            {
                ficha = rand.Next(4);
            }


            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            this.comienza.Dispose();
            if (this.spriteBatch != null) this.spriteBatch.Dispose();
            this.content.Unload();
        }

        public override void Update(GameTime gameTime)
        {
            if (GameTrivia.partida.estado == 1)
            {
                if (!this.escogido)
                {
                    // Until a choice is made, the roulette advances 30 on every update.
                    GameTrivia.partida.ruletaGiro += 30f;

                    // The alpha rises by 5 per update, so it goes from 0 to exactly 255 in 51
                    // updates before the token appears.
                    if (color.A < 255)
                    {
                        color.A += 5;
                    }
                    else
                    {
                        colorFicha = new Color(255, 255, 255, 255);

                        this.contador++;

                        // Every third update after the fade-in, a new random active token is
                        // shown, which gives the flicker; it can land on the same one again.
                        if (contador == 3)
                        {
                            ficha = rand.Next(4);

                            while (!GameTrivia.player[ficha].Activo)
                            {
                                ficha = rand.Next(4);
                            }
                            contador = 0;
                        }
                        // Keyboard A goes through teclaA, which is debounced and only passes while
                        // partida.textos is empty. A or the big button on any of the four pads
                        // also selects, read directly without debounce.
                        if (GameTrivia.tecla.teclaA(gameTime) || (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.One).Buttons.BigButton == ButtonState.Pressed)|| (GamePad.GetState(PlayerIndex.Two).Buttons.BigButton == ButtonState.Pressed)|| (GamePad.GetState(PlayerIndex.Three).Buttons.BigButton == ButtonState.Pressed)|| (GamePad.GetState(PlayerIndex.Four).Buttons.BigButton == ButtonState.Pressed))
                        {
                            escogido = true;

                            // The winner is drawn again here, so it need not be the token that was
                            // on screen at the moment of the press.
                            ficha = rand.Next(4);

                            while (!GameTrivia.player[ficha].Activo)
                            {
                                ficha = rand.Next(4);
                            }

                            GameTrivia.partida.turno = ficha;
                            GameTrivia.partida.primerTurno = ficha;
                            // Snaps the roulette to one of eight values: 0, 45, 90, and so on up
                            // to 315.
                            GameTrivia.partida.ruletaGiro = rand.Next(0, 8) * 45;
                            GameTrivia.camara.valorCasilla();

                            if (GameTrivia.vibra)
                            {
                                // Rumbles the chosen player's pad; the rumble is stopped when the
                                // fade-out ends.
                                GamePad.SetVibration(GameTrivia.player[ficha].index, 0.2f, 0.2f);
                            }

                        }
                    }
                }
                else
                {
                    // The banner alpha falls by 5 per update, reaching 0 after 51 updates, before
                    // the token finishes its 63.
                    if (color.A > 0)
                    {
                        color.A -= 5;
                    }

                    if (colorFicha.A > 0)
                    {
                        // Alpha is a byte. Steps of 4 from 255 reach 3 after 63 updates, which is
                        // why the end test below is "< 4" rather than "== 0"; another subtraction
                        // would wrap to 255.
                        colorFicha.A -= 4;

                        posFicha.Y -= 1f;

                        scale += 0.1f;

                        // On every fade-out update the camera is moved, using its current view
                        // position and 20.
                        GameTrivia.camara.mueve(GameTrivia.camara.viewPosition, 20);
                    }

                    // Clears the alpha, moves the match to state 2 and removes this component, so
                    // its Update and Draw stop being called.
                    if (colorFicha.A < 4)
                    {
                        if (GameTrivia.vibra)
                        {
                            GamePad.SetVibration(GameTrivia.player[ficha].index, 0f, 0f);
                        }

                        colorFicha.A = 0;

                        GameTrivia.partida.estado = 2;

                        base.Dispose();

                        this.Game.Components.Remove(this);
                    }
                }

                base.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The sprite batch is created on the first draw, which is why UnloadContent checks it
            // for null.
            if (spriteBatch == null) spriteBatch = new SpriteBatch(GameTrivia.graphics.GraphicsDevice);

            if (GameTrivia.partida.estado == 1)
            {
                // Any exception while drawing is written to debug output, and the rest of that
                // frame's draws are skipped.
                try
                {
                    this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

                    this.spriteBatch.Draw(this.comienza, new Vector2(476f, 164f), color);

                    // The token is drawn in a fixed 256 by 256 rectangle and tinted by colorFicha,
                    // so an alpha of 0 hides it.
                    this.spriteBatch.Draw(GameTrivia.player[ficha].Imagen, new Rectangle(528, 245, 256, 256), colorFicha);

                    int random = rand.Next(5);

                    this.spriteBatch.End();
                }
                catch (Exception catchedEx)
                {
                    Debug.WriteLine(catchedEx);
                }

                base.Draw(gameTime);
            }
        }
    }
}
