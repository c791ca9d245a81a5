using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace trivia
{
    /// <summary>
    /// Contiene los modelos de las fichas que se ven en el juego.
    /// </summary>
    public class fichas
    {
        /// <summary>
        /// Identity until set, so the model draws untransformed.
        /// </summary>
        public Matrix world = Matrix.Identity;
        public Vector3 posicion;
        public Model modelo;
    }
}
