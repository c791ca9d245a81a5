using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace trivia
{
    /// <summary>
    /// Loading screen plays little animation while waiting for the
    /// actual game screens to finish loading their content.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        bool loadingIsSlow;
        bool otherScreensAreGone;

        Texture2D fondo;
        Texture2D textoCargando;
        ContentManager content;

        Color color;

        Random rand = new Random();

        float rota = 0f;

        GameScreen[] screensToLoad;

        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);

            content = new ContentManager(screenManager.Game.Services);
            // Removes game components from index 3 upward before loading new screens.
            for (int i = GameTrivia.game.Components.Count - 1; i >= 3; i--)
            {
                GameTrivia.game.Components.RemoveAt(i);
            }
            
            
        }

        public override void LoadContent()
        {
            GameTrivia.pausa = false;

            if (GameTrivia.idioma == "es")
            {
                fondo = content.Load<Texture2D>("Content/menus/fondoCargando");
            }
            else
            {
                fondo = content.Load<Texture2D>("Content/menus/fondoCargandoEn");
            }

            if (Guide.IsTrialMode)
            {
                if (GameTrivia.idioma == "es")
                {
                    textoCargando = content.Load<Texture2D>("Content/menus/cargandoTxtDemo");
                }
                else
                {
                    textoCargando = content.Load<Texture2D>("Content/menus/cargandoTxtEn");
                }
            }
            else
            {
                // In the full game one of ten loading texts, cargandoTxt1 to cargandoTxt10, is
                // chosen at random.
                textoCargando = content.Load<Texture2D>("Content/menus/cargandoTxt" + rand.Next(1, 11));
            }

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        
        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager, loadingIsSlow, screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        /// <summary>
        /// Update the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            // rota grows every update.
            rota += 0.1f;
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                // The loading screen removes itself before adding the target screens, so it is
                // never drawn on top of them.
                ScreenManager.RemoveScreen(this);
                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries in screensToLoad are skipped.
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Once the load has finished, we use ResetElapsedTime to tell
                // the  game timing mechanism that we have just finished a very
                // long frame, and that it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            

            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            
            if (loadingIsSlow)
            {
                // The background alpha is random each frame, from 1 to 199, which makes it flicker
                // while loading.
                color = new Color(255, 255, 255, rand.Next(1, 200));

                ScreenManager.SpriteBatch.Begin();

                ScreenManager.SpriteBatch.Draw(fondo, Vector2.Zero, color);

                // The loading text overlay is drawn in Spanish, and in the trial in English too.
                if (GameTrivia.idioma == "es" || Guide.IsTrialMode)
                {
                    ScreenManager.SpriteBatch.Draw(textoCargando, new Vector2(220, 454), Color.White);
                }
                
                ScreenManager.SpriteBatch.End();
            }
            
           base.Draw(gameTime);
        }
    }
}
