/*
 * Builds the five entries of the main menu and labels them and their help texts from
 * GameTrivia.idioma. Choosing an entry opens its screen on top of this one, with the choosing
 * player as its controller, and choosing a game also stores that player in GameTrivia.indexPrime.
 * Leaving goes through a confirmation box; accepting it shows the buy screen in trial mode and
 * ends the game otherwise.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace trivia
{
    /// <summary>
    /// The main menu: one player, several players, scores, options and exit.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            // The labels given here are the Spanish ones; only the English branch replaces Text,
            // while both branches set TextoAyuda.
            MenuEntry unJugadorMenuEntry = new MenuEntry("Un jugador");
            MenuEntry variosMenuEntry = new MenuEntry("Varios jugadores");
            MenuEntry puntMenuEntry = new MenuEntry("Puntuaciones");
            MenuEntry optionsMenuEntry = new MenuEntry("Opciones");
            MenuEntry exitMenuEntry = new MenuEntry("Salir");

            if (GameTrivia.idioma == "es")
            {
                unJugadorMenuEntry.TextoAyuda = "Responde diez preguntas tú solo.";
                variosMenuEntry.TextoAyuda = "Partida en el tablero de dos a cuatro jugadores.";
                puntMenuEntry.TextoAyuda = "Las mejores puntuaciones.";
                optionsMenuEntry.TextoAyuda = "Música, vibración, ayuda y créditos.";
                exitMenuEntry.TextoAyuda = "Salir del juego.";
            }
            else
            {
                unJugadorMenuEntry.Text = "One player";
                variosMenuEntry.Text = "Multiplayer";
                puntMenuEntry.Text = "Scores";
                optionsMenuEntry.Text = "Options";
                exitMenuEntry.Text = "Exit";
                unJugadorMenuEntry.TextoAyuda = "Answer ten questions on your own.";
                variosMenuEntry.TextoAyuda = "A board match for two to four players.";
                puntMenuEntry.TextoAyuda = "The best scores.";
                optionsMenuEntry.TextoAyuda = "Music, vibration, help and credits.";
                exitMenuEntry.TextoAyuda = "Leave the game.";
            }

            // Hook up menu event handlers.
            unJugadorMenuEntry.Selected += unJugadorMenuEntrySelected;
            variosMenuEntry.Selected += variosMenuEntrySelected;
            puntMenuEntry.Selected += puntMenuEntrySelected;
            optionsMenuEntry.Selected += optionsMenuEntrySelected;
            // Exit is wired to OnCancel, not to a handler of its own.
            exitMenuEntry.Selected += OnCancel;

            // The order of these Add calls is the order of MenuEntries, top entry first.
            MenuEntries.Add(unJugadorMenuEntry);
            MenuEntries.Add(variosMenuEntry);
            MenuEntries.Add(puntMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        void unJugadorMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // unJugador plays with the pad of the player who chose it.
            GameTrivia.indexPrime = e.PlayerIndex;
            // Single-player goes through LoadingScreen with the choosing pad as controller, while
            // the other entries add their screen directly and leave this menu underneath.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new unJugador());
        }

        void variosMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            GameTrivia.indexPrime = e.PlayerIndex;
            // indexPrime is set before menuJuego is built, and the choosing player becomes its
            // controller.
            ScreenManager.AddScreen(new menuJuego(), e.PlayerIndex);
        }

        void puntMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PuntMenuScreen(), e.PlayerIndex);
        }

        void optionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Leaving the main menu asks first.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The message starts in Spanish and is swapped for English whenever the language is
            // anything other than "es".
            string message = "¿Seguro que quieres salir?";
            if (GameTrivia.idioma != "es")
                message = "Are you sure you want to exit?";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);
            // Only Accepted is handled here; declining the box does nothing on this screen.
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        /// <summary>
        /// The trial shows the buy screen, whose B or Escape quits; the full version quits.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                // The buy screen is controlled by the player who accepted, who is also stored in
                // indexPrime.
                GameTrivia.indexPrime = e.PlayerIndex;
                ScreenManager.AddScreen(new Reclamo(), e.PlayerIndex);
            }
            else
            {
                ScreenManager.Game.Exit();
            }
        }
    }
}
