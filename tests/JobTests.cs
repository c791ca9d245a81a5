using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace trivia.Tests
{
    /// <summary>
    /// One test a job of the game, played through its window as a player plays it.
    /// </summary>
    public class JobTests
    {
        static GameRunner AtMainMenu(bool trial = true, string dataFolder = null)
        {
            GameRunner g = GameRunner.Start(dataFolder: dataFolder, trial: trial);
            g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the main menu");
            return g;
        }

        /// <summary>
        /// Moves down the main menu and selects: 0 one player, 1 several, 2 scores, 3 options.
        /// </summary>
        static void Choose(GameRunner g, int entry)
        {
            for (int i = 0; i < entry; i++)
                g.Press("Down");
            g.Press("Return");
        }

        [Fact]
        public void TrialBackgroundTriesTheMarketplaceWithX()
        {
            using (GameRunner g = AtMainMenu())
            {
                g.Press("x");
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null && GameTrivia.noCompra, 5, "the no privileges box");
            }
        }

        [Fact]
        public void MainMenuMovesSelectsAndGoesBack()
        {
            using (GameRunner g = AtMainMenu())
            {
                // Up from the first entry wraps round to Exit, which asks first.
                g.Press("Up");
                g.Press("Return");
                g.WaitFor(() => g.Top<MessageBoxScreen>() != null, 5, "the exit question");
                g.Press("Escape");
                g.WaitFor(() => g.Top<MainMenuScreen>() != null, 5, "the menu again");
                // Down from Exit wraps round to the first entry.
                g.Press("Down");
                Choose(g, 3);
                g.WaitFor(() => g.Shows<OptionsMenuScreen>(), 5, "options");
                g.Press("Escape");
                g.WaitFor(() => g.Top<MainMenuScreen>() != null && g.Shows<MainMenuScreen>(), 5, "back to the menu");
            }
        }

        [Fact]
        public void OptionsMusicIsSavedAndReadAtTheNextStart()
        {
            string folder;
            using (GameRunner g = AtMainMenu())
            {
                folder = g.DataFolder;
                Assert.True(GameTrivia.music && GameTrivia.cancion.IsPlaying);
                Choose(g, 3);
                g.WaitFor(() => g.Shows<OptionsMenuScreen>(), 5, "options");
                g.Press("Return");
                g.WaitFor(() => !GameTrivia.music, 5, "music off");
                Assert.False(GameTrivia.cancion.IsPlaying);
                Assert.Contains("<musica>false</musica>", g.Saved("Elite Trivia - Settings", "config.cfg"));
                // Help: seven pages, Escape closes them.
                g.Press("Down"); g.Press("Down"); g.Press("Down");
                g.Press("Return");
                g.WaitFor(() => g.Top<AyudaMenuScreen>() != null, 5, "the help pages");
                g.Press("Escape");
                g.WaitFor(() => g.Top<AyudaMenuScreen>() == null, 5, "help closed");
            }
            using (GameRunner g = AtMainMenu(dataFolder: folder))
            {
                Assert.False(GameTrivia.music);
            }
        }

        [Fact]
        public void ScoresShowTheTenDefaultRowsAndClose()
        {
            using (GameRunner g = AtMainMenu())
            {
                Choose(g, 2);
                g.WaitFor(() => g.Top<PuntMenuScreen>() != null, 5, "the scores");
                Assert.Equal(10, PuntMenuScreen.nombres.Length);
                Assert.All(PuntMenuScreen.nombres2, n => Assert.Equal("--------", n));
                g.Press("Escape");
                g.WaitFor(() => g.Top<MainMenuScreen>() != null, 5, "the menu again");
            }
        }

        [Fact]
        public void OnePlayerRoundScoresAndSavesTheRecord()
        {
            using (GameRunner g = AtMainMenu(trial: false))
            {
                GameTrivia.prueba = true;
                try
                {
                    Choose(g, 0);
                    g.WaitFor(() => g.Shows<LoadingScreen>() || g.Top<unJugador>() != null, 10, "the loading screen");
                    g.WaitFor(() => g.Top<unJugador>() != null && GameTrivia.partida.estado == 4, 90, "the results");
                    g.WaitFor(() => g.Saved("Elite Trivia - Scores", "punt.cfg").Contains("Jugador Uno"), 5, "the saved score");
                    Assert.Contains(GameTrivia.game.Components, c => c is Record);
                }
                finally
                {
                    GameTrivia.prueba = false;
                }
                g.Press("a");
                g.WaitFor(() => g.Shows<MainMenuScreen>(), 20, "the menu after the round");
            }
        }
    }
}
