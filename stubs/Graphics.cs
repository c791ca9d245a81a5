// Stand-in for the XNA 3.1 graphics members MonoGame (XNA 4.0) lacks: SpriteBlendMode, SaveStateMode,
// SpriteBatch.Begin(SpriteBlendMode[, SpriteSortMode, SaveStateMode]) and GraphicsDevice.RenderState.
// They hand on to MonoGame's BlendState.
using System.Runtime.CompilerServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    /// <summary>MonoGame's SpriteBatch neither saves nor restores device state, so SaveState has no effect.</summary>
    public enum SaveStateMode { None, SaveState }

    public static class SpriteBatchExtensions
    {
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(blendMode, SpriteSortMode.Deferred, SaveStateMode.None);
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            BlendState blendState = blendMode switch
            {
                SpriteBlendMode.AlphaBlend => BlendState.AlphaBlend,
                SpriteBlendMode.Additive => BlendState.Additive,
                _ => BlendState.Opaque,
            };
            spriteBatch.Begin(sortMode, blendState);
        }
    }

    /// <summary>The blending part of XNA 3.1's render state; every change sets the device's BlendState.</summary>
    public sealed class RenderState
    {
        static readonly ConditionalWeakTable<GraphicsDevice, RenderState> states = new ConditionalWeakTable<GraphicsDevice, RenderState>();

        readonly GraphicsDevice device;
        bool alphaBlendEnable;
        Blend sourceBlend = Blend.One;
        Blend destinationBlend = Blend.Zero;
        BlendState blendState;

        RenderState(GraphicsDevice device)
        {
            this.device = device;
        }

        internal static RenderState Of(GraphicsDevice device)
        {
            return states.GetValue(device, d => new RenderState(d));
        }

        public bool AlphaBlendEnable
        {
            get { return alphaBlendEnable; }
            set { alphaBlendEnable = value; Apply(); }
        }

        public Blend SourceBlend
        {
            get { return sourceBlend; }
            set { sourceBlend = value; Apply(); }
        }

        public Blend DestinationBlend
        {
            get { return destinationBlend; }
            set { destinationBlend = value; Apply(); }
        }

        void Apply()
        {
            if (!alphaBlendEnable)
            {
                device.BlendState = BlendState.Opaque;
                return;
            }
            // A BlendState cannot change once bound, so a new one is made only when the factors change.
            if (blendState == null || blendState.ColorSourceBlend != sourceBlend || blendState.ColorDestinationBlend != destinationBlend)
            {
                blendState = new BlendState
                {
                    ColorSourceBlend = sourceBlend,
                    AlphaSourceBlend = sourceBlend,
                    ColorDestinationBlend = destinationBlend,
                    AlphaDestinationBlend = destinationBlend,
                };
            }
            device.BlendState = blendState;
        }
    }

    public static class GraphicsDeviceExtensions
    {
        extension(GraphicsDevice device)
        {
            public RenderState RenderState => RenderState.Of(device);
        }
    }
}
