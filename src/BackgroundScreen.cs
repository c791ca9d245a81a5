/*
 * Draws the animated backdrop that sits behind the menus: a background image, three additively
 * blended light layers scrolling at different speeds, a sweeping bar, a pulsing logo, a looping
 * video, and trial-mode and big-button overlays. LoadContent must run before Update or Draw,
 * because it creates the content manager, the textures and the video player that both of them use.
 * Update advances every animation counter once per call, and Draw only reads those counters, so
 * animation speed follows the update rate. Update also sets the shared GameTrivia.bigButton flag,
 * which Draw reads afterwards.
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
using Microsoft.Xna.Framework.Storage;
#endregion
namespace trivia
{
    class BackgroundScreen : GameScreen
    {
        private ContentManager content;

        Texture2D backgroundTexture, luz1, luz2, luz3, barra, negroTextos, logo, compra, des, bigButton;
        Texture2D[] compras;
        /// <summary>
        /// Horizontal offsets in pixels for the three light layers and the bar; aleat is 1 while
        /// the logo brightens and 2 while it dims.
        /// </summary>
        int pos1Luz, pos2Luz, pos3Luz, posBarra, aleat;
        /// <summary>
        /// Fractional accumulators for the two slower lights, so steps of 0.5 and 0.2 pixels build
        /// up before they are truncated into pos2Luz and pos3Luz.
        /// </summary>
        float floatLuz2, floatLuz3;
        /// <summary>
        /// The alpha of colorCom1 fades the trial purchase text, and the alpha of colorLogo pulses
        /// the logo between 100 and 255.
        /// </summary>
        Color colorCom1 = Color.White, colorCom2 = new Color(0, 0, 0, 255), colorLogo;
        Random rnd = new Random();
        /// <summary>
        /// True while the purchase text is fading out and false while it is fading back in.
        /// </summary>
        bool patras = true;

        VideoPlayer videoPlayer;
        Video video;

        SpriteFont font;

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created only on the first load, so a later reload reuses the same
            // one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            video = content.Load<Video>("menus/bkg");
            this.backgroundTexture = content.Load<Texture2D>("menus/fondo");
            this.luz1 = content.Load<Texture2D>("menus/luz1");
            this.luz2 = content.Load<Texture2D>("menus/luz2");
            this.luz3 = content.Load<Texture2D>("menus/luz3");
            this.barra = content.Load<Texture2D>("menus/barra");
            this.negroTextos = content.Load<Texture2D>("menus/negroTextos");
            this.logo = content.Load<Texture2D>("menus/logo");
            this.des = content.Load<Texture2D>("des");
            this.font = content.Load<SpriteFont>("gamefont");
            this.bigButton = content.Load<Texture2D>("interfaz/bigButton");

            this.compras = new Texture2D[6];
            // Loads six purchase-prompt images named des1 to des6, adding an "en" suffix to each
            // name when the language is not Spanish.
            for (int i = 0; i <= 5; i++)
            {
                if (GameTrivia.idioma == "es")
                    this.compras[i] = content.Load<Texture2D>("des" + (i + 1));
                else
                    this.compras[i] = content.Load<Texture2D>("des" + (i + 1) + "en");
            }

            colorLogo = new Color(255, 255, 255, 100);
            aleat = 1;
            videoPlayer = new VideoPlayer();
            videoPlayer.IsLooped = true;
            videoPlayer.Play(video);

            // This first image stays on screen until the first fade-out finishes.
            compra = compras[0];
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases the video player first, then every asset loaded through this content
            // manager.
            videoPlayer.Dispose();
            content.Unload();
        }

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed 
                && GamePad.GetState(PlayerIndex.Two).Buttons.Y == ButtonState.Pressed)
            {
            }

            // This negates "no pad is a big-button pad", so the flag becomes true when any of the
            // four players has a BigButtonPad connected; it is recomputed on every update.
            if (!(GamePad.GetCapabilities(PlayerIndex.One).GamePadType != GamePadType.BigButtonPad
                && GamePad.GetCapabilities(PlayerIndex.Two).GamePadType != GamePadType.BigButtonPad
                && GamePad.GetCapabilities(PlayerIndex.Three).GamePadType != GamePadType.BigButtonPad
                && GamePad.GetCapabilities(PlayerIndex.Four).GamePadType != GamePadType.BigButtonPad))
            {
                GameTrivia.bigButton = true;
            }
            else
            {
                GameTrivia.bigButton = false;
            }

            // Fades the purchase text by one alpha step per update: going from 255 down to 2 takes
            // 253 updates, and it then climbs back up to 254. The image is swapped at the faint
            // end, so the change is not visible.
            if (patras)
            {
                colorCom1.A -= 1;
                if (colorCom1.A <= 2)
                {
                    patras = false;
                    compra = compras[rnd.Next(0,5)];
                }
            }
            else
            {
                colorCom1.A += 1;
                if (colorCom1.A >= 254)
                {
                    patras = true;
                }
            }

            // While aleat is 1 the logo alpha rises toward 255, and while it is 2 it falls toward
            // 100. On each update, Next(1,30) returns a value from 1 to 29, giving a 1-in-29
            // chance of switching direction. Both blocks can run in the same update when the first
            // one sets aleat to 2.
            if (aleat == 1)
            {
                if (colorLogo.A < 255)
                    colorLogo.A += 1;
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

            base.Update(gameTime, otherScreenHasFocus, false);
            // Light 1 moves one pixel per update and wraps at 1280, the screen width used
            // throughout Draw.
            pos1Luz++;
            if (pos1Luz == 1280)
            {
                pos1Luz = 0;
            }
            // Light 2 moves half a pixel per update and resets once the truncated value passes
            // 1280, that is at 1281.0, after 2562 updates.
            floatLuz2 += 0.5f;
            pos2Luz = (int)floatLuz2;
            if (pos2Luz > 1280)
            {
                pos2Luz = 0;
                floatLuz2 = 0;
            }
            // Light 3 moves 0.2 pixel per update, so it wraps after roughly 6400 updates.
            floatLuz3 += 0.2f;
            pos3Luz = (int)floatLuz3;
            if (pos3Luz > 1280)
            {
                pos3Luz = 0;
                floatLuz3 = 0;
            }
            // The bar advances 4 pixels per update and restarts at -20 after passing 7000; past
            // x=1280 it is off-screen, which leaves a long gap between sweeps.
            posBarra += 4;
            if (posBarra > 7000)
            {
                posBarra = -20;
            }

            // In trial mode the purchase key handler runs on every update.
            if (Guide.IsTrialMode)
            {
                GameTrivia.tecla.teclaXCompra(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // Darken the background during transitions.
            byte fade = TransitionAlpha;

            spriteBatch.Begin();
            // TransitionAlpha scales the background's RGB, so the background brightens from black
            // as the screen transitions on.
            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(fade, fade, fade));
            spriteBatch.End();

            //Luces y barra estrés
            spriteBatch.Begin(SpriteBlendMode.Additive);
            // Each light is drawn from a source rectangle that starts at its offset, so the
            // texture appears to scroll left as the offset grows.
            spriteBatch.Draw(luz1, new Vector2(0, 0),
                                new Rectangle(pos1Luz,
                                              0,
                                              1280 + pos1Luz,
                                              720),
                                Color.White);
            spriteBatch.Draw(luz2, new Vector2(0, 0),
                                new Rectangle(pos2Luz,
                                              0,
                                              1280 + pos2Luz,
                                              720),
                                Color.White);
            spriteBatch.Draw(luz3, new Vector2(0, 0),
                                new Rectangle(pos3Luz,
                                              0,
                                              1280 + pos3Luz,
                                              720),
                                Color.White);
            spriteBatch.Draw(barra, new Vector2(posBarra, 97), Color.White);
            spriteBatch.End();

            //Logo y video
            spriteBatch.Begin(SpriteBlendMode.Additive);
            spriteBatch.Draw(logo, new Vector2(120, 152), colorLogo);
            // The current video frame is stretched to 1280x720 and added on top of the logo.
            spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, 1280, 720), Color.White);
            spriteBatch.End();

            // An alpha-blended pass for the text panel and overlays, so that colorCom1's alpha
            // controls how visible the purchase text is.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(negroTextos, new Vector2(702, 97), Color.White);

            if (Guide.IsTrialMode)
            {
                //Texto de prueba
                spriteBatch.Draw(des, new Vector2(103, 519), Color.White);

                //Texto desaparecible
                spriteBatch.Draw(compra, new Vector2(133, 559), colorCom1);
            }

            // Botón grande
            if (GameTrivia.bigButton)
            {
                spriteBatch.Draw(bigButton, new Vector2(922, 642), Color.White);
            }

            // Test mode
            if (GameTrivia.prueba)
            {
                // Draws a red marker at the top-left corner while GameTrivia.prueba is set.
                spriteBatch.DrawString(font, "--[ TEST MODE ]--", Vector2.Zero, Color.Red);
            }

            spriteBatch.End();
        }
    }
}
