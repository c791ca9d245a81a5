/*
 * Passes the turn to the next player and plays the short transition before the next roll. On the
 * first Update with no message set, it either uses up item 3 and keeps the same player, or moves
 * partida.turno to the next active player among slots 0 to 3. It then starts that player's pad
 * rumble. Later frames are counted: the camera moves each frame and the roulette turns for 45
 * frames. After frame 90 it counts a finished round when play is back at primerTurno, adds
 * UltTurnos or FinJuego at the matching counts, and sets estado 2 so Dados can roll.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace trivia
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class Pasaturno : Microsoft.Xna.Framework.GameComponent
    {
        System.Random rand = new Random();
        Color color = new Color(255, 255, 255, 0);
        Color colorFicha = new Color(255, 255, 255, 0);
        /// <summary>
        /// Frames counted since the turn was picked; it drives the roulette spin and the hand-off
        /// after 90 frames.
        /// </summary>
        int contador = 0;
        /// <summary>
        /// False until the new turn player is chosen, so the choice is made only once.
        /// </summary>
        bool escogido = false;
        Vector2 posFicha = new Vector2(704, 470);

        public Pasaturno(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // Nothing runs while partida.textos holds a message, so the transition waits until it
            // is cleared.
            if (GameTrivia.partida.textos == string.Empty)
            {

                if (escogido == false)
                {
                    // Item 3 keeps the turn with the current player: the item is used up and turno
                    // stays the same.
                    if (GameTrivia.partida.usaObjeto == true && GameTrivia.player[GameTrivia.partida.turno].Objeto == 3)
                    {
                        GameTrivia.partida.usaObjeto = false;
                        GameTrivia.player[GameTrivia.partida.turno].Objeto = 0;
                    }
                    else
                    {
                        GameTrivia.partida.turno++;

                        if (GameTrivia.partida.turno > 3)
                        {
                            GameTrivia.partida.turno = 0;
                        }

                        // Skips inactive slots; for example, with slot 1 inactive, turno goes from
                        // 0 to 2.
                        while (GameTrivia.player[GameTrivia.partida.turno].Activo == false)
                        {
                            GameTrivia.partida.turno++;
                            if (GameTrivia.partida.turno > 3)
                            {
                                GameTrivia.partida.turno = 0;
                            }
                        }
                    }
                    if (GameTrivia.vibra == true)
                    {
                        GamePad.SetVibration(GameTrivia.player[GameTrivia.partida.turno].index, 0.2f, 0.2f);
                    }
                    escogido = true;
                }
                else
                {
                    contador++;
                    GameTrivia.camara.mueve(GameTrivia.camara.viewPosition, 20);
                    // ruletaGiro drops by one per frame, 45 steps in all, and stays within 0 to
                    // 359 because -1 wraps to 359.
                    if (contador <= 45) // Hacer girar ruleta
                    {
                        GameTrivia.partida.ruletaGiro--;

                        if (GameTrivia.partida.ruletaGiro == -1)
                        {
                            GameTrivia.partida.ruletaGiro = 359;
                        }
                    }
                    GameTrivia.camara.valorCasilla();
                    if (contador > 90)
                    {
                        // A round is counted once play has come back to the player who started.
                        if (GameTrivia.partida.turno == GameTrivia.partida.primerTurno)
                        {
                            GameTrivia.partida.turnosJugados++;
                            
                            // With turnos 20, UltTurnos is added when turnosJugados reaches 15,
                            // and FinJuego is added when it reaches 20.
                            if (GameTrivia.partida.turnosJugados == GameTrivia.partida.turnos - 5)
                            {
                                UltTurnos ultimosTurnos = new UltTurnos(this.Game);
                                Game.Components.Add(ultimosTurnos);
                            }
                            if (GameTrivia.partida.turnosJugados == GameTrivia.partida.turnos) // Comprobar si se han acabado los turnos
                            {
                                GameTrivia.partida.estado = 8; // Final del juego

                                try
                                {
                                    FinJuego finJuego = new FinJuego(this.Game);
                                    Game.Components.Add(finJuego);
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.Debug.WriteLine(ex);
                                }
                            }
                        }
                        GameTrivia.partida.estado = 2; // Lanzar dado
                    }
                }

                base.Update(gameTime);
            }
        }
    }
}
