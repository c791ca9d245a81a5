/*
 * Runs the screen where up to four player slots are each bound to a gamepad before a game starts.
 * Each slot keeps its pad as a number in mando1 to mando4: 1 to 4 stand for PlayerIndex One to
 * Four, and 5 means no pad. Selecting a slot runs its cambia handler, which toggles the selecting
 * pad in or out of that slot and writes a name and picture into the shared GameTrivia.player
 * array. Update calls SetMenuEntryText every frame to rebuild the entries from that array and the
 * pad numbers. Selecting the start entry runs aJugar, which copies the pads into the players,
 * checks the player count and then either shows a message or loads the gameplay screen.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace trivia
{
    /// <summary>
    /// The players screen lets each player pick a gamepad
    /// before starting a new game.
    /// </summary>
    class menuJugadores : MenuScreen
    {
        /// <summary>
        /// One entry per slot; jug1 to jug4 go with GameTrivia.player[0] to player[3] and with
        /// mando1 to mando4.
        /// </summary>
        MenuEntry jug1;
        MenuEntry jug2;
        MenuEntry jug3;
        MenuEntry jug4;
        /// <summary>
        /// Start entry; SetMenuEntryText marks it Activo only while at least two slots have a pad.
        /// </summary>
        MenuEntry comenzar;
        /// <summary>
        /// Back entry; its handler is OnCancel and its label is set by language in
        /// SetMenuEntryText.
        /// </summary>
        MenuEntry volver;
        public PlayerIndex indes;

        //variables
        private int mando1 = 5;
        /// <summary>
        /// mando1 to mando4 each hold one slot's pad: 1 to 4 map to PlayerIndex One to Four, and 5,
        /// the starting value, means the slot has no pad. Every check in this class tests against
        /// 5, so any other value counts as an assigned pad.
        /// </summary>
        private int mando2 = 5;
        private int mando3 = 5;
        private int mando4 = 5;
        /// <summary>
        /// Message built by aJugar. If it is still empty after the checks, the game starts;
        /// otherwise it is shown in a message box.
        /// </summary>
        public string texto = string.Empty;
        /// <summary>
        /// Number of slots with a pad. Both SetMenuEntryText and aJugar reset it to zero and
        /// recount it from the mando fields.
        /// </summary>
        private int numJugadores = 0;

        /// <summary>
        /// Resets the four shared player names to language defaults, creates the entries, wires
        /// their handlers, adds them to the menu and sets their help texts. Because the mando
        /// fields start at 5, a new instance always begins with no pads chosen.
        /// </summary>
        public menuJugadores()
            : base("Options")
        {
            // Create our menu entries.
            jug1 = new MenuEntry(string.Empty);
            jug2 = new MenuEntry(string.Empty);
            jug3 = new MenuEntry(string.Empty);
            jug4 = new MenuEntry(string.Empty);
            comenzar = new MenuEntry(string.Empty);
            volver = new MenuEntry(string.Empty);

            //ponemos los nombres por defecto, en cada idioma
            if (GameTrivia.idioma == "es")
            {
                // These assignments overwrite whatever player[0] to player[3] held before, for
                // example gamertags from an earlier visit, so each new instance starts from
                // "Jugador n" or "Player n".
                GameTrivia.player[0].Nombre = "Jugador 1";
            }
            else
            {
                GameTrivia.player[0].Nombre = "Player 1";
            }
            if (GameTrivia.idioma == "es")
            {
                GameTrivia.player[1].Nombre = "Jugador 2";
            }
            else
            {
                GameTrivia.player[1].Nombre = "Player 2";
            }
            if (GameTrivia.idioma == "es")
            {
                GameTrivia.player[2].Nombre = "Jugador 3";
            }
            else
            {
                GameTrivia.player[2].Nombre = "Player 3";
            }
            if (GameTrivia.idioma == "es")
            {
                GameTrivia.player[3].Nombre = "Jugador 4";
            }
            else
            {
                GameTrivia.player[3].Nombre = "Player 4";
            }

            // Fill in the entry texts from the player names.
            SetMenuEntryText();

            // Each slot's handler receives the index of the pad that selected it, so the pad
            // pressing A is the pad that gets bound to that slot.
            jug1.Selected += cambia1;
            jug2.Selected += cambia2;
            jug3.Selected += cambia3;
            jug4.Selected += cambia4;
            comenzar.Selected += aJugar;
            volver.Selected += OnCancel;

            // The menu shows the four slots followed by the start entry.
            MenuEntries.Add(jug1);
            MenuEntries.Add(jug2);
            MenuEntries.Add(jug3);
            MenuEntries.Add(jug4);
            MenuEntries.Add(comenzar);
            
            // The Spanish help texts set here are never changed afterwards, because
            // SetMenuEntryText rewrites help text only in its English branch. They keep the
            // default names taken at this point, for example "Escoge el mando para Jugador 1".
            if (GameTrivia.idioma == "es")
            {
                jug1.TextoAyuda = "Escoge el mando para "+GameTrivia.player[0].Nombre;
                jug2.TextoAyuda = "Escoge el mando para "+GameTrivia.player[1].Nombre;
                jug3.TextoAyuda = "Escoge el mando para "+GameTrivia.player[2].Nombre;
                jug4.TextoAyuda = "Escoge el mando para "+GameTrivia.player[3].Nombre;
            }
            else
            {
                jug1.TextoAyuda = "Press A in the "+GameTrivia.player[0].Nombre+"'s gamepad";
                jug2.TextoAyuda = "Press A in the "+GameTrivia.player[1].Nombre+"'s gamepad";
                jug3.TextoAyuda = "Press A in the "+GameTrivia.player[2].Nombre+"'s gamepad";
                jug4.TextoAyuda = "Press A in the "+GameTrivia.player[3].Nombre+"'s gamepad";
            }
            // Run again; in English this rewrites the help texts just set, from each slot's active
            // state.
            SetMenuEntryText();
        }

        public override void UnloadContent()
        {
        }

        
        ///Fills in the latest values for the players screen menu text.
        void SetMenuEntryText()
        {
            //pone los textos en los jugadores
            if (GameTrivia.player[0].Nombre.Length > 9)
            {
                // Rebuilds every entry from the shared player names and the mando fields. Names
                // longer than nine characters are cut to their first nine characters plus a dot. A
                // fourteen-character name such as "ABCDEFGHIJKLMN" shows as "ABCDEFGHI.", while a
                // name of nine or fewer characters shows whole.
                jug1.Text = GameTrivia.player[0].Nombre.Substring(0, 9) + ".";
            }
            else
            {
                jug1.Text = GameTrivia.player[0].Nombre;
            }
            if (GameTrivia.player[1].Nombre.Length > 9)
            {
                jug2.Text = GameTrivia.player[1].Nombre.Substring(0, 9) + ".";
            }
            else
            {
                jug2.Text = GameTrivia.player[1].Nombre;
            }
            if (GameTrivia.player[2].Nombre.Length > 9)
            {
                jug3.Text = GameTrivia.player[2].Nombre.Substring(0, 9) + ".";
            }
            else
            {
                jug3.Text = GameTrivia.player[2].Nombre;
            }
            if (GameTrivia.player[3].Nombre.Length > 9)
            {
                jug4.Text = GameTrivia.player[3].Nombre.Substring(0, 9) + ".";
            }
            else
            {
                jug4.Text = GameTrivia.player[3].Nombre;
            }
            // The labels of the start and back entries follow GameTrivia.idioma. Only the English
            // branch also refreshes the slot help texts.
            if (GameTrivia.idioma == "es")
            {
                comenzar.Text = "Comenzar";
                volver.Text = "Volver";
            }
            else
            {
                comenzar.Text = "Start";
                volver.Text = "Back";
                // Activo is read here before the pad check further down updates it, so this
                // reflects the state from the previous call. Since Update calls this every frame,
                // the help text switches to the deactivate hint one frame after a pad is chosen.
                if (!jug1.Activo)
                {
                    jug1.TextoAyuda = "Press A in the "+GameTrivia.player[0].Nombre+"'s gamepad";
                }
                else
                {
                    jug1.TextoAyuda = "Press A with another pad, or press A with the same to deactivate";
                }
                if (!jug2.Activo)
                {
                    jug2.TextoAyuda = "Press A in the "+GameTrivia.player[1].Nombre+"'s gamepad";
                }
                else
                {
                    jug2.TextoAyuda = "Press A with another pad, or press A with the same to deactivate";
                }
                if (!jug3.Activo)
                {
                    jug3.TextoAyuda = "Press A in the "+GameTrivia.player[2].Nombre+"'s gamepad";
                }
                else
                {
                    jug3.TextoAyuda = "Press A with another pad, or press A with the same to deactivate";
                }
                if (!jug4.Activo)
                {
                    jug4.TextoAyuda = "Press A in the "+GameTrivia.player[3].Nombre+"'s gamepad";
                }
                else
                {
                    jug4.TextoAyuda = "Press A with another pad, or press A with the same to deactivate";
                }
            }


            // Recount from zero each call so that pads removed by a cambia handler are no longer
            // counted.
            numJugadores = 0;
            //comprobamos si ha elegido un mando. si no hay mando, pone el texto que había
            // y sino, el mando correspondiente activo
            if(this.mando1 != 5)
            {
                numJugadores++;
                // An assigned slot is marked Activo and shows a pad image named from its number.
                // For example, mando1 = 3 gives "menus/mando3Menu", or "menus/mando3MenuBig" when
                // GameTrivia.bigButton is set. Its text keeps the name set at the top of this
                // method.
                jug1.Activo = true;
                if (GameTrivia.bigButton)
                {
                    jug1.Imagen = "menus/mando"+ mando1.ToString() +"MenuBig";
                }
                else
                {
                    jug1.Imagen = "menus/mando"+ mando1.ToString() +"Menu";
                }
            }
            else
            {
                // An empty slot gets its name text again, which matches what was set above, and it
                // loses its Activo mark and image.
                if (GameTrivia.player[0].Nombre.Length > 9)
                {
                    jug1.Text = GameTrivia.player[0].Nombre.Substring(0, 9) + ".";
                }
                else
                {
                    jug1.Text = GameTrivia.player[0].Nombre;
                }
                jug1.Activo = false;
                jug1.Imagen = string.Empty;
            }
            if (this.mando2 != 5)
            {
                numJugadores++;
                jug2.Activo = true;
                if (GameTrivia.bigButton)
                {
                    jug2.Imagen = "menus/mando"+ mando2.ToString() +"MenuBig";
                }
                else
                {
                    jug2.Imagen = "menus/mando"+ mando2.ToString() +"Menu";
                }
            }
            else
            {
                // Slot 2 is handled the same way as slot 1, using mando2 and player[1].
                if (GameTrivia.player[1].Nombre.Length > 9)
                {
                    jug2.Text = GameTrivia.player[1].Nombre.Substring(0, 9) + ".";
                }
                else
                {
                    jug2.Text = GameTrivia.player[1].Nombre;
                }
                jug2.Activo = false;
                jug2.Imagen = string.Empty;
            }
            if (this.mando3 != 5)
            {
                numJugadores++;
                jug3.Activo = true;
                if (GameTrivia.bigButton)
                {
                    jug3.Imagen = "menus/mando"+ mando3.ToString() +"MenuBig";
                }
                else
                {
                    jug3.Imagen = "menus/mando"+ mando3.ToString() +"Menu";
                }
            }
            else
            {
                // Slot 3 is handled the same way, using mando3 and player[2].
                if (GameTrivia.player[2].Nombre.Length > 9)
                {
                    jug3.Text = GameTrivia.player[2].Nombre.Substring(0, 9) + ".";
                }
                else
                {
                    jug3.Text = GameTrivia.player[2].Nombre;
                }
                jug3.Activo = false;
                jug3.Imagen = string.Empty;
            }
            if (this.mando4 != 5)
            {
                numJugadores++;
                jug4.Activo = true;
                if (GameTrivia.bigButton)
                {
                    jug4.Imagen = "menus/mando"+ mando4.ToString() +"MenuBig";
                }
                else
                {
                    jug4.Imagen = "menus/mando"+ mando4.ToString() +"Menu";
                }
            }
            else
            {
                // Slot 4 is handled the same way, using mando4 and player[3].
                if (GameTrivia.player[3].Nombre.Length > 9)
                {
                    jug4.Text = GameTrivia.player[3].Nombre.Substring(0, 9) + ".";
                }
                else
                {
                    jug4.Text = GameTrivia.player[3].Nombre;
                }
                jug4.Activo = false;
                jug4.Imagen = string.Empty;
            }
            //según el número de jugadores activos, muestra o no el botón de comenzar a jugar
            if (numJugadores < 2)
            {
                // With pads in slots 1 and 3 only, numJugadores is 2 and start is active. With one
                // pad or none it stays inactive.
                comenzar.Activo = false;
            }
            else
            {
                comenzar.Activo = true;
            }
        }


        /// <summary>
        /// Runs every frame, so changes that the handlers make to names, pictures and pads show up
        /// without any explicit refresh call.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
        {
            // The entries are rebuilt before base.Update processes input. A selection handled
            // inside base.Update therefore appears on screen from the next frame.
            SetMenuEntryText();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        
        /// Event handler for when a player menu entry is selected.
        private void cambia1(object sender, PlayerIndexEventArgs e)
        {
            // Toggle rule: if the selecting pad already owns slot 1, the slot is cleared to 5;
            // otherwise the slot takes that pad, even if it held a different one. With mando1 = 2,
            // pad Two selecting gives 5, while pad Three selecting gives 3.
            switch (e.PlayerIndex)
            {
                case PlayerIndex.One:
                    if (mando1 == 1)
                    {
                        mando1 = 5;
                    }
                    else
                    {
                        mando1 = 1;
                    }
                    break;
                case PlayerIndex.Two:
                    if (mando1 == 2)
                    {
                        mando1 = 5;
                    }
                    else
                    {
                        mando1 = 2;
                    }
                    break;
                case PlayerIndex.Three:
                    if (mando1 == 3)
                    {
                        mando1 = 5;
                    }
                    else
                    {
                        mando1 = 3;
                    }
                    break;
                case PlayerIndex.Four:
                    if (mando1 == 4)
                    {
                        mando1 = 5;
                    }
                    else
                    {
                        mando1 = 4;
                    }
                    break;
            }
            //comprueba si ha metido un mando o ha desactivado un mando
            if (this.mando1 != 5)
            {
               
                //aquí comprobamos si está logueado, o no
                try
                {
                    // Reads the profile of the gamer signed in on the selecting pad. Any failure
                    // here, such as no gamer on that pad, jumps to the catch block below.
                    GamerProfile perfil = Gamer.SignedInGamers[e.PlayerIndex].GetProfile();
                    // If the gamertag already names slot 2, 3 or 4, slot 1 falls back to its
                    // default name and board token. This keeps one gamertag from naming two slots
                    // when the same signed-in pad is chosen for more than one of them.
                    if ((GameTrivia.player[1].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[2].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[3].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag))
                    {
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.player[0].Nombre = "Jugador 1";
                        }
                        else
                        {
                            GameTrivia.player[0].Nombre = "Player 1";
                        }
                        // The fallback picture is the slot's board token loaded through the game's
                        // content manager. "tablero/ficha1" goes with slot 1, and each handler
                        // loads the token that matches its own slot number.
                        GameTrivia.player[0].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha1");
                    }
                    else
                    {
                        // A gamertag longer than nine characters is stored whole here. Only the
                        // menu text is shortened, by SetMenuEntryText.
                        GameTrivia.player[0].Nombre = Gamer.SignedInGamers[e.PlayerIndex].Gamertag;
                        GameTrivia.player[0].Imagen = perfil.GamerPicture;
                    }
                }
                catch (System.Exception) //si no está logueado, pondremos un nombre predeterminado
                {
                    // Any exception while reading the gamer or the profile falls back to the
                    // default name and token, so selecting with a pad that has no signed-in gamer
                    // still binds the pad.
                    if (GameTrivia.idioma == "es")
                    {
                        GameTrivia.player[0].Nombre = "Jugador 1";
                    }
                    else
                    {
                        GameTrivia.player[0].Nombre = "Player 1";
                    }
                    GameTrivia.player[0].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha1");
                }
            }
            else
            {
                // A cleared slot goes back to its default name and token, so a removed gamer's
                // gamertag and picture do not stay in the shared player.
                if (GameTrivia.idioma == "es")
                {
                    GameTrivia.player[0].Nombre = "Jugador 1";
                }
                else
                {
                    GameTrivia.player[0].Nombre = "Player 1";
                }
                GameTrivia.player[0].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha1");
            }
        }

        /// <summary>
        /// Same toggle and naming as cambia1, but for slot 2: it uses mando2, writes player[1] and
        /// compares the gamertag against players 0, 2 and 3.
        /// </summary>
        private void cambia2(object sender, PlayerIndexEventArgs e)
        {
            switch (e.PlayerIndex)
            {
                case PlayerIndex.One:
                    if (mando2 == 1)
                    {
                        mando2 = 5;
                    }
                    else
                    {
                        mando2 = 1;
                    }
                    break;
                case PlayerIndex.Two:
                    if (mando2 == 2)
                    {
                        mando2 = 5;
                    }
                    else
                    {
                        mando2 = 2;
                    }
                    break;
                case PlayerIndex.Three:
                    if (mando2 == 3)
                    {
                        mando2 = 5;
                    }
                    else
                    {
                        mando2 = 3;
                    }
                    break;
                case PlayerIndex.Four:
                    if (mando2 == 4)
                    {
                        mando2 = 5;
                    }
                    else
                    {
                        mando2 = 4;
                    }
                    break;
            }
            //comprueba si ha metido un mando o ha desactivado un mando
            if (this.mando2 != 5)
            {
               
                //aquí comprobamos si está logueado, o no
                try
                {
                    // The gamer lookup and fallback work as in cambia1, with "tablero/ficha2" as
                    // this slot's token.
                    GamerProfile perfil = Gamer.SignedInGamers[e.PlayerIndex].GetProfile();
                    if ((GameTrivia.player[0].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[2].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[3].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag))
                    {
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.player[1].Nombre = "Jugador 2";
                        }
                        else
                        {
                            GameTrivia.player[1].Nombre = "Player 2";
                        }
                        GameTrivia.player[1].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha2");
                    }
                    else
                    {
                        GameTrivia.player[1].Nombre = Gamer.SignedInGamers[e.PlayerIndex].Gamertag;
                        GameTrivia.player[1].Imagen = perfil.GamerPicture;
                    }
                }
                catch (System.Exception) //si no está logueado, pondremos un nombre predeterminado
                {
                    if (GameTrivia.idioma == "es")
                    {
                        GameTrivia.player[1].Nombre = "Jugador 2";
                    }
                    else
                    {
                        GameTrivia.player[1].Nombre = "Player 2";
                    }
                    GameTrivia.player[1].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha2");
                }
            }
            else
            {
                if (GameTrivia.idioma == "es")
                {
                    GameTrivia.player[1].Nombre = "Jugador 2";
                }
                else
                {
                    GameTrivia.player[1].Nombre = "Player 2";
                }
                GameTrivia.player[1].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha2");
            }
        }

        /// <summary>
        /// Same toggle and naming as cambia1, but for slot 3: it uses mando3, writes player[2] and
        /// compares the gamertag against players 0, 1 and 3.
        /// </summary>
        private void cambia3(object sender, PlayerIndexEventArgs e)
        {
            switch (e.PlayerIndex)
            {
                case PlayerIndex.One:
                    if (mando3 == 1)
                    {
                        mando3 = 5;
                    }
                    else
                    {
                        mando3 = 1;
                    }
                    break;
                case PlayerIndex.Two:
                    if (mando3 == 2)
                    {
                        mando3 = 5;
                    }
                    else
                    {
                        mando3 = 2;
                    }
                    break;
                case PlayerIndex.Three:
                    if (mando3 == 3)
                    {
                        mando3 = 5;
                    }
                    else
                    {
                        mando3 = 3;
                    }
                    break;
                case PlayerIndex.Four:
                    if (mando3 == 4)
                    {
                        mando3 = 5;
                    }
                    else
                    {
                        mando3 = 4;
                    }
                    break;
            }
            //comprueba si ha metido un mando o ha desactivado un mando
            if (this.mando3 != 5)
            {
               
                //aquí comprobamos si está logueado, o no
                try
                {
                    // The gamer lookup and fallback work as in cambia1, with "tablero/ficha3" as
                    // this slot's token.
                    GamerProfile perfil = Gamer.SignedInGamers[e.PlayerIndex].GetProfile();
                    if ((GameTrivia.player[0].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[1].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[3].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag))
                    {
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.player[2].Nombre = "Jugador 3";
                        }
                        else
                        {
                            GameTrivia.player[2].Nombre = "Player 3";
                        }
                        GameTrivia.player[2].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha3");
                    }
                    else
                    {
                        GameTrivia.player[2].Nombre = Gamer.SignedInGamers[e.PlayerIndex].Gamertag;
                        GameTrivia.player[2].Imagen = perfil.GamerPicture;
                    }
                }
                catch (System.Exception) //si no está logueado, pondremos un nombre predeterminado
                {
                    if (GameTrivia.idioma == "es")
                    {
                        GameTrivia.player[2].Nombre = "Jugador 3";
                    }
                    else
                    {
                        GameTrivia.player[2].Nombre = "Player 3";
                    }
                    GameTrivia.player[2].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha3");
                }
            }
            else
            {
                if (GameTrivia.idioma == "es")
                {
                    GameTrivia.player[2].Nombre = "Jugador 3";
                }
                else
                {
                    GameTrivia.player[2].Nombre = "Player 3";
                }
                GameTrivia.player[2].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha3");
            }
        }

        /// <summary>
        /// Same toggle and naming as cambia1, but for slot 4: it uses mando4, writes player[3] and
        /// compares the gamertag against players 0, 1 and 2.
        /// </summary>
        private void cambia4(object sender, PlayerIndexEventArgs e)
        {
            switch (e.PlayerIndex)
            {
                case PlayerIndex.One:
                    if (mando4 == 1)
                    {
                        mando4 = 5;
                    }
                    else
                    {
                        mando4 = 1;
                    }
                    break;
                case PlayerIndex.Two:
                    if (mando4 == 2)
                    {
                        mando4 = 5;
                    }
                    else
                    {
                        mando4 = 2;
                    }
                    break;
                case PlayerIndex.Three:
                    if (mando4 == 3)
                    {
                        mando4 = 5;
                    }
                    else
                    {
                        mando4 = 3;
                    }
                    break;
                case PlayerIndex.Four:
                    if (mando4 == 4)
                    {
                        mando4 = 5;
                    }
                    else
                    {
                        mando4 = 4;
                    }
                    break;
            }
            //comprueba si ha metido un mando o ha desactivado un mando
            if (this.mando4 != 5)
            {
               
                //aquí comprobamos si está logueado, o no
                try
                {
                    // The gamer lookup and fallback work as in cambia1, with "tablero/ficha4" as
                    // this slot's token.
                    GamerProfile perfil = Gamer.SignedInGamers[e.PlayerIndex].GetProfile();
                    if ((GameTrivia.player[0].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[1].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag)
                        || (GameTrivia.player[2].Nombre == Gamer.SignedInGamers[e.PlayerIndex].Gamertag))
                    {
                        if (GameTrivia.idioma == "es")
                        {
                            GameTrivia.player[3].Nombre = "Jugador 4";
                        }
                        else
                        {
                            GameTrivia.player[3].Nombre = "Player 4";
                        }
                        GameTrivia.player[3].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha4");
                    }
                    else
                    {
                        GameTrivia.player[3].Nombre = Gamer.SignedInGamers[e.PlayerIndex].Gamertag;
                        GameTrivia.player[3].Imagen = perfil.GamerPicture;
                    }
                }
                catch (System.Exception) //si no está logueado, pondremos un nombre predeterminado
                {
                    if (GameTrivia.idioma == "es")
                    {
                        GameTrivia.player[3].Nombre = "Jugador 4";
                    }
                    else
                    {
                        GameTrivia.player[3].Nombre = "Player 4";
                    }
                    GameTrivia.player[3].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha4");
                }
            }
            else
            {
                if (GameTrivia.idioma == "es")
                {
                    GameTrivia.player[3].Nombre = "Jugador 4";
                }
                else
                {
                    GameTrivia.player[3].Nombre = "Player 4";
                }
                GameTrivia.player[3].Imagen = GameTrivia.game.Content.Load<Texture2D>("tablero/ficha4");
            }
        }

        /// <summary>
        /// Copies each slot's pad into the matching shared player, counts the players, and either
        /// shows a message or starts the game. Player index and Activo are written before the
        /// checks, so they are already updated even when a message stops the start.
        /// </summary>
        private void aJugar(object sender, PlayerIndexEventArgs e)
        {
            // Both the count and the message are reset here, so a message from an earlier press
            // does not block the start once enough pads are chosen.
            this.numJugadores = 0;
            this.texto = string.Empty;
            //comprobamos si había mandos puestos, o no, y activamos al player correspondiente si lo hay
            if (this.mando1 != 5)
            {
                // Turns the stored number back into its PlayerIndex: 1 gives One and 4 gives Four.
                // A slot without a pad keeps whatever index it had before, but it is marked
                // inactive.
                switch (this.mando1)
                {
                    case 1:
                        GameTrivia.player[0].index = PlayerIndex.One;
                        break;
                    case 2:
                        GameTrivia.player[0].index = PlayerIndex.Two;
                        break;
                    case 3:
                        GameTrivia.player[0].index = PlayerIndex.Three;
                        break;
                    case 4:
                        GameTrivia.player[0].index = PlayerIndex.Four;
                        break;
                }
                numJugadores++;
                GameTrivia.player[0].Activo = true;
            }
            else
            {
                GameTrivia.player[0].Activo = false;
            }
            if (this.mando2 != 5)
            {
                // Slot 2 maps its pad the same way, into player[1].
                switch (this.mando2)
                {
                    case 1:
                        GameTrivia.player[1].index = PlayerIndex.One;
                        break;
                    case 2:
                        GameTrivia.player[1].index = PlayerIndex.Two;
                        break;
                    case 3:
                        GameTrivia.player[1].index = PlayerIndex.Three;
                        break;
                    case 4:
                        GameTrivia.player[1].index = PlayerIndex.Four;
                        break;
                }
                numJugadores++;
                GameTrivia.player[1].Activo = true;
            }
            else
            {
                GameTrivia.player[1].Activo = false;
            }
            if (this.mando3 != 5)
            {
                // Slot 3 maps its pad the same way, into player[2].
                switch (this.mando3)
                {
                    case 1:
                        GameTrivia.player[2].index = PlayerIndex.One;
                        break;
                    case 2:
                        GameTrivia.player[2].index = PlayerIndex.Two;
                        break;
                    case 3:
                        GameTrivia.player[2].index = PlayerIndex.Three;
                        break;
                    case 4:
                        GameTrivia.player[2].index = PlayerIndex.Four;
                        break;
                }
                numJugadores++;
                GameTrivia.player[2].Activo = true;
            }
            else
            {
                GameTrivia.player[2].Activo = false;
            }
            if (this.mando4 != 5)
            {
                // Slot 4 maps its pad the same way, into player[3].
                switch (this.mando4)
                {
                    case 1:
                        GameTrivia.player[3].index = PlayerIndex.One;
                        break;
                    case 2:
                        GameTrivia.player[3].index = PlayerIndex.Two;
                        break;
                    case 3:
                        GameTrivia.player[3].index = PlayerIndex.Three;
                        break;
                    case 4:
                        GameTrivia.player[3].index = PlayerIndex.Four;
                        break;
                }
                numJugadores++;
                GameTrivia.player[3].Activo = true;
            }
            else
            {
                GameTrivia.player[3].Activo = false;
            }

            // Fewer than two pads gives a message.
            if (numJugadores < 2)
            {
                // The message text follows GameTrivia.idioma. With one pad, or none, texto becomes
                // the minimum-players message.
                if (GameTrivia.idioma == "es")
                {
                    texto = "Se necesitan, al menos, dos jugadores para jugar.";
                }
                else
                {
                    texto = "2 players or more are needed to play.";
                }
            }

            //si está activa la versión demo, sólo dejará jugar con 2 personas
            if ((Guide.IsTrialMode) && (numJugadores>2))
            {
                if (GameTrivia.idioma == "es")
                {
                    texto = "En la vesión demo sólo pueden participar\ndos jugadores.";
                }
                else
                {
                    texto = "Three and four players are only available in\nthe full version.";
                }
            }
            if (texto != "")
            {
                // The message box is added for the pad that pressed start. This screen stays
                // underneath it, so the players can change pads and press start again.
                MessageBoxScreen messageBox = new MessageBoxScreen(texto, false);
                ScreenManager.AddScreen(messageBox, e.PlayerIndex);
            }
            else
            {
                // Sets the shared match state to 0 before the gameplay screen is loaded through
                // the loading screen, for the pad that pressed start.
                GameTrivia.partida.estado = 0;
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen());
            }
        }   //fin de "AJugar"

    }
}
