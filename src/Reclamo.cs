using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace trivia
{
    /// <summary>
    /// Popup purchase prompt. It cross-fades three textures in turn, and Escape or gamepad B exits
    /// the whole game.
    /// </summary>
    class Reclamo : MenuScreen
    {
        #region Fields
        GameScreen screen;
        public GameScreen pantalla
        {
            get
            {
                return screen;
            }
            set
            {
                screen = value;
            }
        }
        SpriteBatch spriteBatch;
        Texture2D fondo;
        bool patas = true;
        #region parpadeo
        Texture2D re1, re2, re3, tex1, tex2;
        /// <summary>
        /// Only the alpha changes. It fades tex1 out over tex2.
        /// </summary>
        Color color = new Color(255, 255, 255, 255);
        /// <summary>
        /// Selects the current texture pair and cycles through 1, 2 and 3.
        /// </summary>
        int parActual = 1;
        #endregion
        ContentManager content;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public Reclamo()
            : base("Paused")
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.

            IsPopup = true;
        }


        #endregion

        #region Load

        public override void LoadContent()
        {

            // The ContentManager is created only once, so calling LoadContent again reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // The Spanish background loads only when idioma is exactly "es". Any other value gets
            // the English one.
            if (GameTrivia.idioma == "es")
            {
                fondo = content.Load<Texture2D>("reclamo");

            }
            else
            {
                fondo = content.Load<Texture2D>("reclamoEn");
            }
            re1 = content.Load<Texture2D>("re1");
            re2 = content.Load<Texture2D>("re2");
            re3 = content.Load<Texture2D>("re3");
            // The starting pair matches parActual = 1.
            tex1 = re1;
            tex2 = re2;




        }
        #endregion

        #region Update
        /// <summary>
        /// HandleInput is overridden empty, so the menu keys do nothing here. Only the keys checked
        /// in this method act.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // Alpha drops by one each update. After 254 updates it reaches 1, then resets to 255
            // and the next pair starts. At 60 updates a second, that is about 4.2 s per pair.
            color.A -= 1;
            // Resetting at 1 keeps the byte from wrapping below zero.
            if (color.A == 1)
            {
                parActual++;
                if (parActual == 4)
                {
                    parActual = 1;
                }
                // Each pair puts the previous back texture in front. The texture left showing at
                // the end of one fade therefore starts the next fade, and the picture never jumps.
                switch (parActual)
                {
                    case 1:
                        tex1 = re1;
                        tex2 = re2;
                        break;
                    case 2:
                        tex1 = re2;
                        tex2 = re3;
                        break;
                    case 3:
                        tex1 = re3;
                        tex2 = re1;
                        break;
                }
                color.A = 255;
            }
            GameTrivia.tecla.teclaXCompra(gameTime);
            // Only the gamepad at GameTrivia.indexPrime is read.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) || (GamePad.GetState(GameTrivia.indexPrime).Buttons.B == ButtonState.Pressed))
            {
                Thread.Sleep(200);
                ScreenManager.Game.Exit();
            }
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {

        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        private void OnCancel()
        {
            if (GameTrivia.pausa)
            {
                GameTrivia.pausa = false;
            }
            // Removes the screen at once, without the transition-off time.
            ScreenManager.RemoveScreen(this);
        }

        void avanzarEntrySelected(object sender, PlayerIndexEventArgs e)
        {

        }

        void retrocederEntrySelected(object sender, PlayerIndexEventArgs e)
        {

        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Removes whatever screen was stored through pantalla, so pantalla must be set first.
            ScreenManager.RemoveScreen(screen);

            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {

            // The SpriteBatch is created on the first draw and then reused.
            if (spriteBatch == null)
            {
                spriteBatch = new SpriteBatch(ScreenManager.GraphicsDevice);
            }
            spriteBatch.Begin();

            // Draw order matters here. The opaque back texture goes first, then the faded front
            // one over it.
            spriteBatch.Draw(fondo, Vector2.Zero, Color.White);
            spriteBatch.Draw(tex2, new Vector2(635, 151), Color.White);
            spriteBatch.Draw(tex1, new Vector2(635, 151), color);
            spriteBatch.End();
            // Draws any menu entries over the prompt.
            base.Draw(gameTime);

        }


        #endregion


    }
}
