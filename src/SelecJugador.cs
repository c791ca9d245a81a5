/*
 * Lets the player in turn pick a rival for a card and applies the card's effect, reading and
 * writing the shared GameTrivia.partida and GameTrivia.player in place. Update first moves
 * otroPlayer off the player in turn or an inactive player, then handles the arrows and A. Draw
 * shows the current rival in a panel for as long as the choice is open.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// While estado is 2 and escogePlayer is set, the player in turn picks a rival for the card in
    /// use: left/right step partida.otroPlayer over the other active players, A confirms.
    /// </summary>
    public class SelecJugador : DrawableGameComponent
    {
        /// <summary>
        /// Own content manager, so UnloadContent frees only this component's fonts and texture.
        /// </summary>
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont fuente;
        SpriteFont fuenteMini;
        Texture2D negro;
        string titulo, ayuda;

        public SelecJugador(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            fuente = content.Load<SpriteFont>("Content/gamefont2");
            fuenteMini = content.Load<SpriteFont>("Content/arial3");
            negro = content.Load<Texture2D>("Content/negro");
            if (GameTrivia.idioma == "es")
            {
                titulo = "Escoge un jugador";
                ayuda = "Izquierda/derecha para cambiar, A para aceptar.";
            }
            else
            {
                titulo = "Choose a player";
                ayuda = "Left/right to change, A to accept.";
            }
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            content.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// Moves otroPlayer by paso (1 or -1) until it is another active player.
        /// </summary>
        void Siguiente(int paso)
        {
            do
            {
                // Adding 4 keeps the sum non-negative before the modulo: with otroPlayer 0 and
                // paso -1 it gives (0 - 1 + 4) % 4 = 3, so the index wraps over four player slots
                // in both directions.
                GameTrivia.partida.otroPlayer = (GameTrivia.partida.otroPlayer + paso + 4) % 4;
            }
            while (GameTrivia.partida.otroPlayer == GameTrivia.partida.turno || !GameTrivia.player[GameTrivia.partida.otroPlayer].Activo);
        }

        public override void Update(GameTime gameTime)
        {
            if (!GameTrivia.pausa && GameTrivia.partida.estado == 2 && GameTrivia.partida.escogePlayer)
            {
                // The card sets otroPlayer to 0, which may be the player in turn.
                if (GameTrivia.partida.otroPlayer == GameTrivia.partida.turno || !GameTrivia.player[GameTrivia.partida.otroPlayer].Activo)
                    Siguiente(1);

                // Both checks run, so left and right in one frame step back and then forward again
                // to the same rival.
                if (GameTrivia.tecla.Izquierda(gameTime))
                    Siguiente(-1);
                if (GameTrivia.tecla.Derecha(gameTime))
                    Siguiente(1);

                // A only has an effect when yo.Objeto is 1, 5 or 4; with any other card every
                // field stays as it is.
                if (GameTrivia.tecla.teclaA(gameTime))
                {
                    jugador yo = GameTrivia.player[GameTrivia.partida.turno];
                    jugador otro = GameTrivia.player[GameTrivia.partida.otroPlayer];
                    switch (yo.Objeto)
                    {
                        case 1: // Cambio de posición: swaps squares; explosionCambio returns to 2.
                            // The temporary holds yo's square for the swap; then clearing the card
                            // and usaObjeto and setting estado to 7 ends the choice, since Update
                            // acts only at estado 2.
                            int casilla = yo.Casilla;
                            yo.Casilla = otro.Casilla;
                            otro.Casilla = casilla;
                            yo.Objeto = 0;
                            GameTrivia.partida.usaObjeto = false;
                            GameTrivia.partida.estado = 7;
                            break;
                        case 5: // Quitar: the rival loses its card.
                            otro.Objeto = 0;
                            yo.Objeto = 0;
                            GameTrivia.partida.usaObjeto = false;
                            GameTrivia.partida.estado = 7;
                            break;
                        case 4: // Roba X2: Dados takes the points from otroPlayer at the roll.
                            // The estado and the card stay as they are, so this component stops
                            // acting while otroPlayer keeps the chosen rival.
                            GameTrivia.partida.escogePlayer = false;
                            break;
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The otroPlayer != turno test keeps the panel from ever showing the player in turn as
            // the rival.
            if (!GameTrivia.pausa && GameTrivia.partida.estado == 2 && GameTrivia.partida.escogePlayer && GameTrivia.partida.otroPlayer != GameTrivia.partida.turno)
            {
                try
                {
                    jugador otro = GameTrivia.player[GameTrivia.partida.otroPlayer];
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    // The 500 × 380 panel is drawn with alpha 200 of 255 so the board shows
                    // through; the texts are centred on x = 640 by subtracting half their measured
                    // width.
                    spriteBatch.Draw(negro, new Rectangle(390, 150, 500, 380), new Color(255, 255, 255, 200));
                    spriteBatch.DrawString(fuente, titulo, new Vector2(640 - fuente.MeasureString(titulo).X / 2, 170), Color.Yellow);
                    // The 192-pixel portrait starts at 544, so its centre is 544 + 96 = 640; the
                    // arrows at 480 and 784 sit on either side of it.
                    spriteBatch.Draw(otro.Imagen, new Rectangle(544, 220, 192, 192), Color.White);
                    spriteBatch.DrawString(fuente, "<", new Vector2(480, 300), Color.White);
                    spriteBatch.DrawString(fuente, ">", new Vector2(784, 300), Color.White);
                    spriteBatch.DrawString(fuente, otro.Nombre, new Vector2(640 - fuente.MeasureString(otro.Nombre).X / 2, 425), Color.White);
                    spriteBatch.DrawString(fuenteMini, ayuda, new Vector2(640 - fuenteMini.MeasureString(ayuda).X / 2, 480), Color.White);
                    spriteBatch.End();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
            }
            base.Draw(gameTime);
        }
    }
}
