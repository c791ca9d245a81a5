/*
 * Starts the game and checks that the intro ends with the main menu over the background and the
 * language set to "es".
 */
using Xunit;

namespace trivia.Tests
{
    public class StartTests
    {
        [Fact]
        public void IntroEndsInTheMainMenuOverTheBackground()
        {
            using (GameRunner g = GameRunner.Start())
            {
                g.WaitFor(() => g.Shows<MainMenuScreen>() && g.Shows<BackgroundScreen>(), 20, "the main menu");
                Assert.Equal("es", GameTrivia.idioma);
            }
        }
    }
}
