/*
 * Holds the match with a message box while partida.textos has text. Draw wraps the text with Parte
 * and draws it centred with a prompt. Update clears partida.textos when A is pressed, and clearing
 * it is what hides the box and lets the match go on.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace trivia
{
    /// <summary>
    /// Shows partida.textos (right/wrong/owner/penalty messages) while it is not empty, and empties
    /// it when the player in turn presses A. Everything else in the match waits for it.
    /// </summary>
    public class Textos : DrawableGameComponent
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont fuente;
        SpriteFont fuenteMini;
        Texture2D negro;
        string pulsa;

        public Textos(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            fuente = content.Load<SpriteFont>("Content/gamefont");
            fuenteMini = content.Load<SpriteFont>("Content/arial3");
            negro = content.Load<Texture2D>("Content/negro");
            if (GameTrivia.idioma == "es")
                pulsa = "Pulsa A para continuar.";
            else
                pulsa = "Press A to continue.";
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            content.Unload();
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // teclaA ignores A while a text is shown, so the key is read here, with the same 200 ms
            // spacing; Enter stays with the pause menu.
            if (!GameTrivia.pausa && GameTrivia.partida.textos != string.Empty)
            {
                // Only the gamepad of the player in turn counts, while the keyboard's A counts for
                // anyone.
                GamePadState pad = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
                // The spacing uses the shared GameTrivia.tiempoTecla: after a press at 1000 ms, a
                // press at 1150 is ignored and one at 1201 clears the text.
                if ((Keyboard.GetState().IsKeyDown(Keys.A) || pad.Buttons.A == ButtonState.Pressed) && GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    // Storing the time keeps an A that is still held from being read again as a
                    // new press for the next 200 ms.
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    GameTrivia.partida.textos = string.Empty;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Splits the text into lines no wider than ancho.
        /// </summary>
        string Parte(string texto, float ancho)
        {
            string resultado = string.Empty, linea = string.Empty;
            foreach (string palabra in texto.Split(' '))
            {
                // This is a greedy wrap. A word moves to a new line only when the line is not
                // empty and the word would pass ancho, so a word wider than ancho gets a line of
                // its own, unbroken.
                if (linea != string.Empty && fuente.MeasureString(linea + " " + palabra).X > ancho)
                {
                    resultado += linea + "\n";
                    linea = palabra;
                }
                else
                    linea = linea == string.Empty ? palabra : linea + " " + palabra;
            }
            return resultado + linea;
        }

        public override void Draw(GameTime gameTime)
        {
            if (!GameTrivia.pausa && GameTrivia.partida.textos != string.Empty)
            {
                try
                {
                    // A width of 760 leaves 40 pixels on each side inside the 840-wide panel,
                    // which runs from 220 to 1060 around 640. The wrap is redone every frame.
                    string texto = Parte(GameTrivia.partida.textos, 760);
                    Vector2 tamano = fuente.MeasureString(texto);
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    // The panel starts 20 pixels above the text, which is centred on y = 300, and
                    // is tamano.Y + 80 high, leaving room below for the prompt at 310 + tamano.Y /
                    // 2.
                    spriteBatch.Draw(negro, new Rectangle(220, 300 - (int)tamano.Y / 2 - 20, 840, (int)tamano.Y + 80), new Color(255, 255, 255, 200));
                    // The black copy, offset 2 pixels right and down and drawn first, gives the
                    // white text a shadow.
                    spriteBatch.DrawString(fuente, texto, new Vector2(642 - tamano.X / 2, 302 - tamano.Y / 2), Color.Black);
                    spriteBatch.DrawString(fuente, texto, new Vector2(640 - tamano.X / 2, 300 - tamano.Y / 2), Color.White);
                    spriteBatch.DrawString(fuenteMini, pulsa, new Vector2(640 - fuenteMini.MeasureString(pulsa).X / 2, 310 + tamano.Y / 2), Color.Yellow);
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
