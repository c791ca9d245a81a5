using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// New-record notice over the single-player results. Fades in, holds, fades out and removes
    /// itself from the game's components.
    /// </summary>
    public class Record : DrawableGameComponent
    {
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont fuente;
        string titulo;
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
            if (GameTrivia.idioma == "es")
                titulo = "¡Nuevo récord!";
            else
                titulo = "New record!";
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
                spriteBatch.DrawString(fuente, titulo, new Vector2(643 - fuente.MeasureString(titulo).X / 2, 53), colorSombra);
                spriteBatch.DrawString(fuente, titulo, new Vector2(640 - fuente.MeasureString(titulo).X / 2, 50), color);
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
