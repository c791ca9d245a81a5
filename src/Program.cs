using System;

namespace trivia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (GameTrivia game = new GameTrivia())
            {
                game.Run();
            }
        }
    }
}
