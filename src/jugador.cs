/*
 * Holds one player's state for a game. Casilla is the tile index that Camara.mueve uses to look up
 * GameTrivia.casilla. The constructor sets only Activo and Casilla, and other fields keep their
 * initial values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace trivia
{
    /// <summary>
    /// Clase que contiene todos los datos de los jugadores.
    /// </summary>
    public class jugador
    {

        public bool Activo,alReves=false;
        public int Ficha;
        public int Casilla;
        public int Objeto;
        public int Puntos=0;
        public int respuestasBien = 0;
        public int respuestasMal = 0;
        public string Nombre;
        public Texture2D Imagen;
        public Vector3 Posicion = new Vector3(0, 2.7f, -531);
        public PlayerIndex index;

        public jugador(bool activo, int casilla)
        {
            Activo = activo;
            Casilla = casilla;
        }
    }
}
