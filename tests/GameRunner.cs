using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace trivia.Tests
{
    /// <summary>
    /// Runs the real game, as Program does, on a thread of its own under the test's display, and
    /// lets a test wait for what the game shows and press keys on its window with xdotool.
    /// Checks run inside the game's own frames. Saved files go to a temporary data folder.
    /// </summary>
    public sealed class GameRunner : IDisposable
    {
        public readonly string DataFolder;
        GameTrivia game;
        Exception failure;
        readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        /// <summary>
        /// MonoGame keeps to the thread that made its first device, so every game runs on this one.
        /// </summary>
        static readonly BlockingCollection<Action> games = StartGameThread();

        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        static BlockingCollection<Action> StartGameThread()
        {
            // Mesa crashes when a second game's window and context are made after the first game's
            // SDL has quit and unloaded GL. Drawing through EGL, with the GL libraries held loaded
            // for the whole run, it does not.
            setenv("SDL_VIDEO_X11_FORCE_EGL", "1", 1);
            NativeLibrary.TryLoad("libGL.so.1", out _);
            NativeLibrary.TryLoad("libGLX_mesa.so.0", out _);
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() => { foreach (Action run in queue.GetConsumingEnumerable()) run(); });
            thread.IsBackground = true;
            thread.Start();
            return queue;
        }
        Func<bool> check;
        readonly object gate = new object();
        bool checkDone;
        string window;
        Keys pressed;
        volatile bool seenDown;
        string screensSeen;

        public static GameRunner Start(string culture = "es-ES", string dataFolder = null, bool trial = true)
        {
            return new GameRunner(culture, dataFolder, trial);
        }

        GameRunner(string culture, string dataFolder, bool trial)
        {
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("trivia-test").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            Guide.SimulateTrialMode = trial;
            // The game's shared state is static: each test starts it as a new process would.
            GameTrivia.partida = new juego();
            GameTrivia.tiempoTecla = 0;
            GameTrivia.pausa = false;
            GameTrivia.noCompra = false;
            GameTrivia.music = GameTrivia.vibra = GameTrivia.ayudaEnPantalla = true;
            games.Add(() =>
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    using (game = new CheckedGame(this))
                    {
                        game.Run();
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
                ended.Set();
                lock (gate) Monitor.PulseAll(gate);
            });
            // The window gets the keyboard once it is shown (no window manager under Xvfb).
            WaitFor(() =>
            {
                if (window == null)
                {
                    string found = Run("xdotool", "search --pid " + Environment.ProcessId).Trim();
                    if (found.Length > 0)
                    {
                        window = found.Split('\n').Last();
                        Run("xdotool", "windowfocus " + window);
                    }
                }
                return game.IsActive;
            }, 30, "the game window");
        }

        /// <summary>
        /// The game itself, running the checks at the start of each update, before its components,
        /// so a key is seen before a screen sleeps on it. It adds no component of its own.
        /// </summary>
        class CheckedGame : GameTrivia
        {
            readonly GameRunner runner;

            public CheckedGame(GameRunner runner) { this.runner = runner; }

            protected override void Update(GameTime gameTime)
            {
                lock (runner.gate)
                {
                    if (Keyboard.GetState().IsKeyDown(runner.pressed))
                        runner.seenDown = true;
                    runner.screensSeen = string.Join(", ", GameTrivia.screenManager.GetScreens().Select(s => s.GetType().Name + " " + s.ScreenState));
                    if (runner.check != null && runner.check())
                    {
                        runner.check = null;
                        runner.checkDone = true;
                        Monitor.PulseAll(runner.gate);
                    }
                }
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Waits, frame by frame, until the condition holds in the game's own update.
        /// </summary>
        public void WaitFor(Func<bool> condition, double seconds = 20, string what = null)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            lock (gate)
            {
                checkDone = false;
                check = condition;
                while (!checkDone)
                {
                    if (failure != null)
                        throw new Exception("the game failed", failure);
                    if (ended.IsSet)
                        throw new Exception("the game ended while waiting for " + (what ?? "a condition"));
                    if (DateTime.Now > end)
                    {
                        check = null;
                        throw new TimeoutException("waited " + seconds + " s for " + (what ?? "a condition") + "; screens: " + screensSeen);
                    }
                    Monitor.Wait(gate, 100);
                }
            }
        }

        /// <summary>
        /// Waits for a number of frames to pass.
        /// </summary>
        public void Frames(int count)
        {
            int n = 0;
            WaitFor(() => ++n >= count);
        }

        public T Top<T>() where T : GameScreen
        {
            return GameTrivia.screenManager.GetScreens().LastOrDefault() as T;
        }

        public bool Shows<T>() where T : GameScreen
        {
            return GameTrivia.screenManager.GetScreens().Any(s => s is T && s.ScreenState == ScreenState.Active);
        }

        /// <summary>
        /// Presses a key on the window as a player does: down for a tenth of a second, and up only
        /// once a frame has seen it down. The game sleeps in some frames right after a key, so the
        /// key goes up while it sleeps, as a player's would.
        /// </summary>
        public void Press(Keys key)
        {
            Stopwatch held = Stopwatch.StartNew();
            lock (gate)
            {
                pressed = key;
                seenDown = false;
            }
            KeyDown(key);
            while (held.ElapsedMilliseconds < 100 || !seenDown)
            {
                if (held.ElapsedMilliseconds > 5000)
                    throw new TimeoutException("the game never saw " + key);
                Thread.Sleep(5);
            }
            KeyUp(key);
            Frames(2);
        }

        /// <summary>
        /// xdotool's name of a key.
        /// </summary>
        static string Name(Keys key)
        {
            if (key == Keys.Enter)
                return "Return";
            if (key == Keys.Space)
                return "space";
            return key >= Keys.A && key <= Keys.Z ? key.ToString().ToLowerInvariant() : key.ToString();
        }

        public void KeyDown(Keys key) { Run("xdotool", "keydown " + Name(key)); }

        public void KeyUp(Keys key) { Run("xdotool", "keyup " + Name(key)); }

        /// <summary>
        /// Runs an action inside one of the game's frames.
        /// </summary>
        public void Do(Action action)
        {
            WaitFor(() => { action(); return true; });
        }

        public string Saved(string container, string file)
        {
            string path = Path.Combine(DataFolder, "trivia", container, file);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>
        /// Waits for the game to end by itself.
        /// </summary>
        public bool Ended(double seconds = 10)
        {
            return ended.Wait(TimeSpan.FromSeconds(seconds));
        }

        static string Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            if (!ended.IsSet && failure == null)
            {
                Do(() => game.Exit());
                ended.Wait(TimeSpan.FromSeconds(10));
            }
            Guide.SimulateTrialMode = true;
            if (failure != null)
                throw new Exception("the game failed", failure);
        }
    }
}
