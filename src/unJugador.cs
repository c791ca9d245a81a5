/*
 * Runs one single-player trivia round on a lit 3D board and then records the score. LoadContent
 * resets the shared game state, loads the assets and the player's picture and name, builds ten
 * questions from randomly chosen lines of question files, and finally reads the stored score table
 * through Carga. Update steps a state machine held in GameTrivia.partida.estado: 0 fades the black
 * overlay in while the camera flies to its spot, 1 waits for a video to finish, 2 takes answers, 3
 * counts the score up, and 4 saves it once through Guarda and waits for A. Draw reads the same
 * state to choose its 2D layer, and RenderLuz lights one board marker per question. The static
 * nombres and puntos arrays carry the score table from Carga to Guarda.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Text;
using System.IO;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Forward;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Lights;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
using System.Diagnostics;
#endregion

namespace trivia
{
    /// <summary>
    /// Screen for the one-player game. It keeps its own question set, score and fade colours, and
    /// shares board, camera, player and render objects through the static members of GameTrivia.
    /// </summary>
    public class unJugador : GameScreen
    {
        #region Fields
        /// <summary>
        /// worldScale scales the board's world matrix and is also the near clip plane of the
        /// projection. moveScale is handed to the editor in the constructor.
        /// </summary>
        const float worldScale = .1f, moveScale = 100;
        LightingEffect oro;
        ContentManager content;
        SpriteFont gameFont, gameFontTocha,arial;
        /// <summary>
        /// The alpha of colorNegro drives the full-screen black overlay. It starts at 255 (opaque),
        /// falls to 0 in state 0 and climbs back to 150 in state 3. Only the alpha of colorAcierto
        /// changes, so the right or wrong mark fades out.
        /// </summary>
        Color colorNegro = new Color(255, 255, 255, 255), colorAcierto=Color.White;
        /// <summary>
        /// Texts of the questions already picked, used to reject repeats. There are eleven slots,
        /// but only slots 0 to 9 are filled, one per question.
        /// </summary>
        string[] preguntasHechas;
        Texture2D negro,cartelaCentral,brillo3d, brillo3d2,brillo3d3;
        /// <summary>
        /// Lines of the question file read most recently. It is cleared before each of the ten
        /// reads.
        /// </summary>
        List<string> mapLines = new List<string>();
        StreamReader fichero;
        string linea;
        Random random = new Random();
        /// <summary>
        /// Created anew for each question in LoadContent. State 3 also uses it to draw a
        /// replacement score.
        /// </summary>
        Random rand;
        int numFichero, cuantasLineas;
        Texture2D fondo, cartelaPregunta,cartela;
        Texture2D f1, f1i, f2i,f3i,f4i, f3, f2, f4, fnormal;
        Video video;
        VideoPlayer videoplayer = new VideoPlayer();
        /// <summary>
        /// -1 until the first frame of state 2, which records the start time and sets this to 0.
        /// </summary>
        int quepregunta = -1;
        /// <summary>
        /// tiempoinicio is the whole game-time second at which answering began. tiemposegundos is
        /// the current whole second, refreshed each answering frame.
        /// </summary>
        int tiempoinicio, tiemposegundos;
        /// <summary>
        /// Index, 0 to 9, of the question on screen. It only ever lands on a question that is not
        /// yet answered right while state 2 lasts.
        /// </summary>
        int preactual = 0;
        /// <summary>
        /// Raw score: +20, +10 or +1 for a right answer on the first, second or third attempt, -15
        /// for each wrong one, plus the time bonus at the end.
        /// </summary>
        int puntuacion = 0;
        /// <summary>
        /// Displayed score. State 3 raises it towards puntuacion in steps so the number counts up.
        /// </summary>
        float puntuacionRelativa = 0;
        /// <summary>
        /// Time bonus, 100 minus the seconds spent. The starting 270 is overwritten on the first
        /// answering frame.
        /// </summary>
        int tiempopuntos=270;
        /// <summary>
        /// acierto and fallo flag the right or wrong mark while colorAcierto fades. No answer is
        /// read while either is set.
        /// </summary>
        bool acierto = false;
        bool fallo = false;
        /// <summary>
        /// Direction of the pulse on the A-button prompt in state 4: true while the alpha falls,
        /// false while it rises.
        /// </summary>
        bool atras = true;
        float intensidad = 0;
        Color colorBoton=Color.White;
        /// <summary>
        /// Makes state 4 save at most once per round.
        /// </summary>
        bool haGuardado = false;
        /// <summary>
        /// Score table shared with other code. Carga fills nombres and puntos, sorted by score from
        /// highest to lowest, and Guarda reads their first ten entries.
        /// </summary>
        public static String[] nombres,nombresfinal;
        public static int[] puntos,puntosfinal;
        /// <summary>
        /// Where the final score is drawn. An X of exactly 645 also marks that state 3 has not yet
        /// run its one-time record check and centring.
        /// </summary>
        Vector2 posicionPuntos;
        Vector2 posicionBien;
        Texture2D mal;
        Texture2D bien;
        #endregion
        #region FieldsEscenario
        Texture2D btnA;
        Model scene, luz,luzN,circulo;
        Matrix world = Matrix.Identity;
        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;
        LightRig rig;
        /// <summary>
        /// Player slot 0 to 3 that matches GameTrivia.indexPrime. It indexes GameTrivia.player.
        /// </summary>
        int indexVerdad;
        Effect efecto;
        #endregion
        /// <summary>
        /// Sets the screen transition times. The environment and light rig created here are
        /// replaced by loaded ones in LoadContent.
        /// </summary>
        public unJugador()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);

            GameTrivia.environment = new SceneEnvironment();
            rig = new LightRig();

            GameTrivia.editor.MoveScale = moveScale;
        }
        private void PrepareDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // This will allow the editor to grab the device when it renders.
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PreserveContents;
        }
        /// <summary>
        /// One question: wrapped question text, the right answer and three wrong ones, and where
        /// each answer is drawn.
        /// </summary>
        public class preguntas
        { 
     
            /// <summary>
            /// resB is the right answer and resM1 to resM3 are the wrong ones. They stay null when
            /// the source line has fewer fields.
            /// </summary>
            public String pre,resB,resM1,resM2,resM3;
            /// <summary>
            /// Slot of the right answer, 1 to 4. Update treats X as slot 1, B as 2, Y as 3 and A as
            /// 4, and the position tables in LoadContent put posB in that button's place.
            /// </summary>
            public int lugarBuena;
            public Vector2 posB, posM1, posM2, posM3;
            /// <summary>
            /// Set once the question is answered right. From then on the question is skipped, and
            /// its marker turns to brillo3d2.
            /// </summary>
            public bool acertada = false;
            /// <summary>
            /// Attempt number. It starts at 1 and goes up after every answer, right or wrong, so it
            /// picks the reward: 1 earns 20, 2 earns 10, 3 earns 1, and 4 or more earns nothing.
            /// </summary>
            public int intentos = 1;
        }
        preguntas[] pregs;
        /// <summary>
        /// Prepares a fresh round. It resets board ownership and all four players' points, resolves
        /// the local player slot, loads every asset, sets the player's name and picture, generates
        /// the ten questions, and ends by loading the score table.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            // State 0 starts the intro fade on the next Update.
            GameTrivia.partida.estado = 0;
            // Clears the owner of board squares 1 to 39. The value -1 stands for no owner.
            for (int i = 1; i <= 39; i++)
            {
                GameTrivia.casilla[i].dueno = -1;
            }
            haGuardado = false;
            GameTrivia.player[0].Puntos = 0;
            GameTrivia.player[1].Puntos = 0;
            GameTrivia.player[2].Puntos = 0;
            GameTrivia.player[3].Puntos = 0;
            // Maps the player who started the game to slot 0 to 3. For example, PlayerIndex.Three
            // gives indexVerdad 2.
            if(GameTrivia.indexPrime==PlayerIndex.One)
            {
                indexVerdad=0;
            }
            if(GameTrivia.indexPrime==PlayerIndex.Two)
            {
                indexVerdad=1;
            }
            if(GameTrivia.indexPrime==PlayerIndex.Three)
            {
                indexVerdad=2;
            }
            if(GameTrivia.indexPrime==PlayerIndex.Four)
            {
                indexVerdad=3;
            }
            // The turn and the player's controller index are set from the same slot, so the
            // round's actions belong to that player.
            GameTrivia.partida.turno = indexVerdad;
            GameTrivia.player[indexVerdad].index = GameTrivia.indexPrime;
            puntuacion = 0;
            // Replaces the environment and rig created in the constructor. The rig is submitted at
            // once with a discard-at-end-of-frame lifespan.
            GameTrivia.environment = content.Load<SceneEnvironment>("scene_environment2");
            rig = content.Load<LightRig>("light_rig2");
            GameTrivia.renderManager.LightManager.SubmitLightRig(rig, ObjectLifeSpan.DiscardAtEndOfFrame);

            negro = content.Load<Texture2D>("negro");
            gameFont = content.Load<SpriteFont>("gamefont");
            arial = content.Load<SpriteFont>("arial");
            gameFontTocha = content.Load<SpriteFont>("gamefontTocha");

            bien = content.Load<Texture2D>("tablero/ok1player");
            mal = content.Load<Texture2D>("tablero/bad1player");
            posicionBien = new Vector2(0, 104);

            efecto = content.Load<Effect>("multipleUV");
            GameTrivia.camara = new Camara();
            world = Matrix.CreateScale(worldScale);
            oro = content.Load<LightingEffect>("tablero/oro");
            scene = content.Load<Model>("tablero/tablero");
            // Only meshes named "Agua" get the oro lighting effect. All other meshes keep the
            // effects they were loaded with.
            foreach (ModelMesh mesh in scene.Meshes)
                if (mesh.Name == "Agua")
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = oro;

            luz = content.Load<Model>("tablero/luz");
            // ContentManager returns the cached instance for a repeated asset name, so luzN is the
            // same Model as luz. RenderLuz draws it twice per marker under additive blending,
            // which brightens each marker.
            luzN = content.Load<Model>("tablero/luz");

            circulo = content.Load<Model>("tablero/circulo1player");
            f1 = content.Load<Texture2D>("tablero/f1");
            f2 = content.Load<Texture2D>("tablero/f2");
            f3 = content.Load<Texture2D>("tablero/f3");
            f4 = content.Load<Texture2D>("tablero/f4");
            f1i = content.Load<Texture2D>("tablero/f1Ilum");
            f2i = content.Load<Texture2D>("tablero/f2Ilum");
            f3i = content.Load<Texture2D>("tablero/f3Ilum");
            f4i = content.Load<Texture2D>("tablero/f4Ilum");
            fnormal = content.Load<Texture2D>("tablero/fNormal");

            cartelaCentral=content.Load<Texture2D>("cartelas/cartelaCentral");
            // The "es" language picks the Spanish result card. Any other value picks the English
            // one.
            if (GameTrivia.idioma == "es")
            {
                cartela = content.Load<Texture2D>("cartelas/cartela1player");
            }
            else
            {
                cartela = content.Load<Texture2D>("cartelas/cartela1playerEn");
            }

            brillo3d = content.Load<Texture2D>("tablero/brilloLuz");
            brillo3d2 = content.Load<Texture2D>("tablero/brilloLuzVerde");
            brillo3d3 = content.Load<Texture2D>("tablero/brilloLuzBlanca");

            btnA = content.Load<Texture2D>("interfaz/btnA");
            // Reads the gamer picture and gamertag of the signed-in profile on indexPrime. Any
            // failure, such as no profile signed in, falls through to the local name and piece
            // texture below.
            try
            {
                GamerProfile profileLocal = Gamer.SignedInGamers[GameTrivia.indexPrime].GetProfile();
                GameTrivia.player[indexVerdad].Imagen = profileLocal.GamerPicture;
                GameTrivia.player[indexVerdad].Nombre = Gamer.SignedInGamers[GameTrivia.indexPrime].Gamertag;
            }
            catch (Exception e)
            {
                // Fallback name. For PlayerIndex.Two this is "Jugador Dos" in Spanish, or "Player
                // Two" in English from the enum's name, and the picture comes from
                // "tablero/ficha2".
                if (GameTrivia.idioma == "es")
                {
                    string numeroJugador = string.Empty;
                    switch (GameTrivia.indexPrime)
                    {
                        case PlayerIndex.One:
                            numeroJugador = "Uno";
                            break;
                        case PlayerIndex.Two:
                            numeroJugador = "Dos";
                            break;
                        case PlayerIndex.Three:
                            numeroJugador = "Tres";
                            break;
                        case PlayerIndex.Four:
                            numeroJugador = "Cuatro";
                            break;
                    }
                    GameTrivia.player[indexVerdad].Nombre = "Jugador " + numeroJugador;
                }
                else
                {
                    GameTrivia.player[indexVerdad].Nombre = "Player " + GameTrivia.indexPrime;
                }
                GameTrivia.player[indexVerdad].Imagen = content.Load<Texture2D>("tablero/ficha" + (indexVerdad + 1));
            }

            // The player's picture becomes the diffuse texture of the shared material. Every part
            // of the circulo model uses that material, so the board shows the player's image.
            GameTrivia.material = (LightingEffect)content.Load<Effect>("tablero/ficha1mat");
            GameTrivia.material.DiffuseMapTexture = GameTrivia.player[indexVerdad].Imagen;
            foreach (ModelMesh mesh in circulo.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = GameTrivia.material;

            // Submits the rig, board and circulo model to the render manager, then applies the
            // editor preferences.
            escenario();
            GameTrivia.editor.ApplyPreferences(GameTrivia.preferences);
            GameTrivia.postProcessManager.ApplyPreferences(GameTrivia.preferences);
            // Resets the elapsed time so the long load does not show up as one large frame step.
            ScreenManager.Game.ResetElapsedTime();
            // 70-degree field of view with the viewport's aspect ratio, from worldScale (0.1) out
            // to the environment's visible distance.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(70.0f), ScreenManager.GraphicsDevice.Viewport.AspectRatio, worldScale, GameTrivia.environment.VisibleDistance);
            // Start of the fly-in. State 0 moves the camera from here by fixed steps.
            GameTrivia.camara.viewPosition = new Vector3(-131.82f, 224.99f, 135.06f);
            GameTrivia.camara.viewRotation = new Vector3(-3.900f, .99f, 0.000f);
            // Centre of the score text on the result card. State 3 moves X left by half the
            // measured text width.
            posicionPuntos = new Vector2(645, 287);
            preguntasHechas = new string[11];

            // All eleven slots start as empty strings, and every new pick is compared against all
            // of them.
            for (int j = 0; j <= 10; j++)
            {
                preguntasHechas[j] = string.Empty;
            }
            pregs = new preguntas[10];
            for (int k = 0; k <= 9; k++)
            {
                // Where Random is seeded from the clock, this pause keeps the Random created below
                // from repeating the previous draw's seed and picking the same file and line.
                Thread.Sleep(400);
                pregs[k] = new preguntas();
                
                rand = new Random();

                if (GameTrivia.idioma == "es")
                {
                    // Spanish picks file 1 to 15 ("Content/preg7", for example) and English picks
                    // 1 to 11 ("Content/preg7en"). The files are read as UTF-16
                    // (Encoding.Unicode).
                    numFichero = rand.Next(1, 16);
                    fichero = new StreamReader("Content/preg" + numFichero, Encoding.Unicode);
                }
                else
                {
                    numFichero = rand.Next(1, 12);
                    fichero = new StreamReader("Content/preg" + numFichero + "en", Encoding.Unicode);
                }
                cuantasLineas = 0;
                mapLines.Clear();
                while ((linea = fichero.ReadLine()) != null)
                {
                    mapLines.Add(linea);
                    cuantasLineas++;

                }
                fichero.Close();
                // Fields are separated by double quotes: [0] is the question, [1] the right answer
                // and [2] to [4] the wrong ones. The line index is drawn from 0 to the line count
                // of the file just read, the only one mapLines holds.
                string[] unaPregunta = mapLines[rand.Next(0, cuantasLineas)].Split('"');
                // Keeps drawing lines from the same file while the question text equals any
                // already recorded. With every earlier pick recorded, the ten questions all have
                // different texts.
                while (unaPregunta[0] == preguntasHechas[0] || unaPregunta[0] == preguntasHechas[1] || unaPregunta[0] == preguntasHechas[2] || unaPregunta[0] == preguntasHechas[3] || unaPregunta[0] == preguntasHechas[4] || unaPregunta[0] == preguntasHechas[5] || unaPregunta[0] == preguntasHechas[6] || unaPregunta[0] == preguntasHechas[7] || unaPregunta[0] == preguntasHechas[8] || unaPregunta[0] == preguntasHechas[9] || unaPregunta[0] == preguntasHechas[10])
                {

                    unaPregunta = mapLines[rand.Next(0, cuantasLineas)].Split('"');

                }
                preguntasHechas[k] = unaPregunta[0];
                // A big-button pad, or the bigButton setting, wraps the question narrower (465
                // instead of 700) to fit the tall answer layout.
                if (GameTrivia.bigButton || GamePad.GetCapabilities(GameTrivia.indexPrime).GamePadType == GamePadType.BigButtonPad)
                {
                    pregs[k].pre = WrapText(unaPregunta[0].ToUpper(),465);
                }
                else
                {
                    pregs[k].pre = WrapText(unaPregunta[0].Replace('Š', ' ').ToUpper(), 700);
                }
                // Next(1, 5) gives 1 to 4, the slot of the right answer.
                pregs[k].lugarBuena = rand.Next(1, 5);
                // A line with fewer than five fields throws at the first missing index. The
                // exception is swallowed, the fields before it are kept, and the later answers
                // stay null.
                try
                {
                    pregs[k].resB = unaPregunta[1];
                    pregs[k].resM1 = unaPregunta[2];
                    pregs[k].resM2 = unaPregunta[3];
                    pregs[k].resM3 = unaPregunta[4];

                }
                catch (Exception) { }
                // Big-button layout: the four answers are stacked at x 724 in rows 155, 223, 290
                // and 357. posB goes to row 290 for slot 1, 223 for slot 2, 357 for slot 3 and 155
                // for slot 4, and the wrong answers fill the other rows.
                if (GameTrivia.bigButton || GamePad.GetCapabilities(GameTrivia.indexPrime).GamePadType == GamePadType.BigButtonPad)
                {
                    switch (pregs[k].lugarBuena)
                    {
                        case 1:
                            pregs[k].posB = new Vector2(724, 290);
                            pregs[k].posM1 = new Vector2(724, 155);
                            pregs[k].posM2 = new Vector2(724, 223);
                            pregs[k].posM3 = new Vector2(724, 357);
                            break;
                        case 2:
                            pregs[k].posM2 = new Vector2(724, 357);
                            pregs[k].posM1 = new Vector2(724, 155);
                            pregs[k].posB = new Vector2(724, 223);
                            pregs[k].posM3 = new Vector2(724, 290);
                            break;
                        case 3:
                            pregs[k].posM3 = new Vector2(724, 290);
                            pregs[k].posM1 = new Vector2(724, 155);
                            pregs[k].posM2 = new Vector2(724, 223);
                            pregs[k].posB = new Vector2(724, 357);
                            break;
                        case 4:
                            pregs[k].posM1 = new Vector2(724, 357);
                            pregs[k].posB = new Vector2(724, 155);
                            pregs[k].posM2 = new Vector2(724, 223);
                            pregs[k].posM3 = new Vector2(724, 290);
                            break;
                    }
                }
                else
                {
                    // Standard layout, a 2x2 grid with columns at x 215 and 714 and rows at y 297
                    // and 362. posB goes top-left for slot 1 (X), bottom-right for 2 (B),
                    // top-right for 3 (Y) and bottom-left for 4 (A), matching the face buttons.
                    switch (pregs[k].lugarBuena)
                    {
                        case 1:
                            pregs[k].posB = new Vector2(215, 297);
                            pregs[k].posM1 = new Vector2(714, 362);
                            pregs[k].posM2 = new Vector2(215, 362);
                            pregs[k].posM3 = new Vector2(714, 297);
                            break;
                        case 2:
                            pregs[k].posM2 = new Vector2(215, 297);
                            pregs[k].posM1 = new Vector2(215, 362);
                            pregs[k].posB = new Vector2(714, 362);
                            pregs[k].posM3 = new Vector2(714, 297);
                            break;
                        case 3:
                            pregs[k].posM3 = new Vector2(215, 297);
                            pregs[k].posM1 = new Vector2(215, 362);
                            pregs[k].posM2 = new Vector2(714, 362);
                            pregs[k].posB = new Vector2(714, 297);
                            break;
                        case 4:
                            pregs[k].posM1 = new Vector2(215, 297);
                            pregs[k].posB = new Vector2(215, 362);
                            pregs[k].posM2 = new Vector2(714, 362);
                            pregs[k].posM3 = new Vector2(714, 297);
                            break;
                    }
                }
    
                fichero.Close();

                
            }
            
            // Played when state 0 ends. Without looping the player reaches Stopped, and that moves
            // state 1 on to 2.
            video = content.Load<Video>("321");
            videoplayer.IsLooped = false;

            fondo = content.Load<Texture2D>("tablero/fondoReloj1Player");
            // The big-button question card is picked under the same test used for wrap width and
            // answer layout.
            if (GameTrivia.bigButton || GamePad.GetCapabilities(GameTrivia.indexPrime).GamePadType == GamePadType.BigButtonPad)
            {
                cartelaPregunta = content.Load<Texture2D>("cartelas/cartelaPregBig");
            }
            else
            {
                cartelaPregunta = content.Load<Texture2D>("cartelas/cartelaPreg");
            }
            // Loads the stored score table into nombres and puntos. A null device or a missing
            // file leaves them unchanged.
            Carga(GameTrivia.device);
        }



        /// <summary>
        /// Releases what LoadContent set up: the oro effect, the video player and everything loaded
        /// through content. It also unloads the shared render, editor and lighting managers and
        /// puts the game state back to 0.
        /// </summary>
        public override void UnloadContent()
        {
            System.GC.Collect();

            oro.Dispose();
            videoplayer.Dispose();
            mapLines = null;
            pregs = null;
            content.Unload();
            GameTrivia.partida.estado = 0;
            GameTrivia.renderManager.Unload();
            GameTrivia.editor.Unload();
            GameTrivia.lightingSystemManager.Unload();
            GameTrivia.environment = null;

            rig = null;
            scene = null;

            base.UnloadContent();
        }

        public int explotaContador = 0;
      
        /// <summary>
        /// Advances the shared engine, runs one step of the round's state machine, and then
        /// refreshes the view matrix from the camera unless the editor is driving it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            

            GameTrivia.engine.Update();


            switch (GameTrivia.partida.estado)
            {
                case 0:
                    // Each update lowers the overlay alpha by one and moves the camera by fixed
                    // amounts, so the fly-in takes 255 updates. Over those steps the position goes
                    // from (-131.82, 224.99, 135.06) to about (4.66, 119.00, 40.81). The rotation
                    // goes from (-3.9, 0.99) to about (-3.11, 1.24).
                    if (colorNegro.A > 0)
                    {
                        colorNegro.A--;
                        GameTrivia.camara.viewPosition.X += 0.535223f;
                        GameTrivia.camara.viewPosition.Y -= 0.415634f;
                        GameTrivia.camara.viewPosition.Z -= 0.369619f;
                        GameTrivia.camara.viewRotation.X+= 0.0031f;
                        GameTrivia.camara.viewRotation.Y += 0.0009701961f;
                        
                        

                    }
                    else
                    {
                        videoplayer.Play(video);
                        GameTrivia.partida.estado = 1;
                           
                    }
                    break;
                case 1:
                    
                    // The video's state is Stopped once it has played through, since it does not
                    // loop.
                    if (videoplayer.State == MediaState.Stopped)
                    {
                        GameTrivia.partida.estado = 2;
                        
                    }

                    break;
                case 2:

                    #region caseDos
                    if (quepregunta == -1)
                    {
                        tiempoinicio = (int)gameTime.TotalGameTime.TotalSeconds;
                        tiemposegundos = tiempoinicio;
                        quepregunta = 0;
                    }
                    else
                    {
                        // While a mark is shown its alpha drops by 5 per update: 255, 250, and so
                        // on down to 5, which takes 50 updates. Then the colour resets, both flags
                        // clear and the pad stops vibrating. No answers are read during the fade.
                        if (acierto || fallo)
                        {
                            colorAcierto.A -= 5;
                            if (colorAcierto.A <= 5)
                            {
                                colorAcierto = Color.White;
                                acierto = false;
                                fallo = false;
                                if (GameTrivia.vibra)
                                {
                                    GamePad.SetVibration(GameTrivia.indexPrime, 0, 0);
                                }
                            }
                        }
                        else
                        {
                            // In test mode the right slot is forced to 1 and the X branch below is
                            // taken whenever no tick is fading, so the round plays itself.
                            if (GameTrivia.prueba)
                            {
                                pregs[preactual].lugarBuena = 1;
                                acierto = true;
                            }
                            // The bonus is 100 minus the whole seconds since the questions began,
                            // for example 100 - (40 - 10) = 70.
                            tiemposegundos = (int)gameTime.TotalGameTime.TotalSeconds;
                            tiempopuntos = 100 - (tiemposegundos - tiempoinicio);
                            // X answers slot 1. Answers are ignored while the pause menu is up.
                            // Sleep(200) halts the whole update for 200 ms after the press.
                            if ((GameTrivia.prueba || GameTrivia.tecla.teclaX(gameTime)) && !(GameTrivia.pausa))
                            {
                                Thread.Sleep(200);


                                if (pregs[preactual].lugarBuena == 1)
                                {
                                    acierto = true;
                                    // Raising the camera by 5 on each right answer makes the view
                                    // climb as the round goes on.
                                    GameTrivia.camara.viewPosition.Y += 5;
                                    GameTrivia.soundBank.PlayCue("efecto_6");
                                    pregs[preactual].acertada = true;
                                    if (pregs[preactual].intentos == 1)
                                    {
                                        puntuacion += 20;
                                    }
                                    if (pregs[preactual].intentos == 2)
                                    {
                                        puntuacion += 10;
                                    }
                                    if (pregs[preactual].intentos == 3)
                                    {
                                        puntuacion += 1;
                                    }
                                    // When all ten questions are right, the time bonus is added
                                    // and the result state starts. Finishing 60 s after the start
                                    // adds 100 - 60 = 40, and taking 130 s adds -30.
                                    if (pregs[0].acertada && pregs[1].acertada && pregs[2].acertada && pregs[3].acertada && pregs[4].acertada && pregs[5].acertada && pregs[6].acertada && pregs[7].acertada && pregs[8].acertada && pregs[9].acertada)
                                    {
                                        
                                        puntuacion += tiempopuntos;
                                        GameTrivia.partida.estado=3;
                                    }
                                }
                                else
                                {
                                    if (GameTrivia.vibra)
                                    {
                                        GamePad.SetVibration(GameTrivia.indexPrime, .2f, .2f);
                                    }
                                    // A wrong answer costs 15 and leaves the question unanswered,
                                    // so it comes back later with a higher attempt count.
                                    fallo = true;
                                    puntuacion -= 15;
                                    GameTrivia.soundBank.PlayCue("efecto_7");
                                }
                                // After each answer, move to the next index, wrapping from 9 to 0,
                                // and skip questions already right. The estado test stops the skip
                                // loop once state 3 is set, when every question is right and the
                                // loop would otherwise never end.
                                pregs[preactual].intentos++;
                                preactual++;
                                if (preactual == 10)
                                {
                                    preactual = 0;
                                }
                                while (pregs[preactual].acertada == true && GameTrivia.partida.estado == 2)
                                {
                                    preactual++;
                                    if (preactual == 10)
                                    {
                                        preactual = 0;
                                    }
                                }
                            }
                            // Y answers slot 3. Apart from the slot checked, this block is the
                            // same as the X block above.
                            if (GameTrivia.tecla.teclaY(gameTime) && !(GameTrivia.pausa))
                            {
                                Thread.Sleep(200);
                                if (pregs[preactual].lugarBuena == 3)
                                {
                                    acierto = true;
                                    GameTrivia.camara.viewPosition.Y += 5;
                                    GameTrivia.soundBank.PlayCue("efecto_6");
                                    pregs[preactual].acertada = true;
                                    if (pregs[preactual].intentos == 1)
                                    {
                                        puntuacion += 20;
                                    }
                                    if (pregs[preactual].intentos == 2)
                                    {
                                        puntuacion += 10;
                                    }
                                    if (pregs[preactual].intentos == 3)
                                    {
                                        puntuacion += 1;
                                    }
                                    if (pregs[0].acertada && pregs[1].acertada && pregs[2].acertada && pregs[3].acertada && pregs[4].acertada && pregs[5].acertada && pregs[6].acertada && pregs[7].acertada && pregs[8].acertada && pregs[9].acertada)
                                    {
                                        
                                        puntuacion += tiempopuntos;
                                        GameTrivia.partida.estado=3;
                                    }
                                }
                                else
                                {
                                    if (GameTrivia.vibra)
                                    {
                                        GamePad.SetVibration(GameTrivia.indexPrime, .2f, .2f);
                                    }
                                    fallo = true;
                                    puntuacion -= 15;
                                    GameTrivia.soundBank.PlayCue("efecto_7");
                                }
                                pregs[preactual].intentos++;
                                preactual++;
                                if (preactual == 10)
                                {
                                    preactual = 0;
                                }
                                while (pregs[preactual].acertada == true && GameTrivia.partida.estado == 2)
                                {
                                    preactual++;
                                    if (preactual == 10)
                                    {
                                        preactual = 0;
                                    }
                                }
                            }
                            // B answers slot 2. It follows the same scoring and advance rules as
                            // the X block.
                            if (GameTrivia.tecla.teclaB(gameTime) && !(GameTrivia.pausa))
                            {
                                Thread.Sleep(200);
                                if (pregs[preactual].lugarBuena == 2)
                                {
                                    acierto = true;
                                    GameTrivia.camara.viewPosition.Y += 5;
                                    GameTrivia.soundBank.PlayCue("efecto_6");
                                    pregs[preactual].acertada = true;
                                    if (pregs[preactual].intentos == 1)
                                    {
                                        puntuacion += 20;
                                    }
                                    if (pregs[preactual].intentos == 2)
                                    {
                                        puntuacion += 10;
                                    }
                                    if (pregs[preactual].intentos == 3)
                                    {
                                        puntuacion += 1;
                                    }
                                    if (pregs[0].acertada && pregs[1].acertada && pregs[2].acertada && pregs[3].acertada && pregs[4].acertada && pregs[5].acertada && pregs[6].acertada && pregs[7].acertada && pregs[8].acertada && pregs[9].acertada)
                                    {
                                        
                                        puntuacion += tiempopuntos;
                                        GameTrivia.partida.estado=3;
                                    }
                                }
                                else
                                {
                                    if (GameTrivia.vibra)
                                    {
                                        GamePad.SetVibration(GameTrivia.indexPrime, .2f, .2f);
                                    }
                                    fallo = true;
                                    puntuacion -= 15;
                                    GameTrivia.soundBank.PlayCue("efecto_7");
                                }
                                pregs[preactual].intentos++;
                                preactual++;

                                if (preactual == 10)
                                {
                                    preactual = 0;
                                }
                                while (pregs[preactual].acertada == true && GameTrivia.partida.estado == 2)
                                {
                                    preactual++;
                                    if (preactual == 10)
                                    {
                                        preactual = 0;
                                    }
                                }
                            }
                            // A answers slot 4. It follows the same scoring and advance rules as
                            // the X block.
                            if (GameTrivia.tecla.teclaA(gameTime) && !(GameTrivia.pausa))
                            {
                                Thread.Sleep(200);
                                if (pregs[preactual].lugarBuena == 4)
                                {
                                    acierto = true;
                                    GameTrivia.soundBank.PlayCue("efecto_6");
                                    GameTrivia.camara.viewPosition.Y += 5;
                                    pregs[preactual].acertada = true;
                                    if (pregs[preactual].intentos == 1)
                                    {
                                        puntuacion += 20;
                                    }
                                    if (pregs[preactual].intentos == 2)
                                    {
                                        puntuacion += 10;
                                    }
                                    if (pregs[preactual].intentos == 3)
                                    {
                                        puntuacion += 1;
                                    }
                                    if (pregs[0].acertada && pregs[1].acertada && pregs[2].acertada && pregs[3].acertada && pregs[4].acertada && pregs[5].acertada && pregs[6].acertada && pregs[7].acertada && pregs[8].acertada && pregs[9].acertada)
                                    {
                                        
                                        puntuacion += tiempopuntos;
                                        GameTrivia.partida.estado=3;
                                    }
                                }
                                else
                                {
                                    if (GameTrivia.vibra)
                                    {
                                        GamePad.SetVibration(GameTrivia.indexPrime, .2f, .2f);
                                    }
                                    fallo = true;
                                    puntuacion -= 15;
                                    GameTrivia.soundBank.PlayCue("efecto_7");
                                }
                                pregs[preactual].intentos++;
                                preactual++;
                                if (preactual == 10)
                                {
                                    preactual = 0;
                                }
                                while (pregs[preactual].acertada == true && GameTrivia.partida.estado == 2)
                                {
                                    preactual++;
                                    if (preactual == 10)
                                    {
                                        preactual = 0;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    break;
                case 3:
                    #region case tres
                    // Stops any vibration left from a last wrong answer.
                    if (GameTrivia.vibra)
                    {
                        GamePad.SetVibration(GameTrivia.indexPrime, 0, 0);
                    }
                    if(GamePad.GetState(GameTrivia.indexPrime).Buttons.Start==ButtonState.Pressed)
                    {
                    }
                    // posicionPuntos.X is 645 only until the score is centred below, so this block
                    // runs once. The new-record notice (Record) is shown only if the score beats the
                    // top stored score. If no table was loaded, puntos is null and the exception is
                    // swallowed.
                    if (posicionPuntos.X == 645)
                    {
                        
                        try
                        {
                            if (puntuacion > puntos[0])
                            {
                                GameTrivia.game.Components.Add(new Record(GameTrivia.game));
                            }
                        }
                        catch (Exception)
                        {
                        }
                        
                        posicionPuntos.X = (645 - (gameFontTocha.MeasureString(puntuacion.ToString()).X / 2));
                    }
                    // A final score of zero or less is replaced by a random value from 1 to 9.
                    // This runs after the record check and the centring above, which both used the
                    // score before the change.
                    if (puntuacion <= 0)
                    {
                        puntuacion = rand.Next(1, 10);
                    }


                    // Counts the shown score up by 1/150 of the final score per update, about 150
                    // updates. For a score of 300 that is 2 per update. Pressing A jumps straight
                    // to the final value.
                    if (puntuacion > puntuacionRelativa)
                    {
                        puntuacionRelativa += puntuacion / 150f;
                        if (GameTrivia.tecla.teclaA(gameTime))
                        {
                            puntuacionRelativa = puntuacion;
                        }
                    }
                    else
                    {
                        puntuacionRelativa = puntuacion;
                    }
                    // The overlay alpha climbs from 0 by one per update, so state 4 begins about
                    // 150 updates after state 3 starts.
                    if (colorNegro.A == 150)
                    {
                        GameTrivia.partida.estado = 4;
                    }
                    else
                    {
                        colorNegro.A++;
                    }
                    base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                    break;
                #endregion
                case 4:
                    // Saves once. haGuardado is set even with no storage device, so the save is
                    // not tried again.
                    if (!haGuardado)
                    {

                        if (GameTrivia.device != null)
                        {
                            Guarda(GameTrivia.device, puntuacion);
                        }
                        haGuardado = true;
                    }

                    // A leaves the round: this screen is removed and the main menu is loaded
                    // behind a loading screen.
                    if (GameTrivia.tecla.teclaA(gameTime))
                    {
                        this.ScreenManager.RemoveScreen(this);
                        LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                    }

                    break;
            }
            // The editor can change view through the ref argument. When it is not editing, view is
            // rebuilt from the shared camera, except in state 100.
            bool editando = GameTrivia.editor.Update(gameTime, ref view);
            if (!editando)
            {

               if (GameTrivia.partida.estado != 100)
               {

                   view = UpdateCam(gameTime);
               }
               else
               {
               }
            }

            if (IsActive && !editando)
            {
                if(GameTrivia.partida.estado!=100){
                    view = UpdateCam(gameTime);
                }
                else{
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Renders the lit board with the fixed begin/render/end sequence of the scene, editor,
        /// post-process and render managers. It then adds the question markers and draws the 2D
        /// layer that matches the current state.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            #region 3D

            // The scene state needs to be initialized each frame with the current values from the app.
            GameTrivia.sceneState.BeginFrameRendering(view, projection, gameTime, GameTrivia.environment);

            // The editor uses a few of these for drawing its scene: camera position and near / far plane settings.  We initialize it here.
            GameTrivia.editor.BeginFrameRendering(GameTrivia.sceneState);

            // The post process effect manager renders the screen.
            GameTrivia.postProcessManager.BeginFrameRendering(GameTrivia.sceneState);

            // Start the batch process.  The RenderableObject manager takes all of the lights and objects
            // submitted to it on the last frame, sorts them by type, distance from the camera, and so forth, and 
            // creates a batch render list.
            GameTrivia.renderManager.BeginFrameRendering(GameTrivia.sceneState);

            // Execute the whole batch process and the render!
            // All the render() method does is traverse the various lists and call their Draw() methods.
            GameTrivia.renderManager.Render();

            // Once everything's rendered, each renderable object manager needs to be bookkept to clear 
            // out lights and objects that are no longer needed (otherwise they'll build it up in memory!).
            GameTrivia.renderManager.EndFrameRendering();

            // Ditto for the post-process manager.
            GameTrivia.postProcessManager.EndFrameRendering();

            // And a last bit of clean up for the editor.
            GameTrivia.editor.EndFrameRendering();

            // Notifies the scene state that this frame is concluded.  This way objects can track rendering state.
            GameTrivia.sceneState.EndFrameRendering();
            // The markers are drawn after the lit scene has finished, straight to the device with
            // additive blending.
            RenderLuz();
            #endregion

            #region 2D
            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            // The black overlay is drawn every frame, and colorNegro's alpha sets how dark it is.
            batch.Draw(negro, new Vector2(0, 0), colorNegro);
            batch.End();
            // While the video plays, it is drawn additively over the clock background. The source
            // rectangle takes 640x479 pixels from the video frame. Before Play is called the state
            // is Stopped, so nothing is drawn in state 0.
            if (videoplayer.State != MediaState.Stopped)
            {
                batch.Begin(SpriteBlendMode.AlphaBlend);
                batch.Draw(fondo, new Vector2(270, 79), Color.White);
                batch.End();
                batch.Begin(SpriteBlendMode.Additive);
                batch.Draw(videoplayer.GetTexture(), new Vector2(320, 120), new Rectangle(0, 0, 640, 479), Color.White);
                batch.End();
            }

            // The question card is hidden while the pause menu is up.
            if (GameTrivia.partida.estado == 2)
            {
                if (GameTrivia.pausa == false)
                {
                    batch.Begin(SpriteBlendMode.AlphaBlend);
                    batch.Draw(cartelaPregunta, new Vector2(118, 85), Color.White);
                    // Each text is drawn twice: first black, 2 pixels down and right, as a shadow,
                    // then white at its own position.
                    batch.DrawString(arial, pregs[preactual].pre, new Vector2(189, 177), Color.Black);
                    batch.DrawString(arial, pregs[preactual].resB, new Vector2(pregs[preactual].posB.X + 2, pregs[preactual].posB.Y + 2), Color.Black);
                    batch.DrawString(arial, pregs[preactual].resM1, new Vector2(pregs[preactual].posM1.X + 2, pregs[preactual].posM1.Y + 2), Color.Black);
                    batch.DrawString(arial, pregs[preactual].resM2, new Vector2(pregs[preactual].posM2.X + 2, pregs[preactual].posM2.Y + 2), Color.Black);
                    batch.DrawString(arial, pregs[preactual].resM3, new Vector2(pregs[preactual].posM3.X + 2, pregs[preactual].posM3.Y + 2), Color.Black);

                    batch.DrawString(arial, pregs[preactual].pre, new Vector2(187, 175), Color.White);
                    batch.DrawString(arial, pregs[preactual].resB, pregs[preactual].posB, Color.White);
                    batch.DrawString(arial, pregs[preactual].resM1, pregs[preactual].posM1, Color.White);
                    batch.DrawString(arial, pregs[preactual].resM2, pregs[preactual].posM2, Color.White);
                    batch.DrawString(arial, pregs[preactual].resM3, pregs[preactual].posM3, Color.White);

                    // The right or wrong mark takes its alpha from colorAcierto, so it fades out
                    // as Update lowers that alpha.
                    if (acierto)
                    {
                        batch.Draw(bien, posicionBien, colorAcierto);
                    }
                    if (fallo)
                    {
                        batch.Draw(mal, posicionBien, colorAcierto);

                    }
                    batch.End();
                }
            }
            // The result card shows the counting-up score, rounded to a whole number, beside the
            // player's picture.
            if (GameTrivia.partida.estado == 3)
            {
                batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                batch.Draw(negro, Vector2.Zero, colorNegro);
                batch.Draw(cartela, new Vector2(310, 123), Color.White);
                batch.Draw(GameTrivia.player[indexVerdad].Imagen, new Vector2(610, 154), Color.White);

                batch.DrawString(gameFontTocha, Math.Round(puntuacionRelativa).ToString(), posicionPuntos, Color.White);
                batch.Draw(btnA, new Vector2(630,560), colorBoton);
                batch.End();


                base.Draw(gameTime);
            }
            if (GameTrivia.partida.estado == 4)
            {
                // The A prompt's alpha moves by one per frame, down to 100 and then back up to
                // 254, so the button pulses while the screen waits.
                if (atras)
                {
                    colorBoton.A--;
                    if (colorBoton.A <= 100)
                    {
                        atras = false;
                    }
                }
                else
                {
                    colorBoton.A++;
                    if (colorBoton.A >= 254)
                    {
                        atras = true;
                    }
                }
                batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                batch.Draw(negro, Vector2.Zero, colorNegro);
                batch.Draw(cartela, new Vector2(310, 123), Color.White);
                batch.Draw(GameTrivia.player[indexVerdad].Imagen, new Vector2(610, 154), Color.White);
                // State 4 shows the final score, since the count-up has reached it.
                batch.DrawString(gameFontTocha, puntuacion.ToString(), posicionPuntos, Color.White);
                batch.Draw(btnA, new Vector2(630, 560), colorBoton);
                batch.End();


                base.Draw(gameTime);
            }



            #endregion

            base.Draw(gameTime);

            // Darkens the screen while it is transitioning on or off.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }



      
        /// <summary>
        /// Opens the pause menu on the pause input, Start or a pad disconnect. Vibration stops on
        /// all four pads, and GameTrivia.pausa is set, which blocks answers in Update and hides the
        /// question in Draw.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must have a value: reading Value on an empty nullable throws.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = false;
            // Big-button pads skip both the disconnect check and the pause test, so they cannot
            // open the pause menu from here.
            if (GamePad.GetCapabilities(ControllingPlayer.Value).GamePadType != GamePadType.BigButtonPad)
            {
                // Counts as disconnected only when the pad was connected before and is not
                // connected now.
                gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];
            }
            PauseMenuScreen pauseMenu;

            if (GamePad.GetCapabilities(ControllingPlayer.Value).GamePadType != GamePadType.BigButtonPad)
            {
                if (input.IsPauseGame(ControllingPlayer) || GameTrivia.tecla.Start() || gamePadDisconnected)
                {
                    if (GameTrivia.vibra)
                    {
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);
                        GamePad.SetVibration(PlayerIndex.Two, 0, 0);
                        GamePad.SetVibration(PlayerIndex.Three, 0, 0);
                        GamePad.SetVibration(PlayerIndex.Four, 0, 0);
                    }
                    GameTrivia.pausa = true;
                    pauseMenu = new PauseMenuScreen();
                    // The pause menu is given this screen as pantalla.
                    pauseMenu.pantalla = this;
                    this.ScreenManager.AddScreen(pauseMenu, ControllingPlayer);
                }
            }

            }
        /// <summary>
        /// Builds the view from the shared camera. Rotation X, Y and Z are used as yaw, pitch and
        /// roll, and the camera looks one unit along Vector3.Backward turned by them. With zero
        /// rotation it looks from viewPosition toward +Z.
        /// </summary>
        public Matrix UpdateCam(GameTime gameTime)
        {
            Matrix inverseViewTransform = Matrix.CreateFromYawPitchRoll(GameTrivia.camara.viewRotation.X, GameTrivia.camara.viewRotation.Y, GameTrivia.camara.viewRotation.Z);
            
            Vector3 viewTarget = GameTrivia.camara.viewPosition + Vector3.Transform(Vector3.Backward, inverseViewTransform);
           
            return Matrix.CreateLookAt(GameTrivia.camara.viewPosition, viewTarget, Vector3.Up);
        }
        /// <summary>
        /// Draws ten glowing markers with additive One/One blending. Marker i sits over board
        /// square i*4 and shows the state of question i-1: brillo3d2 once it is right, brillo3d3
        /// when it is the current question, and brillo3d otherwise.
        /// </summary>
        protected void RenderLuz()
        {
            if (luz == null) return;
           ScreenManager.Game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
           ScreenManager.Game.GraphicsDevice.RenderState.SourceBlend = Blend.One;
           ScreenManager.Game.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
             // For example, i = 3 places the marker on casilla[12] and colours it by pregs[2].
             for (int i = 1; i <= 10;i++ )
             {
                 
            foreach (ModelMesh mesh in luz.Meshes)
            {
                // Scale, rotate and translate to set the 3D object up in the world.
                
                foreach (Effect effect in mesh.Effects)
                {
                    if (!(effect is BasicEffect))
                        continue;

                    BasicEffect basicEffect = (BasicEffect)effect;
                    basicEffect.LightingEnabled = false;
                    basicEffect.View = view;

                    // Scaled to 0.23 and lifted to height 12. The square's 2D posicion gives the
                    // world X and Z.
                    basicEffect.World = Matrix.CreateScale(0.23f) * Matrix.
                        CreateTranslation(new Vector3(GameTrivia.casilla[i*4].posicion.X, 12, GameTrivia.casilla[i*4].posicion.Y));
                    basicEffect.Projection = projection;
                    basicEffect.TextureEnabled = true;
                    if (!(pregs[i-1].acertada))
                    {
                        if ((i - 1) == preactual)
                        {
                            basicEffect.Texture =brillo3d3;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3d;
                        }
                    }
                    else
                    {
                        basicEffect.Texture = brillo3d2;
                    }


                }

                // Draw the 3D object.
                mesh.Draw();
            }
            // Second pass with luzN, using the same placement and textures as the first.
            foreach (ModelMesh mesh in luzN.Meshes)
            {
                // Scale, rotate and translate to set the 3D object up in the world.

                foreach (Effect effect in mesh.Effects)
                {
                    if (!(effect is BasicEffect))
                        continue;

                    BasicEffect basicEffect = (BasicEffect)effect;
                    basicEffect.LightingEnabled = false;
                    basicEffect.View = view;

                    basicEffect.World = Matrix.CreateScale(.23f) * Matrix.
                        CreateTranslation(new Vector3(GameTrivia.casilla[i * 4].posicion.X, 12, GameTrivia.casilla[i * 4].posicion.Y));
                    basicEffect.Projection = projection;
                    basicEffect.TextureEnabled = true;
                    if (!(pregs[i - 1].acertada))
                    {
                        if ((i - 1) == preactual)
                        {
                            basicEffect.Texture = brillo3d3;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3d;
                        }
                    }
                    else
                    {
                        basicEffect.Texture = brillo3d2;
                    }


                }

                // Draw the 3D object.
                mesh.Draw();
            }
            }
        }
        /// <summary>
        /// Resets the render manager's submissions and adds the light rig, the board and the
        /// player's circulo model. The circulo model is kept out of shadow mapping.
        /// </summary>
        public void escenario()
        {
            GameTrivia.renderManager.Clear();
            GameTrivia.renderManager.LightManager.SubmitLightRig(rig, ObjectLifeSpan.DiscardAtEndOfFrame);




            GameTrivia.renderManager.SubmitRenderableObject(scene, world, ObjectVisibility.Standard, ObjectLifeSpan.DiscardAtEndOfFrame);
            GameTrivia.renderManager.SubmitRenderableObject(circulo, world, ObjectVisibility.SkipShadowMapping, ObjectLifeSpan.DiscardAtEndOfFrame);

            GameTrivia.editor.ApplyPreferences(GameTrivia.preferences);


        }
        #region codigoParaWrapear
        /// <summary>
        /// Method for wrapping text (insert new lines) so that each line roughly has the width specified.
        /// It depends on the font size, font internal character spacing and language to determine where 
        /// the line break should be.
        /// </summary>
        /// <param name="text">The text to be wrapped</param>
        /// <param name="maxLineWidth">The maximum width of a line, in pixels</param>
        /// <returns>The wrapped text</returns>
        private string WrapText(string text, float maxLineWidth)
        {

            // Greedy wrap. Words are measured with gameFont and each is followed by a space. With
            // a 700 limit, 10-pixel spaces and words 300, 300 and 150 wide, the first two fit
            // (line width 620) and the third starts a new line at width 160.
            string[] words = text.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;
            float spaceWidth = gameFont.MeasureString(" ").X;

            foreach (string word in words)
            {
                Vector2 size = gameFont.MeasureString(word);
                // A word that reaches the limit on its own still gets a line to itself. If it is
                // the first word, the result begins with a line break.
                if (lineWidth + size.X < maxLineWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                }
                else
                {
                    sb.Append("\n" + word + " ");
                    lineWidth = size.X + spaceWidth;
                }
           }
          
            return sb.ToString();
        }

        #endregion
        /// <summary>
        /// Reads the score table from the storage container, if the file exists, into the static
        /// nombres and puntos arrays. It then orders both arrays by score, highest first. Any
        /// exception leaves the arrays as they were.
        /// </summary>
        private static void Carga(StorageDevice device)
        {
            try
            {
                StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
                string filePath = Path.Combine(container.Path, "punt.cfg");

                // The container is disposed before the early return, so it is not left open.
                if (!File.Exists(filePath))
                {
                    container.Dispose();
                    Debug.WriteLine(@"No existe, chacho");
                    return;
                }
#region

                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SaveGameData2));

                    // Read the file from the stream
                    SaveGameData2 data = (SaveGameData2)xmlSerializer.Deserialize(stream);

                    // Put the data in the member variable
                    nombres = data.lista;
                    puntos = data.puntis;

                    // Close the file

                    stream.Close();
                }
                // Dispose the container, to commit changes
                container.Dispose();

                // Sort puts the scores in ascending order and moves the names with them, and the
                // two reverses make it descending. For example, {5, 30, 12} with {a, b, c} becomes
                // {30, 12, 5} with {b, c, a}.
                Array.Sort(puntos, nombres);
                Array.Reverse(puntos);
                Array.Reverse(nombres);

#endregion
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes an 11-entry table: the current player's name and score first, followed by the
        /// first ten loaded entries. The next Carga sorts all eleven and the next save copies only
        /// the top ten, so the lowest entry drops out. If the table was not loaded, or has fewer
        /// than ten entries, building the arrays throws, the exception is swallowed and nothing is
        /// written.
        /// </summary>
        private static void Guarda(StorageDevice device, int puntuacion)
        {
            try
            {
            #region
                // Same slot mapping as indexVerdad in LoadContent.
                int quepos = 0;
                if (GameTrivia.indexPrime == PlayerIndex.One)
                {
                    quepos = 0;
                }
                if (GameTrivia.indexPrime == PlayerIndex.Two)
                {
                    quepos = 1;
                }
                if (GameTrivia.indexPrime == PlayerIndex.Three)
                {
                    quepos = 2;
                }
                if (GameTrivia.indexPrime == PlayerIndex.Four)
                {
                    quepos = 3;
                }
                string[] listaDef ={
                                       GameTrivia.player[quepos].Nombre,nombres[0],
                                       nombres[1],nombres[2],nombres[3],
                                       nombres[4],nombres[5],nombres[6],
                                       nombres[7],nombres[8],nombres[9]
                                   };
                int[] puntosDef ={
                                     puntuacion,puntos[0],puntos[1],puntos[2],puntos[3],
                                     puntos[4],puntos[5],puntos[6],puntos[7],
                                     puntos[8],puntos[9]
                                 }; 

                SaveGameData2 data = new SaveGameData2();
                data.lista = listaDef;
                data.puntis = puntosDef;

                StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
                string filePath = Path.Combine(container.Path, "punt.cfg");


                // FileMode.Create replaces any existing file.
                FileStream stream = File.Open(filePath, FileMode.Create);
                // The stream and container are released even if serialization throws. The outer
                // catch then swallows the error.
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SaveGameData2));


                    // And serialize our data to that file
                    xmlSerializer.Serialize(stream, data);
                }
                finally
                {
                    // Don't forget to close it!
                    stream.Close();
                    container.Dispose();
                }

                Debug.WriteLine(@"Fichero puntuaciones creado");
                #endregion
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Shape written to and read from the XML score file. The entries of lista (names) and
        /// puntis (scores) pair up by index.
        /// </summary>
        [Serializable]
        public struct SaveGameData2
        {
            public string[] lista;
            public int[] puntis;
        }

    }

}
