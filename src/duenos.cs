using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace trivia
{
    /// <summary>
    /// Owner's marker of one square (queCasilla, 1..40): while the square has an owner, a small copy
    /// of the owner's token is submitted on it every frame, as PonFichas submits the tokens.
    /// </summary>
    public class duenos : DrawableGameComponent
    {
        public int queCasilla;

        public duenos(Game game)
            : base(game)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            int dueno = GameTrivia.casilla[queCasilla].dueno;
            if (dueno != -1)
            {
                // A third of a token's size, lying at the token's height on the square.
                Matrix world = Matrix.CreateScale(0.03f) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[queCasilla].posicion.X, 12, GameTrivia.casilla[queCasilla].posicion.Y));
                GameTrivia.renderManager.SubmitRenderableObject(GameTrivia.ficha[GameTrivia.player[dueno].Ficha].modelo, world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Frame);
            }
            base.Draw(gameTime);
        }
    }
}
