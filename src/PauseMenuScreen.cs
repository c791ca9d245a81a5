/*
 * Builds a pause menu whose entries resume, toggle music, toggle on-screen help, open help or quit
 * to the main menu, with labels chosen by whether GameTrivia.idioma is "es". Both toggles write a
 * shared GameTrivia flag, then wait half a second, clear GameTrivia.pausa and remove the menu, so
 * they resume play the same way the resume entry does. Draw keeps GameTrivia.pausa true on every
 * frame the menu is drawn in match state 2. Quitting goes through a confirmation box whose
 * acceptance removes the screen held in pantalla and sets the match state to 9.
 */
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Shadows;
using System.Threading;




namespace trivia
{
    /// <summary>
    /// Pause overlay shown during a round. Its entries are added only while the match state is 2,
    /// and it closes itself from Draw once that state changes.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        /// <summary>
        /// Must be assigned through pantalla before a quit can be confirmed, because
        /// ConfirmQuitMessageBoxAccepted removes whatever this holds rather than the menu itself.
        /// </summary>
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

        
        public PauseMenuScreen()
            : base("Paused")
        {
            

            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Volver al juego");
            MenuEntry music = new MenuEntry("Música: No");
            MenuEntry ayuda = new MenuEntry("Ayuda");
            MenuEntry enPantalla = new MenuEntry("Ayuda en pantalla: No");

            // Any language other than "es" gets English labels here, though the music and
            // on-screen help labels are rewritten just below from the current flags.
            if (GameTrivia.idioma != "es")
            {
                resumeGameMenuEntry.Text = "Back to game";
                music.Text = "Music: No";
                enPantalla.Text = "Help on screen: No";
                ayuda.Text = "Help";
                
            }

            // Labels show each flag as it was at construction. They never need updating, since
            // every toggle closes the menu and the next pause builds fresh labels.
            if (GameTrivia.music)
            {
                if (GameTrivia.idioma == "es")
                {
                    music.Text = "Música: Sí";
                }
                else
                {
                    music.Text = "Music: Yes";
                }
            }
            else
            {
                if (GameTrivia.idioma == "es")
                {
                    music.Text = "Música: No";
                }
                else
                {
                    music.Text = "Music: No";
                }
            }

            if (GameTrivia.ayudaEnPantalla)
            {
                if (GameTrivia.idioma == "es")
                {
                    enPantalla.Text = "Ayuda en pantalla: Sí";
                }
                else
                {
                    enPantalla.Text = "Help on screen: Yes";
                }
            }
            else 
            {
                if (GameTrivia.idioma == "es")
                {
                    enPantalla.Text = "Ayuda en pantalla: No";
                }
                else
                {
                    enPantalla.Text = "Help on screen: No";
                }
            }

            
            MenuEntry quitGameMenuEntry = new MenuEntry("Salir del juego");

            if (GameTrivia.idioma != "es")
            {
                quitGameMenuEntry.Text = "Exit";
            }

            // Resume reuses the cancel path, so selecting it behaves exactly like backing out of
            // the menu.
            resumeGameMenuEntry.Selected += OnCancel;
            
            music.Selected += musica;
            enPantalla.Selected += ayudaEnPantalla;
            ayuda.Selected += help;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;


            
            
            // In any other state the menu is created with no entries at all.
            if(GameTrivia.partida.estado==2)
            {
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(music);
            MenuEntries.Add(enPantalla);

            MenuEntries.Add(ayuda);
            
            MenuEntries.Add(quitGameMenuEntry);
            }
        }

        /// <summary>
        /// Only the prompt text differs by language. Both branches wire acceptance to
        /// ConfirmQuitMessageBoxAccepted for the same controlling player.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (GameTrivia.idioma != "es")
            {
                MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Do you really want to exit?");

                confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
            }
            else
            {
                MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("¿Seguro que quieres salir del juego?");

                confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
            }
        }
        /// <summary>
        /// Blocks the calling thread for half a second, then clears the pause flag and closes.
        /// musica and ayudaEnPantalla end with the same three steps.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            System.Threading.Thread.Sleep(500);
            GameTrivia.pausa = false;
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Help opens on top of this menu, which stays open underneath with the pause flag
        /// untouched.
        /// </summary>
        void help(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new AyudaMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Stopping uses whichever cue is in GameTrivia.cancion. Turning music on fetches a new
        /// "musica" cue from the sound bank rather than resuming the old one.
        /// </summary>
        void musica(object sender, PlayerIndexEventArgs e)
        {

            if (GameTrivia.music)
            {
                GameTrivia.cancion.Stop(AudioStopOptions.Immediate);
                GameTrivia.music = false;
            }
            else
            {
                GameTrivia.cancion = GameTrivia.soundBank.GetCue("musica");
                GameTrivia.cancion.Play();
                GameTrivia.music = true;
            }

            System.Threading.Thread.Sleep(500);
            GameTrivia.pausa = false;
            ScreenManager.RemoveScreen(this);

        }

        /// <summary>
        /// Flips the shared on-screen help flag, then closes the menu the same way OnCancel does.
        /// </summary>
        void ayudaEnPantalla(object sender, PlayerIndexEventArgs e)
        {

            if (GameTrivia.ayudaEnPantalla)
            {
                GameTrivia.ayudaEnPantalla = false;
            }
            else
            {
                GameTrivia.ayudaEnPantalla = true;
            }
            
            System.Threading.Thread.Sleep(500);
            GameTrivia.pausa = false;
            ScreenManager.RemoveScreen(this);
        }
            
        

        /// <summary>
        /// Removes the stored game screen, loads the background and main menu, then sets state 9.
        /// Because that is no longer 2, Draw removes this menu if it is drawn again, and luces
        /// stops changing the lights.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
                            
                    GameTrivia.pausa = false;
                    ScreenManager.RemoveScreen(screen);

                    

                    LoadingScreen.Load(ScreenManager, false, null,
                                       new BackgroundScreen(),
                                       new MainMenuScreen());
                    GameTrivia.partida.estado = 9;
                    
                    
           

        }
        public override void Draw(GameTime gameTime)
        {

            



            // Integer arithmetic dims the screens behind to two thirds of the transition alpha.
            // For example, a TransitionAlpha of 255 gives 510 / 3 = 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            if (GameTrivia.partida.estado == 2)
            {

                // Reasserted every frame, so the game stays paused for as long as the menu is
                // visible in state 2.
                GameTrivia.pausa = true;
                base.Draw(gameTime);
            }
            else
            {
                GameTrivia.pausa = false;
                ScreenManager.RemoveScreen(this);
            }
        }

        
    }
}
