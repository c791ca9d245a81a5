// Stand-in for XNA's XACT audio (AudioEngine, WaveBank, SoundBank, Cue), shadowing MonoGame's, which
// need real XACT files that only Microsoft's XACT tool writes. It keeps real cue state and makes no
// sound. A sound bank file is plain text, one cue name a line; an unknown cue name throws as XACT does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Xna.Framework.Audio
{
    public sealed class AudioEngine
    {
        public AudioEngine(string settingsFile)
        {
            if (!File.Exists(settingsFile))
                throw new FileNotFoundException("XACT settings file not found.", settingsFile);
        }

        public void Update()
        {
        }
    }

    public sealed class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            ArgumentNullException.ThrowIfNull(audioEngine);
            if (!File.Exists(nonStreamingWaveBankFilename))
                throw new FileNotFoundException("XACT wave bank not found.", nonStreamingWaveBankFilename);
        }
    }

    public sealed class SoundBank
    {
        readonly HashSet<string> cueNames;

        public SoundBank(AudioEngine audioEngine, string filename)
        {
            ArgumentNullException.ThrowIfNull(audioEngine);
            cueNames = File.ReadAllLines(filename).Select(line => line.Trim()).Where(line => line.Length > 0).ToHashSet();
        }

        public Cue GetCue(string name)
        {
            if (name == null || !cueNames.Contains(name))
                throw new ArgumentException("The sound bank has no cue named '" + name + "'.", nameof(name));
            return new Cue(name);
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }
    }

    /// <summary>As in XNA, a cue that is paused is still playing (IsPlaying and IsPaused are both true).</summary>
    public sealed class Cue : IDisposable
    {
        readonly Dictionary<string, float> variables = new Dictionary<string, float>();
        bool played, stopped, paused;

        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsPlaying => played && !stopped;

        public bool IsPaused => paused;

        public void Play()
        {
            if (played)
                throw new InvalidOperationException("The cue '" + Name + "' has already been played.");
            played = true;
        }

        public void Pause()
        {
            if (IsPlaying)
                paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        public void Stop(AudioStopOptions options)
        {
            stopped = played;
            paused = false;
        }

        public void SetVariable(string name, float value)
        {
            ArgumentException.ThrowIfNullOrEmpty(name);
            variables[name] = value;
        }

        public void Dispose()
        {
            Stop(AudioStopOptions.Immediate);
        }
    }
}
