using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// Clase que contiene las caracteristicas de cada casilla. El tipo de casilla (Noob, medio o expert), su valor y a que jugador pertenece.
    /// </summary>
    public class casillas
    {
        /// <summary>
        /// valor is rewritten by Camara.valorCasilla from the wheel angle.
        /// </summary>
        public int tipo,valor,dueno=-1; //0 noob 1 medio 2expert. dueno: 0 jugador1,1 jugador2, -1 sin dueño.
        public Vector2 posicion,posicionCamara,posicionMapa;
        public Rectangle rectanguloMapa;
    }
}
