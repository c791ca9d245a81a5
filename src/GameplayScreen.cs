/*
 * Runs one match of the board game. LoadContent resets the match, loads the board, tokens and
 * effects, and registers the gameplay components with the game. Update steps a turn state machine
 * held in GameTrivia.partida.estado and rebuilds the camera view. Draw places the tokens, renders
 * the lit scene through the lighting system managers, then overlays the light markers, the fade,
 * the sprite explosions and the roulette. Several drawing methods also change game state:
 * PonFichas moves the token in turn and sets estado to 4 or 6, and explosiones settles points and
 * square ownership before setting estado to 6. The animations share the timer, totalFrame,
 * currentFrame and fila fields, and ownership changes call escenario, which resubmits the scene
 * and rebuilds the owner markers.
 */
#region Using Statements
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Shadows;
using SynapseGaming.LightingSystem.Effects.Forward;
using System.Collections.Generic;
#endregion

namespace trivia
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Besides scaling the board and tokens, this value is the near clip distance of the
        /// projection and the per-draw growth step of both points labels.
        /// </summary>
        private float worldScale = 0.1f; //1/10 escala de XNA en 3DS max
        /// <summary>
        /// Handed to the editor as its MoveScale in the constructor.
        /// </summary>
        private float moveScale = 100;
        
        /// <summary>
        /// Screen-local content manager, created in LoadContent and emptied in UnloadContent.
        /// explosiones and explosionesCasilla load their label textures from it while drawing; the
        /// manager caches each asset by name after its first load.
        /// </summary>
        ContentManager content;
		
        SpriteFont gameFont;
        /// <summary>
        /// negro is drawn at the top-left corner in every Draw, tinted by colorNegro, whose alpha
        /// drives the opening fade.
        /// </summary>
        Texture2D negro, cartelaCentral, brillo3d, brillo3dB, brillo3dB2, brillo3d2;
        
        int[] yaesta;
        Pasaturno pasaturno;

        Texture2D f1, f1i, f2, f2i, f3, f3i, f4, f4i, fnormal;

        /// <summary>
        /// Animated sprite sheets: explotaBien and explotaMal use 256x256 cells, explotaFx uses
        /// 128x128 cells, and the roba flag chooses between explotaCambio and explotaRoba.
        /// </summary>
        Texture2D explotaBien, explotaMal, explotaFx, explotaCambio, explotaRoba;
        /// <summary>
        /// Row of the current sheet cell. It is shared by every animation in this class, together
        /// with currentFrame, totalFrame and timer.
        /// </summary>
        int fila = 0;
        int spriteWidth = 256, spriteHeight = 256, casotra = 0;
        /// <summary>
        /// Source cell of the sheet being drawn, rebuilt on each draw from currentFrame and fila.
        /// </summary>
        Rectangle sourceRect, destinationRect;
        /// <summary>
        /// colorNegro starts fully opaque (alpha 255) and loses one alpha step per update in state
        /// 0. colorOk tints the right or wrong banner; state 2 resets its alpha to 250, and the
        /// answer explosion lowers it by 7 per draw.
        /// </summary>
        Color colorNegro = Color.White, colorOk = new Color (255, 255, 255, 250);
        int posXfallo;
        string pruebaFallo;
        
        Model scene, ruleta, luz, pirulo;
        
        /// <summary>
        /// Length of the answer explosion: explosiones ends it once totalFrame passes frameCount -
        /// 1, that is, when totalFrame reaches 25.
        /// </summary>
        const int frameCount = 25;
        /// <summary>
        /// timer accumulates elapsed milliseconds, and the frame advances when it exceeds interval
        /// (answer explosion, 20 ms), interval2 (fixed effect, 8 ms) or interval3 (swap and steal
        /// effect, 60 ms). After each advance it restarts from zero.
        /// </summary>
        float timer = 0f, interval = 20f, interval2 = 8f, interval3 = 60f;
        
        /// <summary>
        /// Draw scales of the points label in explosiones and of the +10 label in
        /// explosionesCasilla. Both start at 1, grow by worldScale per draw and return to 1 when
        /// their animation ends.
        /// </summary>
        float escalamas = 1.0f, escalamas10 = 1.0f;

        /// <summary>
        /// Frames shown so far in the running animation. It chooses the sheet row and ends the
        /// animation, and whichever animation finishes sets it back to 0.
        /// </summary>
        int totalFrame = 0;
        int currentFrame = 0;

        /// <summary>
        /// world scales the static board, view is rebuilt from the camera or the editor on each
        /// update, and projection is set at the end of LoadContent.
        /// </summary>
        Matrix world = Matrix.Identity;
        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;

        /// <summary>
        /// Roulette rotation about Z and its placement transform, both rebuilt by ponRuleta on
        /// every draw.
        /// </summary>
        Matrix ruletaRota = Matrix.Identity;
        Matrix ruletaPos = Matrix.Identity;

        Random random = new Random();

        /// <summary>
        /// roba makes explosionCambio draw the steal sprite instead of the swap sprite. pasaPorCasa
        /// stops the +10 bonus from repeating within one move and is cleared in state 2. haFallado
        /// is set while a penalty text is shown after a wrong answer, and it holds back the turn
        /// change.
        /// </summary>
        bool roba = false;
        bool pasaPorCasa = false;
        bool haFallado = false;

        //variables para hacer subir la ficha al activar efecto explosion
        float subeFicha = 12;
        /// <summary>
        /// posFicha is the board position of the moving token, with its Y holding the world Z;
        /// subeFicha is the token's height, 12 when resting and up to 23 while moving. sigCasilla
        /// is the square the token is heading to.
        /// </summary>
        Vector2 posFicha;
        int sigCasilla;
        /// <summary>
        /// Counts updates spent in state 5. explosiones sets it back to 0 when the answer animation
        /// ends.
        /// </summary>
        public int explotaContador = 0;

        /// <summary>
        /// Components created and added in LoadContent, removed in state 9 and disposed in
        /// UnloadContent.
        /// </summary>
        Dados compDados;
        Preguntas compPreguntas;
        SelecJugador compSelecJug;
        Textos compTextos;
        Interfaz interfaz;
        Mapa mapa;
        AyudaPantalla ayudaPant;

        /// <summary>
        /// Owner marker components indexed by square number 1 to 40. The array has 41 slots and
        /// index 0 is never filled.
        /// </summary>
        duenos[] dueno;

        luces luces;
        listapreguntas listapregs;

        /// <summary>
        /// Set when a token passes its start square. While it is true, Draw shows the growing +10
        /// label until explosionesCasilla clears it.
        /// </summary>
        bool explosionCasilla;
        Texture2D barraAspecto;
        Effect efecto;
        /// <summary>
        /// Right and wrong banners, drawn at (0, 104) while the answer explosion plays.
        /// </summary>
        Texture2D mal, bien;
        #endregion

        #region Initialization

        void PrepareDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PlatformContents;
        }

        bool firstMouseSample = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // The screen manager uses these for the fade in (1.5 s) and the fade out (0.5 s); Draw
            // darkens the screen while TransitionPosition is above zero.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            //inicializo el lightrig para luego poder leer y cambiar sus prefereces. Si no la inicializo da error. En este caso uso esta forma en vez de SubmitLightRig
            GameTrivia.rig = new LightRig();
            //inicializo el editor estableciendo la escala del mapa
            GameTrivia.editor.MoveScale = moveScale;
            GC.Collect();
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Create a new content manager to load content used just by this screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Resets the match. No claimed squares are counted, squares 1 to 39 have no owner, and
            // each player starts with no item, no points and normal direction. Each token is
            // placed on its own start square (1, 11, 21, 31), which is also where PonFichas awards
            // the +10 bonus and where RenderLuz draws that player's light.
            GameTrivia.partida.sacaPertenece = 0;
            for (int pos = 1; pos <= 39; pos++)
            {
                GameTrivia.casilla[pos].dueno = -1;
            }

            for (int np = 0; np <= 3; np++)
            {
                GameTrivia.player[np].Objeto = 0;
                GameTrivia.player[np].Puntos = 0;
                GameTrivia.player[np].alReves = false;
            }
            GameTrivia.player[0].Casilla = 1;
            GameTrivia.player[1].Casilla = 11;
            GameTrivia.player[2].Casilla = 21;
            GameTrivia.player[3].Casilla = 31;

            GameTrivia.partida.turnosJugados = 1;


            // Removes the owner markers of a previous match. On a first load dueno is still null,
            // so each attempt throws and is only logged; the try lets the loop go on in both
            // cases.
            for (int j = 1; j <= 40; j++)
            {
                try
                {
                    ScreenManager.Game.Components.Remove(dueno[j]);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }
                
            }
            // Walking back from the last component down to index 3 removes every one, so the
            // second pass finds none left. The first three components are always kept.
            for (int i = ScreenManager.Game.Components.Count - 1; i >= 3; i--)
            {
                try
                {
                    ScreenManager.Game.Components.RemoveAt(i);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }
            }
            for (int i = ScreenManager.Game.Components.Count - 1; i >= 3; i--)
            {
                try
                {
                    ScreenManager.Game.Components.RemoveAt(i);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }
            }

            // Creates the gameplay components and adds them to the game so they update and draw
            // with it. Comienzo is added without a field, so among this class's removals only the
            // index-based sweeps reach it.
            compDados = new Dados(ScreenManager.Game);
            compPreguntas = new Preguntas(ScreenManager.Game);
            compSelecJug = new SelecJugador(ScreenManager.Game);
            compTextos = new Textos(ScreenManager.Game);
            interfaz = new Interfaz(ScreenManager.Game);
            mapa = new Mapa(ScreenManager.Game);
            luces = new luces(ScreenManager.Game);
            ayudaPant = new AyudaPantalla(ScreenManager.Game);
            listapregs = new listapreguntas(ScreenManager.Game);
            ScreenManager.Game.Components.Add(compDados);
            ScreenManager.Game.Components.Add(compPreguntas);
            ScreenManager.Game.Components.Add(new Comienzo(ScreenManager.Game));
            ScreenManager.Game.Components.Add(compSelecJug);
            ScreenManager.Game.Components.Add(compTextos);
            ScreenManager.Game.Components.Add(listapregs);
            ScreenManager.Game.Components.Add(interfaz);
            ScreenManager.Game.Components.Add(mapa);
            ScreenManager.Game.Components.Add(luces);
            ScreenManager.Game.Components.Add(ayudaPant);

            // Builds one owner marker per square 1 to 40 and tells each its square through
            // queCasilla. escenario later replaces them as ownership changes.
            dueno = new duenos[41];
            for (int i = 1; i <= 40; i++)
            {
                dueno[i] = new duenos(ScreenManager.Game);
                dueno[i].queCasilla = i;
                ScreenManager.Game.Components.Add(dueno[i]);
            }
            // The turn change helper is not added to the components: state 6 calls its Update
            // directly, and state 3 recreates it.
            pasaturno = new Pasaturno(ScreenManager.Game);
            //definición del environment

            GameTrivia.environment = content.Load<SceneEnvironment>("scene_environment");
            // The loaded light rig replaces the one made in the constructor and is submitted for
            // the scene's lifespan. escenario submits it again each time it clears the render
            // manager.
            GameTrivia.rig = content.Load<LightRig>("light_rig");

            GameTrivia.renderManager.LightManager.SubmitLightRig(GameTrivia.rig, ObjectLifeSpan.Scene);



            #region..........Textos..............

            negro = content.Load<Texture2D>("negro");
            gameFont = content.Load<SpriteFont>("gamefont");



            //explosiones Respuesta
            explotaBien = content.Load<Texture2D>("explosiones/bien");
            explotaMal = content.Load<Texture2D>("explosiones/mal");

            //explosiones comodines
            explotaFx = content.Load<Texture2D>("explosiones/puntosMas");
            explotaCambio = content.Load<Texture2D>("explosiones/cambio");
            explotaRoba = content.Load<Texture2D>("explosiones/roba");

            // One 256x256 cell placed at the origin.
            destinationRect = new Rectangle(0, 0, spriteWidth, spriteHeight);
            #endregion

            //efecto utilizado para las imagenes de publicidad
            efecto = content.Load<Effect>("multipleUV");
			

        // A new camera for each match. State 0 moves and turns it from its starting pose while the
        // screen fades in.
        GameTrivia.camara = new Camara();

            //modelo del tablero
            #region................tablero...............................

            yaesta = new int[4];

            yaesta[0] = -1;
            yaesta[1] = -1;
            yaesta[2] = -1;
            yaesta[3] = -1;

            //personaje 0                       



            GameTrivia.ficha[0].modelo = content.Load<Model>(@"tablero/ficha");

            // Token of player 0. Its "cara" mesh gets a material whose diffuse texture is the
            // player's image, and every other mesh gets the "oro" effect. The content manager
            // returns the same cached effect instance for each load of that asset name, so all
            // these meshes share it.
            GameTrivia.material = content.Load<Effect>(@"tablero/ficha1mat") as LightingEffect;
            GameTrivia.material.DiffuseMapTexture = GameTrivia.player[0].Imagen;

            //Efecto usado en la ficha del jugador
            foreach (ModelMesh mesh in GameTrivia.ficha[0].modelo.Meshes)
            {
                if (mesh.Name == "cara")
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = GameTrivia.material;
                }
                else
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = content.Load<Effect>(@"tablero/oro") as LightingEffect;
                }
            }
            //personaje 1               

            GameTrivia.ficha[1].modelo = content.Load<Model>(@"tablero/fichaM1");

            // The same setup for player 1, with its own model and its own face material.
            GameTrivia.material1 = content.Load<Effect>(@"tablero/ficha2mat") as LightingEffect;
            GameTrivia.material1.DiffuseMapTexture = GameTrivia.player[1].Imagen;

            foreach (ModelMesh mesh in GameTrivia.ficha[1].modelo.Meshes)
            {
                if (mesh.Name == "cara")
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = GameTrivia.material1;
                }
                else
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = content.Load<Effect>(@"tablero/oro") as LightingEffect;
                }
            }
            //personaje 2               

            try
            {
                
                // Players 2 and 3 are set up inside try blocks, so a failed load is only logged
                // and the rest of LoadContent still runs.
                GameTrivia.ficha[2].modelo = content.Load<Model>(@"tablero/fichaM2");

                GameTrivia.material2 = content.Load<Effect>(@"tablero/ficha3mat") as LightingEffect;
                GameTrivia.material2.DiffuseMapTexture = GameTrivia.player[2].Imagen;

                foreach (ModelMesh mesh in GameTrivia.ficha[2].modelo.Meshes)
                {
                    if (mesh.Name == "cara")
                    {
                        foreach (ModelMeshPart meshPart in mesh.MeshParts)
                            meshPart.Effect = GameTrivia.material2;
                    }
                    else
                    {
                        foreach (ModelMeshPart meshPart in mesh.MeshParts)
                            meshPart.Effect = content.Load<Effect>(@"tablero/oro") as LightingEffect;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            //personaje 3
            try
            {
                GameTrivia.ficha[3].modelo = content.Load<Model>(@"tablero/fichaM3");

                GameTrivia.material3 = content.Load<Effect>(@"tablero/ficha4mat") as LightingEffect;
                GameTrivia.material3.DiffuseMapTexture = GameTrivia.player[3].Imagen;

                foreach (ModelMesh mesh in GameTrivia.ficha[3].modelo.Meshes)
                {
                    if (mesh.Name == "cara")
                    {
                        foreach (ModelMeshPart meshPart in mesh.MeshParts)
                            meshPart.Effect = GameTrivia.material3;
                    }
                    else
                    {
                        foreach (ModelMeshPart meshPart in mesh.MeshParts)
                            meshPart.Effect = content.Load<Effect>(@"tablero/oro") as LightingEffect;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            // Scaled by worldScale, the 1/10 scale of 3DS Max units.
            world = Matrix.CreateScale(worldScale);
            // In the board model, only the "Agua" mesh has its effect replaced by "oro"; every
            // other mesh keeps the effects it was built with.
            scene = content.Load<Model>(@"tablero/tablero");
            foreach (ModelMesh mesh in scene.Meshes)
            {
                if (mesh.Name == "Agua")
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        meshPart.Effect = content.Load<Effect>(@"tablero/oro") as LightingEffect;
                }
            }
            //lucecilla virtual
            luz = content.Load<Model>(@"tablero/luz");
            // escenario submits pirulo with the same world matrix as the board, and RenderLuz
            // draws luz once for each active player.
            pirulo = content.Load<Model>(@"tablero/pirulo");

            //textura de casillas del tablero recalculada con la ruta correspondiente
            f1 = content.Load<Texture2D>(@"tablero/f1");
            f2 = content.Load<Texture2D>(@"tablero/f2");
            f3 = content.Load<Texture2D>(@"tablero/f3");
            f4 = content.Load<Texture2D>(@"tablero/f4");
            f1i = content.Load<Texture2D>(@"tablero/f1Ilum");
            f2i = content.Load<Texture2D>(@"tablero/f2Ilum");
            f3i = content.Load<Texture2D>(@"tablero/f3Ilum");
            f4i = content.Load<Texture2D>(@"tablero/f4Ilum");
            fnormal = content.Load<Texture2D>(@"tablero/fNormal");

            //Ruleta
            ruleta = content.Load<Model>(@"tablero/ruleta");

            //cartela central de la ruleta
            cartelaCentral = content.Load<Texture2D>(@"cartelas/cartelaCentral");

            // Glow textures for RenderLuz. Players 0 and 1 use brillo3dB and brillo3dB2, players 2
            // and 3 use brillo3d and brillo3d2, and the second texture of each pair marks the
            // player in turn.
            brillo3d = content.Load<Texture2D>(@"tablero/brilloLuz");
            brillo3dB = content.Load<Texture2D>(@"tablero/brillo3dB");
            brillo3dB2 = content.Load<Texture2D>(@"tablero/brillo3dB2");
            brillo3d2 = content.Load<Texture2D>(@"tablero/brilloLuzVerde");

            // Right and wrong banners drawn by explosiones over the answer explosion.
            bien = content.Load<Texture2D>("tablero/okMultiplayer");
            mal = content.Load<Texture2D>("tablero/badMultiplayer");


            // escenario must run after the models and the dueno array exist, because it submits
            // the board and rebuilds the owner markers. Only squares that have an owner get a
            // marker back.
            escenario();

            GameTrivia.editor.ApplyPreferences(GameTrivia.preferences);
            GameTrivia.postProcessManager.ApplyPreferences(GameTrivia.preferences);

            #endregion
            // Stops the long load from counting as elapsed game time in the next update.
            ScreenManager.Game.ResetElapsedTime();
			// Uses a 70 degree field of view, a near plane of worldScale (0.1) and a far plane at
			// the environment's visible distance, so the environment has to be loaded first.
			projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians( 70 ), ScreenManager.GraphicsDevice.Viewport.AspectRatio, worldScale, GameTrivia.environment.VisibleDistance);
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's content manager, then disposes
            // each component this screen created, including the 40 owner markers.
            content.Unload();

            //componentes
            compDados.Dispose();
            compPreguntas.Dispose();
            compSelecJug.Dispose();
            compTextos.Dispose();
            interfaz.Dispose();
            ayudaPant.Dispose();
            mapa.Dispose();
            luces.Dispose();
            listapregs.Dispose();
            pasaturno.Dispose();
            for (int i = 1; i <= 40; i++)
            {
                dueno[i].Dispose();
            }

            // Makes the next match start again with the opening fade.
            GameTrivia.partida.estado = 0;

            // Unloads the lighting system managers and clears the references held in GameTrivia,
            // so the next LoadContent starts from new objects.
            GameTrivia.renderManager.Unload();
            GameTrivia.editor.Unload();
            GameTrivia.lightingSystemManager.Unload();

            GameTrivia.environment = null;
            GameTrivia.rig = null;
            scene = null;
            ruleta = null;
            base.UnloadContent();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. The state machine runs even while another screen has
        /// focus; only the second camera update checks IsActive.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            GameTrivia.engine.Update();
			
            //Si estado = 0 comienza el "juego" y espera hasta que apretas la tecla para comenzar
            switch (GameTrivia.partida.estado)
            {
                // Each update lowers the overlay alpha by one, so the fade lasts 255 updates while
                // the camera moves and turns by fixed steps. At alpha 0 the game goes to state 1.
                case 0: //estado inicial disolviendo el negro
                    if (colorNegro.A > 0)
                    {
                        colorNegro.A -= 1;

                        GameTrivia.camara.viewPosition.X += 0.2976f;
                        GameTrivia.camara.viewPosition.Y -= 0.658f;
                        GameTrivia.camara.viewPosition.Z -= 0.3124f;
                        GameTrivia.camara.viewRotation.Y -= 0.00074509f;
                    }
                    else
                    {
                        GameTrivia.partida.estado = 1;
                    }
                    break;

                // State 1 only sets the help text in the chosen language; this method never moves
                // the game out of it.
                case 1: //estado de seleccion del jugador que comienza la partida
                    if (GameTrivia.idioma == "es")
                    {
                        ayudaPant.queTexto = "Pulsa A para escoger el jugador\nque comenzará la partida.";
                    }
                    else
                    {
                        ayudaPant.queTexto = "Press A to select the first\nplayer in the game.";
                    }
                    break;

                // State 2 waits for the roll. The banner alpha and the start-square flag are reset
                // for the coming turn, and pressing Back uses the current player's item unless an
                // item is already in use.
                case 2: //estado de espera
                //el comodín Cambio no tiene qué comprobarse seguidamente, por lo que hay que ver si el jugador pasa por la casilla de salida 
                //para sumarle 10 puntos
                    colorOk.A = 250;
                    pasaPorCasa = false;
                    if (GameTrivia.tecla.teclaBack(gameTime) && !GameTrivia.partida.usaObjeto)
                    {
                        
                        // Items as named in the cases: 1 swap, 2 reverse, 3 x2, 4 steal x2, 5
                        // take, 6 win x2. Codes 1, 4 and 5 set escogePlayer and reset otroPlayer
                        // so that a rival is chosen next. Codes 3 and 6 only mark the item as in
                        // use.
                        switch (GameTrivia.player[GameTrivia.partida.turno].Objeto)
                        {
                            case 1: //Cambio de posición
                                // With roba false, explosionCambio will draw the swap sprite.
                                roba = false;
                                GameTrivia.partida.escogePlayer = true; GameTrivia.partida.usaObjeto = true;
                                GameTrivia.partida.otroPlayer = 0;
                                break;
                            case 2: //Cambio giro
                                GameTrivia.soundBank.PlayCue("efecto_4");
                                // The reverse item is spent at once, and every other player gets
                                // alReves set.
                                GameTrivia.player[GameTrivia.partida.turno].Objeto = 0; //elimina el objeto
                                for (int i = 0; i <= 3; i++)
                                {//hace retroceder al resto de jugadores
                                    if (i != GameTrivia.partida.turno)
                                    {
                                        GameTrivia.player[i].alReves = true;
                                    }
                                }
                                break;
                            case 3: //x2
                                GameTrivia.soundBank.PlayCue("efecto_4");
                                GameTrivia.partida.usaObjeto = true;
                                break;
                            case 4:// Roba X2
                                GameTrivia.soundBank.PlayCue("efecto_4");
                                // Roba X2 also waits for a rival to be chosen; Dados takes the
                                // points at the roll.
                                GameTrivia.partida.escogePlayer = true; GameTrivia.partida.usaObjeto = true;
                                GameTrivia.partida.otroPlayer = 0;
                                break;
                            case 5:// Quitar
                                // With roba true, explosionCambio draws the steal sprite. Code 4
                                // leaves roba at whatever value it already has.
                                roba = true;
                                GameTrivia.soundBank.PlayCue("efecto_4");
                                GameTrivia.partida.escogePlayer = true; GameTrivia.partida.usaObjeto = true;
                                GameTrivia.partida.otroPlayer = 0;
                                break;
                            case 6: //Gana X2
                                GameTrivia.soundBank.PlayCue("efecto_4");
                                GameTrivia.partida.usaObjeto = true;
                                break;
                            default: break;
                        }
                    }
                    if (!GameTrivia.partida.escogePlayer)
                    {
                        if (!haFallado)
                        {
                            
                        }
                    }
                    else
                    {//El efecto de cambio y roba se da cuando se escoge el segundo jugador
                    }
                    break;

                // State 3 is token movement, driven by PonFichas from Draw. While no penalty is
                // pending, each update recreates the turn helper and calls the camera's vuelve.
                case 3: //estado de gira
                    if (!haFallado)
                    {
                        pasaturno.Dispose();
                        pasaturno = new Pasaturno(ScreenManager.Game);
                        GameTrivia.camara.vuelve();
                    }
                    break;

                // This method does no work in state 4.
                case 4: //Carga la casilla y te da la pregunta
                    break;

                // State 5 is the answer explosion, which is drawn and settled by explosiones.
                case 5: //explosiones
                    explotaContador++;
                    break;
                // The turn helper only advances after haFallado is cleared, which happens further
                // down once the penalty text is emptied.
                case 6: //pasa de turno
                    if (!haFallado)
                    {//no pasa de turno hasta que el jugador pulse intro cuando ha fallado en una pregunta. De ésto se encarga el bucle del estado 5 
                        pasaturno.Update(gameTime);
                    }
                    break;

                case 7: //explotaCambio roba
                    // The swap and steal animation advances in Draw, where it is drawn.
                    GameTrivia.camara.vuelve();
                    if (GameTrivia.partida.otroPlayer > 0)
                    { //si el comodín es roba, se resta y se incrementa a la vez
                    }		
                    break;

                // The camera runs its end sequence, and the roulette turns an extra half degree
                // per update.
                case 8: //Fin de la partida	

                    GameTrivia.camara.vuelveFin();
                    GameTrivia.partida.ruletaGiro += 0.5f;

                    break;

                // Tears the match down. It removes the gameplay components and the owner markers,
                // clears the components from index 3 onward, removes this screen and loads the
                // background and main menu screens.
                case 9: //Fin de la partida	

                    ScreenManager.Game.Components.Remove(this.luces);

                    ScreenManager.Game.Components.Remove(compPreguntas);
                    ScreenManager.Game.Components.Remove(interfaz);
                    ScreenManager.Game.Components.Remove(compTextos);
                    ScreenManager.Game.Components.Remove(mapa);
                    ScreenManager.Game.Components.Remove(compDados);
                    ScreenManager.Game.Components.Remove(compSelecJug);
                    ScreenManager.Game.Components.Remove(listapregs);
                    ScreenManager.Game.Components.Remove(ayudaPant);

                    for (int j = 1; j <= 40; j++)
                    {
                        try
                        {
                            ScreenManager.Game.Components.Remove(dueno[j]);
                        }
                        catch (Exception)
                        {
                        }
                        
                    }
                    for (int j = 1; j <= 40; j++)
                    {
                        ScreenManager.Game.Components.Remove(dueno[j]);
                    }

                    for (int i = ScreenManager.Game.Components.Count - 1; i >= 3; i--)
                    {
                        ScreenManager.Game.Components.RemoveAt(i);
                    }

                    for (int i = ScreenManager.Game.Components.Count - 1; i >= 3; i--)
                    {
                        GameTrivia.game.Components.RemoveAt(i);
                    }
                    
                    GC.Collect();

                    this.ScreenManager.RemoveScreen(this); LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                    break;
                default: break;
            }
        // A penalty stays pending until the text shown to the players is emptied; only then do
        // states 3 and 6 go on.
        if (haFallado && GameTrivia.partida.textos == String.Empty)
        {
            haFallado = false;
        }
			
        // update editor, if enabled. if the editor intercepts input, it returns true (ie. this is typically used to
        // simulate loss of focus to the main game while editing.)
        bool editando = GameTrivia.editor.Update(gameTime, ref view, false);
        if (editando)
        {
            // camera locks to editor, safe to prevent update
        }
        else
        {
             //update camera
            if (GameTrivia.partida.estado != 100)
            {
                // In state 100 the current view is kept; in every other state it is rebuilt from
                // the camera's position and rotation.
                this.view = UpdateCam(gameTime);
            }
            else {
                }
        }

		// ensure camera manipulations are completed, unless the editor holds the camera.
        if (IsActive && !editando)
        {
             if (GameTrivia.partida.estado != 100)
             {
                 this.view = UpdateCam(gameTime);
             }
             else
             {
             }
        }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //espera se publican las fichas en la posición correcta
            PonFichas();

            // The frame is opened on the scene state, editor, post-process manager and render
            // manager in that order, rendered, and closed in the reverse order.
            GameTrivia.sceneState.BeginFrameRendering(view, projection, gameTime, GameTrivia.environment);
            GameTrivia.editor.BeginFrameRendering(GameTrivia.sceneState);
            GameTrivia.postProcessManager.BeginFrameRendering(GameTrivia.sceneState);
            GameTrivia.renderManager.BeginFrameRendering(GameTrivia.sceneState);

            GameTrivia.renderManager.Render();
            GameTrivia.renderManager.EndFrameRendering();
            GameTrivia.postProcessManager.EndFrameRendering();
            GameTrivia.editor.EndFrameRendering();
            GameTrivia.sceneState.EndFrameRendering();
            // The light markers are drawn with additive blending after the lit scene, so they
            // brighten it.
            RenderLuz();

            // The black overlay is drawn each frame; its alpha falls to 0 during state 0, and
            // after that it no longer hides anything.
            ScreenManager.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend,SpriteSortMode.Deferred, SaveStateMode.SaveState);
            ScreenManager.SpriteBatch.Draw(negro, new Vector2(0, 0), colorNegro);
            ScreenManager.SpriteBatch.End();

            base.Draw(gameTime);
            
            // Answer and start-square explosions are drawn only when no rival is being chosen.
            // While escogePlayer is set, the swap or steal effect plays in state 7 instead.
            if (!GameTrivia.partida.escogePlayer)
            {
                if (GameTrivia.partida.estado == 1)
                {
                }
                if ((GameTrivia.partida.estado == 2) && (!haFallado))
                {
                }
                if (GameTrivia.partida.estado == 4)
                {

                }
                if (GameTrivia.partida.estado == 5)
                {
                    // The points at stake are the value of the square the player in turn stands
                    // on.
                    explosiones(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].valor, gameTime);

                }
                if (explosionCasilla)
                {
                    explosionesCasilla(gameTime);
                }
            }
            else
            {
                    if (GameTrivia.partida.estado == 7)
                    {
                        explosionCambio(gameTime);
                    }

            }
            // During the opening fade ponRuleta turns the roulette 30 degrees per frame; afterwards
            // it only redraws it at its current angle.
            if (GameTrivia.partida.estado == 0)
            {
                 ponRuleta(gameTime,30);
            }
            else {
              ponRuleta(gameTime, 0);
            }
			
			//comprueba si ha entrado el explosionador
            if (GameTrivia.partida.explotaTipo > 0)
            {
                // PonFichas sets explotaTipo to 1 when a token passes its start square, and the
                // fixed effect keeps playing until explosionesTipo sets it back to 0.
                explosionesTipo(gameTime);
            }

            // Durante la transición de entrada/salida se funde la pantalla a negro.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Adds velocidad degrees to the shared roulette angle and submits the roulette for one
        /// frame, rotated about Z and then placed by a fixed transform (scale 0.23, translation,
        /// then -90 degrees about X and -153 degrees about Y). The angle returns to 0 only when it
        /// lands exactly on 360; starting from 0 in steps of 30, that happens after 12 calls.
        /// </summary>
        public void ponRuleta(GameTime gameTime, float velocidad)
        {
            GameTrivia.partida.ruletaGiro += velocidad;
            if (GameTrivia.partida.ruletaGiro == 360)
            {
                GameTrivia.partida.ruletaGiro = 0;

            }
            ruletaRota = Matrix.CreateRotationZ(MathHelper.ToRadians(GameTrivia.partida.ruletaGiro));
            ruletaPos = Matrix.CreateScale(0.23f) * Matrix.CreateTranslation(new Vector3(-1, -1, 9)) * Matrix.CreateRotationX(MathHelper.ToRadians(-90)) * Matrix.CreateRotationY(MathHelper.ToRadians(-153));
            GameTrivia.renderManager.SubmitRenderableObject(ruleta, ruletaRota, ruletaPos, ObjectVisibility.Rendered, ObjectLifeSpan.Frame);

            
        }

        /// <summary>
        /// Coloca a los jugadores activos en la casilla donde se encuentren. En caso de que se este moviendo usa uno de ellos (el del jugador en juego)
        /// </summary>
        public void PonFichas()
        {
            // Outside state 3, every active token rests at height 12 on its square and subeFicha
            // is held at 12. In state 3, the token in turn rises, walks square by square and sinks
            // again, while the others stay in place.
            if (GameTrivia.partida.estado != 3)
            {
                for (int i = 0; i <= 3; i++)
                {
                    if (GameTrivia.player[i].Activo)
                    {

                        GameTrivia.ficha[GameTrivia.player[i].Ficha].world = Matrix.CreateScale(worldScale) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[GameTrivia.player[i].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[i].Casilla].posicion.Y));
                        GameTrivia.renderManager.SubmitRenderableObject(GameTrivia.ficha[GameTrivia.player[i].Ficha].modelo, GameTrivia.ficha[GameTrivia.player[i].Ficha].world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Frame);
		
                    }
                        subeFicha = 12;
                }
            }
            
            else
            {
                // A roll of 7 or more is not animated: tirada is cleared and the turn goes
                // straight to state 6.
                if (GameTrivia.partida.tirada < 7)
                {
                    for (int i = 0; i <= 3; i++)
                    {
                        // The other tokens are drawn on their squares while the player in turn
                        // moves.
                        if (GameTrivia.player[i].Activo && i != GameTrivia.partida.turno)
                        {

                            GameTrivia.ficha[GameTrivia.player[i].Ficha].world = Matrix.CreateScale(worldScale) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[GameTrivia.player[i].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[i].Casilla].posicion.Y));
                            GameTrivia.renderManager.SubmitRenderableObject(GameTrivia.ficha[GameTrivia.player[i].Ficha].modelo, GameTrivia.ficha[GameTrivia.player[i].Ficha].world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Frame);

                        }
                        
                    }
                    if (GameTrivia.partida.tirada > 0)
                    {
                        // First phase: the token rises 0.5 per draw from 12 to 23, which takes 22
                        // draws, while posFicha is pinned to its current square.
                        if (subeFicha < 23)
                        {
                            subeFicha += 0.5f;
                            posFicha = new Vector2(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y);
                        }
                        else
                        {//Controla el movimiento de la ficha de una casilla a otra.
                        //Sino llegó a la casilla, que continúe el desplazamiento
                                        
                                sigCasilla = GameTrivia.player[GameTrivia.partida.turno].Casilla + 1;
                                // Squares run from 1 to 40, so the square after 40 is 1.
                                if (sigCasilla == 41) //cuando llega a la ultima casilla vuelve a empezar
                                {
                                    sigCasilla = 1;
                                }
                                // Entering a player's own start square (1, 11, 21 or 31) scores 10
                                // points and starts both the +10 label and the fixed effect. The
                                // check runs on every draw of the move, so pasaPorCasa is what
                                // limits it to one award until state 2 clears the flag.
                                switch (GameTrivia.partida.turno)
                                {//Cuando pasa por la casilla inicial puntua con 10 y hace explotar la estrella de efecto
                                    case 0: if (sigCasilla == 1 && pasaPorCasa == false)
                                        {
                                            explosionCasilla = true;
                                            GameTrivia.partida.explotaTipo = 1;
                                            GameTrivia.player[0].Puntos += 10;
                                            pasaPorCasa = true;
                                        }
                                        break;
                                    case 1: if (sigCasilla == 11 && pasaPorCasa == false)
                                        {
                                            explosionCasilla = true;
                                            GameTrivia.partida.explotaTipo = 1;
                                            GameTrivia.player[1].Puntos += 10;
                                            pasaPorCasa = true;
                                        }
                                        break;
                                    case 2: if (sigCasilla == 21 && pasaPorCasa == false)
                                        {
                                            explosionCasilla = true;
                                            GameTrivia.partida.explotaTipo = 1;
                                            GameTrivia.player[2].Puntos += 10;
                                            pasaPorCasa = true;
                                        }
                                        break;
                                    case 3: if (sigCasilla == 31 && pasaPorCasa == false)
                                        {
                                            explosionCasilla = true;
                                            GameTrivia.partida.explotaTipo = 1;
                                            GameTrivia.player[3].Puntos += 10;
                                            pasaPorCasa = true;
                                        }
                                        break;
                                    default: break;
                                }
                                // Second phase: the token steps 0.5 per draw along X and along Y
                                // toward the next square, taking the direction from the next
                                // square against the current one. For example, going from X 10 to
                                // X 12 takes four draws.
                                if (GameTrivia.casilla[sigCasilla].posicion.X != posFicha.X)
                                {
                                    if (GameTrivia.casilla[sigCasilla].posicion.X > GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X)
                                    {
                                        posFicha.X += 0.5f;
                                    }
                                    if (GameTrivia.casilla[sigCasilla].posicion.X < GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X)
                                    {
                                        posFicha.X -= 0.5f;
                                    }

                                }
                                if (GameTrivia.casilla[sigCasilla].posicion.Y != posFicha.Y)
                                {
                                    if (GameTrivia.casilla[sigCasilla].posicion.Y > GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)
                                    {
                                        posFicha.Y += 0.5f;
                                    }
                                    if (GameTrivia.casilla[sigCasilla].posicion.Y < GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)
                                    {
                                        posFicha.Y -= 0.5f;
                                    }
                                }
                                // Arrival is checked by exact equality, so the token only lands
                                // when the distance on each axis is a multiple of 0.5. On arrival,
                                // one step of the roll is spent and the player's square moves
                                // forward.
                                if (GameTrivia.casilla[sigCasilla].posicion == posFicha)
                                {
                                    if (GameTrivia.partida.tirada > 0)
                                    {

                                        GameTrivia.partida.tirada--;
                                        GameTrivia.player[GameTrivia.partida.turno].Casilla = sigCasilla;
                                        sigCasilla = GameTrivia.player[GameTrivia.partida.turno].Casilla + 1;
                                        if (sigCasilla == 41) //cuando llega a la ultima casilla vuelve a empezar
                                        {
                                            sigCasilla = 1;
                                        }
                                    }
                                }
                            
                        }
                    }
                    else
                    {
                        // Third phase: with the roll spent, the token sinks 0.5 per draw back to
                        // 12, and then estado 4 starts the question.
                        if (subeFicha > 12)
                        {
                            subeFicha -= 0.5f;
                        }
                        else
                        {
                            GameTrivia.partida.estado = 4;
                        }
                    }
                    // The token in turn is drawn at posFicha and subeFicha, and explosiones and
                    // explosionesCasilla place their sprites at the same point.
                    int k = GameTrivia.partida.turno;
                    GameTrivia.ficha[GameTrivia.player[k].Ficha].world = Matrix.CreateScale(worldScale) * Matrix.CreateTranslation(new Vector3(posFicha.X, subeFicha, posFicha.Y));
                    GameTrivia.renderManager.SubmitRenderableObject(GameTrivia.ficha[GameTrivia.player[k].Ficha].modelo, GameTrivia.ficha[GameTrivia.player[k].Ficha].world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Frame);
                }
                else
                {
                    GameTrivia.partida.tirada = 0;
                    GameTrivia.partida.estado = 6;
                }
                
            }
        }

        /// <summary>
        /// Handles input for quitting the game.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // ControllingPlayer must have a value, because reading Value from an empty nullable
            // throws InvalidOperationException.
            if (input == null)
                throw new ArgumentNullException("input");

            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                        input.GamePadWasConnected[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            if (!GameTrivia.bigButton)
            {
                // Only when bigButton is off does the pause button, the Enter key (read straight
                // from the keyboard rather than from input) or a lost pad open the pause menu. The
                // menu gets a reference to this screen through pantalla.
                if (input.IsPauseGame(ControllingPlayer) || Keyboard.GetState().IsKeyDown(Keys.Enter) || gamePadDisconnected)
                {

                    // When vibration is on, it is stopped on all four pads before pausing, so the
                    // motors do not keep running under the menu.
                    if (GameTrivia.vibra) //Si está activada la vibración y pulsas Intro que la anule
                    {
                        GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);
                    }

                    PauseMenuScreen pauseMenu = new PauseMenuScreen();
                    pauseMenu.pantalla = this;

                    ScreenManager.AddScreen(pauseMenu, ControllingPlayer);
                }
            }

            

        }

        /// <summary>
        /// Update function dedicated strictly to camera controls.
        /// </summary>
        /// <returns>A new view matrix.</returns>
        /// <remarks>Keep in mind that all other update functions are halted while editing.</remarks>
        public Matrix UpdateCam(GameTime gameTime)
        {
            // using this equation is better than using the cameras LookAt property. this is because we 
            // need to maintain control of three seperate axis instead of creating a rotation along a
            // single axis.
            Matrix rotation = Matrix.CreateFromYawPitchRoll(GameTrivia.camara.viewRotation.X, GameTrivia.camara.viewRotation.Y,
                                                            GameTrivia.camara.viewRotation.Z);

            // Yaw, pitch and roll come from viewRotation X, Y and Z. The look target is one unit
            // from the position along Backward (+Z) turned by that rotation, so with zero rotation
            // the camera looks down +Z.
            Vector3 lookat = GameTrivia.camara.viewPosition + Vector3.Transform(Vector3.Backward, rotation);

            // finally, create and return our new look at matrix.
            return Matrix.CreateLookAt(GameTrivia.camara.viewPosition, lookat, Vector3.Up);
        }

        /// <summary>
        /// Applies a 3d world coordinate to the current view/projection frame. Returns a 2d viewport coordinate.
        /// </summary>
        /// <param name="oPosition">The original posotion to be applied.</param>
        /// <returns>A vector2.</returns>
        public Vector2 TransformPosition(Vector3 oPosition)
        {
            // Projects the point through view and then projection, divides by W to get normalized
            // coordinates, and maps -1..1 to pixels with Y flipped. For example, on a 1280x720
            // back buffer, X 0.5 and Y 0.5 give (960, 180).
            Vector4 position = Vector4.Transform(oPosition, this.view * this.projection);

            // W is zero only for a point in the plane of the camera; in that case the undivided
            // coordinates are used.
            if (position.W != 0)
            {
                position.X = position.X / position.W;
                position.Y = position.Y / position.W;
                position.Z = position.Z / position.W;
            }

            Vector2 screen = new Vector2((((position.X * ScreenManager.GraphicsDevice.PresentationParameters.BackBufferWidth) / 2) + (ScreenManager.GraphicsDevice.PresentationParameters.BackBufferWidth / 2)),
                (((-position.Y * ScreenManager.GraphicsDevice.PresentationParameters.BackBufferHeight) / 2) + (ScreenManager.GraphicsDevice.PresentationParameters.BackBufferHeight / 2)));

            return screen;
        }


        /// <summary>
        /// Draws the +10 label at the moving token's screen position with additive blending,
        /// centred on its origin (80, 40) and shifted 80 pixels left and 40 up. Draw calls it every
        /// frame while explosionCasilla is set.
        /// </summary>
        public void explosionesCasilla(GameTime gameTime)
        {
            // The "+10" label grows 0.1 per draw from scale 1; once it reaches 4 (31 draws, with
            // float rounding) the effect switches off.
            escalamas10+= worldScale;
            ScreenManager.SpriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            ScreenManager.SpriteBatch.Draw(content.Load<Texture2D>("explosiones/mas10"), new Vector2(TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).X - 80, TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).Y - 40), null, Color.White, 0, new Vector2(80, 40), escalamas10, SpriteEffects.None, 0);
            ScreenManager.SpriteBatch.End();
            if (escalamas10 >= 4)
            {
                explosionCasilla = false;
                escalamas10 = 1;
            }
        }
        
        /// <summary>
        /// Plays the answer explosion at the token, then settles the turn. On a right answer it
        /// adds puntos and claims or frees the square; on a wrong one it pays a rival owner or
        /// frees the player's own square. It runs once per draw in state 5, and the end of the
        /// animation sets estado to 6.
        /// </summary>
        public void explosiones(int puntos, GameTime gameTime)
        {
            
            ScreenManager.SpriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            if (GameTrivia.partida.acierto == true)
            {               
                timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                if (totalFrame == 1)
                {
                    GameTrivia.soundBank.PlayCue("efecto_6");
                }

                // At each row change, currentFrame is set to -1 so that the first timer tick
                // afterwards gives column 0.
                if (totalFrame == 3)
                {
                    fila = 1;
                    currentFrame = -1;
                }
                else if(totalFrame == 7)
                {
                    fila = 2;
                    currentFrame = -1;
                }
                else if (totalFrame == 11)
                {
                    fila = 3;
                    currentFrame = -1;
                }
                else if (totalFrame == 15)
                {
                    fila = 4;
                    currentFrame = -1;
                }
                else if (totalFrame == 19)
                {
                    fila = 5;
                    currentFrame = -1;
                }
                else if (totalFrame == 23)
                {
                    fila = 6;
                    currentFrame = -1;
                }
                else if (totalFrame == 0)
                {
                    fila = 0;
                    currentFrame = -1;
                }

                // At 60 draws per second (about 16.7 ms each), a 20 ms interval makes the
                // animation advance on every second draw.
                if (timer > interval)
                {
                    currentFrame++;
                    totalFrame++;
                    timer = 0f;
                }
                // Each sheet row holds one strip of 256x256 cells. The row changes at totalFrame
                // 3, 7, 11, 15, 19 and 23, so row 0 shows three cells and the other rows four. For
                // example, totalFrame 8 draws row 2, column 0.
                sourceRect = new Rectangle(currentFrame * spriteWidth, (spriteHeight * fila), spriteWidth, spriteHeight);
                escalamas += worldScale;// se usa en la letrilla
                ScreenManager.SpriteBatch.Draw(explotaBien, new Vector2(TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).X - 128, TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).Y - 128), sourceRect, Color.White);//se ve toda la explosión

                // Starting from 250 and falling by 7 per draw, the banner is drawn 35 times and
                // stops once its alpha drops to 5.
                if (colorOk.A >= 10)
                {
                    ScreenManager.SpriteBatch.Draw(bien, new Vector2(0, 104), colorOk);
                    colorOk.A -= 7;
                }

                // After the 25th frame, the square's value is added to the player, the animation
                // counters are reset and the turn moves to state 6.
                if (totalFrame > frameCount - 1)
                {
                    GameTrivia.player[GameTrivia.partida.turno].Puntos += puntos;
                    escalamas = 1;
                    totalFrame = 0;
                    explotaContador = 0;
                    GameTrivia.partida.estado = 6;
                    //colocando la casilla como propiedad de los jugadores. Variable casilla[i].dueno almacena el número del jugador y el efecto dueno.x en duenos.cs 
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno == -1)
                    {
                        // A free square becomes the player's. sacaPertenece counts these claims,
                        // and the ownership message is shown only for the first three claims of
                        // the match.
                        GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno = GameTrivia.partida.turno;

                        GameTrivia.partida.sacaPertenece++;
                        if (GameTrivia.partida.sacaPertenece < 4)
                        {
                            if (GameTrivia.idioma == "es")
                            {
                                GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", la casilla es ahora de tu propiedad.";
                            }
                            else
                            {
                                GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", the square now belongs to you.";
                            }

                        }

                        // The square's old marker is removed, and a new owner marker component is
                        // built for the claimed square and registered with the game.
                        ScreenManager.Game.Components.Remove(dueno[GameTrivia.player[GameTrivia.partida.turno].Casilla]);
                        dueno[GameTrivia.player[GameTrivia.partida.turno].Casilla] = new duenos(ScreenManager.Game);
                        dueno[GameTrivia.player[GameTrivia.partida.turno].Casilla].queCasilla = GameTrivia.player[GameTrivia.partida.turno].Casilla;
                        ScreenManager.Game.Components.Add(dueno[GameTrivia.player[GameTrivia.partida.turno].Casilla]);
                    }
                    else if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno != GameTrivia.partida.turno)
                    {
                        // A right answer on a rival's square frees it, and escenario rebuilds the
                        // markers so that its marker is gone. A square the player already owns is
                        // left unchanged.
                        GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno = -1;
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has acertado y la casilla vuelve a estar disponible.";
                        }
                        else
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you answered correctly. The square becomes free.";
                        }
                        escenario();
                    }
                }
                // The label texture is loaded by name from the value, so 5 loads
                // "explosiones/mas5"; an asset has to exist for every square value. The label
                // grows by worldScale on each draw until the animation ends.
                ScreenManager.SpriteBatch.Draw(content.Load<Texture2D>("explosiones/mas" + puntos.ToString()), new Vector2(TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).X - 80, TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).Y - 40), null, Color.White, 0, new Vector2(80, 40), escalamas, SpriteEffects.None, 0);
					
                
            }
            else
            {
                // The wrong-answer branch uses the same timing and row changes as the right-answer
                // branch, with the explotaMal sheet and a different sound cue.
                timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                if (totalFrame == 1)
                {
                    GameTrivia.soundBank.PlayCue("efecto_7");
                }

                if (totalFrame == 3)
                {
                    fila = 1;
                    currentFrame = -1;
                }
                else if (totalFrame == 7)
                {
                    fila = 2;
                    currentFrame = -1;
                }
                else if (totalFrame == 11)
                {
                    fila = 3;
                    currentFrame = -1;
                }
                else if (totalFrame == 15)
                {
                    fila = 4;
                    currentFrame = -1;
                }
                else if (totalFrame == 19)
                {
                    fila = 5;
                    currentFrame = -1;
                }
                else if (totalFrame == 23)
                {
                    fila = 6;
                    currentFrame = -1;
                }
                else if (totalFrame == 0)
                {
                    fila = 0;
                    currentFrame = -1;
                }

                if (timer > interval)
                {
                    currentFrame++;
                    totalFrame++;
                    timer = 0f;
                }
                sourceRect = new Rectangle(currentFrame * spriteWidth, (spriteHeight * fila), spriteWidth, spriteHeight);
                ScreenManager.SpriteBatch.Draw(explotaMal, new Vector2(TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).X - 128, TransformPosition(new Vector3(posFicha.X, subeFicha, posFicha.Y)).Y - 128), sourceRect, Color.White);

                if (colorOk.A >= 10)
                {
                    // The wrong banner fades at the same rate as the right one.
                    ScreenManager.SpriteBatch.Draw(mal, new Vector2(0, 104), colorOk);
                    colorOk.A -= 7;
                }

                if (totalFrame > frameCount - 1)
                {
                    totalFrame = 0;
                    explotaContador = 0;
                    GameTrivia.partida.estado = 6;
                    // On a rival's square, the player pays the square's value to the owner, capped
                    // at the points the player has. For example, a player with 3 points on a
                    // square worth 5 pays 3 and is left with 0.
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno != GameTrivia.partida.turno && GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno != -1)
                    {
                        if (GameTrivia.player[GameTrivia.partida.turno].Puntos < puntos)
                        {
                            puntos = GameTrivia.player[GameTrivia.partida.turno].Puntos;
                        }
                        GameTrivia.player[GameTrivia.partida.turno].Puntos -= puntos;
                        if (GameTrivia.player[GameTrivia.partida.turno].Puntos < 0)
                        {
                            GameTrivia.player[GameTrivia.partida.turno].Puntos = 0;
                        }
                        GameTrivia.player[GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno].Puntos += puntos;

                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", das " + puntos.ToString() + " puntos a " + GameTrivia.player[GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno].Nombre + ".";
                        }
                        else
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", gives " + puntos.ToString() + " points to " + GameTrivia.player[GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno].Nombre + ".";
                        }
                    }
                    // Missing on your own square frees it, and escenario rebuilds the markers.
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno == GameTrivia.partida.turno)
                    {
                        GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno = -1;
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has fallado y la casilla vuelve a estar libre.";
                        }
                        else
                        {
                            GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you have failed, and the square becomes free.";
                        }
                        escenario();
                    }
                }
                else
                {
                    // Until the animation ends, a penalty is picked at random: Next(1, 5) returns
                    // 1 to 4, matching fallo1 to fallo4. If the picked penalty is empty, haFallado
                    // stays false and the next draw picks again. Once a penalty is shown,
                    // haFallado stops further picks and holds the turn.
                    if (!haFallado)
                    {
                        switch (random.Next(1, 5))
                        {
                            case 1:
                                if (GameTrivia.partida.fallo1 != String.Empty)
                                {
                                    if (GameTrivia.idioma == "es")
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has fallado. Penitencia: " + GameTrivia.partida.fallo1;
                                    }
                                    else
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you have failed. Punishment: " + GameTrivia.partida.fallo1;
                                    }
                                    haFallado = true;
                                }
                                break;
                            case 2:
                                if (GameTrivia.partida.fallo2 != String.Empty)
                                {
                                    if (GameTrivia.idioma == "es")
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has fallado. Penitencia: " + GameTrivia.partida.fallo2;
                                    }
                                    else
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you have failed. Punishment: " + GameTrivia.partida.fallo2;
                                    }
                                    haFallado = true;
                                }
                                break;
                            case 3:
                                if (GameTrivia.partida.fallo3 != String.Empty)
                                {
                                    if (GameTrivia.idioma == "es")
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has fallado. Penitencia: " + GameTrivia.partida.fallo3;
                                    }
                                    else
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you have failed. Punishment: " + GameTrivia.partida.fallo3;
                                    }
                                    haFallado = true;
                                }
                                break;
                            case 4:
                                if (GameTrivia.partida.fallo4 != String.Empty)
                                {
                                    if (GameTrivia.idioma == "es")
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", has fallado. Penitencia: " + GameTrivia.partida.fallo4;
                                    }
                                    else
                                    {
                                        GameTrivia.partida.textos = GameTrivia.player[GameTrivia.partida.turno].Nombre + ", you have failed. Punishment: " + GameTrivia.partida.fallo4;
                                    }
                                    haFallado = true;
                                }
                                break;
                        }
                    }
                }
            }
            ScreenManager.SpriteBatch.End();
        }
			
	    //explosiones que se ven fijas
        public void explosionesTipo(GameTime gameTime)
        {
            // Plays the fixed effect at screen position (786, 516), using the 128x128 cells of
            // explotaFx. It advances every 8 ms and clears explotaTipo once totalFrame passes 27.
            // Type 1 draws it in white, and type 2 tints it red.
            ScreenManager.SpriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            switch (GameTrivia.partida.explotaTipo)
            {
                case 1:
                    timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (totalFrame == 3)
                    {
                        fila = 1;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 7)
                    {
                        fila = 2;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 11)
                    {
                        fila = 3;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 15)
                    {
                        fila = 4;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 19)
                    {
                        fila = 5;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 23)
                    {
                        fila = 6;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 0)
                    {
                        fila = 0;
                        currentFrame = -1;
                    }

                    if (timer > interval2)
                    {
                        currentFrame++;
                        totalFrame++;
                        timer = 0f;
                    }
                    if (totalFrame > 27)
                    {
                        totalFrame = 0;
                        GameTrivia.partida.explotaTipo = 0;
                    }
                    sourceRect = new Rectangle(currentFrame * 128, (128 * fila), 128, 128);
                    ScreenManager.SpriteBatch.Draw(explotaFx, new Vector2(786, 516), sourceRect, Color.White);
                    break;
                case 2:
                    timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (totalFrame == 3)
                    {
                        fila = 1;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 7)
                    {
                        fila = 2;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 11)
                    {
                        fila = 3;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 15)
                    {
                        fila = 4;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 19)
                    {
                        fila = 5;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 23)
                    {
                        fila = 6;
                        currentFrame = -1;
                    }
                    else if (totalFrame == 0)
                    {
                        fila = 0;
                        currentFrame = -1;
                    }

                    if (timer > interval2)
                    {
                        currentFrame++;
                        totalFrame++;
                        timer = 0f;
                    }
                    if (totalFrame > 27)
                    {
                        totalFrame = 0;
                        GameTrivia.partida.explotaTipo = 0;
                    }
                    sourceRect = new Rectangle(currentFrame * 128, (128 * fila), 128, 128);
                    ScreenManager.SpriteBatch.Draw(explotaFx, new Vector2(786, 516), sourceRect, Color.Red);
                    break;
            }
            ScreenManager.SpriteBatch.End();
        }

        //explosiones comodines Cambio y Roba
        public void explosionCambio(GameTime gameTime)
        {
            // Plays the swap or steal effect over the current player's square in white and over
            // otroPlayer's square in red, one frame every 60 ms. Once totalFrame passes 21, it
            // returns to state 2 and clears the rival choice, so Draw stops calling it.
            ScreenManager.SpriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (totalFrame == 3)
            {
                fila = 1;
                currentFrame = -1;
            }
            else if (totalFrame == 7)
            {
                fila = 2;
                currentFrame = -1;
            }
            else if (totalFrame == 11)
            {
                fila = 3;
                currentFrame = -1;
            }
            else if (totalFrame == 15)
            {
                fila = 4;
                currentFrame = -1;
            }
            else if (totalFrame == 19)
            {
                fila = 5;
                currentFrame = -1;
            }
            else if (totalFrame == 23)
            {
                fila = 6;
                currentFrame = -1;
            }
            else if (totalFrame == 0)
            {
                fila = 0;
                currentFrame = -1;
            }

            if (timer > interval3)
            {
                currentFrame++;
                totalFrame++;
                timer = 0f;
            }
            if (totalFrame > 21)
            {
                totalFrame = 0;
                GameTrivia.partida.estado = 2;
                GameTrivia.partida.escogePlayer = false;
                GameTrivia.partida.otroPlayer = 0;
            }
            sourceRect = new Rectangle(currentFrame * spriteWidth, (spriteHeight * fila), spriteWidth, spriteHeight);
            if (!roba)
            {
                // Squares are projected at height 12, the resting token height. Both sprites are
                // shifted 128 pixels left; the swap sprite is raised 228 pixels and the steal
                // sprite 128.
                ScreenManager.SpriteBatch.Draw(explotaCambio, new Vector2(TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)).X - 128, TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)).Y - 228), sourceRect, Color.White);
                ScreenManager.SpriteBatch.Draw(explotaCambio, new Vector2(TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.Y)).X - 128, TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.Y)).Y - 228), sourceRect, Color.Red);
            }
            else
            {
                ScreenManager.SpriteBatch.Draw(explotaRoba, new Vector2(TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)).X - 128, TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y)).Y - 128), sourceRect, Color.White);
                ScreenManager.SpriteBatch.Draw(explotaRoba, new Vector2(TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.Y)).X - 128, TransformPosition(new Vector3(GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.X, 12, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.otroPlayer].Casilla].posicion.Y)).Y - 128), sourceRect, Color.Red);
            }
            ScreenManager.SpriteBatch.End();
        }



        /// <summary>
        /// Draws the luz model once for each active player at that player's start square, with
        /// lighting off and a glow texture chosen by turn. Only BasicEffect parts are set up and
        /// any other effect is skipped. It returns at once if luz is null.
        /// </summary>
        protected void RenderLuz()
        {
            if (luz == null)
                return;
            
            // Additive blending (One, One) makes the light meshes brighten the scene without dark
            // edges; it is set once, before the light meshes are drawn.
            ScreenManager.Game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            ScreenManager.Game.GraphicsDevice.RenderState.SourceBlend = Blend.One;
            ScreenManager.Game.GraphicsDevice.RenderState.DestinationBlend = Blend.One;

            if (GameTrivia.player[0].Activo)
            {
                foreach (ModelMesh mesh in luz.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        if (!(effect is BasicEffect))
                            continue;

                        BasicEffect basicEffect = effect as BasicEffect;
                        basicEffect.LightingEnabled = false;
                        basicEffect.View = this.view;
                        // Placed on square 1, player 0's start square, at scale 0.23 and height
                        // 12; the other players use squares 11, 21 and 31.
                        basicEffect.World = Matrix.CreateScale(0.23f) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[1].posicion.X, 12, GameTrivia.casilla[1].posicion.Y));
                        basicEffect.Projection = this.projection;
                        basicEffect.TextureEnabled = true;
                        // Once the game is past state 1, the start-square light of the player in
                        // turn uses brillo3dB2 instead of brillo3dB.
                        if (GameTrivia.partida.turno == 0 && GameTrivia.partida.estado > 1)
                        {
                            basicEffect.Texture = brillo3dB2;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3dB;
                        }
                        
                    }

                    mesh.Draw();

                }
            }
            if (GameTrivia.player[1].Activo)
            {
                foreach (ModelMesh mesh in luz.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        if (!(effect is BasicEffect))
                            continue;

                        BasicEffect basicEffect = effect as BasicEffect;
                        basicEffect.LightingEnabled = false;
                        basicEffect.View = this.view;
                        basicEffect.World = Matrix.CreateScale(0.23f) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[11].posicion.X, 12, GameTrivia.casilla[11].posicion.Y));
                        basicEffect.Projection = this.projection;
                        basicEffect.TextureEnabled = true;

                        if (GameTrivia.partida.turno == 1 && GameTrivia.partida.estado > 1)
                        {
                            basicEffect.Texture = brillo3dB2;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3dB;
                        }
                    }

                    mesh.Draw();

                }
            }
            if (GameTrivia.player[2].Activo)
            {
                foreach (ModelMesh mesh in luz.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        if (!(effect is BasicEffect))
                            continue;

                        BasicEffect basicEffect = effect as BasicEffect;
                        basicEffect.LightingEnabled = false;
                        basicEffect.View = this.view;
                        basicEffect.World = Matrix.CreateScale(0.23f) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[21].posicion.X, 12, GameTrivia.casilla[21].posicion.Y));
                        basicEffect.Projection = this.projection;
                        basicEffect.TextureEnabled = true;
                        // Players 2 and 3 switch between brillo3d and brillo3d2 in the same way.
                        if (GameTrivia.partida.turno == 2 && GameTrivia.partida.estado > 1)
                        {
                            basicEffect.Texture = brillo3d2;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3d;
                        }

                    }
                    mesh.Draw();
                }
            }
            if (GameTrivia.player[3].Activo)
            {
                foreach (ModelMesh mesh in luz.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        if (!(effect is BasicEffect))
                            continue;

                        BasicEffect basicEffect = effect as BasicEffect;
                        basicEffect.LightingEnabled = false;
                        basicEffect.View = this.view;
                        basicEffect.World = Matrix.CreateScale(0.23f) * Matrix.CreateTranslation(new Vector3(GameTrivia.casilla[31].posicion.X, 12, GameTrivia.casilla[31].posicion.Y));
                        basicEffect.Projection = this.projection;
                        basicEffect.TextureEnabled = true;

                        if (GameTrivia.partida.turno == 3 && GameTrivia.partida.estado > 1)
                        {
                            basicEffect.Texture = brillo3d2;
                        }
                        else
                        {
                            basicEffect.Texture = brillo3d;
                        }
                    }
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Rebuilds what the render manager holds for the scene. After Clear, the light rig, the
        /// board and pirulo are submitted again with the Scene lifespan, and then the owner markers
        /// are replaced to match each square's dueno. It is called from LoadContent and whenever a
        /// square is freed.
        /// </summary>
        public void escenario()
        {
            GameTrivia.renderManager.Clear();

            //objeto que envía los datos de la luz al shader.
            GameTrivia.renderManager.LightManager.SubmitLightRig(GameTrivia.rig, ObjectLifeSpan.Scene);

            // enviamos el escenario cargado con loadcontent.
            GameTrivia.renderManager.SubmitRenderableObject(scene, world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Scene);
            GameTrivia.renderManager.SubmitRenderableObject(pirulo, world, ObjectVisibility.RenderedAndCastShadows, ObjectLifeSpan.Scene);

            // Goes over squares 1 to 40, the same indices the dueno array uses.
            for (int i = 1; i <= 40; i++)
            {
                // **** esta parte comprueba los propietarios de las casillas
                if (ScreenManager.Game.Components.Contains(dueno[i]))
                {
                    ScreenManager.Game.Components.Remove(dueno[i]);
                }
                    
                    // The old marker is removed, and a fresh one is created for each owned
                    // square on every call. Free squares get no new marker.
                    if (GameTrivia.casilla[i].dueno != -1)
                    {
                        dueno[i] = new duenos(ScreenManager.Game);
                        dueno[i].queCasilla = i;
                        ScreenManager.Game.Components.Add(dueno[i]);  
                    }
            }
            GameTrivia.editor.ApplyPreferences(GameTrivia.preferences); //sin esto el trasnparente no muestra la luz y el resto del gráfico se borra
        }
        #endregion
    }
}
