using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// Contiene todas las variables que necesita una partida sobre el estado en el que esta la partida: que jugador le toca, que tirada ha sacado, en que estado se encuentra cada jugador, etc...
    /// </summary>
    public class juego
    {
        /// <summary>
        /// escogido starts at -1, the other counters at 0. turno indexes GameTrivia.player.
        /// </summary>
        public int turno, turnosJugados, estado, tirada, lugarBuena, primerTurno, otroPlayer, escogido = -1, ultimoTurno, sacaPertenece = 0, explotaTipo;
        public string preguntaActual, respuestaActual, respuestaMala1, respuestaMala2, respuestaMala3, fallo1 = string.Empty, fallo2 = string.Empty, fallo3 = string.Empty, fallo4 = string.Empty, textos = string.Empty;
        /// <summary>
        /// Degrees. Cast to int, only multiples of 45 from 0 to 360 change the square values.
        /// </summary>
        public float ruletaGiro;
        public bool acierto,usaObjeto=false,escogePlayer=false;
        public Vector2 posicionBuena, posicionMala1, posicionMala2, posicionMala3,
            posicionBuenaBB, posicionMala1BB, posicionMala2BB, posicionMala3BB;
        public listapreguntas preguntas;
        /// <summary>
        /// A match starts with 20 turns.
        /// </summary>
        public int turnos = 20;



    }
}
