// Stand-in for XNA's Microsoft.Xna.Framework.Net, which MonoGame lacks: only the namespace, which
// four files import and nothing uses.
namespace Microsoft.Xna.Framework.Net
{
}
