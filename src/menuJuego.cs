/*
 * Builds the options menu for a match: a turns counter, four penalty entries and a Next entry that
 * pushes the players menu. The entry texts are rebuilt on every Update from GameTrivia.partida and
 * GameTrivia.idioma, so each penalty's Yes or No follows fallo1 to fallo4 as they change. Choosing
 * a penalty entry swaps in a fresh OnscreenKeyboard component and disables the screen manager; in
 * trial mode a message box is shown instead. The four penalty strings are loaded from a storage
 * container when the screen is built, and written back as XML when its content is unloaded.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using System.Xml.Serialization;
using System.Diagnostics;

namespace trivia
{
    /// <summary>
    /// The game options screen: number of turns and the penalties for wrong answers.
    /// </summary>
    public class menuJuego : MenuScreen
    {
        MenuEntry turnosMenuEntry;
        MenuEntry penitencia1;
        MenuEntry penitencia2;
        MenuEntry penitencia3;
        MenuEntry penitencia4;
        MenuEntry jugar;
        MenuEntry elfMenuEntry;
        MenuEntry volver;
        /// <summary>
        /// The current keyboard, or the disabled, hidden one made in the constructor. While it is
        /// enabled, the turns and penalty handlers do not act on their entries.
        /// </summary>
        OnscreenKeyboard teclado1;

        /// <summary>
        /// Player counts: opcionJugadores 0, 1 and 2 map to 2, 3 and 4 active players.
        /// </summary>
        string[] opcionesJugadores = new string[] { "2", "3", "4"};
        /// <summary>
        /// Index into opcionesJugadores; the constructor resets it and jugadoresMenuEntrySelected
        /// steps it.
        /// </summary>
        int opcionJugadores = 0;       

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public menuJuego()
            : base("Options")
        {

            // Entries start blank; SetMenuEntryText fills in their text in the current language.
            turnosMenuEntry = new MenuEntry(string.Empty);
            jugar = new MenuEntry(string.Empty);
            penitencia1 = new MenuEntry(string.Empty);
            penitencia2 = new MenuEntry(string.Empty);
            penitencia3 = new MenuEntry(string.Empty);
            penitencia4 = new MenuEntry(string.Empty);
            elfMenuEntry = new MenuEntry(string.Empty);
            volver = new MenuEntry(string.Empty);

            // A placeholder keyboard, disabled and hidden, so teclado1 is never null when a
            // handler checks or disposes it. With UpdateOrder 200 it is updated after game
            // components that have a lower UpdateOrder.
            teclado1 = new OnscreenKeyboard(GameTrivia.game);
            teclado1.Visible = false;
            teclado1.Enabled = false;
            teclado1.MaxLength = 100;
            teclado1.UpdateOrder = 200;
            GameTrivia.game.Components.Add(teclado1);

            opcionJugadores = 0;            
            // Players 2 and 3 start inactive. jugadoresMenuEntrySelected would turn them on, in
            // step with opcionJugadores, but no entry is hooked to it.
            GameTrivia.player[2].Activo = false;
            GameTrivia.player[3].Activo = false;
           
            SetMenuEntryText();

            // Hook up menu event handlers.
            turnosMenuEntry.Selected += turnosMenuEntrySelected;
            penitencia1.Selected += penitencia1Entry;
            penitencia2.Selected += penitencia2Entry;
            penitencia3.Selected += penitencia3Entry;
            penitencia4.Selected += penitencia4Entry;

            if (GameTrivia.idioma == "es")
            {
                penitencia1.TextoAyuda = "Escribe la penitencia 1, que hará quien falle una pregunta.";
                penitencia2.TextoAyuda = "Escribe la penitencia 2, que hará quien falle una pregunta.";
                penitencia3.TextoAyuda = "Escribe la penitencia 3, que hará quien falle una pregunta.";
                penitencia4.TextoAyuda = "Escribe la penitencia 4, que hará quien falle una pregunta.";
            }
            else
            {
                penitencia1.TextoAyuda = "The player who fails shall be punished with one of the penalties.";
                penitencia2.TextoAyuda = "Penalty example: 'Pay one dollar'";
                penitencia3.TextoAyuda = "Penalty example: 'Imitates a monkey'";
                penitencia4.TextoAyuda = "Penalty example: 'Jump three times on one leg'";
            }

            // In trial mode the penalty entries are also marked inactive, and each penalty handler
            // shows penitenciaDemo's message instead of opening the keyboard.
            if (Guide.IsTrialMode)
            {
                penitencia1.Activo = false;
                penitencia2.Activo = false;
                penitencia3.Activo = false;
                penitencia4.Activo = false;
            }
            // Next pushes the players menu rather than starting play.
            jugar.Selected += jugarEntry;
            volver.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(turnosMenuEntry);
            MenuEntries.Add(penitencia1);
            MenuEntries.Add(penitencia2);
            MenuEntries.Add(penitencia3);
            MenuEntries.Add(penitencia4);
            MenuEntries.Add(jugar);

            // Loads saved penalties into partida while the screen is built. The next Update's
            // SetMenuEntryText then shows their Yes or No.
            Carga(GameTrivia.device);
        }

        public override void UnloadContent()
        {
            // Writes the penalties back to storage before the keyboard is disposed.
            Guarda(GameTrivia.device);
            teclado1.Dispose();
        }

        /// <summary>
        /// Fills in the latest values for the options screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            if (GameTrivia.idioma == "es")
            {
                turnosMenuEntry.Text = "Nº turnos: " + GameTrivia.partida.turnos;
                jugar.Text = "Siguiente";
                // Only an exactly empty string reads as No; any other value, null included, reads
                // as Yes.
                if (GameTrivia.partida.fallo1 != string.Empty)
                    penitencia1.Text = "Penitencia 1: Sí";
                else
                    penitencia1.Text = "Penitencia 1: No";
                if (GameTrivia.partida.fallo2 != string.Empty)
                    penitencia2.Text = "Penitencia 2: Sí";
                else
                    penitencia2.Text = "Penitencia 2: No";
                if (GameTrivia.partida.fallo3 != string.Empty)
                    penitencia3.Text = "Penitencia 3: Sí";
                else
                    penitencia3.Text = "Penitencia 3: No";
                if (GameTrivia.partida.fallo4 != string.Empty)
                    penitencia4.Text = "Penitencia 4: Sí";
                else
                    penitencia4.Text = "Penitencia 4: No";
                volver.Text = "Volver";
            }
            else
            {
                turnosMenuEntry.Text = "Turns: " + GameTrivia.partida.turnos;
                jugar.Text = "Next";
                if (GameTrivia.partida.fallo1 != string.Empty)
                    penitencia1.Text = "Penalty 1: Yes";
                else
                    penitencia1.Text = "Penalty 1: No";
                if (GameTrivia.partida.fallo2 != string.Empty)
                    penitencia2.Text = "Penalty 2: Yes";
                else
                    penitencia2.Text = "Penalty 2: No";
                if (GameTrivia.partida.fallo3 != string.Empty)
                    penitencia3.Text = "Penalty 3: Yes";
                else
                    penitencia3.Text = "Penalty 3: No";
                if (GameTrivia.partida.fallo4 != string.Empty)
                    penitencia4.Text = "Penalty 4: Yes";
                else
                    penitencia4.Text = "Penalty 4: No";
                volver.Text = "Back";
            }
        }

        /// <summary>
        /// Decide que texto se muestra (reimplemented to change the language text after a change).
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Rebuilt on every frame, so a language change or an edited penalty shows without an
            // event of its own.
            SetMenuEntryText();

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Event handler for when the turns menu entry is selected.
        /// </summary>
        void turnosMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The sound plays even when the keyboard is enabled and the change is skipped.
            GameTrivia.soundBank.PlayCue("efecto_2");
            if (!teclado1.Enabled)
            {
                // Turns go up in steps of 10 and wrap: 20 goes to 30, 30 to 40, and 40 to 50,
                // which is over 40 and becomes 20. A starting value of 10 goes to 20.
                GameTrivia.partida.turnos = GameTrivia.partida.turnos + 10;
                if (GameTrivia.partida.turnos > 40)
                    GameTrivia.partida.turnos = 20;
                SetMenuEntryText();
            }
        }

        void jugarEntry(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new menuJugadores(), null);            
        }

        /// <summary>
        /// Plays the menu sound and shows a message box to the selecting player, in Spanish or
        /// English by idioma.
        /// </summary>
        void penitenciaDemo(PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            string mensaje = "Las penitencias sólo están disponibles en la versión completa del juego.";

            if (GameTrivia.idioma != "es")
                mensaje = "Penalties only are available in the full version.";

            if (mensaje != "")
            {
                MessageBoxScreen confirmBuyMessageBox = new MessageBoxScreen(mensaje, false);
                ScreenManager.AddScreen(confirmBuyMessageBox, e.PlayerIndex);
            }
        }

        /// <summary>
        /// Same pattern as penitenciaDemo, with the message about the player count.
        /// </summary>
        void esDemo(PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            string mensaje = "En la vesión demo sólo pueden participar\ndos jugadores.";

            if (GameTrivia.idioma != "es")
                mensaje = "Three and four players are only available in\nthe full version.";

            if (mensaje != "")
            {
                MessageBoxScreen confirmBuyMessageBox = new MessageBoxScreen(mensaje, false);
                ScreenManager.AddScreen(confirmBuyMessageBox, e.PlayerIndex);
            }
        }
       
        /// <summary>
        /// Hands control to LoadingScreen, which loads a new GameplayScreen for the selecting
        /// player.
        /// </summary>
        void aJugar(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen());
        }

        /// <summary>
        /// Event handler for when the number of players entry is selected.
        /// </summary>
        void jugadoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            if (teclado1.Enabled == false)
            {
                // In trial mode the player count never changes, and esDemo shows the message
                // instead.
                if (Guide.IsTrialMode)
                    esDemo(e);
                else
                {
                    // Steps through 0, 1, 2 and back to 0. Option 0 clears players 2 and 3, option
                    // 1 sets only player 2 active, and option 2 sets both. Players 0 and 1 are not
                    // touched here.
                    opcionJugadores = (opcionJugadores + 1) % opcionesJugadores.Length;

                    if (opcionJugadores == 0)
                    {
                        GameTrivia.player[2].Activo = false;
                        GameTrivia.player[3].Activo = false;
                    }
                    if (opcionJugadores == 1)
                    {
                        GameTrivia.player[2].Activo = true;
                        GameTrivia.player[3].Activo = false;
                    }
                    if (opcionJugadores == 2)
                    {
                        GameTrivia.player[2].Activo = true;
                        GameTrivia.player[3].Activo = true;
                    }

                    SetMenuEntryText();
                }
            }
        }

        void penitencia1Entry(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            // The keyboard opens only when none is enabled and the game is not a trial. In every
            // other case penitenciaDemo shows its message box.
            if ((teclado1.Enabled == false) && !Guide.IsTrialMode)
            {
                // The previous keyboard is disposed and a new one is built. It gets the selecting
                // player, fallo1's current text and penitenciaSet 1, and is added to the game's
                // components. Setting ScreenManager.Enabled to false at the end hands input over
                // to the keyboard.
                teclado1.Dispose();

                teclado1 = new OnscreenKeyboard(GameTrivia.game);
                teclado1.Player = e.PlayerIndex;
                teclado1.Text = GameTrivia.partida.fallo1;
                teclado1.penitenciaSet = 1;
                teclado1.Enabled = true;
                teclado1.Visible = true;
                GameTrivia.game.Components.Add(teclado1);
                ScreenManager.Enabled = false;
            }
            else
                penitenciaDemo(e);
        }

        /// <summary>
        /// Same steps as penitencia1Entry, for fallo2 and penitenciaSet 2.
        /// </summary>
        void penitencia2Entry(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            if ((teclado1.Enabled == false) && !Guide.IsTrialMode)
            {
                teclado1.Dispose();

                teclado1 = new OnscreenKeyboard(GameTrivia.game);
                teclado1.Text = GameTrivia.partida.fallo2;
                teclado1.Player = e.PlayerIndex;
                teclado1.penitenciaSet = 2;
                teclado1.Enabled = true;
                teclado1.Visible = true;
                GameTrivia.game.Components.Add(teclado1);
                ScreenManager.Enabled = false;
            }
            else
                penitenciaDemo(e);
        }

        /// <summary>
        /// Same steps as penitencia1Entry, for fallo3 and penitenciaSet 3.
        /// </summary>
        void penitencia3Entry(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            if ((teclado1.Enabled == false) && !Guide.IsTrialMode)
            {                
                teclado1.Dispose();
                teclado1 = new OnscreenKeyboard(GameTrivia.game);
                teclado1.Text = GameTrivia.partida.fallo3;
                teclado1.Player = e.PlayerIndex;
                teclado1.penitenciaSet = 3;
                teclado1.Enabled = true;
                teclado1.Visible = true;
                GameTrivia.game.Components.Add(teclado1);
                ScreenManager.Enabled = false;
                
            }
            else
                penitenciaDemo(e);
        }
        /// <summary>
        /// Same steps as penitencia1Entry, for fallo4 and penitenciaSet 4.
        /// </summary>
        void penitencia4Entry(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.soundBank.PlayCue("efecto_2");
            if ((teclado1.Enabled == false) && !Guide.IsTrialMode)
            {   
                teclado1.Dispose();

                teclado1 = new OnscreenKeyboard(GameTrivia.game);
                teclado1.Text = GameTrivia.partida.fallo4;
                teclado1.Player = e.PlayerIndex;
                teclado1.penitenciaSet = 4;
                teclado1.Enabled = true;
                teclado1.Visible = true;
                GameTrivia.game.Components.Add(teclado1);
                ScreenManager.Enabled = false;
                
            }
            else
                penitenciaDemo(e);
        }


        /// <summary>
        /// Guarda las penitencias en el soporte de almacenamiento.
        /// </summary>
        private static void Guarda(StorageDevice device)
        {
            // Copies the four penalties into a SaveGameData and serializes it as XML to
            // partida.cfg in the settings container; FileMode.Create replaces any earlier file.
            // The stream is closed before the container is disposed. The outer catch swallows any
            // exception, for example from a null device, so a failed save returns silently and
            // leaves the in-memory penalties as they were.
            try
            {
                SaveGameData data = new SaveGameData();
                data.penitencia1 = GameTrivia.partida.fallo1;
                data.penitencia2 = GameTrivia.partida.fallo2;
                data.penitencia3 = GameTrivia.partida.fallo3;
                data.penitencia4 = GameTrivia.partida.fallo4;

               
                // Open a storage container.
                StorageContainer container = device.OpenContainer("Elite Trivia - Settings");

                // Get the path of the save game.
                string filename = Path.Combine(container.Path, "partida.cfg");

                // Open the file, creating or overwriting it.
                FileStream stream = File.Open(filename, FileMode.Create);
                try
                {
                    // Convert the object to XML data and put it in the stream.
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    serializer.Serialize(stream, data);
                }
                finally
                {
                    // Close the file.
                    stream.Close();

                    // Dispose the container, to commit changes.
                    container.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads partida.cfg from the same container Guarda writes and copies the four strings into
        /// partida.fallo1 to fallo4. If the file is missing, the container is disposed and the
        /// current penalties stay. A read or parse error is thrown before the copy, so the empty
        /// catch also leaves them as they were.
        /// </summary>
        private static void Carga(StorageDevice device)
        {
            // Open a storage container.
            try
            {
                StorageContainer container = device.OpenContainer("Elite Trivia - Settings");

                // Get the path of the save game.
                string filename = Path.Combine(container.Path, "partida.cfg");

                // Open the file.
                if (!File.Exists(filename))
                {
                    container.Dispose();
                    // Debug.WriteLine calls are compiled only in builds that define DEBUG.
                    Debug.WriteLine("No existe, chacho");
                    return;

                }

                FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);

                // Convert the file back to a SaveGame.
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    // An element missing from the file leaves its field null, which
                    // SetMenuEntryText then shows as Yes.
                    SaveGameData data = (SaveGameData)serializer.Deserialize(stream);

                    GameTrivia.partida.fallo1 = data.penitencia1;
                    GameTrivia.partida.fallo2 = data.penitencia2;
                    GameTrivia.partida.fallo3 = data.penitencia3;
                    GameTrivia.partida.fallo4 = data.penitencia4;

                    Debug.WriteLine("FALLO 1: " + data.penitencia1);
                }
                finally
                {
                    // Close the file.
                    stream.Close();

                    container.Dispose();
                }

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Estructura de datos para guardar y recuperar las penitencias del soporte de almacenamiento.
        /// </summary>
        [Serializable]
        public struct SaveGameData
        {
            /// <summary>
            /// XmlSerializer writes each public field as an element named after the field, so
            /// renaming these fields stops earlier partida.cfg files from loading their values.
            /// </summary>
            public String penitencia1;
            public String penitencia2;
            public String penitencia3;
            public String penitencia4;
        }


    }
}
