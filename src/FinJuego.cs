/*
 * Runs the end-of-game screen as a drawable component. It ranks the four player slots by Puntos to
 * pick a winner, shrinks a title image, then fades in a results panel where each active player's
 * bar grows while their score, right-answer and wrong-answer counts count up, and finally shows
 * the winner under a congratulation overlay. Update moves through estado 0 to 3, and Draw renders
 * from the alphas, scale and counters Update leaves behind. The constructor loads the stored score
 * table into the static nombres and puntos arrays, and on exit Guarda writes the current players
 * plus the first ten stored entries back to the same file. Any load or draw failure removes the
 * component and sets GameTrivia.partida.estado to 9, the same value a normal exit uses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace trivia
{
    // This is a game component that implements IUpdateable.
    public class FinJuego : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Texture2D fin;
        ContentManager content;
        /// <summary>
        /// Colours with alpha 0 start invisible and are faded in by Update. colorProvisional's
        /// alpha drives the results panel, and its rise past 155 also drives bar growth and the
        /// count-up. colorEnhora fades the winner overlay. The colorBarra values stay red until
        /// LoadContent maps each slot's controller index to a colour.
        /// </summary>
        Color color, colorNegro, colorProvisional = new Color(255, 255, 255, 0), colorBarra1 = Color.Red,colorBarra2 = Color.Red,colorBarra3 = Color.Red,colorBarra4 = Color.Red, colorEnhora = new Color(255, 255, 255, 0), colorNegro2= new Color(255, 255, 255, 0);
        /// <summary>
        /// Scale of the title image, shrunk from 2 toward 0.1 in state 0.
        /// </summary>
        float scale = 2;
        /// <summary>
        /// Current step of the screen: 0 title, 1 results, 2 winner fade-in, 3 waiting to leave.
        /// </summary>
        int estado = 0;
        /// <summary>
        /// Slot index, 0 to 3, of the player with the highest Puntos, chosen in LoadContent.
        /// </summary>
        int ganador;
        /// <summary>
        /// Winner's Puntos plus 15, the shared denominator that scales every bar so the longest bar
        /// never fills the full 800-unit span.
        /// </summary>
        int totalmas;
        int cuentaJugadores = 0;
        Random rand = new Random();
        /// <summary>
        /// Static, so they are shared by every instance. Carga fills them and Guarda reads them.
        /// They stay null if no score file has been loaded.
        /// </summary>
        public static string[] nombres, nombresfinal;
        public static int[] puntos, puntosfinal;
        int paso1,paso2,paso3,paso4;
        /// <summary>
        /// Displayed score counters that rise toward each slot's Puntos during state 1.
        /// </summary>
        float p1 = 0, p2 = 0, p3 = 0, p4 = 0;
        int cbarra1,cbarra2,cbarra3,cbarra4;
        Texture2D provisionales;
        /// <summary>
        /// Screen position of each display row, in the order active players are drawn rather than
        /// by slot. Rows the layout does not use sit at -1000, off screen.
        /// </summary>
        public Vector2[] pos;
        Texture2D barra1;
        Texture2D barra2;
        Texture2D barra3;
        Texture2D barra4;
        Vector2 origin;
        Vector2 screenpos;
        Color colorBoton = Color.White;
        /// <summary>
        /// Direction of the button pulse: true while its alpha is falling.
        /// </summary>
        bool atras = true;
        float RotationAngle;
        Texture2D enhorabuena;
        Vector2 pos1, pos2, pos3, pos4;
        Rectangle recta1, recta2, recta3, recta4;
        Rectangle[] recta;
        SpriteFont gameFont, granfont;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Displayed counters for right answers (pb) and wrong answers (pm), raised alongside p1 to
        /// p4.
        /// </summary>
        float pb1, pm1, pb2, pm2, pb3, pm3, pb4, pm4;
        Texture2D btnA;
        /// <summary>
        /// Bar width added per alpha step above 155, one entry per player slot.
        /// </summary>
        public int[] paso;

        /// <summary>
        /// Carga runs here, before LoadContent, so the score table is in memory before anything is
        /// drawn. With no device the static arrays keep whatever an earlier load put there.
        /// </summary>
        public FinJuego(Game game):base(game)
        {
            // A private ContentManager, so UnloadContent frees only this screen's assets.
            content = new ContentManager(game.Services);
            if( GameTrivia.device != null) Carga(GameTrivia.device);
        }


        public override void Initialize()
        {
            base.Initialize();
        }


        protected override void LoadContent()
        {
            pos = new Vector2[4];
            recta = new Rectangle[4];
            paso = new int[4];
            // Scores are negated so an ascending sort puts the highest first, while posis carries
            // the slot indexes along. Example: Puntos 30, 80, 50, 10 sort to -80, -50, -30, -10
            // with posis 1, 2, 0, 3, so ganador is slot 1.
            int[] numeros = { -1 * GameTrivia.player[0].Puntos, -1 * GameTrivia.player[1].Puntos, -1 * GameTrivia.player[2].Puntos, -1 * GameTrivia.player[3].Puntos };
            int[] posis = { 0, 1, 2, 3 };
            Array.Sort(numeros, posis);
            ganador = posis[0];
            try
            {
                // "es" selects the Spanish asset; any other language value selects the English
                // one.
                if (GameTrivia.idioma == "es")
                    fin = content.Load<Texture2D>("Content/interfaz/finJuego");
                else
                    fin = content.Load<Texture2D>("Content/interfaz/finJuegoEn");
            }
            catch (Exception e)
            {
                // Removing the component does not leave this method; the loads and set-up below
                // still run.
                Game.Components.Remove(this);
                GameTrivia.partida.estado = 9;
            }

            

            try
            {
                barra1 = content.Load<Texture2D>("Content/interfaz/barra");
                if (GameTrivia.idioma == "es")
                    enhorabuena = content.Load<Texture2D>("Content/interfaz/enhorabuena");
                else
                    enhorabuena = content.Load<Texture2D>("Content/interfaz/enhorabuenaEn");
            }
            catch (Exception e)
            {
                Game.Components.Remove(this);
                GameTrivia.partida.estado = 9;
            }
            // One bar texture is shared by all four slots, and each is tinted by its own
            // colorBarra when drawn.
            barra2 = barra1;
            barra3 = barra1;
            barra4 = barra1;

            // Counts active slots, which decides how many rows the panel lays out.
            if (GameTrivia.player[0].Activo) cuentaJugadores += 1;
            if (GameTrivia.player[1].Activo) cuentaJugadores += 1;
            if (GameTrivia.player[2].Activo) cuentaJugadores += 1;
            if (GameTrivia.player[3].Activo) cuentaJugadores += 1;
            try {
                // Four players get rows about 75 units apart and three get wider spacing. Any
                // other count, including 0 or 1, uses the two-row layout, and unused rows are
                // parked at -1000.
                if (cuentaJugadores == 4) {
                    if (GameTrivia.idioma == "es")
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales4");
                    else
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales4En");
                    pos[0] = new Vector2(208, 228);
                    pos[1] = new Vector2(208, 303);
                    pos[2] = new Vector2(208, 377);
                    pos[3] = new Vector2(208, 450);
                    pos1 = new Vector2(208, 228);
                    pos2 = new Vector2(208, 303);
                    pos3 = new Vector2(208, 377);
                    pos4 = new Vector2(208, 450);
                } else if (cuentaJugadores == 3) {
                    if (GameTrivia.idioma == "es")
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales3");
                    else
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales3En");
                    pos[0] = new Vector2(208, 228);
                    pos[1] = new Vector2(208, 337);
                    pos[2] = new Vector2(208, 450);
                    pos[3] = new Vector2(-1000, -1000);
                    pos1 = new Vector2(208, 228);
                    pos2 = new Vector2(208, 337);
                    pos3 = new Vector2(208, 450);
                    pos4 = new Vector2(-1000, -1000);
                } else {
                    if (GameTrivia.idioma == "es")
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales2");
                    else
                        provisionales = content.Load<Texture2D>("Content/interfaz/provisionales2En");
                    pos[0] = new Vector2(208, 262);
                    pos[1] = new Vector2(208, 421);
                    pos[2] = new Vector2(-1000, -1000);
                    pos[3] = new Vector2(-1000, -1000);
                    pos1 = new Vector2(208, 262);
                    pos2 = new Vector2(208, 421);
                    pos3 = new Vector2(-1000, -1000);
                    pos4 = new Vector2(-1000, -1000);
                }
                gameFont = content.Load<SpriteFont>("Content/arialblack");
                granfont = content.Load<SpriteFont>("Content/gamefont2");
            } catch (Exception e) {
                Game.Components.Remove(this);
                GameTrivia.partida.estado = 9;
            }
            color = Color.White;
            // Starts transparent and is raised to 150 during state 0.
            colorNegro = new Color(255, 255, 255, 0);
            // Example: a winner with 85 Puntos gives totalmas 100.
            totalmas = GameTrivia.player[ganador].Puntos + 15;
            // Integer arithmetic throughout. With totalmas 100, a player on 85 gets 800*85/100 =
            // 680, then 680/100 = 6. Over the 100 alpha steps above 155 the bar reaches 600 units.
            // A player on 40 gets 3, for a 300-unit bar.
            paso[0] = (800 * GameTrivia.player[0].Puntos / totalmas) / 100;
            paso[1] = (800 * GameTrivia.player[1].Puntos / totalmas) / 100;
            paso[2] = (800 * GameTrivia.player[2].Puntos / totalmas) / 100;
            paso[3] = (800 * GameTrivia.player[3].Puntos / totalmas) / 100;
            paso1 = (800 * GameTrivia.player[0].Puntos / totalmas) / 100;
            paso2 = (800 * GameTrivia.player[1].Puntos / totalmas) / 100;
            paso3 = (800 * GameTrivia.player[2].Puntos / totalmas) / 100;
            paso4 = (800 * GameTrivia.player[3].Puntos / totalmas) / 100;
            cbarra1 = ((255 * GameTrivia.player[0].Puntos) / totalmas) / 100;
            cbarra2 = ((255 * GameTrivia.player[1].Puntos) / totalmas) / 100;
            cbarra3 = ((255 * GameTrivia.player[2].Puntos) / totalmas) / 100;
            cbarra4 = ((255 * GameTrivia.player[3].Puntos) / totalmas) / 100;
            // Zero-size rectangles, so the bars drawn on the first frame are invisible until Draw
            // recomputes them.
            recta[0] = new Rectangle((int)(pos[0].X + 90), (int)(pos[0].Y + 22), 0,0);
            recta[1] = new Rectangle((int)(pos[1].X + 90), (int)(pos[1].Y + 22), 0,0);
            recta[2] = new Rectangle((int)(pos[2].X + 90), (int)(pos[2].Y + 22), 0,0);
            recta[3] = new Rectangle((int)(pos[3].X + 90), (int)(pos[3].Y + 22), 0,0);
            recta1 = new Rectangle((int)(pos1.X + 90), (int)(pos1.Y + 22), 0, 0);
            recta2 = new Rectangle((int)(pos2.X + 90), (int)(pos2.Y + 22), 0, 0);
            recta3 = new Rectangle((int)(pos3.X + 90), (int)(pos3.Y + 22), 0, 0);
            recta4 = new Rectangle((int)(pos4.X + 90), (int)(pos4.Y + 22), 0, 0);
            btnA = content.Load<Texture2D>("Content/interfaz/btnA");
            // The bar colour follows the controller index a slot is bound to, not the slot number:
            // pad One is green, Two red, Three blue, Four yellow.
            switch (GameTrivia.player[0].index)
            {
                 case PlayerIndex.One:
                     colorBarra1 = Color.Green;
                     break;
                case PlayerIndex.Two:
                    colorBarra1 = Color.Red;
                    break;
                case PlayerIndex.Three:
                     colorBarra1 = Color.Blue;
                     break;
                case PlayerIndex.Four:
                     colorBarra1 = Color.Yellow;
                     break;
            }
            switch (GameTrivia.player[1].index)
            {
                 case PlayerIndex.One:
                     colorBarra2 = Color.Green;
                     break;
                case PlayerIndex.Two:
                    colorBarra2 = Color.Red;
                    break;
                case PlayerIndex.Three:
                     colorBarra2 = Color.Blue;
                     break;
                case PlayerIndex.Four:
                     colorBarra2 = Color.Yellow;
                     break;
            }
            switch (GameTrivia.player[2].index)
            {
                 case PlayerIndex.One:
                     colorBarra3 = Color.Green;
                     break;
                case PlayerIndex.Two:
                    colorBarra3 = Color.Red;
                    break;
                case PlayerIndex.Three:
                     colorBarra3 = Color.Blue;
                     break;
                case PlayerIndex.Four:
                     colorBarra3 = Color.Yellow;
                     break;
            }
            switch (GameTrivia.player[3].index)
            {
                 case PlayerIndex.One:
                     colorBarra4 = Color.Green;
                     break;
                case PlayerIndex.Two:
                    colorBarra4 = Color.Red;
                    break;
                case PlayerIndex.Three:
                     colorBarra4 = Color.Blue;
                     break;
                case PlayerIndex.Four:
                     colorBarra4 = Color.Yellow;
                     break;
            }
            base.LoadContent();
        }


        protected override void UnloadContent()
        {
            // Frees every asset loaded through this component's ContentManager.
            content.Unload();
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // This runs on every frame in every state, so the button keeps pulsing throughout.
            RotationAngle += 0.001f;
            // Rewritten every frame, so while this screen runs the shared game state stays 8,
            // whatever other code sets.
            GameTrivia.partida.estado = 8;
            // The button alpha bounces in steps of 3. From 255 it falls to 99, then rises to 243,
            // then falls again, so it never wraps the byte range.
            if (atras)
            {
                colorBoton.A -= 3;
                if (colorBoton.A <= 100)
                {
                    atras = false;

                }
            }
            else
            {
                colorBoton.A += 3;
                if (colorBoton.A > 240)
                    atras = true;
            }
            switch (estado)
            {
                // State 0 shrinks the title image from a scale of 2 by 0.01 per frame, which takes
                // about 190 frames. At the same time it fades the title out and colorNegro in
                // (which nothing draws). When the scale ends, both alphas are snapped to their final values so that
                // later states start from exact values.
                case 0:
                    if (scale > 0.1f)
                    {
                        scale -= 0.01f;
                    }
                    if (color.A > 0)
                        color.A -= 1;
                    if (colorNegro.A < 150)
                        colorNegro.A += 2;

                    if (scale < 0.1f)
                    {
                        color.A = 0;
                        colorNegro.A = 150;
                        estado = 1;
                    }
                    break;
                // The panel alpha rises by 1 per frame, taking 255 frames. Only its last 100
                // steps, from 156 to 255, move the counters.
                case 1: // provisionales 
                    if (colorProvisional.A < 255)
                    {
                        colorProvisional.A += 1;
                        if (colorProvisional.A > 155)
                        {
                            // Each counter gains one hundredth of its target per step, so after
                            // 100 steps it reaches the full value. Example: Puntos 250 adds 2.5
                            // per frame.
                            p1 += GameTrivia.player[0].Puntos / 100f;
                            p2 += GameTrivia.player[1].Puntos / 100f;
                            p3 += GameTrivia.player[2].Puntos / 100f;
                            p4 += GameTrivia.player[3].Puntos / 100f;
                            pb1 += GameTrivia.player[0].respuestasBien / 100f;
                            pb2 += GameTrivia.player[1].respuestasBien / 100f;
                            pb3 += GameTrivia.player[2].respuestasBien / 100f;
                            pb4 += GameTrivia.player[3].respuestasBien / 100f;
                            pm1 += GameTrivia.player[0].respuestasMal / 100f;
                            pm2 += GameTrivia.player[1].respuestasMal / 100f;
                            pm3 += GameTrivia.player[2].respuestasMal / 100f;
                            pm4 += GameTrivia.player[3].respuestasMal / 100f;
                        }
                    }
                    else
                    {
                        // Snaps the counters to the exact totals, removing float drift from the
                        // 100 additions before the numbers are rounded for display.
                        p1 = GameTrivia.player[0].Puntos;
                        p2 = GameTrivia.player[1].Puntos;
                        p3 = GameTrivia.player[2].Puntos;
                        p4 = GameTrivia.player[3].Puntos;
                        pb1 = GameTrivia.player[0].respuestasBien;
                        pb2 = GameTrivia.player[1].respuestasBien;
                        pb3 = GameTrivia.player[2].respuestasBien;
                        pb4 = GameTrivia.player[3].respuestasBien;
                        pm1 = GameTrivia.player[0].respuestasMal;
                        pm2 = GameTrivia.player[1].respuestasMal;
                        pm3 = GameTrivia.player[2].respuestasMal;
                        pm4 = GameTrivia.player[3].respuestasMal;

                        // Input is accepted only once the count-up has finished. teclaA, the A
                        // button or the big button on any of the four pads moves on. The pad
                        // checks read whether the button is held, not whether it was newly
                        // pressed.
                        if (GameTrivia.tecla.teclaA(gameTime) || GamePad.GetState(PlayerIndex.One).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed){
                            estado = 2;
                        }
                    }
                    break;
                case 2:
                    // This alpha rises by 1 per frame up to 150.
                    if (colorNegro2.A < 150)
                        colorNegro2.A += 1;
                    // The overlay alpha climbs by 5 from 0 and lands exactly on 255 after 51
                    // frames, so it never wraps.
                    if (colorEnhora.A < 255) {
                        colorEnhora.A += 5;
                    } else {
                        estado = 3;
                        // Maps GameTrivia.indexPrime to a slot number 0 to 3 and stores it as the
                        // next game's turn. If indexPrime matches none of the four, it stays 0.
                        int nuevoprimero = 0;
                        if (GameTrivia.indexPrime == PlayerIndex.One) nuevoprimero = 0;
                        if (GameTrivia.indexPrime == PlayerIndex.Two) nuevoprimero = 1;
                        if (GameTrivia.indexPrime == PlayerIndex.Three) nuevoprimero = 2;
                        if (GameTrivia.indexPrime == PlayerIndex.Four) nuevoprimero = 3;
                        GameTrivia.partida.turno = nuevoprimero;
                    }
                    break;
                case 3:
                    // Same input test as state 1. Because the pad checks read button level, a
                    // button still held when this state starts ends the screen on its first frame.
                    if (GameTrivia.tecla.teclaA(gameTime) || GamePad.GetState(PlayerIndex.One).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.BigButton == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                    {
                        // The scores are saved before the component is disposed and removed, and
                        // only when a storage device exists. Setting estado 9 last leaves that
                        // value in place, because Update no longer runs to overwrite it with 8.
                        if(GameTrivia.device != null)Guarda(GameTrivia.device);
                        Dispose();
                        Game.Components.Remove(this);
                        GameTrivia.partida.estado = 9;
                    }
                    break;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the game component.
        /// </summary>
        /// <param name="gameTime">Timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            // fila counts only active players. This packs them into consecutive rows, so an
            // inactive slot leaves no gap in the layout.
            int fila = 0;
            // Created on first draw and then reused every frame.
            if(spriteBatch==null)spriteBatch = new SpriteBatch(GameTrivia.graphics.GraphicsDevice);
            try
            {
                // The bars use the rectangles computed in the previous Draw call, so they trail
                // the text by one frame. Slots never made active keep their zero-size rectangles
                // and draw nothing.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend,SpriteSortMode.Deferred,SaveStateMode.SaveState);
                spriteBatch.Draw(barra1, recta[0], colorBarra1);
                spriteBatch.Draw(barra2, recta[1], colorBarra2);
                spriteBatch.Draw(barra3, recta[2], colorBarra3);
                spriteBatch.Draw(barra4, recta[3], colorBarra4);
                // fila advances only for active players, so each active slot takes the next free
                // row. The same pattern repeats for slots 1 to 3.
                if (GameTrivia.player[0].Activo)
                {
                    spriteBatch.Draw(GameTrivia.player[0].Imagen, pos[fila], colorProvisional);
                    // The bar width is paso times how far the row alpha has risen past 155 (none
                    // before), so the bar grows in step with the count-up. Each slot keeps its own
                    // bar, drawn in its colour, in the row the player is shown in.
                    recta[0] = new Rectangle((int)(pos[fila].X + 90), (int)(pos[fila].Y + 22), paso[0] * Math.Max(0, colorProvisional.A - 155), 22);
                    
                    // The numbers appear only after the title step, and a negative counter hides
                    // them.
                    if (estado > 0 && p1 >= 0)
                    {
                        // The score sits 10 units right of the bar's end, so it moves as the bar
                        // grows. The right and wrong counts are each drawn twice, black offset by
                        // one unit and then white, to give a drop shadow.
                        spriteBatch.DrawString(granfont, Math.Round(p1).ToString(), new Vector2(recta[0].Right+10, recta[0].Y - 7), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pb1).ToString(), new Vector2(pos[fila].X - 62, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pb1).ToString(), new Vector2(pos[fila].X - 63, pos[fila].Y + 20), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pm1).ToString(), new Vector2(pos[fila].X - 24, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pm1).ToString(), new Vector2(pos[fila].X - 25, pos[fila].Y + 20), Color.White);
                    }
                    fila++;
                }
                if (GameTrivia.player[1].Activo)
                {
                    recta[1] = new Rectangle((int)(pos[fila].X + 90), (int)(pos[fila].Y + 22), paso[1] * Math.Max(0, colorProvisional.A - 155), 22);
                    spriteBatch.Draw(GameTrivia.player[1].Imagen, pos[fila], colorProvisional);
                    if (estado > 0 && p2 >= 0)
                    {
                        spriteBatch.DrawString(granfont, Math.Round(p2).ToString(), new Vector2(recta[1].Right + 10, recta[1].Y - 7), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pb2).ToString(), new Vector2(pos[fila].X - 62, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pb2).ToString(), new Vector2(pos[fila].X - 63, pos[fila].Y + 20), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pm2).ToString(), new Vector2(pos[fila].X - 24, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pm2).ToString(), new Vector2(pos[fila].X - 25, pos[fila].Y + 20), Color.White);
                    }
                    fila++;
                }
                if (GameTrivia.player[2].Activo)
                {
                    recta[2] = new Rectangle((int)(pos[fila].X + 90), (int)(pos[fila].Y + 22), paso[2] * Math.Max(0, colorProvisional.A - 155), 22);
                    spriteBatch.Draw(GameTrivia.player[2].Imagen, pos[fila], colorProvisional);
                    if (estado > 0 && p3 >= 0)
                    {
                        spriteBatch.DrawString(granfont, Math.Round(p3).ToString(), new Vector2(recta[2].Right + 10, recta[2].Y - 7), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pb3).ToString(), new Vector2(pos[fila].X - 62, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pb3).ToString(), new Vector2(pos[fila].X - 63, pos[fila].Y + 20), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pm3).ToString(), new Vector2(pos[fila].X - 24, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pm3).ToString(), new Vector2(pos[fila].X - 25, pos[fila].Y + 20), Color.White);
                    }
                    fila++;
                }
                if (GameTrivia.player[3].Activo)
                {
                    recta[3] = new Rectangle((int)(pos[fila].X + 90), (int)(pos[fila].Y + 22), paso[3] * Math.Max(0, colorProvisional.A - 155), 22);
                    spriteBatch.Draw(GameTrivia.player[3].Imagen, pos[fila], colorProvisional);
                    if (estado > 0 && p4 >= 0)
                    {
                        spriteBatch.DrawString(granfont, Math.Round(p4).ToString(), new Vector2(recta[3].Right + 10, recta[3].Y - 7), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pb4).ToString(), new Vector2(pos[fila].X - 62, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pb4).ToString(), new Vector2(pos[fila].X - 63, pos[fila].Y + 20), Color.White);
                        spriteBatch.DrawString(gameFont, Math.Round(pm4).ToString(), new Vector2(pos[fila].X - 24, pos[fila].Y + 21), Color.Black);
                        spriteBatch.DrawString(gameFont, Math.Round(pm4).ToString(), new Vector2(pos[fila].X - 25, pos[fila].Y + 20), Color.White);
                    }
                    fila++;
                }
                // The continue prompt appears once the count-up begins, pulsing with colorBoton.
                if (colorProvisional.A > 155)
                    spriteBatch.Draw(btnA, new Vector2(630, 610), colorBoton);
                spriteBatch.End();
                // Additive pass for the title and the panel frame. The title's origin at (360,360)
                // keeps it centred at (640,360) while scale shrinks it.
                spriteBatch.Begin(SpriteBlendMode.Additive);
                try
                {
                    // A failure drawing the title is only logged, so the rest of the frame still
                    // draws.
                    spriteBatch.Draw(fin, new Vector2(640, 360), null, color, 0, new Vector2(360, 360), scale, SpriteEffects.None, 0);
                } catch (Exception e) {
                    Debug.WriteLine(e);
                }
                spriteBatch.Draw(provisionales, Vector2.Zero, colorProvisional);
                spriteBatch.End();
                // From state 2 on, the winner's picture is stretched into a 375-unit square and
                // the congratulation image is added over it, both fading with colorEnhora.
                if (estado > 1) {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    spriteBatch.Draw(GameTrivia.player[ganador].Imagen, new Rectangle(459, 200, 375, 375), colorEnhora);
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteBlendMode.Additive);
                    spriteBatch.Draw(enhorabuena, Vector2.Zero, colorEnhora);
                    spriteBatch.End();
                }
            }
            catch (Exception e)
            {
                // Any drawing failure ends the screen the same way a load failure does.
                Game.Components.Remove(this);
                GameTrivia.partida.estado = 9;    
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Reads the score table from "punt2.cfg" in the "Elite Trivia - Scores" container into
        /// nombres and puntos. Any exception is logged and leaves the arrays as they were.
        /// </summary>
        static void Carga(StorageDevice device) {
            try {
                StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
                string filename = Path.Combine(container.Path, "punt2.cfg");
                //file exist
                if (!File.Exists(filename)) {
                    container.Dispose();
                    Debug.WriteLine("No existe, chacho");
                    return;
                }
                //open game file
                FileStream fileStream = File.Open(filename, FileMode.Open,FileAccess.Read);
                try {
                    // The file holds a serialized SaveGameData2 whose two arrays pair names with
                    // scores by index.
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData2));
                    SaveGameData2 data = (SaveGameData2)serializer.Deserialize(fileStream);
                    nombres = data.lista2;
                    puntos = data.puntis2;
                } finally {
                    fileStream.Close();
                    container.Dispose();
                }
                // Sorting puntos carries nombres along with it. Reversing both arrays turns the
                // ascending order into highest-first, so index 0 is the top score.
                Array.Sort(puntos, nombres);
                Array.Reverse(puntos);
                Array.Reverse(nombres);
            } catch (Exception e) {
                Debug.WriteLine(e);
            }
        }

        /// <summary>
        /// Builds a 14-entry table, the four current slots followed by stored entries 0 to 9, and
        /// overwrites the score file with it. The entries are written unsorted; Carga orders them
        /// when it next reads them. Every exception is swallowed, in which case nothing is written.
        /// </summary>
        static void Guarda(StorageDevice device) {
            try {
                

                string one, two, three, four;
                // Inactive slots are saved under this placeholder name with a score of 0.
                one = "--------";
                two = "--------";
                three = "--------";
                four = "--------";
                int puntuacionUno,puntuacionDos,puntuacionTres,puntuacionCuatro;
                puntuacionUno = 0;
                puntuacionDos = 0;
                puntuacionTres = 0;
                puntuacionCuatro = 0;
                if (GameTrivia.player[0].Activo) {
                    one = GameTrivia.player[0].Nombre;
                    // The saved score is Puntos divided by partida.turnos, using integer division.
                    // Example: 95 points over 10 turns saves 9. A turnos of 0 throws, and the
                    // catch below ends the save.
                    puntuacionUno = GameTrivia.player[0].Puntos / GameTrivia.partida.turnos;
                }
                if (GameTrivia.player[1].Activo) {
                    two = GameTrivia.player[1].Nombre;
                    puntuacionDos = GameTrivia.player[1].Puntos / GameTrivia.partida.turnos;
                }
                if (GameTrivia.player[2].Activo) {
                    three = GameTrivia.player[2].Nombre;
                    puntuacionTres = GameTrivia.player[2].Puntos / GameTrivia.partida.turnos;
                }
                if (GameTrivia.player[3].Activo) {
                    four = GameTrivia.player[3].Nombre;
                    puntuacionCuatro = GameTrivia.player[3].Puntos / GameTrivia.partida.turnos;
                }
                // Needs at least ten stored entries. If nombres or puntos is null or shorter,
                // indexing throws and the empty catch skips the save.
                string[] lista = {one, two, three, four, nombres[0], nombres[1], nombres[2], nombres[3], nombres[4], nombres[5],nombres[6],nombres[7],nombres[8],nombres[9]};
                int[] puntis = {puntuacionUno, puntuacionDos, puntuacionTres, puntuacionCuatro, puntos[0], puntos[1], puntos[2], puntos[3], puntos[4], puntos[5],puntos[6],puntos[7],puntos[8],puntos[9]};
                SaveGameData2 data = new SaveGameData2 {
                    lista2 = lista,
                    puntis2 = puntis
                };


                StorageContainer container = device.OpenContainer("Elite Trivia - Scores");
                string filename = Path.Combine(container.Path, "punt2.cfg");
                //creo fichero
                FileStream fileStream = File.Open(filename, FileMode.Create);
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData2));
                    serializer.Serialize(fileStream, data);
                } finally {
                    fileStream.Close();
                    container.Dispose();
                }
                Debug.WriteLine("Fichero puntuaciones creado");

    
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The record written and read by XmlSerializer: lista2 holds names and puntis2 holds
        /// scores, matched by index.
        /// </summary>
        [Serializable]
        public struct SaveGameData2
        {
            public string[] lista2;
            public int[] puntis2;
        }
    }
}
