/*
 * A menu item holding a label, optional help text, an optional icon asset name and an enabled
 * flag, which a MenuScreen updates and draws each frame and selects through OnSelectEntry, which
 * raises Selected. Update moves selectionFade toward 1 while the item is selected and toward 0
 * otherwise, and plays a sound cue on the frame the selection arrives. Draw uses that fade to
 * enlarge the label and icon, and adds a bar and the help text only on the selected item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace trivia
{
    /// <summary>
    /// Entry of a menu screen.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Starts true so no cue plays if the entry is already selected on its first update; Update
        /// clears it whenever the entry is unselected, so the cue plays once each time selection
        /// returns.
        /// </summary>
        bool cambio = true;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        string text;

        public string TextoAyuda
        {
            get { return textoAyuda; }
            set { textoAyuda = value; }
        }
        string textoAyuda = string.Empty;

        Texture2D barra;

        public bool Activo
        {
            get { return activo; }
            set { activo = value; }
        }
        /// <summary>
        /// Draw uses this to choose grey (150,150,150) instead of the white or lemon chiffon
        /// colours.
        /// </summary>
        bool activo = true;

        /// <summary>
        /// Ranges from 0 to 1 and drives the scale in Draw.
        /// </summary>
        float selectionFade;

        public string Imagen
        {
            get { return img; }
            set { img = value; }
        }
        string img = string.Empty;

        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuEntry(string text)
        {
            this.text = text;
            this.barra = GameTrivia.game.Content.Load<Texture2D>("menus/barraNegra");
        }

        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {

            // Fades at four units per second; at 60 frames per second the step is about 0.067, so
            // a full fade takes a quarter of a second.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
            {
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
                if (!cambio)
                {
                    GameTrivia.soundBank.PlayCue("efecto_1");
                    cambio = true;
                }
            }
            else
            {
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
                cambio = false;
            }
        }

        public virtual void Draw(MenuScreen screen, Vector2 position,
                                           bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in white, otherwise lemon chiffon.
            Color color;

            if (activo)
            {
                if (isSelected)
                {
                    color = Color.White;

                }
                else
                {
                    color = Color.LemonChiffon;
                }
            }
            else
            {
                color = new Color(150, 150, 150);
            }
            float pulsate = 10.1f;
            // Equals 1 + 0.505 * selectionFade, so a fully selected entry is drawn about 1.5 times
            // larger.
            float scale = 1 + pulsate * 0.05f * selectionFade;
            // Alpha comes from the screen's transition so entries fade in and out with their
            // screen.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;
            SpriteFont font2 = screenManager.Font2;

            // Origin at mid-height on the left, so position.Y is the text's vertical centre and
            // scaling grows the text rightward and symmetrically up and down.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);


            if (isSelected)
            {
                spriteBatch.Draw(barra, new Vector2(0, position.Y), color);

                if (img != string.Empty)
                {
                    // The icon is loaded by asset name on every draw and centred on x = 727
                    // through its (14, 14) origin.
                    spriteBatch.Draw(GameTrivia.game.Content.Load<Texture2D>(img),
                new Vector2(727, position.Y),
                null, new Color((byte)255, (byte)255, (byte)255, color.A),
                0, new Vector2(14, 14), scale, SpriteEffects.None, 0);
                    // Moves the label 30 pixels right whenever an icon is set.
                    position.X = position.X + 30;
                }

                if (textoAyuda != string.Empty && GameTrivia.ayudaEnPantalla)
                {
                    // Right-aligns the help text so it ends at x = 690; for text 200 pixels wide
                    // the white copy starts at 490. The two black copies, offset one pixel
                    // down-right and one up-left, form an outline behind it.
                    spriteBatch.DrawString(font2, textoAyuda, new Vector2(691 - font2.MeasureString(textoAyuda).X,
                  position.Y - 4), new Color(0, 0, 0, 200));
                    spriteBatch.DrawString(font2, textoAyuda, new Vector2(689 - font2.MeasureString(textoAyuda).X,
                              position.Y - 6), new Color(0, 0, 0, 200));
                    spriteBatch.DrawString(font2, textoAyuda, new Vector2(690 - font2.MeasureString(textoAyuda).X,
                              position.Y - 5), Color.White);
                }
            }
            else
            {
                if (img != string.Empty)
                {
                    spriteBatch.Draw(GameTrivia.game.Content.Load<Texture2D>(img),
                                new Vector2(727, position.Y),
                                null, new Color((byte)255, (byte)255, (byte)255, color.A),
                                0, new Vector2(14, 14), scale, SpriteEffects.None, 0);
                    position.X = position.X + 30;
                }
            }

            // Shadow copy two pixels down and right, at the same scale, drawn before the label so
            // the label lies on top.
            spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y + 2),
                                   new Color(0, 0, 0, 150), 0, origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position, color, 0, origin, scale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(MenuScreen screen)
        {
            // One line of the font, regardless of the selection scale.
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
