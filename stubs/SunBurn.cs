// Stand-in for the SunBurn lighting renderer (SynapseGaming.LightingSystem.*), a commercial library
// that is not on this machine. It draws nothing: the managers take what is submitted and keep none
// of it, the editor never opens (Update returns false, so the game's own camera runs), and the
// content readers below load the placeholder .xnb files of the scene environments, light rigs and materials.
// Only the members the game calls are here. Namespaces are chosen so that every file naming a
// type imports it: logo.cs imports only Rendering; unJugador.cs imports Core, Effects.Forward,
// Rendering and Lights.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Forward;
using SynapseGaming.LightingSystem.Lights;

namespace SynapseGaming.LightingSystem.Core
{
    /// <summary>How long a submitted object stays: Frame and DiscardAtEndOfFrame until the frame ends, Scene until Clear/Unload.</summary>
    public enum ObjectLifeSpan { Frame, Scene, DiscardAtEndOfFrame }

    public enum ObjectVisibility { Rendered, RenderedAndCastShadows, Standard, SkipShadowMapping }

    public class LightingSystemManager
    {
        public void Unload() { }
    }

    public class LightingSystemPreferences { }

    public class SceneEnvironment
    {
        /// <summary>The game uses it as the projection's far plane.</summary>
        public float VisibleDistance { get; set; }
    }

    public class SceneState
    {
        public void BeginFrameRendering(Matrix view, Matrix projection, GameTime gameTime, SceneEnvironment environment) { }
        public void EndFrameRendering() { }
    }
}

namespace SynapseGaming.LightingSystem.Lights
{
    public class Light
    {
        public float Intensity { get; set; }
        public Vector3 DiffuseColor { get; set; }
    }

    public class LightGroup
    {
        public List<Light> Lights { get; } = new List<Light>();
    }

    /// <summary>A new rig has no groups; the loaded rigs (LightRigReader) have one group of two lights.</summary>
    public class LightRig
    {
        public List<LightGroup> LightGroups { get; } = new List<LightGroup>();

        /// <summary>Nothing is drawn, so there is nothing to pass the changed values to.</summary>
        public void CommitChanges() { }
    }

    public class LightManager
    {
        public void SubmitLightRig(LightRig rig, ObjectLifeSpan lifeSpan) { }
    }
}

namespace SynapseGaming.LightingSystem.Shadows
{
    // Imported by GameplayScreen, PauseMenuScreen and luces; they name no type from it.
}

namespace SynapseGaming.LightingSystem.Effects.Forward
{
    /// <summary>A SunBurn material, here a plain BasicEffect whose diffuse map is its texture.</summary>
    public class LightingEffect : BasicEffect
    {
        public LightingEffect(GraphicsDevice device) : base(device) { }

        public Texture2D DiffuseMapTexture
        {
            get { return Texture; }
            set { Texture = value; }
        }
    }
}

namespace SynapseGaming.LightingSystem.Rendering
{
    public class RenderManager
    {
        public LightManager LightManager { get; } = new LightManager();

        public void SubmitRenderableObject(Model model, Matrix world, ObjectVisibility visibility, ObjectLifeSpan lifeSpan) { }

        public void SubmitRenderableObject(Model model, Matrix transform, Matrix world, ObjectVisibility visibility, ObjectLifeSpan lifeSpan) { }

        public void Clear() { }

        public void BeginFrameRendering(SceneState sceneState) { }

        /// <summary>Draws nothing.</summary>
        public void Render() { }

        public void EndFrameRendering() { }

        public void Unload() { }
    }

    public class PostProcessManager
    {
        public void ApplyPreferences(LightingSystemPreferences preferences) { }
        public void BeginFrameRendering(SceneState sceneState) { }
        public void EndFrameRendering() { }
    }

    /// <summary>SunBurn's start-up splash: here a component that shows nothing.</summary>
    public class SplashScreenGameComponent : GameComponent
    {
        public SplashScreenGameComponent(Game game, GraphicsDeviceManager graphics) : base(game) { }
    }
}

namespace SynapseGaming.LightingSystem.Editor
{
    /// <summary>The in-game scene editor, never open here.</summary>
    public class LightingSystemEditor
    {
        public float MoveScale { get; set; }

        public void ApplyPreferences(LightingSystemPreferences preferences) { }

        /// <summary>False: the editor does not take the camera, so the game's own camera runs.</summary>
        public bool Update(GameTime gameTime, ref Matrix view) => false;

        public bool Update(GameTime gameTime, ref Matrix view, bool editorInput) => false;

        public void BeginFrameRendering(SceneState sceneState) { }
        public void EndFrameRendering() { }
        public void Unload() { }
    }
}

namespace SynapseGaming.LightingSystem.Content
{
    /// <summary>Data: Single VisibleDistance.</summary>
    public class SceneEnvironmentReader : ContentTypeReader<SceneEnvironment>
    {
        protected override SceneEnvironment Read(ContentReader input, SceneEnvironment existingInstance)
        {
            SceneEnvironment environment = existingInstance ?? new SceneEnvironment();
            environment.VisibleDistance = input.ReadSingle();
            return environment;
        }
    }

    /// <summary>Data: Int32 group count; per group Int32 light count; per light Single intensity, Single R, G, B (diffuse colour).</summary>
    public class LightRigReader : ContentTypeReader<LightRig>
    {
        protected override LightRig Read(ContentReader input, LightRig existingInstance)
        {
            LightRig rig = new LightRig();
            int groupCount = input.ReadInt32();
            for (int g = 0; g < groupCount; g++)
            {
                LightGroup group = new LightGroup();
                int lightCount = input.ReadInt32();
                for (int i = 0; i < lightCount; i++)
                {
                    Light light = new Light();
                    light.Intensity = input.ReadSingle();
                    light.DiffuseColor = new Vector3(input.ReadSingle(), input.ReadSingle(), input.ReadSingle());
                    group.Lights.Add(light);
                }
                rig.LightGroups.Add(group);
            }
            return rig;
        }
    }

    /// <summary>No data: a new LightingEffect on the game's graphics device.</summary>
    public class LightingEffectReader : ContentTypeReader<LightingEffect>
    {
        protected override LightingEffect Read(ContentReader input, LightingEffect existingInstance)
        {
            var service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new LightingEffect(service.GraphicsDevice);
        }
    }
}
