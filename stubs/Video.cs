// Stand-in for XNA's Video, VideoPlayer and their content reader: MonoGame DesktopGL's VideoPlayer
// throws NotImplementedException. A video here is only its duration (read from its .xnb); the player
// runs a clock for that long and then reports Stopped (or starts over when IsLooped). It shows a
// blank texture and makes no sound.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal Video(GraphicsDevice graphicsDevice, TimeSpan duration)
        {
            GraphicsDevice = graphicsDevice;
            Duration = duration;
        }

        internal GraphicsDevice GraphicsDevice { get; }

        public TimeSpan Duration { get; }
    }

    /// <summary>Reads a Video: an Int32 duration in milliseconds.</summary>
    public sealed class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            var service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new Video(service.GraphicsDevice, TimeSpan.FromMilliseconds(input.ReadInt32()));
        }
    }

    public sealed class VideoPlayer : IDisposable
    {
        readonly Stopwatch clock = new Stopwatch();
        Video video;
        MediaState state = MediaState.Stopped;
        Texture2D texture;

        public bool IsLooped { get; set; }

        public MediaState State
        {
            get
            {
                if (state == MediaState.Playing && clock.Elapsed >= video.Duration)
                {
                    if (IsLooped)
                        clock.Restart();
                    else
                        Stop();
                }
                return state;
            }
        }

        public void Play(Video video)
        {
            ArgumentNullException.ThrowIfNull(video);
            this.video = video;
            state = MediaState.Playing;
            clock.Restart();
        }

        public void Pause()
        {
            if (State == MediaState.Playing)
            {
                clock.Stop();
                state = MediaState.Paused;
            }
        }

        public void Resume()
        {
            if (state == MediaState.Paused)
            {
                clock.Start();
                state = MediaState.Playing;
            }
        }

        public void Stop()
        {
            clock.Reset();
            state = MediaState.Stopped;
        }

        /// <summary>The current frame: a blank (transparent) texture on the video's device.</summary>
        public Texture2D GetTexture()
        {
            if (video == null)
                throw new InvalidOperationException("No video has been played.");
            if (texture == null || texture.GraphicsDevice != video.GraphicsDevice)
            {
                texture?.Dispose();
                texture = new Texture2D(video.GraphicsDevice, 1, 1);
            }
            return texture;
        }

        public void Dispose()
        {
            Stop();
            texture?.Dispose();
            texture = null;
        }
    }
}
