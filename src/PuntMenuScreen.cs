/*
 * Shows a pop-up with one of two ten-row score boards, loaded from XML files in a storage
 * container. The constructor fills static name and score arrays through Carga and Carga2, each
 * sorted with the highest score first. Update switches between the boards or closes the screen,
 * and Draw reads those arrays to write the rows over a background picture. The arrays are static,
 * so every instance shares whatever was loaded last. If drawing fails, for example because an
 * array is null or has fewer than ten entries, the screen removes itself instead of throwing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
using System.IO;

namespace trivia
{
    /// <summary>
    /// Score screen that pops up over the menu and shows the saved
    /// high-score tables.
    /// </summary>
    public class PuntMenuScreen : MenuScreen
    {
        GameScreen screen;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Selects the board to show, 1 or 2, and is also the number in the background texture
        /// name.
        /// </summary>
        int fondo;
        /// <summary>
        /// Null until a score file is read successfully. Draw reads nombres with puntos, and
        /// nombres2 with puntos2, at the same index.
        /// </summary>
        public static string[] nombres, nombres2;
        public static int[] puntos, puntos2;
        /// <summary>
        /// Holds the screen that ConfirmQuitMessageBoxAccepted removes before going back to the
        /// main menu.
        /// </summary>
        public GameScreen pantalla
        {
            get { return screen; }
            set { screen = value; }
        }

        public PuntMenuScreen()
            : base("Paused")
        {
            IsPopup = true;
            fondo=1;
            // Both boards are read when the screen is built. When a file is missing or can't be
            // read, the static arrays keep whatever values they held before.
            Carga(GameTrivia.device);
            Carga2(GameTrivia.device);
        }

        ContentManager content;
        SpriteFont gameFont;
        public override void LoadContent()
        {
            // The manager is created only once, so a second LoadContent reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("gamefont");

        }


        public override void UnloadContent()
        {
            content.Unload();

            base.UnloadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Enter, or A on any of the four pads, moves the board 1 → 2 → 1. The 400 ms sleep
            // keeps one press from being read again on the next frames.
            if (Keyboard.GetState().IsKeyDown(Keys.Enter) || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
            {
                Thread.Sleep(400);
                fondo++;
                if (fondo > 2) fondo = 1;
            }
            // Escape, or B on any pad, closes the screen. This is the only exit that Update
            // handles.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed)
            {
                Thread.Sleep(400);
                ScreenManager.RemoveScreen(this);
            }
        }


        /// <summary>
        /// Clears GameTrivia.pausa if it is set, then closes this screen.
        /// </summary>
        void OnCancel()
        {
            if (GameTrivia.pausa)
            {
                 GameTrivia.pausa = false;
            }
            ScreenManager.RemoveScreen(this);
        }


        /// <summary>
        /// Removes the stored screen, then loads a new background with the main menu through
        /// LoadingScreen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.RemoveScreen(screen);
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }
        public override void Draw(GameTime gameTime)
        {

            try
            {
                // The batch is built on the first Draw and then kept, because the graphics device
                // is reached through ScreenManager.
                if (spriteBatch == null)
                {
                    spriteBatch = new SpriteBatch(ScreenManager.GraphicsDevice);
                }
                
                spriteBatch.Begin();

                // Only "es" uses the plain texture name. Any other language adds "en", so board 2
                // in English loads "punt2en".
                if (GameTrivia.idioma == "es")
                {
                    spriteBatch.Draw(ScreenManager.Game.Content.Load<Texture2D>("punt" + fondo.ToString()), Vector2.Zero, Color.White);
                }
                else
                {
                    spriteBatch.Draw(ScreenManager.Game.Content.Load<Texture2D>("punt" + fondo.ToString() + "en"), Vector2.Zero, Color.White);
                }
                if (fondo == 1)
                {
                    // Each row sits 52 pixels below the last, starting at y = 111, so row 9 lands
                    // at 579. Names start at x = 267 and scores at x = 754.
                    for (int i = 0; i <= 9; i++)
                    {
                        spriteBatch.DrawString(gameFont, nombres[i], new Vector2(267, 52 * i + 111), Color.White);
                        spriteBatch.DrawString(gameFont, puntos[i].ToString(), new Vector2(754, 52 * i + 111), Color.White);
                    }
                }
                else
                {
                    for (int i = 0; i <= 9; i++)
                    {
                        spriteBatch.DrawString(gameFont, nombres2[i], new Vector2(267, 52 * i + 111), Color.White);
                        spriteBatch.DrawString(gameFont, puntos2[i].ToString(), new Vector2(754, 52 * i + 111), Color.White);
                    }
                }

                spriteBatch.End();
                base.Draw(gameTime);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                ScreenManager.RemoveScreen(this);
            }
        }

        /// <summary>
        /// One struct serves both files: Carga reads lista and puntis, and Carga2 reads lista2 and
        /// puntis2.
        /// </summary>
        [Serializable]
        public struct SaveGameData2
        {
            public string[] lista;
            public int[] puntis;
            public string[] lista2;
            public int[] puntis2;

        }

        /// <summary>
        /// OpenContainer and File.Open sit outside any try here, so their exceptions reach the
        /// constructor.
        /// </summary>
        private static void Carga(StorageDevice device)
        {
            // Open the file
            StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
            string filename = Path.Combine(container.Path, "punt.cfg");
            if (!File.Exists(filename))
            {
                container.Dispose();

                System.Diagnostics.Debug.WriteLine("No existen puntuaciones, chacho");

            }
            else
            {
                FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                try
                {
                    // Read the data from the file
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData2));
                    SaveGameData2 data = (SaveGameData2)serializer.Deserialize(stream);

                    nombres = data.lista;
                    puntos = data.puntis;
                }
                catch (Exception e)
                {
                    // A file that can't be read leaves the board as it was.
                    System.Diagnostics.Debug.WriteLine("ERROR CARGA: " + e);
                    // The finally block still closes the stream and the container before
                    // returning, and the sort below is skipped.
                    return;
                }
                finally
                {
                    stream.Close();
                    container.Dispose();
                }

                // Array.Sort orders both arrays by ascending score, keeping each name paired with
                // its score; reversing both then gives highest score first. Sort throws if there
                // are fewer names than scores.
                System.Array.Sort(puntos, nombres);
                System.Array.Reverse(puntos);
                System.Array.Reverse(nombres);
            }

        }
        /// <summary>
        /// Everything, including opening the container, runs inside one try, so any failure is
        /// logged and the board keeps its earlier values.
        /// </summary>
        private static void Carga2(StorageDevice device)
        {
            // Open the file
            try
            {
                StorageContainer container = device.OpenContainer("Elite Trivia - Scores");

                string filename = Path.Combine(container.Path, "punt2.cfg");

                if (!File.Exists(filename))
                {
                    container.Dispose();

                    System.Diagnostics.Debug.WriteLine("No existen puntuaciones2, chacho");
                    return;
                }

                FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                try
                {
                    // Read the data from the file
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData2));
                    SaveGameData2 data = (SaveGameData2)serializer.Deserialize(stream);

                    nombres2 = data.lista2;
                    puntos2 = data.puntis2;
                }
                finally
                {
                    stream.Close();
                    container.Dispose();
                }


                // With puntos2 {5, 12, 8} and nombres2 {A, B, C}, the sort gives {5, 8, 12} and
                // {A, C, B}. Reversing both then gives {12, 8, 5} and {B, C, A}.
                System.Array.Sort(puntos2, nombres2);
                System.Array.Reverse(puntos2);
                System.Array.Reverse(nombres2);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("ERROR GUAR: " + e);
                return;
            }
        }
    }
}
