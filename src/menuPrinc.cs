/*
 * Draws the game logo with a slow, random pulse in its alpha. Update alternates between a
 * brightening phase (aleat 1) and a dimming phase (aleat 2), moving alpha by one per frame within
 * 100 to 255. Each frame has a 1 in 29 chance of switching phase. Draw blends additively, so the
 * logo brightens whatever is drawn under it.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace trivia
{
    class menuPrinc : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created on the first LoadContent with root "Content" and released in UnloadContent.
        /// </summary>
        ContentManager content;
        
        Texture2D logo;

        // Piezas de música
        Song musica;

        Color colorLogo;

        int aleat;
        Microsoft.Xna.Framework.Media.VideoPlayer videoplayer = new Microsoft.Xna.Framework.Media.VideoPlayer();
        System.Random rnd = new Random();
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public menuPrinc()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // The logo starts at alpha 100, the floor of the dimming phase.
            colorLogo = new Color(255, 255, 255, 100);
            aleat = 1;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            logo = content.Load<Texture2D>("menus/logo");
        }


        /// <summary>
        /// Unload content.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }


        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if (aleat == 1)
            {
                // Alpha is a byte; this check stops it from wrapping past 255.
                if (colorLogo.A < 255)
                    colorLogo.A += 1;
                // Next(1, 30) returns 1 to 29, so a phase ends with chance 1 in 29 per frame and
                // lasts about 29 frames on average.
                if (rnd.Next(1, 30) == 1)
                    aleat = 2;
            }
            if (aleat == 2)
            {
                if (colorLogo.A > 100)
                    colorLogo.A -= 1;
                if (rnd.Next(1, 30) == 1)
                    aleat = 1;
            }

            // Passes false for coveredByOtherScreen, so the base update is never told that this
            // screen is covered.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteBlendMode.Additive);
            spriteBatch.Draw(logo, new Vector2(120, 152), colorLogo);
            spriteBatch.End();
        }


        #endregion

        #region Handle Input
        #endregion
    }
}
