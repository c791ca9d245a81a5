/*
 * Turns keyboard and gamepad polling into yes/no answers for the game's screens. Most button
 * methods read the pad of the player whose turn it is, player[partida.turno].index, while Esc and
 * the four directions read only pad one; each also accepts a keyboard key. The debounced methods
 * share one timestamp, GameTrivia.tiempoTecla, so a press accepted by any of them blocks all of
 * them for 200 ms of game time. Start, Esc and pulsadoLt have no such delay. teclaXCompra opens
 * the marketplace for whichever pad pressed X and always returns false.
 */
namespace trivia
{
    using System;
    using System.Threading;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class teclado
    {
        /// <summary>
        /// Accepts Enter or Start on the current turn's pad. Instead of the shared timestamp, it
        /// sleeps the calling thread for 100 ms before returning true, pausing the game loop for
        /// that time.
        /// </summary>
        public bool Start()
        {
            KeyboardState teclado = Keyboard.GetState();
            // turno must index a valid entry of GameTrivia.player, because the pad to read is
            // looked up through it.
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.Enter) || (gamePadState.Buttons.Start == ButtonState.Pressed))
            {
                Thread.Sleep(100);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts Escape or Back on pad one only, whoever's turn it is, with no debounce, so it is
        /// true on every poll while held.
        /// </summary>
        public bool Esc()
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            if (teclado.IsKeyDown(Keys.Escape) || gamePadState.Buttons.Back == ButtonState.Pressed)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts the Up key or the left stick pushed past 0.5 upward on pad one. With tiempoTecla
        /// at 1000 ms, a poll at 1150 ms returns false and leaves it unchanged, while one at 1201
        /// ms returns true and stores 1201. At exactly 1200 the strict comparison still refuses.
        /// </summary>
        public bool Arriba(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            if (teclado.IsKeyDown(Keys.Up) || gamePadState.ThumbSticks.Left.Y > 0.5f)
            {
                // While the input stays held, this yields true about once every 200 ms, giving a
                // repeat rate for menu movement.
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Works like Arriba for Down or the stick below -0.5; a press accepted here also restarts
        /// the delay for every other debounced method.
        /// </summary>
        public bool Abajo(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            if (teclado.IsKeyDown(Keys.Down) || gamePadState.ThumbSticks.Left.Y < -0.5f)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts Left or the stick below -0.5 on the X axis, on pad one, with the shared 200 ms
        /// debounce.
        /// </summary>
        public bool Izquierda(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            if (teclado.IsKeyDown(Keys.Left) || gamePadState.ThumbSticks.Left.X < -0.5f)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts Right or the stick above 0.5 on the X axis, on pad one, with the shared 200 ms
        /// debounce.
        /// </summary>
        public bool Derecha(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            if (teclado.IsKeyDown(Keys.Right) || gamePadState.ThumbSticks.Left.X > 0.5f)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Answers only while partida.textos is the empty string and estado is above 0; otherwise
        /// it returns false without touching the shared timestamp. Keyboard A, or A or the big
        /// button on the current turn's pad, counts as a press.
        /// </summary>
        public bool teclaA(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            if (GameTrivia.partida.textos == string.Empty && (GameTrivia.partida.estado > 0))
            {
                // The pad is read inside the guard, so turno is only used to index
                // GameTrivia.player when the guard passes.
                GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
                if (teclado.IsKeyDown(Keys.A) || ((gamePadState.Buttons.A == ButtonState.Pressed) || (gamePadState.Buttons.BigButton == ButtonState.Pressed)))
                {
                    if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                    {
                        GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Accepts keyboard X or X on the current turn's pad, with the shared 200 ms debounce.
        /// </summary>
        public bool teclaX(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.X) || gamePadState.Buttons.X == ButtonState.Pressed)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Polls all four pads for X, and keyboard X counts only alongside pad one. There is no
        /// debounce, so a held button repeats this work on every call.
        /// </summary>
        public bool teclaXCompra(GameTime gameTime)
        {
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState teclado = Keyboard.GetState();
            if (gamePadState.Buttons.X == ButtonState.Pressed || teclado.IsKeyDown(Keys.X))
            {
                // indexPrime records the pad that asked; Comienzo later turns it into the starting
                // turn slot.
                GameTrivia.indexPrime = PlayerIndex.One;
                try
                {
                    // If opening the marketplace throws, a message box is queued for that pad only
                    // while noCompra is false. Because noCompra is then set to true, later
                    // failures show no box.
                    Guide.ShowMarketplace(PlayerIndex.One);
                }
                catch (Exception)
                {
                    if (!GameTrivia.noCompra)
                    {
                        string caracter = "No tienes privilegios para adquirir el juego.";

                        // Any language setting other than "es" gets the English message.
                        if (GameTrivia.idioma != "es")
                        {
                            caracter = "You don't have privileges to unlock the game.";
                        }

                        MessageBoxScreen menu = new MessageBoxScreen(caracter, false);
                        menu.ControllingPlayer = PlayerIndex.One;
                        GameTrivia.screenManager.AddScreen(menu, PlayerIndex.One);

                        GameTrivia.noCompra = true;
                    }
                }
            }

            // Pads two to four repeat pad one's steps without a keyboard alternative. If several
            // hold X in one call, each is handled in turn and the last one leaves its value in
            // indexPrime.
            gamePadState = GamePad.GetState(PlayerIndex.Two);
            if (gamePadState.Buttons.X == ButtonState.Pressed)
            {
                GameTrivia.indexPrime = PlayerIndex.Two;
                try
                {
                    Guide.ShowMarketplace(PlayerIndex.Two);
                }
                catch (Exception)
                {
                    if (!GameTrivia.noCompra)
                    {
                        string caracter = "No tienes privilegios para adquirir el juego.";

                        if (GameTrivia.idioma != "es")
                        {
                            caracter = "You don't have privileges to unlock the game.";
                        }

                        MessageBoxScreen menu = new MessageBoxScreen(caracter, false);
                        menu.ControllingPlayer = PlayerIndex.Two;
                        GameTrivia.screenManager.AddScreen(menu, PlayerIndex.Two);

                        GameTrivia.noCompra = true;
                    }
                }
            }

            gamePadState = GamePad.GetState(PlayerIndex.Three);
            if (gamePadState.Buttons.X == ButtonState.Pressed)
            {
                GameTrivia.indexPrime = PlayerIndex.Three;
                try
                {
                    Guide.ShowMarketplace(PlayerIndex.Three);
                }
                catch (Exception)
                {
                    if (!GameTrivia.noCompra)
                    {
                        string caracter = "No tienes privilegios para adquirir el juego.";

                        if (GameTrivia.idioma != "es")
                        {
                            caracter = "You don't have privileges to unlock the game.";
                        }

                        MessageBoxScreen menu = new MessageBoxScreen(caracter, false);
                        menu.ControllingPlayer = PlayerIndex.Three;
                        GameTrivia.screenManager.AddScreen(menu, PlayerIndex.Three);

                        GameTrivia.noCompra = true;
                    }
                }
            }

            gamePadState = GamePad.GetState(PlayerIndex.Four);
            if (gamePadState.Buttons.X == ButtonState.Pressed)
            {
                GameTrivia.indexPrime = PlayerIndex.Four;
                try
                {
                    Guide.ShowMarketplace(PlayerIndex.Four);
                }
                catch (Exception)
                {
                    if (!GameTrivia.noCompra)
                    {
                        string caracter = "No tienes privilegios para adquirir el juego.";

                        if (GameTrivia.idioma != "es")
                        {
                            caracter = "You don't have privileges to unlock the game.";
                        }

                        MessageBoxScreen menu = new MessageBoxScreen(caracter, false);
                        menu.ControllingPlayer = PlayerIndex.Four;
                        GameTrivia.screenManager.AddScreen(menu, PlayerIndex.Four);

                        GameTrivia.noCompra = true;
                    }
                }
            }

            // The result is always false, whether or not a pad pressed X.
            return false;
        }

        /// <summary>
        /// Accepts keyboard B or B on the current turn's pad, with the shared 200 ms debounce.
        /// </summary>
        public bool teclaB(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.B) || gamePadState.Buttons.B == ButtonState.Pressed)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts keyboard Y or Y on the current turn's pad, with the shared 200 ms debounce.
        /// </summary>
        public bool teclaY(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.Y) || gamePadState.Buttons.Y == ButtonState.Pressed)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts Space or Back on the current turn's pad, debounced; Esc also reacts to Back, but
        /// only on pad one and without debounce.
        /// </summary>
        public bool teclaBack(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.Space) || gamePadState.Buttons.Back == ButtonState.Pressed)
            {
                if (GameTrivia.tiempoTecla + 200 < gameTime.TotalGameTime.TotalMilliseconds)
                {
                    GameTrivia.tiempoTecla = gameTime.TotalGameTime.TotalMilliseconds;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts the M key or the left trigger past 0.5 on the current turn's pad, with no
        /// debounce, so it is true on every poll while held.
        /// </summary>
        public bool pulsadoLt()
        {
            KeyboardState teclado = Keyboard.GetState();
            GamePadState gamePadState = GamePad.GetState(GameTrivia.player[GameTrivia.partida.turno].index);
            if (teclado.IsKeyDown(Keys.M) || gamePadState.Triggers.Left > 0.5f)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
