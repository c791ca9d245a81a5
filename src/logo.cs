/*
 * A start-up screen that plays a video once over the full screen and then hands over to the menus.
 * LoadContent creates its own content manager and starts playback. Update pauses the player while
 * the Guide is visible, resumes it afterward, and steps the shared engine. Once the player reports
 * Stopped, Update removes this screen and installs a splash screen component, a background screen
 * and the main menu. Draw stretches the current video frame to 1280x720. UnloadContent releases
 * the player, this screen's content and the shared renderer and lighting state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using SynapseGaming.LightingSystem.Rendering;

namespace trivia
{
    class logo : GameScreen
    {      
        ContentManager content;
        SpriteFont gameFont;
        Random random = new Random();
        Texture2D logoIXDATEC;
        Video video;
        VideoPlayer videoplayer = new VideoPlayer();
      
        /// <summary>
        /// Holds only the seconds component of total game time, 0 to 59; at 75 seconds it is 15.
        /// </summary>
        int tiempoAntiguo;
        
        void PrepareDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Asks that render targets keep their contents when set, instead of being discarded.
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PreserveContents;
        }

        public logo(GameTime gameTime)
        {

            tiempoAntiguo = gameTime.TotalGameTime.Seconds;

            // The screen appears at once and fades out over two seconds.
            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(2);
        }

        public override void LoadContent()
        {
          

            // Creating the manager only when absent lets LoadContent run again without replacing
            // it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
        
            gameFont = content.Load<SpriteFont>("gamefont");
            video = content.Load<Video>("logoEOIlucecitas");
            videoplayer.Play(video);
            videoplayer.IsLooped = false;
        }

        public override void UnloadContent()
        {
            // Besides the video player and the content, this unloads the shared renderer and
            // lighting state and clears the scene environment.
            videoplayer.Dispose();
            content.Unload();
            GameTrivia.renderManager.Unload();
            GameTrivia.lightingSystemManager.Unload();
            GameTrivia.environment = null;
        }
      
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if (!Guide.IsVisible)
            {
                if (videoplayer.State==MediaState.Paused)
                {
                    videoplayer.Resume();
                }
            }
            else
            {
                videoplayer.Pause();
            }

            GameTrivia.engine.Update();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Stops the game loop from treating the time spent in this update as lag to catch up
            // on.
            ScreenManager.Game.ResetElapsedTime();


            // Playback is not looped, so Stopped is reached when the video ends.
            if (videoplayer.State == MediaState.Stopped)
            {
                this.ScreenManager.RemoveScreen(this);
                GameTrivia.splashScreenGameComponent = new SplashScreenGameComponent(GameTrivia.game, GameTrivia.graphics);
                this.ScreenManager.Game.Components.Add(GameTrivia.splashScreenGameComponent);
                this.ScreenManager.AddScreen(new BackgroundScreen(), null);
                this.ScreenManager.AddScreen(new MainMenuScreen(), null);

            }
        }
      
        public override void Draw(GameTime gameTime)
        {

            // Uses the screen manager's SpriteBatch.
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            this.ScreenManager.GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Stretches the frame to 1280x720 whatever the video's own size.
            spriteBatch.Draw(videoplayer.GetTexture(), new Rectangle(0, 0, 1280, 720), Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
            // During a transition the back buffer is darkened more as TransitionAlpha falls; at
            // full alpha (255) no fade is applied.
            if (TransitionPosition > 0)
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        
    }
}
