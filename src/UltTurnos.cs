using Microsoft.Xna.Framework;

namespace trivia
{
    /// <summary>
    /// Notice that the last five rounds have come and that every roll now scores: the Record
    /// notice with its own texts, lower on the screen.
    /// </summary>
    public class UltTurnos : Record
    {
        public UltTurnos(Game game)
            : base(game)
        {
            altura = 200;
            if (GameTrivia.idioma == "es")
            {
                titulo = "¡Últimas 5 rondas!";
                texto = "Desde ahora cada tirada suma puntos.";
            }
            else
            {
                titulo = "Last 5 rounds!";
                texto = "From now on every roll scores.";
            }
        }
    }
}
