/*
 * Lets one pad or the keyboard type a line of text by moving a cursor over a five-by-ten grid of
 * characters, drawn on a dark panel with the text and a help line. Update reads raw states each
 * frame, turns the four action buttons into one action per press and moves the cursor with a 200
 * ms repeat. Draw shows the current Text and the grid. Accepting writes Text into one of
 * GameTrivia.partida's fallo fields, chosen by penitenciaSet.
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
    /// On-screen keyboard for the penalties of menuJuego. Stick, D-pad or arrows move over the
    /// letters, A adds one, X deletes the last, Start or Enter accepts into partida.fallo1..4 (by
    /// penitenciaSet), B or Escape cancels; both turn it off and give the menu its input back.
    /// </summary>
    public class OnscreenKeyboard : DrawableGameComponent
    {
        /// <summary>
        /// The pad that is read; the keyboard is read as well, whatever this value is.
        /// </summary>
        public PlayerIndex Player = PlayerIndex.One;
        /// <summary>
        /// Public, so it can be set before the keyboard opens to start from existing text.
        /// </summary>
        public string Text = string.Empty;
        public int MaxLength = 100;
        /// <summary>
        /// Selects fallo1 to fallo4; any other value closes on accept without writing anything.
        /// </summary>
        public int penitenciaSet;

        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont fuente;
        SpriteFont fuenteMini;
        Texture2D negro;
        string ayuda;

        /// <summary>
        /// The last key of the last row is the space, drawn as "_".
        /// </summary>
        string[] filas = new string[] { "1234567890", "abcdefghij", "klmnñopqrs", "tuvwxyzáéí", "óúü¿?¡!., " };
        /// <summary>
        /// The cursor starts on the second row at column 0, the letter "a". Every row must hold
        /// exactly ten characters, since column wrapping uses 10, not the row length.
        /// </summary>
        int fila = 1, columna = 0;

        /// <summary>
        /// A, X, Start and B act only once every button has been let go, so the press that opened
        /// the keyboard is not taken, and the one that closes it does not reach the menu.
        /// </summary>
        bool suelto = false, terminado = false;

        public OnscreenKeyboard(Game game)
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
                ayuda = "A: escribir   X: borrar   Start/Intro: aceptar   B/Esc: cancelar";
            else
                ayuda = "A: type   X: delete   Start/Enter: accept   B/Esc: cancel";
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            content.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// A held direction repeats every 200 ms, as teclado does.
        /// </summary>
        bool Mueve(bool pulsado, GameTime gameTime)
        {
            // tiempoTecla is shared static state, so the four directions share one timer: after
            // one moves, the others fail this test for 200 ms, and holding Up and Right moves only
            // up in that frame.
            if (pulsado && GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
            {
                GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                return true;
            }
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState pad = GamePad.GetState(Player);
            // Keys.A types the highlighted character, not the letter a; keyboard and pad are ORed,
            // so either one can act.
            bool letra = teclado.IsKeyDown(Keys.A) || pad.Buttons.A == ButtonState.Pressed;
            bool borra = teclado.IsKeyDown(Keys.X) || pad.Buttons.X == ButtonState.Pressed;
            bool acepta = teclado.IsKeyDown(Keys.Enter) || pad.Buttons.Start == ButtonState.Pressed;
            bool cancela = teclado.IsKeyDown(Keys.Escape) || pad.Buttons.B == ButtonState.Pressed;

            // Disabling waits for the frame in which all four action inputs are up.
            if (!letra && !borra && !acepta && !cancela)
            {
                suelto = true;
                if (terminado)
                {
                    Enabled = false;
                    GameTrivia.screenManager.Enabled = true;
                }
            }
            else if (suelto && !terminado)
            {
                suelto = false;
                // When several are held, accept wins over cancel, cancel over typing and typing
                // over deleting; suelto is cleared first, so each press runs one action.
                if (acepta)
                {
                    if (penitenciaSet == 1) GameTrivia.partida.fallo1 = Text;
                    if (penitenciaSet == 2) GameTrivia.partida.fallo2 = Text;
                    if (penitenciaSet == 3) GameTrivia.partida.fallo3 = Text;
                    if (penitenciaSet == 4) GameTrivia.partida.fallo4 = Text;
                    terminado = true;
                }
                else if (cancela)
                    terminado = true;
                else if (letra && Text.Length < MaxLength)
                    Text += filas[fila][columna];
                else if (borra && Text.Length > 0)
                    Text = Text.Substring(0, Text.Length - 1);
                // Hidden at once, but still enabled until release, so it keeps holding the input
                // while the button is down.
                if (terminado)
                    Visible = false;
            }

            if (!terminado)
            {
                // Adding filas.Length - 1 before the modulo keeps the index positive: from row 0,
                // Up goes to row 4.
                if (Mueve(teclado.IsKeyDown(Keys.Up) || pad.DPad.Up == ButtonState.Pressed || pad.ThumbSticks.Left.Y > 0.5f, gameTime))
                    fila = (fila + filas.Length - 1) % filas.Length;
                if (Mueve(teclado.IsKeyDown(Keys.Down) || pad.DPad.Down == ButtonState.Pressed || pad.ThumbSticks.Left.Y < -0.5f, gameTime))
                    fila = (fila + 1) % filas.Length;
                // Left from column 0 gives (0 + 9) % 10 = 9, the last column.
                if (Mueve(teclado.IsKeyDown(Keys.Left) || pad.DPad.Left == ButtonState.Pressed || pad.ThumbSticks.Left.X < -0.5f, gameTime))
                    columna = (columna + 9) % 10;
                if (Mueve(teclado.IsKeyDown(Keys.Right) || pad.DPad.Right == ButtonState.Pressed || pad.ThumbSticks.Left.X > 0.5f, gameTime))
                    columna = (columna + 1) % 10;
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            try
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                spriteBatch.Draw(negro, new Rectangle(190, 140, 900, 440), new Color(255, 255, 255, 230));
                // The text being typed, its end kept in view, with a caret.
                string texto = Text + "|";
                // The caret is added before trimming, and characters are dropped from the front
                // until the line is at most 840 pixels wide, so the newest typing stays in view.
                while (fuente.MeasureString(texto).X > 840)
                    texto = texto.Substring(1);
                spriteBatch.DrawString(fuente, texto, new Vector2(220, 165), Color.White);
                for (int f = 0; f < filas.Length; f++)
                {
                    for (int c = 0; c < 10; c++)
                    {
                        string tecla = filas[f][c] == ' ' ? "_" : filas[f][c].ToString();
                        Color color = (f == fila && c == columna) ? Color.Yellow : Color.White;
                        Vector2 tamano = fuente.MeasureString(tecla);
                        // Key centres are 72 pixels apart from x 330 and 56 apart from y 252; half
                        // the measured size is subtracted to centre each glyph on its point.
                        spriteBatch.DrawString(fuente, tecla, new Vector2(330 + c * 72 - tamano.X / 2, 252 + f * 56 - tamano.Y / 2), color);
                    }
                }
                spriteBatch.DrawString(fuenteMini, ayuda, new Vector2(640 - fuenteMini.MeasureString(ayuda).X / 2, 530), Color.White);
                spriteBatch.End();
            }
            catch (Exception ex)
            {
                // A drawing failure is written to debug output and not rethrown.
                Debug.WriteLine(ex);
            }
            base.Draw(gameTime);
        }
    }
}
