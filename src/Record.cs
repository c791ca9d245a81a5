/*
 * Fades a title and a smaller line of text in and out, centred on x 640, each drawn twice over a
 * dark shadow a few pixels down and to the right. Its life is counted in Update calls, not in
 * time, and when the count ends it removes itself from Game.Components and disposes. A subclass
 * may set titulo, texto and altura; titulo gets its default only while it is left null.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// New-record notice over the single-player results. Fades in, holds, fades out and removes
    /// itself from the game's components. UltTurnos is the same notice with its own texts.
    /// </summary>
    public class Record : DrawableGameComponent
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont fuente, fuenteMini;
        /// <summary>
        /// texto starts empty, so the base notice shows only its title line.
        /// </summary>
        protected string titulo, texto = string.Empty;
        protected int altura = 50;
        /// <summary>
        /// Both colours start fully transparent; the shadow copies this alpha every update, so the
        /// two fade together.
        /// </summary>
        Color color = new Color(255, 255, 255, 0);
        Color colorSombra = new Color(0, 0, 0, 0);
        int contador = 0;

        public Record(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            fuente = content.Load<SpriteFont>("Content/gamefont3");
            fuenteMini = content.Load<SpriteFont>("Content/gamefont2");
            if (titulo == null)
                titulo = GameTrivia.idioma == "es" ? "¡Nuevo récord!" : "New record!";
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            content.Unload();
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // 51 frames of +5 fade it in, 120 frames hold it, 51 frames of -5 fade it out: about 3.7 s.
            contador++;
            // color.A is a byte: 51 steps of 5 reach exactly 255, and 51 steps back reach exactly
            // 0, so changing the step or the counts would make it wrap.
            if (contador <= 51)
                color.A += 5;
            else if (contador > 171)
                color.A -= 5;
            colorSombra.A = color.A;

            if (contador == 222)
            {
                Game.Components.Remove(this);
                Dispose();
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            try
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                // The title's shadow is offset by 3 pixels, the smaller text's by 2.
                spriteBatch.DrawString(fuente, titulo, new Vector2(643 - fuente.MeasureString(titulo).X / 2, altura + 3), colorSombra);
                spriteBatch.DrawString(fuente, titulo, new Vector2(640 - fuente.MeasureString(titulo).X / 2, altura), color);
                spriteBatch.DrawString(fuenteMini, texto, new Vector2(642 - fuenteMini.MeasureString(texto).X / 2, altura + 62), colorSombra);
                spriteBatch.DrawString(fuenteMini, texto, new Vector2(640 - fuenteMini.MeasureString(texto).X / 2, altura + 60), color);
                spriteBatch.End();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
            base.Draw(gameTime);
        }
    }
}
