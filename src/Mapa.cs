/*
 * Draws an overlay of the board during play: the background map, the squares each player owns,
 * each active player's token, a fading stats card for one player at a time, the turn and point
 * totals, and the spinning wheel. Update picks which player the card shows and fades the card in
 * and out. It also rebuilds the totals text on every frame. Draw renders only when partida.estado
 * is 2 and the overlay is toggled on or Lt is held; on any other frame it clears actualizado, so
 * the next showing starts on a fresh player. All game data comes from the static GameTrivia state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using System.Threading;

namespace trivia
{
    /// <summary>
    /// This class shows the board map while Lt is held or the map is toggled on: both the draw and the update functions are here
    /// </summary>
    public class Mapa : Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteFont font;
        ContentManager content;
        Texture2D mapa;
        Texture2D ruleta;
        /// <summary>
        /// Frames left in the current card's cycle. It is set to 363 when a player is picked and
        /// counts down once per Update while the overlay shows; reaching 0 moves the card to the
        /// next active player.
        /// </summary>
        int contador = 0;
        /// <summary>
        /// Tint for the card. Only its alpha changes, which fades the card in over the first 62
        /// frames of a cycle and out over the last 62.
        /// </summary>
        Color color = Color.White;
        string nombre = string.Empty;
        /// <summary>
        /// True once Update has prepared a card during the current showing. Draw sets it back to
        /// false on every frame it does not render the overlay, which makes the next showing pick a
        /// new player at once.
        /// </summary>
        bool actualizado = false;
        /// <summary>
        /// Index 0 to 3 into GameTrivia.player of the player on the card.
        /// </summary>
        int jugador;
        float puntosPorAcierto;
        float puntosPorRespuesta;
        /// <summary>
        /// Half the pixel width of nombre in font; Draw subtracts it so the name is centred on x =
        /// 189.
        /// </summary>
        int measure;
        string texto;
        string textoTotales;
        /// <summary>
        /// Toggle flipped by Down, so the overlay stays up without holding Lt.
        /// </summary>
        bool ve = false;
        SpriteBatch spriteBatch;
        public Mapa(Game game)
            : base(game)
        {
            // A private ContentManager, so content.Unload in UnloadContent releases only the font
            // and textures loaded here.
            content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// cargarContenidos
        /// </summary>
        protected override void LoadContent()
        {
            font = content.Load<SpriteFont>("Content/gamefont");
            mapa = content.Load<Texture2D>("Content/tablero/mapa");
            ruleta = content.Load<Texture2D>("Content/tablero/mapaRuleta");
            texto = string.Empty;
            // Starts jugador on the lowest-numbered active player. Update advances jugador before
            // building its first card, so with players 0 and 1 active the first card shows player
            // 1.
            if (GameTrivia.player[0].Activo)
                jugador = 0;
            else if (GameTrivia.player[1].Activo)
                jugador = 1;
            else if (GameTrivia.player[2].Activo)
                jugador = 2;
            else if (GameTrivia.player[3].Activo)
                jugador = 3;

            base.LoadContent();
        }


        /// <summary>
        /// Unload graphics content used by the mapa.
        /// </summary>
        protected override void UnloadContent()
        {
            // Releases this component's assets, hands input back to the screen manager and takes
            // the component out of Game.Components, so it gets no further Update or Draw calls.
            content.Unload();
            GameTrivia.screenManager.Enabled = true;
            base.Game.Components.Remove(this);
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Keyboard Down, or DPad Down on the pad of the player whose turn it is, flips the
            // toggle. This happens only when bigButton is set and estado is above 1 and not 8.
            if (Keyboard.GetState().IsKeyDown(Keys.Down) || GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index).DPad.Down == ButtonState.Pressed)
            {
                if (GameTrivia.bigButton && GameTrivia.partida.estado > 1 && GameTrivia.partida.estado != 8)
                {
                    // Blocks the game thread for half a second after a flip, so a held button does
                    // not flip ve again on the frames that follow.
                    Thread.Sleep(500);
                    ve = !ve;
                }
            }
            if (ve || (GameTrivia.partida.estado > 1 && GameTrivia.partida.estado != 8 && GameTrivia.tecla.pulsadoLt()))
            {
                // A new card is built when the current one has run out, or on the first Update of
                // a new showing.
                if ((contador == 0) || (!actualizado))
                {
                    // Moves to the next active player, wrapping from 3 to 0 and skipping inactive
                    // players. With players 0, 1 and 3 active, 1 goes to 3 and 3 wraps to 0.
                    jugador++;
                    if (jugador == 4)
                        jugador = 0;
                    while (!GameTrivia.player[jugador].Activo)
                    {
                        jugador++;
                        if (jugador == 4)
                            jugador = 0;
                    }
                    nombre = GameTrivia.player[jugador].Nombre;
                    if (GameTrivia.idioma == "es")
                    {
                        texto = "\nPuntos: " + GameTrivia.player[jugador].Puntos;
                        texto = texto + "\nAcertadas: " + GameTrivia.player[jugador].respuestasBien.ToString();
                        texto = texto + "\nFalladas: " + GameTrivia.player[jugador].respuestasMal.ToString();
                    }
                    else 
                    {
                        texto = "\nPoints: " + GameTrivia.player[jugador].Puntos;
                        texto = texto + "\nSuccessful: " + GameTrivia.player[jugador].respuestasBien.ToString();
                        texto = texto + "\nFailed: " + GameTrivia.player[jugador].respuestasMal.ToString();
                    }

                    // The two per-answer lines appear only after at least one right answer, which
                    // also keeps both divisors above zero.
                    if (GameTrivia.player[jugador].respuestasBien > 0)
                    {
                        // The division is done in floats. For example, 25 points over 2 right
                        // answers gives 12.5.
                        puntosPorAcierto = (float)GameTrivia.player[jugador].Puntos / GameTrivia.player[jugador].respuestasBien;
                        // Divides by all answers, right plus wrong: 25 points over 2 right and 3
                        // wrong gives 5.
                        puntosPorRespuesta = (float)GameTrivia.player[jugador].Puntos / (GameTrivia.player[jugador].respuestasBien + GameTrivia.player[jugador].respuestasMal);
                        if (GameTrivia.idioma != "es")
                        {
                            texto = texto + "\nP. per right: " + puntosPorAcierto.ToString();
                            texto = texto + "\nP. per wrong: " + puntosPorRespuesta.ToString();
                        }
                        else
                        {
                            texto = texto + "\nP. por acierto: " + puntosPorAcierto.ToString();
                            texto = texto + "\nP. por fallo: " + puntosPorRespuesta.ToString();
                        }
                    }

                    // Measured once per card, since nombre changes only here.
                    measure = (int)(font.MeasureString(nombre).X / 2);
                    contador = 363;
                }
                else
                {
                    contador--;
                    // Fade out: alpha is 248 when contador is 62, 4 when it is 1 and 0 when it is
                    // 0. The 0 frame is the last one before Update builds a new card.
                    if (contador < 63)
                        color.A = (byte)(contador * 4);
                    // Fade in: alpha is 4 when contador is 362 and 248 when it is 301. From 300
                    // down to 63 neither branch runs, so alpha holds at 248.
                    if (contador > 300)
                        color.A = (byte)((363 - contador) * 4);
                }
                actualizado = true;
            }
            // Rebuilt on every Update, whether the overlay shows or not. The total sums Puntos of
            // all four players, active or not.
            if (GameTrivia.idioma == "es")
            {
                textoTotales = "Turnos: " + GameTrivia.partida.turnos + "\nJugados: " + GameTrivia.partida.turnosJugados.ToString();
                textoTotales = textoTotales + "\nP. totales: " + (GameTrivia.player[0].Puntos + GameTrivia.player[1].Puntos + GameTrivia.player[2].Puntos + GameTrivia.player[3].Puntos).ToString();
            }
            else
            {
                textoTotales = "Turns: " + GameTrivia.partida.turnos + "\nPlayed: " + GameTrivia.partida.turnosJugados.ToString();
                textoTotales = textoTotales + "\nTotal p.: " + (GameTrivia.player[0].Puntos + GameTrivia.player[1].Puntos + GameTrivia.player[2].Puntos + GameTrivia.player[3].Puntos).ToString();
            }              
        }
        /// <summary>
        /// Wraps the angle into one turn before converting: 450 degrees becomes 90, about 1.5708
        /// radians. A negative angle keeps its sign, so -30 stays -30.
        /// </summary>
        public float DegToRad(float degrees)
        {
            return degrees % 360 * ((float)Math.PI / 180.0f);
        }
        /// <summary>
        /// Draws the board map with the owned squares, the players, their statistics and the wheel.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Created lazily on the first Draw from the shared graphics device.
            if (spriteBatch == null) spriteBatch = new SpriteBatch(GameTrivia.graphics.GraphicsDevice);
            // Tests estado == 2, a narrower check than the one Update uses to prepare the card.
            // Any frame that does not render clears actualizado in the else branch.
            if (GameTrivia.partida.estado == 2 && (ve || GameTrivia.tecla.pulsadoLt()))
            {
                // SaveState restores the device state when End is called, so this batch's render
                // settings do not carry over to later drawing.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                spriteBatch.Draw(mapa, Vector2.Zero, Color.White);

                // Checks squares 1 to 39; square 0 is never drawn as owned. dueno holds the
                // owner's player index, or -1 for no owner, and that player's image marks the
                // square.
                for (int i = 1; i <= 39; i++)
                {
                    if (GameTrivia.casilla[i].dueno > -1)
                        spriteBatch.Draw(GameTrivia.player[GameTrivia.casilla[i].dueno].Imagen, GameTrivia.casilla[i].posicionCamara, Color.White);
                }

                // The card is skipped until Update has picked a first player and set nombre.
                if (nombre != string.Empty)
                {
                    spriteBatch.Draw(GameTrivia.player[jugador].Imagen, new Rectangle(120, 103, 134, 134), color);
                    spriteBatch.DrawString(font, nombre, new Vector2(189 - measure, 255), color);
                    spriteBatch.DrawString(font, texto, new Vector2(80, 282), color);
                }
                spriteBatch.DrawString(font, textoTotales, new Vector2(80, 489), Color.White);

                // Tokens are drawn after the owned squares. Deferred sorting draws sprites in call
                // order, so the tokens sit on top.
                if (GameTrivia.player[0].Activo)
                    spriteBatch.Draw(GameTrivia.player[0].Imagen, GameTrivia.casilla[GameTrivia.player[0].Casilla].rectanguloMapa, Color.White);
                if (GameTrivia.player[1].Activo)
                    spriteBatch.Draw(GameTrivia.player[1].Imagen, GameTrivia.casilla[GameTrivia.player[1].Casilla].rectanguloMapa, Color.White);
                if (GameTrivia.player[2].Activo)
                    spriteBatch.Draw(GameTrivia.player[2].Imagen, GameTrivia.casilla[GameTrivia.player[2].Casilla].rectanguloMapa, Color.White);
                if (GameTrivia.player[3].Activo)
                    spriteBatch.Draw(GameTrivia.player[3].Imagen, GameTrivia.casilla[GameTrivia.player[3].Casilla].rectanguloMapa, Color.White);


                spriteBatch.End();
                // The wheel is drawn in a second, additive batch. It is rotated about texture
                // point (197, 197), placed at (771, 367), by the negated ruletaGiro angle.
                spriteBatch.Begin(SpriteBlendMode.Additive);

                spriteBatch.Draw(ruleta, new Vector2(771f, 367f), null, Color.White, -1.0f * DegToRad(GameTrivia.partida.ruletaGiro), new Vector2(197f, 197f), 1.0f, SpriteEffects.None, 0);
                spriteBatch.End();
            }
            else
                actualizado = false;
            base.Draw(gameTime);
        }
    }
}
