/*
 * Options menu that toggles music, vibration and on-screen help, opens the help and credits
 * screens, and closes through the back entry. SetMenuEntryText builds the labels in Spanish when
 * GameTrivia.idioma is "es" and in English otherwise, and each toggle handler calls it again to
 * refresh the Yes/No text. Music and vibration are kept both in static fields and in GameTrivia,
 * and when a storage device is present Guarda writes both to an XML settings file. The on-screen
 * help toggle lives only in GameTrivia.ayudaEnPantalla.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace trivia
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    public class OptionsMenuScreen : MenuScreen
    {
        MenuEntry musicaMenuEntry, vibracionMenuEntry, enPantallaEntry, ayudaMenuEntry, creditosMenuEntry;
        /// <summary>
        /// Static initializers run once, when the class is first used, so these copy
        /// GameTrivia.music and vibra at that moment and keep their values across menu instances;
        /// the toggle handlers keep both copies in step.
        /// </summary>
        static bool musicas = GameTrivia.music;
        static int currentmusica = 0;
        static bool vibracion = GameTrivia.vibra;

        public OptionsMenuScreen() : base("Options")
        {
            // Create our menu entries.
            musicaMenuEntry = new MenuEntry(string.Empty);
            vibracionMenuEntry = new MenuEntry(string.Empty);
            enPantallaEntry = new MenuEntry(string.Empty);
            ayudaMenuEntry = new MenuEntry(string.Empty);
            creditosMenuEntry = new MenuEntry(string.Empty);

            // Only the on-screen help entry gets a help text.
            if (GameTrivia.idioma == "es")
            {
                enPantallaEntry.TextoAyuda = "Muestra o no la ayuda contextual.";
            }
            else
            {
                enPantallaEntry.TextoAyuda = "Shows or hides the context help.";
            }


            // Must come after the entries are created, since it sets the Text of each one.
            SetMenuEntryText();

            // The back label starts in Spanish and is renamed for any other language;
            // SetMenuEntryText leaves it alone because this label never changes.
            MenuEntry backMenuEntry = new MenuEntry("Volver");
            if (GameTrivia.idioma != "es")
                backMenuEntry.Text = "Back";

            // Hook up menu event handlers.
            musicaMenuEntry.Selected += musicaMenuEntrySelected;
            vibracionMenuEntry.Selected += vibracionMenuEntrySelected;
            enPantallaEntry.Selected += ayudaPantEntrySelected;
            ayudaMenuEntry.Selected += ayudaMenuEntrySelected;
            creditosMenuEntry.Selected += creditosMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(musicaMenuEntry);
            MenuEntries.Add(vibracionMenuEntry);
            MenuEntries.Add(enPantallaEntry);
            MenuEntries.Add(ayudaMenuEntry);
            MenuEntries.Add(creditosMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        void SetMenuEntryText()
        {
            if (GameTrivia.idioma != "es")
            {
                musicaMenuEntry.Text = "Music: " + (musicas ? "Yes" : "No");
                vibracionMenuEntry.Text = "Vibration: " + (vibracion ? "Yes" : "No");
                enPantallaEntry.Text = "Help on.: " + (GameTrivia.ayudaEnPantalla ? "Yes" : "No");
                ayudaMenuEntry.Text = "Help";
                creditosMenuEntry.Text = "Credits";
            }
            else
            {
                musicaMenuEntry.Text = "Música: " + (musicas ? "Sí" : "No");
                vibracionMenuEntry.Text = "Vibración: " + (vibracion ? "Sí" : "No");
                enPantallaEntry.Text = "Ayuda pant.: " + (GameTrivia.ayudaEnPantalla ? "Sí" : "No");
                ayudaMenuEntry.Text = "Ayuda";
                creditosMenuEntry.Text = "Créditos";
            }
            
        }

        void ayudaPantEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only flips the in-memory flag, and Guarda stores just vibration and music, so this
            // choice is never written to the settings file.
            GameTrivia.ayudaEnPantalla = !GameTrivia.ayudaEnPantalla;
            SetMenuEntryText();
        }

        void musicaMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            musicas = !musicas;
            GameTrivia.music = musicas;
            if (musicas)
            {
                // Turning music on fetches a new "musica" cue from the sound bank and plays it;
                // turning it off stops the current cue at once.
                GameTrivia.cancion = GameTrivia.soundBank.GetCue("musica");
                GameTrivia.cancion.Play();
            }
            else
            {
                GameTrivia.cancion.Stop(AudioStopOptions.Immediate);
            }

            // Guardar cambios
            if (GameTrivia.device != null)
            {
                Guarda(GameTrivia.device);
            }

            SetMenuEntryText();
        }

        void vibracionMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            vibracion = !vibracion;
            GameTrivia.vibra = vibracion;

            // Guardar cambios
            if (GameTrivia.device != null)
            {
                Guarda(GameTrivia.device);
            }

            SetMenuEntryText();
        }

        void creditosMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The Spanish credits are built first and replaced wholesale for any other language;
            // the English text has no acknowledgements section.
            string creditos =
                "PROGRAMACIÓN: RalvoVex\n" +
                "GRÁFICOS: RalvoVex\n" +
                "MÚSICAS: Autor Ejemplo\n" +
                "  http://musica.example/\n\n" +
                "AGRADECIMIENTOS:\n" +
                "  A QRST, por toda su ayuda.\n\n" +
                "ver. 1.0.6";

            if (GameTrivia.idioma != "es")
            {
                creditos =
                    "PROGRAMMING: RalvoVex\n" +
                    "GRAPHICS: RalvoVex\n" +
                    "MUSIC: Autor Ejemplo.\n" +
                    "  http://musica.example/\n\n" +
                    "ver. 1.0.6";
            }

            // The credits appear as a message box added on top of this menu for the player who
            // chose the entry.
            MessageBoxScreen creditosMsgBox = new MessageBoxScreen(creditos, false);
            ScreenManager.AddScreen(creditosMsgBox, e.PlayerIndex);
        }

        void ayudaMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Records the selecting player's index in GameTrivia.indexPrime before pushing the
            // help screen.
            GameTrivia.indexPrime = e.PlayerIndex;
            ScreenManager.AddScreen(new AyudaMenuScreen(), e.PlayerIndex);
        }

        void comprarMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Guide.ShowMarketplace(e.PlayerIndex);
            SetMenuEntryText();
        }

        /// <summary>
        /// Serializes the current GameTrivia.vibra and GameTrivia.music as XML into config.cfg
        /// inside the settings container, and FileMode.Create overwrites any earlier file. The
        /// inner finally closes the stream and disposes the container even if serialization throws.
        /// The outer catch then discards any exception, so a failed save leaves the settings only
        /// in memory.
        /// </summary>
        static void Guarda(StorageDevice device)
        {
            try
            {
                SaveGameData data = new SaveGameData();

                data.vibracion = GameTrivia.vibra;
                data.musica = GameTrivia.music;

                StorageContainer container = device.OpenContainer("Elite Trivia - Settings");
                string filePath = Path.Combine(container.Path, "config.cfg");

                // Convert the object to XML data and put it in the stream
                FileStream stream = File.Open(filePath, FileMode.Create);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    serializer.Serialize(stream, data);
                }
                finally
                {
                    stream.Close();

                    container.Dispose();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shape of the saved settings; XmlSerializer writes its two public fields as elements
        /// named vibracion and musica.
        /// </summary>
        [Serializable]
        public struct SaveGameData
        {
            public bool vibracion;
            public bool musica;
        }
    }
}
