/*
 * Shows a full-screen help picture over the game and pages through it. Update reads Enter, or the
 * A button on any of the four pads, to step fondo from 1 to 7 and wrap to 1. It reads Escape, or
 * B, to remove the screen. Draw loads the texture named after fondo on every frame, adding an "en"
 * suffix unless GameTrivia.idioma is "es". HandleInput is empty, so paging depends only on the
 * direct polling in Update.
 */
#region Using Statements
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
#endregion

namespace trivia
{
    /// <summary>
    /// The help screen comes up over the top of the game,
    /// showing the help pages one after another.
    /// </summary>
    class AyudaMenuScreen : MenuScreen
    {
        #region Fields
        /// <summary>
        /// Screen that ConfirmQuitMessageBoxAccepted removes before the main menu loads; it is set
        /// through pantalla.
        /// </summary>
        private GameScreen screen;

        SpriteBatch spriteBatch;

        /// <summary>
        /// Number of the help page on screen, starting at 1; Draw builds the texture asset name
        /// from it.
        /// </summary>
        int fondo;
        
        #endregion

        #region Properties

        public GameScreen pantalla
        {
            get { return screen; }
            set { screen = value; }
        }
      
        #endregion


        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public AyudaMenuScreen():base("Paused")
        {
            // Flag that there is no need for the game to transition
            // off when the help screen is on top of it.
            IsPopup = true;

            fondo = 1;
            
            // Blocks the calling thread for 200 ms before the constructor returns; nothing updates
            // or draws during that pause.
            System.Threading.Thread.Sleep(200);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The key and buttons are read as held, not as new presses, so while one stays down
            // the 200 ms sleep below sets the paging rate.
            if (Keyboard.GetState().IsKeyDown(Keys.Enter) || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || 
                GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed || 
                GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
            {
                // Both language branches step the page the same way; for example fondo 7 becomes 8
                // and wraps back to 1, giving seven pages.
                if (GameTrivia.idioma == "es")
                {
                    System.Threading.Thread.Sleep(200);
                    fondo++;
                    if (fondo > 7)
                    {
                        fondo = 1;
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                    fondo++;
                    if (fondo > 7)
                    {
                        fondo = 1;
                    }
                }
            }
            // Checked after the paging block, so holding Enter and Escape together first turns a
            // page and then closes the screen.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed ||
                GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed)
            {
                System.Threading.Thread.Sleep(200);
                ScreenManager.RemoveScreen(this);
            }
        }

        #endregion


        #region Handle Input

        public override void HandleInput(InputState input)
        {
        }

        /// <summary>
        /// Clears the game-wide pause flag before removing this screen, while the Escape path in
        /// Update removes the screen without touching GameTrivia.pausa.
        /// </summary>
        void OnCancel()
        {
            if (GameTrivia.pausa == true)
            {
                GameTrivia.pausa = false;
            }
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Steps fondo forward within 1 to 3: from 3 it reaches 4 and wraps to 1.
        /// </summary>
        void avanzarEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            fondo++;
            if (fondo == 4)
            {
                fondo = 1;
            }
        }

        /// <summary>
        /// Steps fondo back within 1 to 3: from 1 it reaches 0 and wraps to 3.
        /// </summary>
        void retrocederEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            fondo--;
            if (fondo == 0)
            {
                fondo = 3;
            }
        }

        /// <summary>
        /// Removes the screen held in pantalla, then loads a new background and main menu through
        /// LoadingScreen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.RemoveScreen(screen);
            LoadingScreen.Load(ScreenManager, false, null,
                                   new BackgroundScreen(),
                                   new MainMenuScreen());
        }
        #endregion

        #region Draw


        /// <summary>
        /// Draws the help screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Created on the first Draw and reused on every later frame.
            if (spriteBatch == null)
            {
                spriteBatch = new SpriteBatch(this.ScreenManager.GraphicsDevice);
            }

            spriteBatch.Begin();
            if (GameTrivia.idioma == "es")
            {
                // Content.Load runs each frame, and the game's content manager returns the texture
                // it already loaded. Page 3 loads "ayuda/ayuda3" in Spanish and "ayuda/ayuda3en"
                // otherwise.
                spriteBatch.Draw(this.ScreenManager.Game.Content.Load<Texture2D>("ayuda/ayuda" + fondo.ToString()), Vector2.Zero, Color.White);
            }
            else 
            {
                spriteBatch.Draw(this.ScreenManager.Game.Content.Load<Texture2D>("ayuda/ayuda" + fondo.ToString() + "en"), Vector2.Zero, Color.White);
            }
            spriteBatch.End();
            
            base.Draw(gameTime);
        }


        #endregion
    }
}
