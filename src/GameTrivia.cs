using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Effects.Forward;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Rendering;

namespace trivia
{
    /// <summary>
    /// El juego: guarda el estado que comparten todas las pantallas y componentes (jugadores,
    /// tablero, partida, opciones, sonido y render) y arranca con la pantalla del logo.
    /// </summary>
    public class GameTrivia : Game
    {
        #region Fields

        public static GameTrivia game;
        public static GraphicsDeviceManager graphics;
        public static ScreenManager screenManager;

        public static jugador[] player = new jugador[4];
        public static fichas[] ficha = new fichas[4];
        public static juego partida = new juego();
        /// <summary>
        /// Squares 1 to 40; slot 0 is never used.
        /// </summary>
        public static casillas[] casilla = new casillas[41];
        public static Camara camara = new Camara();
        public static teclado tecla = new teclado();
        public static double tiempoTecla;
        public static PlayerIndex indexPrime = PlayerIndex.One;
        /// <summary>
        /// "es" when the system language is Spanish, "en" otherwise.
        /// </summary>
        public static string idioma;
        public static bool bigButton, pausa, noCompra, cambiaPregunta;
        public static bool vibra = true, music = true, ayudaEnPantalla = true;
        /// <summary>
        /// Test mode: dice and answers play by themselves.
        /// </summary>
        public static bool prueba = false;

        public static StorageDevice device;
        public static AudioEngine engine;
        public static WaveBank waveBank;
        public static SoundBank soundBank;
        public static Cue cancion;

        public static LightingSystemManager lightingSystemManager;
        public static RenderManager renderManager;
        public static SceneState sceneState;
        public static LightingSystemEditor editor;
        public static PostProcessManager postProcessManager;
        public static LightingSystemPreferences preferences;
        public static SceneEnvironment environment;
        public static LightRig rig;
        public static SplashScreenGameComponent splashScreenGameComponent;
        public static LightingEffect material, material1, material2, material3;

        #endregion

        #region Initialization

        public GameTrivia()
        {
            game = this;
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            idioma = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es" ? "es" : "en";

            for (int i = 0; i < 4; i++)
            {
                // Players one and two start active, as menuJuego expects.
                player[i] = new jugador(i < 2, 1 + i * 10);
                player[i].Ficha = i;
                player[i].index = (PlayerIndex)i;
                ficha[i] = new fichas();
            }
            CreaTablero();

            // The screen manager is always the first component, the gamer services the second.
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// The board: a closed loop of forty squares, ten a side, 10 units apart, with the home
        /// squares 1, 11, 21 and 31 at the corners. Question colours 1 to 3 and prize squares (4)
        /// take turns around the loop. On the 1280x720 map a step is 60 pixels.
        /// </summary>
        static void CreaTablero()
        {
            Vector2[] esquina = { new Vector2(-50, -50), new Vector2(50, -50), new Vector2(50, 50), new Vector2(-50, 50) };
            Vector2[] paso = { new Vector2(10, 0), new Vector2(0, 10), new Vector2(-10, 0), new Vector2(0, -10) };
            for (int i = 1; i <= 40; i++)
            {
                int lado = (i - 1) / 10;
                casillas c = new casillas();
                c.posicion = esquina[lado] + paso[lado] * ((i - 1) % 10);
                c.tipo = (i - 1) % 4 + 1;
                c.posicionMapa = new Vector2(640, 360) + c.posicion * 6;
                c.posicionCamara = c.posicionMapa - new Vector2(24, 24);
                c.rectanguloMapa = new Rectangle((int)c.posicionCamara.X, (int)c.posicionCamara.Y, 48, 48);
                casilla[i] = c;
            }
        }

        protected override void Initialize()
        {
            IAsyncResult result = Guide.BeginShowStorageDeviceSelector(null, null);
            device = Guide.EndShowStorageDeviceSelector(result);
            CargaOpciones();
            CreaPuntuaciones();

            engine = new AudioEngine("Content/trivia.xgs");
            waveBank = new WaveBank(engine, "Content/trivia.xwb");
            soundBank = new SoundBank(engine, "Content/trivia.xsb");
            if (music)
            {
                cancion = soundBank.GetCue("musica");
                cancion.Play();
            }

            lightingSystemManager = new LightingSystemManager();
            renderManager = new RenderManager();
            sceneState = new SceneState();
            editor = new LightingSystemEditor();
            postProcessManager = new PostProcessManager();
            preferences = new LightingSystemPreferences();

            base.Initialize();

            screenManager.AddScreen(new logo(new GameTime()), null);
        }

        /// <summary>
        /// Reads music and vibration from config.cfg, written by the options screen.
        /// </summary>
        static void CargaOpciones()
        {
            StorageContainer container = device.OpenContainer("Elite Trivia - Settings");
            string filePath = Path.Combine(container.Path, "config.cfg");
            try
            {
                if (File.Exists(filePath))
                {
                    using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(OptionsMenuScreen.SaveGameData));
                        OptionsMenuScreen.SaveGameData data = (OptionsMenuScreen.SaveGameData)serializer.Deserialize(stream);
                        vibra = data.vibracion;
                        music = data.musica;
                    }
                }
            }
            catch (Exception)
            {
            }
            container.Dispose();
        }

        /// <summary>
        /// Both score boards start with ten empty rows, since saving a score needs ten loaded.
        /// </summary>
        static void CreaPuntuaciones()
        {
            string[] nombres = new string[10];
            int[] puntos = new int[10];
            for (int i = 0; i < 10; i++)
                nombres[i] = "--------";

            StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
            string filePath = Path.Combine(container.Path, "punt.cfg");
            if (!File.Exists(filePath))
            {
                using (FileStream stream = File.Open(filePath, FileMode.Create))
                    new XmlSerializer(typeof(unJugador.SaveGameData2)).Serialize(stream, new unJugador.SaveGameData2 { lista = nombres, puntis = puntos });
            }
            filePath = Path.Combine(container.Path, "punt2.cfg");
            if (!File.Exists(filePath))
            {
                using (FileStream stream = File.Open(filePath, FileMode.Create))
                    new XmlSerializer(typeof(FinJuego.SaveGameData2)).Serialize(stream, new FinJuego.SaveGameData2 { lista2 = nombres, puntis2 = puntos });
            }
            container.Dispose();
        }

        #endregion

        #region Update and Draw

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The screens are drawn by the screen manager.
            base.Draw(gameTime);
        }

        #endregion
    }
}
