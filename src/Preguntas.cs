/*
 * Runs the question-and-prize screen of a board trivia game, working entirely on the shared static
 * GameTrivia state and acting only while GameTrivia.partida.estado is 4. On a square of type 1 to
 * 3, Update fades in the question card, turns a clock hand and plays a ticking cue whose pitch
 * falls, then scores the first face button pressed against lugarBuena, or counts a wrong answer
 * when the hand passes 5.9 radians. On a type 4 square it steps a prize sequence through
 * estadoPremio: a card, points or an extra roll. Draw renders the same fields each frame. Both
 * branches leave the screen by writing partida.estado: 5 after an answer or timeout, 2 for another
 * roll, 6 after a card prize.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using System.Diagnostics;
using System.Threading;

namespace trivia
{
    public class Preguntas : DrawableGameComponent
    {
        /// <summary>
        /// Created in LoadContent and left paused; Update resumes it while a question is timing,
        /// and every exit path pauses it again with the pitch reset to 4.0.
        /// </summary>
        Cue tic;
        Color color;
        /// <summary>
        /// Angle added to rotacion on each timing update, chosen by the square type, so the
        /// question time limit depends on the type.
        /// </summary>
        float cuantoRota;
        Texture2D manecilla;
        Texture2D fondoRayas;
        Texture2D cartelaCentral;
        Texture2D cartelaDibujo;
        Texture2D cartelaPregunta;
        Texture2D cartelaPreguntaBB;
        Texture2D tarjetaEliminada;
        Texture2D brilloRespuesta;
        SpriteFont arial;
        SpriteFont gameFont;
        SpriteFont gameFontTocha;
        Random rand = new Random();
        /// <summary>
        /// Horizontal source offset into the stripe texture; it rises by 1 per update in state 4
        /// and wraps back to 0 when it reaches 1279.
        /// </summary>
        int scroll = 0;
        /// <summary>
        /// Picks which selecPremio image (1 to 3) is drawn; rand.Next(1, 4) returns 1, 2 or 3.
        /// </summary>
        int selecPremio = 1;
        /// <summary>
        /// Step of the prize sequence: 0 waits for a press, 1 rolls and shows a card, 2 rolls
        /// points, 3 and 4 show and fade the extra-roll notice, 5 fades the points out, 6 grants
        /// the card and fades it out.
        /// </summary>
        int estadoPremio = 0;
        /// <summary>
        /// Zero means no points rolled yet; otherwise it holds 3, 4, 5, 7 or 10, which also names
        /// the points texture Draw loads.
        /// </summary>
        int premioPuntos = 0;
        /// <summary>
        /// Zero means no card rolled yet; otherwise a card number from 1 to 7, which also becomes
        /// the player's Objeto.
        /// </summary>
        int tarjetaPremio = 0;
        Vector2 posCartela = new Vector2(1285, 128);
        /// <summary>
        /// The off-screen position keeps the highlight out of view until an answer is picked.
        /// </summary>
        Vector2 posBrillo = new Vector2(-1000, 1000);        
        ContentManager content;
        SpriteBatch spriteBatch;
        
        Color respuestas = new Color(255, 255, 255,0);
        /// <summary>
        /// Text alphas of the four answer slots in draw order: 1 is the right answer and 2 to 4 are
        /// the wrong ones. They start at 0 and are set to 255 once timing starts.
        /// </summary>
        Color colorRespuestas1 = new Color(255, 255, 255,0);
        Color colorRespuestas2 = new Color(255, 255, 255,0);
        Color colorRespuestas3 = new Color(255, 255, 255, 0);
        Color colorRespuestas4 = new Color(255, 255, 255, 0);
        /// <summary>
        /// Highlight alpha after a pick. It falls by 2 per update, and that fade is the pause
        /// before the screen leaves with state 5.
        /// </summary>
        Color colorBrillo = Color.White;
        /// <summary>
        /// Fade-in alpha of the question card, raised by 5 per update, so 255 / 5 = 51 updates to
        /// full opacity.
        /// </summary>
        Color colorPregunta = new Color(255, 255, 255, 0);
        /// <summary>
        /// Raised by 1 per frame up to 200 while the prize card shows, and set back to 0 while a
        /// question shows.
        /// </summary>
        Color colorNegro = new Color(0,0,0,0);
        Color colorPremio = new Color(255,255,255,0);
        /// <summary>
        /// Clock hand angle in radians. Above 5.9 the question times out; picking an answer sets it
        /// back to 0.
        /// </summary>
        float rotacion = 0.0f;
        int contador = 0;
        /// <summary>
        /// Set when a card prize lands while the player already holds an object, because case 6
        /// then overwrites Objeto; Draw shows the removed-card overlay while it is set.
        /// </summary>
        bool quitaTarjeta = false;
        /// <summary>
        /// True from an answer pick until the highlight fade ends. While it is set, the timer and
        /// answer input are skipped.
        /// </summary>
        bool escogido = false;
        bool cambiada = false;
        /// <summary>
        /// Value written to the cue's "pitch" variable. It starts at 4.0, falls each timing update
        /// while still above -4.0, and goes back to 4.0 when the cue pauses.
        /// </summary>
        float pitchita = 4.0f;

        public Preguntas(Game game)
            : base(game)
        {
            // A private ContentManager, so content.Unload in UnloadContent frees only what
            // LoadContent loaded here; the prize images in Draw go through Game.Content.
            content = new ContentManager(game.Services);
        }

        public override void Initialize()                                         
        { base.Initialize(); }

        /// <summary>
        /// Loads fonts and textures. GameTrivia.bigButton selects the larger question card, and any
        /// idioma other than "es" selects the English removed-card image.
        /// </summary>
        protected override void LoadContent()
        {
            arial = content.Load<SpriteFont>("Content/arial");
            gameFont = content.Load<SpriteFont>("Content/gamefont");
            gameFontTocha = content.Load<SpriteFont>("Content/gamefont3");
            
            fondoRayas = content.Load<Texture2D>("Content/tablero/fondoRayas");
            manecilla = content.Load<Texture2D>("Content/interfaz/manecilla");
            cartelaCentral = content.Load<Texture2D>("Content/cartelas/cartelaCentral");

            if (!GameTrivia.bigButton)
            {
                cartelaPregunta = content.Load<Texture2D>("Content/cartelas/cartelaPreg");
            }
            else
            {
                cartelaPregunta = content.Load<Texture2D>("Content/cartelas/cartelaPregBig");
            }

            if (GameTrivia.idioma == "es")
            {
                tarjetaEliminada = content.Load<Texture2D>("Content/cartelas/tarjetaEliminada");
            }
            else
            {
                tarjetaEliminada = content.Load<Texture2D>("Content/cartelas/tarjetaEliminadaEn");
            }

            brilloRespuesta = content.Load<Texture2D>("Content/interfaz/brilloRespuesta");
            // Playing and then pausing at once leaves the cue ready, so Update only has to call
            // Resume when timing starts.
            tic = GameTrivia.soundBank.GetCue("tictac");
            tic.Play();
            tic.Pause();

            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            // Dispose the cue before unloading content, then let the base class release its
            // resources.
            tic.Dispose();
            content.Unload();
            base.UnloadContent();
        }
        
        public override void Update(GameTime gameTime)
        {
            // Runs on every update, whatever the state. When the current player has alReves set,
            // all four answer strings are reversed in place, so "Roma" becomes "amoR". Clearing
            // the flag afterwards stops the next update from reversing them back. Positions and
            // lugarBuena stay as they were, so the right slot does not change.
            if (GameTrivia.player[GameTrivia.partida.turno].alReves)
            {
                string buenaAlReves = String.Empty;
                char[] charArray = GameTrivia.partida.respuestaActual.ToCharArray();
                Array.Reverse(charArray);
                foreach (char c in charArray)
                    buenaAlReves += c;
                GameTrivia.partida.respuestaActual = buenaAlReves;

                string malaAlReves = String.Empty;
                charArray = GameTrivia.partida.respuestaMala1.ToCharArray();
                Array.Reverse(charArray);
                foreach (char c in charArray)
                    malaAlReves += c;
                GameTrivia.partida.respuestaMala1 = malaAlReves;

                malaAlReves = String.Empty;
                charArray = GameTrivia.partida.respuestaMala2.ToCharArray();
                Array.Reverse(charArray);
                foreach (char c in charArray)
                    malaAlReves += c;
                GameTrivia.partida.respuestaMala2 = malaAlReves;

                malaAlReves = String.Empty;
                charArray = GameTrivia.partida.respuestaMala3.ToCharArray();
                Array.Reverse(charArray);
                foreach (char c in charArray)
                    malaAlReves += c;
                GameTrivia.partida.respuestaMala3 = malaAlReves;
                GameTrivia.player[GameTrivia.partida.turno].alReves = false;
            }

            // Using object 3 during a question sends the match back to state 2 and consumes the
            // object. Draw checks the same condition and skips drawing in that frame.
            if (GameTrivia.partida.estado == 4 && GameTrivia.partida.usaObjeto && GameTrivia.player[GameTrivia.partida.turno].Objeto == 3)
            {
                GameTrivia.partida.estado = 2;
                GameTrivia.partida.usaObjeto = false;
                GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
            }

            // Everything below, including base.Update, runs only in state 4.
            if (GameTrivia.partida.estado == 4)
            {
                // Wrapping at 1279 keeps the offset inside a 1280-pixel cycle of the stripe
                // texture.
                scroll++;
                if (scroll == 1279)
                { scroll = 0; }

                // Tint of the stripe background by square type. A type other than 1 to 4 keeps the
                // tint from the previous update.
                switch (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo)
                {
                    case 1:
                        color = Color.Red;
                        break;

                    case 2:
                        color = Color.Green;
                        break;

                    case 3:
                        color = Color.Blue;
                        break;

                    case 4:
                        color = Color.Gold;
                        break;
                }

                // While the card fades in, estadoPremio is held at 0 so a prize square starts at
                // the waiting step.
                if (colorPregunta.A < 255)
                {
                    estadoPremio = 0;
                    colorPregunta.A += 5;
                }

                else
                {
                    // Square types other than 4 get a timed question; type 4 runs the prize
                    // sequence in the else branch.
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo != 4)
                    {
                        if (!escogido)
                        {
                            try
                            {
                                // Each type has its own hand speed and pitch drop. Type 1 adds
                                // 0.010 per update and passes 5.9 after 591 updates, by which time
                                // pitch is about 4 − 0.005 × 590 ≈ 1.05. Type 2 takes 0.005 per
                                // update, about 1181 updates, and pitch reaches about −0.72. Type
                                // 3 takes 0.008 per update, about 738 updates, and pitch reaches
                                // about 1.79.
                                switch (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo)
                                {
                                    case 1:
                                        cuantoRota = 0.010f;
                                        if (pitchita > -4.0)
                                        {
                                            pitchita = pitchita - 0.005f;
                                            tic.SetVariable("pitch", pitchita);
                                        }
                                        if (tic.IsPaused)
                                        {
                                            tic.Resume();
                                        }
                                        break;

                                    case 2:
                                        cuantoRota = 0.005f;
                                        if (pitchita > -4.0)
                                        {
                                            pitchita = pitchita - 0.004f;
                                            tic.SetVariable("pitch", pitchita);
                                        }
                                        if (tic.IsPaused)
                                        {
                                            tic.Resume();
                                        }
                                        break;

                                    case 3:
                                        cuantoRota = 0.008f;
                                        if (pitchita > -4.0)
                                        {
                                            pitchita = pitchita - 0.003f;
                                            tic.SetVariable("pitch", pitchita);
                                        }
                                        if (tic.IsPaused)
                                        {
                                            tic.Resume();
                                        }
                                        break;

                                    case 4:
                                        cuantoRota = 0.050f;
                                        break;
                                }
                                // Answers become fully opaque as soon as timing starts.
                                colorRespuestas1.A = 255; colorRespuestas2.A = 255; colorRespuestas3.A = 255; colorRespuestas4.A = 255;
                                rotacion = rotacion + cuantoRota;
                            }

                            catch (System.Threading.ThreadAbortException e)
                            {
                                Debug.WriteLine("----------------\n\n---------------"+e+
                                "------------------------------\n\n\n\n\n");
                                System.Threading.Thread.Sleep(10000);
                            }
                        }
                        

                        if (!escogido)
                        {
                            // Space or Back with card 7 blanks two wrong answers for this question;
                            // the card is removed once the question finishes.
                            if (GameTrivia.tecla.teclaBack(gameTime) && GameTrivia.player[GameTrivia.partida.turno].Objeto == 7)
                            {
                                GameTrivia.partida.usaObjeto = true;
                                // Only the text is cleared. lugarBuena and the answer positions
                                // stay, so the slots of the blanked answers can still be picked
                                // and count as wrong.
                                GameTrivia.partida.respuestaMala1 = String.Empty;
                                GameTrivia.partida.respuestaMala2 = String.Empty;
                            }

                            // Each face button picks the answer in one slot; lugarBuena holds the
                            // slot of the right answer, 1 for X, 2 for B, 3 for Y and 4 for A.
                            // Only the first button found pressed counts, in the order X, B, Y, A;
                            // escogido then blocks further input.
                            if (GameTrivia.tecla.teclaX(gameTime))
                            {
                                // Same sequence in all four branches: reset and pause the cue,
                                // lock input, move the highlight onto the chosen slot, stop the
                                // hand, then score.
                                if (tic.IsPlaying)
                                {
                                    pitchita = 4.0f;
                                    tic.SetVariable("pitch", pitchita);
                                    tic.Pause();
                                }
                                escogido = true;

                                // The highlight coordinates differ per layout because the
                                // big-button card places the slots in a column near x = 650, while
                                // the normal card uses two columns.
                                if (!GameTrivia.bigButton)
                                {
                                    posBrillo = new Vector2(144, 266);
                                }
                                else  { posBrillo = new Vector2(650, 259);  }
                                
                                // Zeroing rotacion here means the timeout check below cannot fire
                                // after a pick, because the timer does not advance while escogido
                                // is set.
                                rotacion = 0.0f;
                                contador = 0;

                                // The result goes into partida.acierto and into the player's right
                                // or wrong counter; both are read after state 5.
                                if (GameTrivia.partida.lugarBuena == 1)
                                {
                                    GameTrivia.partida.acierto = true;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasBien += 1;
                                }

                                else
                                {
                                    GameTrivia.partida.acierto = false;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasMal += 1;
                                }
                            }


                            else if (GameTrivia.tecla.teclaB(gameTime))
                            {
                                if (tic.IsPlaying)
                                {
                                    pitchita = 4.0f;
                                    tic.SetVariable("pitch", pitchita);
                                    tic.Pause();
                                }

                                escogido = true;

                                if (!GameTrivia.bigButton)
                                {
                                    posBrillo = new Vector2(645, 329);
                                }
                                else { posBrillo = new Vector2(650, 192); }

                                rotacion = 0.0f;
                                contador = 0;

                                if (GameTrivia.partida.lugarBuena == 2)
                                {
                                    GameTrivia.partida.acierto = true;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasBien += 1;
                                }

                                else
                                {
                                    GameTrivia.partida.acierto = false;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasMal += 1;
                                }
                            }

                            else if (GameTrivia.tecla.teclaY(gameTime) || GameTrivia.prueba)
                            {
                                if (tic.IsPlaying)
                                {
                                    pitchita = 4.0f;
                                    tic.SetVariable("pitch", pitchita);
                                    tic.Pause();
                                }

                                escogido = true;

                                if (!GameTrivia.bigButton)
                                {
                                    posBrillo = new Vector2(645, 266);
                                }
                                else { posBrillo = new Vector2(650, 326); }

                                rotacion = 0.0f;
                                contador = 0;

                                if (GameTrivia.partida.lugarBuena == 3)
                                {
                                    GameTrivia.partida.acierto = true;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasBien += 1;
                                }
                                else

                                {
                                    GameTrivia.partida.acierto = false;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasMal += 1;
                                }
                            }

                            else if (GameTrivia.tecla.teclaA(gameTime))
                            {
                                if (tic.IsPlaying)
                                {
                                    pitchita = 4.0f;
                                    tic.SetVariable("pitch", pitchita);
                                    tic.Pause();
                                }

                                escogido = true;

                                if (!GameTrivia.bigButton)
                                {
                                    posBrillo = new Vector2(144, 329);
                                }

                                else { posBrillo = new Vector2(650, 125); }
                                rotacion = 0.0f;
                                contador = 0;

                                if (GameTrivia.partida.lugarBuena == 4)
                                {
                                    GameTrivia.partida.acierto = true;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasBien += 1;
                                }

                                else
                                {
                                    GameTrivia.partida.acierto = false;
                                    GameTrivia.player[GameTrivia.partida.turno].respuestasMal +=1;
                                }
                            }
                        }

                        else
                        {
                            // Fade from 255 by 2: after 122 steps the alpha is 11, and one more
                            // step gives 9, which ends the fade after 123 updates. It stops before
                            // 0, so the byte never wraps.
                            if (colorBrillo.A > 10)
                            {
                                colorBrillo.A -= 2;
                            }
                            else
                            {
                                // The blanking card is consumed only here and at timeout, after
                                // the question has been answered.
                                if (GameTrivia.partida.usaObjeto && GameTrivia.player[GameTrivia.partida.turno].Objeto == 7)
                                {
                                    GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
                                    GameTrivia.partida.usaObjeto = false;
                                }

                                // The component keeps its fields between questions, so the
                                // highlight, lock and cue are restored here before the state moves
                                // to 5.
                                GameTrivia.cambiaPregunta = true;

                                escogido = false;
                                colorBrillo = Color.White;
                                posBrillo = new Vector2(-1000, 1000);
                                cambiada = false;
                                if (tic.IsPlaying)
                                {
                                    pitchita = 4.0f;
                                    tic.SetVariable("pitch", pitchita);
                                    tic.Pause();
                                }
                                GameTrivia.partida.estado = 5;
                            }
                        }


                        // Timeout counts as a wrong answer and goes through the same cleanup as a
                        // pick, including consuming an active card 7.
                        if (rotacion > 5.9f)
                        {
                            if (GameTrivia.partida.usaObjeto && GameTrivia.player[GameTrivia.partida.turno].Objeto == 7)
                            {
                                GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
                                GameTrivia.partida.usaObjeto = false;
                            }

                            GameTrivia.cambiaPregunta = true;

                            rotacion = 0.0f;
                            contador = 0;
                            GameTrivia.partida.acierto = false;
                            GameTrivia.player[GameTrivia.partida.turno].respuestasMal++;
                            escogido = false;
                            colorRespuestas1.A = 255; colorRespuestas2.A = 255; colorRespuestas3.A = 255; colorRespuestas4.A = 255;
                            cambiada = false;
                            if (tic.IsPlaying)
                            {
                                pitchita = 4.0f;
                                tic.SetVariable("pitch", pitchita);
                                tic.Pause();
                            }
                            GameTrivia.partida.estado = 5;
                        }
                    }
                    else
                    {
                        // On a prize square no answer can be chosen, so the lock is cleared and
                        // the answer alphas are set each update.
                        escogido = false;
                        colorRespuestas1.A = 255; colorRespuestas2.A = 255; colorRespuestas3.A = 255; colorRespuestas4.A = 255;
                        switch (estadoPremio)
                        {
                            case 0:
                                // Rerolled every update while waiting, so the drawn option keeps
                                // changing. A press of A, or prueba, rolls once more and commits
                                // that value as the next step, 1, 2 or 3.
                                selecPremio = rand.Next(1, 4);
                                if (GameTrivia.tecla.teclaA(gameTime) || GameTrivia.prueba)
                                {
                                    if (GameTrivia.bigButton)
                                    {
                                        System.Threading.Thread.Sleep(300);
                                    }

                                    selecPremio = rand.Next(1, 4);
                                    colorPremio.A = 0;
                                    estadoPremio = selecPremio;
                                    // Clearing the overlay flag here stops a previous card prize's
                                    // removed-card overlay from showing on this one.
                                    quitaTarjeta = false;
                                }

                                break;
                            //estadoPremio 1 = tarjeta;
                            case 1:
                                // The card number is rolled once, from 1 to 7. The following
                                // updates fade the card in, 51 updates from 0, and then move to
                                // step 6.
                                if (tarjetaPremio == 0)
                                {
                                    tarjetaPremio = rand.Next(1, 8);

                                    if (GameTrivia.player[GameTrivia.partida.turno].Objeto > 0)
                                    {
                                        quitaTarjeta = true;
                                    }
                                }
                                else
                                {
                                    if (colorPremio.A < 255)
                                    { colorPremio.A += 5; }

                                    else
                                    {
                                        estadoPremio = 6;
                                    }
                                }
                                break;
                            //estadoPremio 2 = puntos;
                            case 2:
                                if (premioPuntos == 0)
                                {
                                    // A roll of 1 to 5 maps to 3, 4, 5, 7 or 10 points; a roll of
                                    // 4 gives 7 points and the image "explosiones/mas7". The
                                    // points are added in the same update as the roll, before the
                                    // image appears.
                                    premioPuntos = rand.Next(1, 6);
                                    switch (premioPuntos)
                                    {
                                        case 1:
                                            premioPuntos = 3;
                                            break;
                                        case 2:
                                            premioPuntos = 4;
                                            break;
                                        case 3:
                                            premioPuntos = 5;
                                            break;
                                        case 4:
                                            premioPuntos = 7;
                                            break;
                                        case 5:
                                            premioPuntos = 10;
                                            break;
                                    }
                                    GameTrivia.player[GameTrivia.partida.turno].Puntos += premioPuntos;
                                }

                                else
                                {
                                    if (colorPremio.A < 255)
                                    { colorPremio.A += 5; }

                                    else
                                    {
                                        estadoPremio = 5;
                                    }
                                }
                                break;
                            //estadoPremio 3 = otro tiro;
                            case 3:
                                // A press during the fade-in leaves for state 2 at once; otherwise
                                // the notice fades in fully and step 4 takes over.
                                if ( GameTrivia.prueba ||  GameTrivia.tecla.teclaA(gameTime))
                                {
                                    if (GameTrivia.bigButton)
                                    {
                                        System.Threading.Thread.Sleep(300);
                                    }
                                    estadoPremio = 0;
                                    GameTrivia.partida.estado = 2;
                                }
                                if (colorPremio.A < 255)
                                { colorPremio.A += 5; }

                                else
                                {
                                    estadoPremio = 4;
                                }
                                break;

                            case 4:
                                // A press skips the rest of the fade-out; otherwise reaching alpha
                                // 0 ends the prize with state 2.
                                if (GameTrivia.prueba || GameTrivia.tecla.teclaA(gameTime))
                                {
                                    if (GameTrivia.bigButton)
                                    {
                                        System.Threading.Thread.Sleep(300);
                                    }
                                    estadoPremio = 0;
                                    GameTrivia.partida.estado = 2;
                                }
                                // colorPremio.A is a byte, so stepping down by 5 from 255 hits
                                // exactly 0 (255 is a multiple of 5); if the fade-in ever stopped
                                // at a value not divisible by 5 it would wrap past 0 before
                                // matching the check below.
                                colorPremio.A -= 5;
                                if (colorPremio.A == 0)
                                { estadoPremio = 0;
                                    colorPremio.A = 0;
                                    GameTrivia.partida.estado = 2;
                                }
                                break;

                            case 5:
                                if (colorPremio.A > 0)
                                { colorPremio.A -= 5; }

                                else
                                {
                                    // After the points fade out the prize moves to estadoPremio 3,
                                    // the extra-roll notice, so a points prize always ends with
                                    // another roll.
                                    premioPuntos = 0;
                                    estadoPremio = 3;
                                }
                                break;

                            case 6:
                                // The card is written to Objeto on every update of the fade-out,
                                // replacing any object already held; that is the case quitaTarjeta
                                // flags.
                                GameTrivia.player[GameTrivia.partida.turno].Objeto = tarjetaPremio;
                                if (colorPremio.A > 0)
                                { colorPremio.A -= 5; }

                                else
                                {
                                    estadoPremio = 0;
                                    tarjetaPremio = 0;
                                    // Clearing tarjetaPremio lets the next card prize roll again,
                                    // and state 6 hands control on with the new object set.
                                    GameTrivia.partida.estado = 6;
                                }
                                break;
                        }
                    }
                }
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Draws only in state 4 and not in a frame where object 3 is in use, matching the
        /// condition Update uses to leave the question.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameTrivia.partida.estado == 4)
            {
                if (GameTrivia.partida.usaObjeto && GameTrivia.player[GameTrivia.partida.turno].Objeto == 3)
                { }
                else
                {                    
                    // Created on the first frame that draws, from GameTrivia.graphics, and reused
                    // after that.
                    if (spriteBatch == null) spriteBatch = new SpriteBatch(GameTrivia.graphics.GraphicsDevice);                    
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo != 4)
                    {
                        // Additive pass: the stripe texture is tinted by the square type's color
                        // and shifted by scroll each frame to make it move. Prize squares skip it.
                        spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                        spriteBatch.Draw(fondoRayas, new Vector2(0, 0), new Rectangle(scroll, 0, 1280 + scroll, 720), color);
                        spriteBatch.End();
                    }

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo != 4)
                    {
                        spriteBatch.Draw(cartelaPregunta, new Vector2(118, 85), colorPregunta);
                        spriteBatch.Draw(brilloRespuesta, posBrillo, colorBrillo);

                        // Question and answers are drawn twice: first a black copy offset by 2
                        // pixels (the question at 189,177 against 187,175), then the coloured text
                        // on top. Each answer's shadow uses that slot's alpha, so text and shadow
                        // appear together.
                        spriteBatch.DrawString(arial, GameTrivia.partida.preguntaActual, new Vector2(189, 177), Color.Black);
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaActual, GameTrivia.partida.posicionBuena + new Vector2(2, 2), new Color(0, 0, 0, (int)colorRespuestas1.A));
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala1, GameTrivia.partida.posicionMala1 + new Vector2(2, 2), new Color(0, 0, 0, (int)colorRespuestas2.A));
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala2, GameTrivia.partida.posicionMala2 + new Vector2(2, 2), new Color(0, 0, 0, (int)colorRespuestas3.A));
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala3, GameTrivia.partida.posicionMala3 + new Vector2(2, 2), new Color(0, 0, 0, (int)colorRespuestas4.A));

                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaActual, GameTrivia.partida.posicionBuena, colorRespuestas1);
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala1, GameTrivia.partida.posicionMala1, colorRespuestas2);
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala2, GameTrivia.partida.posicionMala2, colorRespuestas3);
                        spriteBatch.DrawString(arial, GameTrivia.partida.respuestaMala3, GameTrivia.partida.posicionMala3, colorRespuestas4);
                        spriteBatch.DrawString(arial, GameTrivia.partida.preguntaActual, new Vector2(187, 175), colorPregunta);
                        // The hand turns by rotacion radians about the point (12, 57) of its
                        // texture, drawn at (651, 450).
                        spriteBatch.Draw(manecilla, new Vector2(651, 450), null, Color.White, rotacion, new Vector2(12f, 57f), 1f, SpriteEffects.None, 0.0f);

                        // An owned square shows its owner's portrait; otherwise it shows its
                        // value, and the two-digit value 10 starts 10 pixels further left than
                        // other values.
                        if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno != -1)
                        {
                            spriteBatch.Draw(GameTrivia.player[GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].dueno].Imagen, new Vector2(1074, 113), Color.White);
                        }

                        else
                        {
                            if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].valor == 10)
                            {
                                spriteBatch.DrawString(gameFontTocha, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].valor.ToString(), new Vector2(1081, 112), Color.Black);
                            }
                            else
                            { 
                                spriteBatch.DrawString(gameFontTocha, GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].valor.ToString(), new Vector2(1091, 112), Color.Black);
                            }
                        }
                        colorNegro.A = 0;
                    }

                    else
                    {
                        // The prize screen draws the central card with the question card's fade
                        // alpha instead of the question layout.
                        if (colorNegro.A < 200)
                        { colorNegro.A += 1; }
                        spriteBatch.Draw(cartelaCentral, new Vector2(72, 0), colorPregunta);
                    }
                    spriteBatch.End();

                    // Additive pass for prize squares. Each image is loaded by name through
                    // Game.Content on every frame, the name built from selecPremio, premioPuntos
                    // or tarjetaPremio. Non-Spanish names take the suffix "En", or "en" for cards.
                    if (GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].tipo == 4)
                    {
                        spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);

                        if (GameTrivia.idioma == "es")
                        {
                            spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/selecPremio" + selecPremio), new Vector2(384, 189), colorPregunta);
                        }
                        else
                        {
                            spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/selecPremio" + selecPremio + "En"), new Vector2(384, 189), colorPregunta);
                        }

                        // Each overlay belongs to its own steps: 3 and 4 show the extra-roll
                        // notice, 2 and 5 the points, 1 and 6 the card. Every overlay uses
                        // colorPremio, so it fades with the step.
                        if (estadoPremio == 3 || estadoPremio == 4)
                        {
                            if (GameTrivia.idioma == "es")
                            {
                                spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/premioTiraOtraVez"), new Vector2(441, 311), colorPremio);
                            }
                            else
                            {
                                spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/premioTiraOtraVezEn"), new Vector2(441, 311), colorPremio);
                            }
                        }

                        if (estadoPremio == 2 || estadoPremio == 5)
                        {
                            // Both guards skip the frame before the roll, when no texture name
                            // exists yet.
                            if (premioPuntos > 0)
                            {
                                spriteBatch.Draw(Game.Content.Load<Texture2D>("explosiones/mas" + premioPuntos.ToString()), new Vector2(558, 302), colorPremio);
                            }
                        }

                        if (estadoPremio == 1 || estadoPremio == 6)
                        {
                            if (tarjetaPremio > 0)
                            {
                                if (GameTrivia.idioma == "es")
                                {
                                    spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/tarjetas/tarjeta" + tarjetaPremio.ToString()), new Vector2(272, 303), colorPremio);
                                }
                                else
                                {
                                    spriteBatch.Draw(Game.Content.Load<Texture2D>("cartelas/tarjetas/tarjeta" + tarjetaPremio.ToString() + "en"), new Vector2(272, 303), colorPremio);
                                }
                            }
                        }

                        // The removed-card overlay fades with colorPremio alongside the new card.
                        if (quitaTarjeta)
                        {
                            spriteBatch.Draw(tarjetaEliminada, new Vector2(448, 369), colorPremio);
                        }

                        spriteBatch.End();
                    }
                    base.Draw(gameTime);
                }
            }
        }

        /// <summary>
        /// Greedy word wrap measured with gameFont: each word goes on the current line while the
        /// width so far plus the word stays below maxLineWidth, and otherwise it starts a new line
        /// with a leading "\n". Each word is followed by a space, so the result ends with one.
        /// Example with a limit of 100, words 40 wide and a space 10 wide: widths 50, then 100,
        /// then 40 + 100 = 140, which is not below 100, so the third word starts a new line and the
        /// width resets to 50.
        /// </summary>
        private string WrapText(string text, float maxLineWidth)
        {
            string[] words = text.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;
            float spaceWidth = gameFont.MeasureString(" ").X;

            foreach (string word in words)
            {
                var size = gameFont.MeasureString(word);
                // A word wider than the limit is still placed, alone, on its own line; if it is
                // the first word, the result starts with "\n".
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
    }
}
