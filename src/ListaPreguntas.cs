/*
 * Picks trivia questions for the match. It reads every line of a question file chosen by language
 * and trial mode, takes one line at random and splits it on double quotes into the question and
 * four answers, all stored in GameTrivia.partida. Initialize sets the first question. After that,
 * Update builds a new question on each frame where GameTrivia.cambiaPregunta is set and then
 * clears the flag, so other code requests a question by setting it. desordena draws the right
 * answer's slot and writes all four answer positions, and WrapText breaks the question into lines
 * by measured width.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace trivia
{
    /// <summary>
    /// Initialize must run before Update, since it creates rand and loads the font that WrapText
    /// measures with.
    /// </summary>
    public class listapreguntas : GameComponent
    {
        ContentManager content;

        private StreamReader fichero;
        private string linea;
        /// <summary>
        /// One generator serves the file choice, the line choice and the answer slot.
        /// </summary>
        Random rand;
        /// <summary>
        /// Number in the file name: 1 to 15 for Spanish files, 1 to 11 for English ones; it is not
        /// set when trial mode uses the demo file.
        /// </summary>
        int numFichero;
        /// <summary>
        /// Equals mapLines.Count after each load and bounds the random line index.
        /// </summary>
        private int cuantasLineas;

        List<string> mapLines = new List<string>();

        /// <summary>
        /// Stays 0 until the first question change and is 1 after every change.
        /// </summary>
        int cuenta;
        int tiempo;
        float timeElapsed;

        /// <summary>
        /// Used only to measure word widths in WrapText; nothing is drawn with it here.
        /// </summary>
        SpriteFont gameFont; 

        public listapreguntas(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            gameFont = content.Load<SpriteFont>("Content/arial");

            rand = new Random();

            // Spanish play picks preg1 to preg15 and English play picks preg1en to preg11en, since
            // Next's upper bound is exclusive. Trial mode always uses the single demo file for the
            // language.
            if (GameTrivia.idioma == "es")
            {
                if (Guide.IsTrialMode)
                {
                    // Files are read as UTF-16 (Encoding.Unicode). StreamReader still follows a
                    // byte-order mark if the file has one.
                    fichero = new StreamReader("Content/demo", System.Text.Encoding.Unicode);
                }
                else
                {
                    numFichero = rand.Next(1, 16);
                    fichero = new StreamReader("Content/preg" + numFichero.ToString(), System.Text.Encoding.Unicode);
                }
            }
            else
            {
                if (Guide.IsTrialMode)
                {
                    fichero = new StreamReader("Content/demoen", System.Text.Encoding.Unicode);
                }
                else
                {
                    numFichero = rand.Next(1, 12);
                    fichero = new StreamReader("Content/preg" + numFichero.ToString() + "en", System.Text.Encoding.Unicode);
                }
            }

            cuantasLineas = 0;

            // Every line of the chosen file is kept; the first question change draws from these
            // lines, and each later change reloads a freshly chosen file first (see Update).
            while ((linea = fichero.ReadLine()) != null)
            {
                mapLines.Add(linea);
                cuantasLineas++;
            }
            fichero.Close();

            // Next(0, n) gives an index from 0 to n-1. An empty file gives n = 0, Next returns 0
            // and the indexing throws.
            linea = mapLines[rand.Next(0, cuantasLineas)];

            // A line is laid out as question"right"wrong1"wrong2"wrong3, so splitting on '"' puts
            // the question at index 0 and the answers at 1 to 4; e.g. Q"A"B"C"D yields [Q, A, B,
            // C, D].
            string[] separar = linea.Split('"');

            if (!GameTrivia.bigButton)
            {
                // The question has 'Š' turned into spaces and is upper-cased before wrapping,
                // which splits on spaces. 800 pixels is the pad layout width and 465 the
                // big-button width.
                GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 800);
            }
            else
            {
                GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 465);
            }

            // A line with fewer than five parts throws at the first missing index. Answers
            // assigned before it keep the new values, and the rest keep the previous question's.
            try
            {
                GameTrivia.partida.respuestaActual = separar[1];
                GameTrivia.partida.respuestaMala1 = separar[2];
                GameTrivia.partida.respuestaMala2 = separar[3];
                GameTrivia.partida.respuestaMala3 = separar[4];


            }
            catch (Exception eex)
            {

            }
            fichero.Close();

            // Each new question gets a new random slot for the right answer, and the positions for
            // both layouts are set from it.
            desordena();

            tiempo = 10;

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // cuenta is raised by each question change, so the next change first reloads a
            // freshly chosen file, and its question comes from that new file.
            if (cuenta >= 1 && GameTrivia.cambiaPregunta)
            {
                cuenta = 0;
                // A new list replaces the old one, so lines from the previous file are not mixed
                // in.
                mapLines = null;
                mapLines = new List<string>();
                cuantasLineas = 0;

                if (GameTrivia.idioma == "es")
                {
                    if (Guide.IsTrialMode)
                    {
                        fichero = new StreamReader("Content/demo", System.Text.Encoding.Unicode);
                    }
                    else
                    {
                        numFichero = rand.Next(1, 16);
                        fichero = new StreamReader("Content/preg" + numFichero.ToString(), System.Text.Encoding.Unicode);
                    }
                }
                else
                {
                    if (Guide.IsTrialMode)
                    {
                        fichero = new StreamReader("Content/demoen", System.Text.Encoding.Unicode);
                    }
                    else
                    {
                        numFichero = rand.Next(1, 12);
                        fichero = new StreamReader("Content/preg" + numFichero.ToString() + "en", System.Text.Encoding.Unicode);
                    }
                }

                Debug.WriteLine(fichero.CurrentEncoding);

                while ((linea = fichero.ReadLine()) != null)
                {
                    mapLines.Add(linea);
                    cuantasLineas++;
                }
                fichero.Close();

                // This pick is replaced within the same call. The flag is still set, so the block
                // below draws another line from the new file, calls desordena again and leaves
                // cuenta at 1.
                linea = mapLines[rand.Next(0, cuantasLineas)];

                string[] separar = linea.Split('"');

                if (!GameTrivia.bigButton)
                {
                    GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 800);
                }
                else
                {
                    GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 465);
                }
                
                try
                {

                    GameTrivia.partida.respuestaActual = separar[1];
                    GameTrivia.partida.respuestaMala1 = separar[2];
                    GameTrivia.partida.respuestaMala2 = separar[3];
                    GameTrivia.partida.respuestaMala3 = separar[4];

                }
                catch (Exception eex)
                {

                }

                Debug.WriteLine("\n\nCAMBIO RESPUESTA: Número fichero: " + numFichero.ToString() + " Turnos: " + GameTrivia.partida.turnosJugados.ToString() + "\n\n");
                desordena();
            }

            // On the first change, cuenta goes from 0 to 1 and the line comes from the file read
            // in Initialize. On every later change, cuenta is 1, the block above reloads a file
            // first, and this block sets cuenta back to 1.
            if (GameTrivia.cambiaPregunta)
            {
                cuenta++;

                linea = mapLines[rand.Next(0, cuantasLineas)];

                string[] separar = linea.Split('"');

                if (!GameTrivia.bigButton)
                {
                    GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 800);
                }
                else
                {
                    GameTrivia.partida.preguntaActual = WrapText(separar[0].Replace('Š', ' ').ToUpper(), 465);
                }
                
                try
                {
                    GameTrivia.partida.respuestaActual = separar[1];
                    GameTrivia.partida.respuestaMala1 = separar[2];
                    GameTrivia.partida.respuestaMala2 = separar[3];
                    GameTrivia.partida.respuestaMala3 = separar[4];

                }
                catch (Exception eex)
                {

                }
                desordena();
                // Clearing the flag makes each request produce exactly one question; left set, a
                // new question would be drawn every frame.
                GameTrivia.cambiaPregunta = false;
            }

            base.Update(gameTime);
        }

        private void desordena()
        {
            // Slot 1 to 4 of the right answer. In every case of every switch below, the wrong
            // answers fill the three remaining positions, so no two answers share a place.
            GameTrivia.partida.lugarBuena = rand.Next(1, 5);

            // Pad layout is a 2×2 grid with columns at x 215 and 714 and rows at y 297 and 362.
            // For example, lugarBuena 3 puts the right answer at (714, 297), top right.
            switch (GameTrivia.partida.lugarBuena)
            {
                case 1: GameTrivia.partida.posicionBuena = new Vector2(215, 297);
                    GameTrivia.partida.posicionMala2 = new Vector2(714, 362);
                    GameTrivia.partida.posicionMala1 = new Vector2(215, 362);
                    GameTrivia.partida.posicionMala3 = new Vector2(714, 297);
                    break;
                case 2: GameTrivia.partida.posicionMala2 = new Vector2(215, 297);
                    GameTrivia.partida.posicionMala1 = new Vector2(215, 362);
                    GameTrivia.partida.posicionBuena = new Vector2(714, 362);
                    GameTrivia.partida.posicionMala3 = new Vector2(714, 297);
                    break;
                case 3: GameTrivia.partida.posicionMala3 = new Vector2(215, 297);
                    GameTrivia.partida.posicionMala1 = new Vector2(215, 362);
                    GameTrivia.partida.posicionMala2 = new Vector2(714, 362);
                    GameTrivia.partida.posicionBuena = new Vector2(714, 297);
                    break;
                case 4: GameTrivia.partida.posicionMala1 = new Vector2(215, 297);
                    GameTrivia.partida.posicionBuena = new Vector2(215, 362);
                    GameTrivia.partida.posicionMala2 = new Vector2(714, 362);
                    GameTrivia.partida.posicionMala3 = new Vector2(714, 297);
                    break;
            }

            // The BB fields always get a single column at x 724 with rows at y 155, 223, 290 and
            // 357, whatever bigButton is.
            switch (GameTrivia.partida.lugarBuena)
            {
                case 1: GameTrivia.partida.posicionBuenaBB = new Vector2(724, 357);
                    GameTrivia.partida.posicionMala1BB = new Vector2(724, 155);
                    GameTrivia.partida.posicionMala2BB = new Vector2(724, 223);
                    GameTrivia.partida.posicionMala3BB = new Vector2(724, 290);
                    break;
                case 2: GameTrivia.partida.posicionMala2BB = new Vector2(724, 357);
                    GameTrivia.partida.posicionMala1BB = new Vector2(724, 155);
                    GameTrivia.partida.posicionBuenaBB = new Vector2(724, 290);
                    GameTrivia.partida.posicionMala3BB = new Vector2(724, 223);
                    break;
                case 3: GameTrivia.partida.posicionMala3BB = new Vector2(724, 357);
                    GameTrivia.partida.posicionMala1BB = new Vector2(724, 155);
                    GameTrivia.partida.posicionMala2BB = new Vector2(724, 290);
                    GameTrivia.partida.posicionBuenaBB = new Vector2(724, 223);
                    break;
                case 4: GameTrivia.partida.posicionMala1BB = new Vector2(724, 357);
                    GameTrivia.partida.posicionBuenaBB = new Vector2(724, 155);
                    GameTrivia.partida.posicionMala2BB = new Vector2(724, 223);
                    GameTrivia.partida.posicionMala3BB = new Vector2(724, 290);
                    break;
            }

            // With bigButton, the pad fields also move into the column, in a different order from
            // the BB fields. For lugarBuena 1, the right answer is at y 290 here but at y 357 in
            // posicionBuenaBB.
            if (GameTrivia.bigButton)
            {
                switch (GameTrivia.partida.lugarBuena)
                {
                    case 1: GameTrivia.partida.posicionBuena = new Vector2(724, 290);
                        GameTrivia.partida.posicionMala1 = new Vector2(724, 155);
                        GameTrivia.partida.posicionMala2 = new Vector2(724, 223);
                        GameTrivia.partida.posicionMala3 = new Vector2(724, 357);
                        break;
                    case 2: GameTrivia.partida.posicionMala2 = new Vector2(724, 357);
                        GameTrivia.partida.posicionMala1 = new Vector2(724, 155);
                        GameTrivia.partida.posicionBuena = new Vector2(724, 223);
                        GameTrivia.partida.posicionMala3 = new Vector2(724, 290);
                        break;
                    case 3: GameTrivia.partida.posicionMala3 = new Vector2(724, 290);
                        GameTrivia.partida.posicionMala1 = new Vector2(724, 155);
                        GameTrivia.partida.posicionMala2 = new Vector2(724, 223);
                        GameTrivia.partida.posicionBuena = new Vector2(724, 357);
                        break;
                    case 4: GameTrivia.partida.posicionMala1 = new Vector2(724, 357);
                        GameTrivia.partida.posicionBuena = new Vector2(724, 155);
                        GameTrivia.partida.posicionMala2 = new Vector2(724, 223);
                        GameTrivia.partida.posicionMala3 = new Vector2(724, 290);
                        break;
                }
            }
        }

        /// <summary>
        /// Given a string and a maximum line width (in pixels), return the wrapped
        /// text with newlines placed at the appropriate locations.
        /// </summary>
        private string WrapText(string text, float maxLineWidth)
        {
            // Double spaces give empty words that add only a space width. Each word gets a
            // trailing space; when line plus word would reach maxLineWidth, a \n starts a new line
            // and the width restarts at that word. A word wider than the limit is never broken,
            // and if it comes first it is preceded by a newline. Example: at width 760 of 800, a
            // 50-pixel word gives 810, so it moves down.
            string[] words = text.Split(' ');

            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;
            float spaceWidth = gameFont.MeasureString(" ").X;

            foreach (string word in words)
            {
                Vector2 size = gameFont.MeasureString(word);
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
