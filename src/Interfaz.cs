/*
 * Draws the in-game HUD for a trivia game of up to four players, as an XNA drawable component that
 * reads shared state from static members of GameTrivia. LoadContent counts the active players,
 * loads fonts and textures, and picks the HUD image and the screen slots for the other players'
 * names. That layout is fixed there and not rebuilt later. Each Draw reads the current turn,
 * names, scores, held object and controller index live, so changes made elsewhere during Update
 * appear on the next frame. The current player gets a large shadowed name and score, the others
 * small outlined ones in their slots, plus an object card and a controller icon.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
//soporte para el content
using Microsoft.Xna.Framework.Content;

namespace trivia
{
    /// <summary>
    /// As a DrawableGameComponent it takes part in the game's Update and Draw calls once added to
    /// the game's components. Its content and position fields are filled by LoadContent, so Draw
    /// depends on LoadContent having run first.
    /// </summary>
    public class Interfaz: DrawableGameComponent
    {
        //tamaños para el nombre, los puntos y los turnos de los otros.
        Vector2 tamanoName;
        /// <summary>
        /// Measured size of the current player's score text, used to centre it on its x position in
        /// Draw.
        /// </summary>
        Vector2 tamanoPuntos;
        /// <summary>
        /// Reused for each measurement of another player's name and score. Every use measures just
        /// before drawing, so it never carries a value from one player to the next.
        /// </summary>
        Vector2 tamanoOtra;
        //texturas
        Texture2D hud;
        Texture2D cartelaPremio;
        /// <summary>
        /// Button image shown beside the object name while the held object can be used in the
        /// current game state.
        /// </summary>
        Texture2D botonobjeto;
        //texturas de los mandos
        Texture2D mando1;
        Texture2D mando2;
        Texture2D mando3;
        Texture2D mando4;
        //soporte para el content
        ContentManager content;
        //fuentes
        SpriteFont fuente;
        /// <summary>
        /// Smaller font for the other players' names and scores in the bottom slots. The current
        /// player's name, score and the object name use fuente.
        /// </summary>
        SpriteFont fuenteMini;
        //posiciones de los nombres
        Vector2[] posi;
        /// <summary>
        /// Same slot positions as posi, in the order the slots are filled; a slot with no player is
        /// set to (-1000,-1000), placing it off screen.
        /// </summary>
        Vector2 pos1;
        Vector2 pos2;
        Vector2 pos3;
        //necesario para saber la cantida de jugadores y en consecuencia cambiar el hud
        int numJug = 0;
        //Texto del nombre del objeto
        string textoObjeto;
        //color del texto objeto
        Color colorObjeto = Color.White;
        //control para saber si el turno ha cambia en el DRAW ya que el turno cambia en update;
        int turnoSiguiente;


        //spritebatch para las imagenes
        SpriteBatch spriteBatch;

        /// <summary>
        /// Only builds a ContentManager on the game's services. Every asset is loaded later in
        /// LoadContent, through the new ContentManager that method assigns to the same field.
        /// </summary>
        public Interfaz(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services);
        }

        public override void Initialize()
        {
            // In an XNA DrawableGameComponent, base.Initialize is the call that leads to
            // LoadContent. GameTrivia.player must therefore hold its four Activo flags before this
            // component is initialized, or the HUD layout will be chosen from stale flags.
            base.Initialize();
        }

        /// <summary>
        /// Runs once when the component loads content. The HUD image and slot layout it picks stay
        /// in use for the rest of the component's life, even if players later become active or
        /// inactive.
        /// </summary>
        protected override void LoadContent()
        {
            //comprobamos el numero de jugadores para saber el hud a usar
            for (int i = 0; i <= 3; i++)
            {
                // Scans the fixed four player slots, indices 0 to 3; GameTrivia.player must have
                // at least four entries.
                if (GameTrivia.player[i].Activo)
                {
                    numJug++;
                }
            }
            // Three slots are enough because at most three players other than the one whose turn
            // it is are shown.
            posi = new Vector2[3];
            // All asset paths below include the "Content/" folder prefix. A missing asset makes
            // Load throw, which stops loading here.
            content = new ContentManager(base.Game.Services);
            //fuente
            fuente = content.Load<SpriteFont>("Content/gamefont2");
            fuenteMini = content.Load<SpriteFont>("Content/gamefontMiniPlus");
            //carga de los mandos
            if (GameTrivia.bigButton)
            {
                // GameTrivia.bigButton picks the "b" set of controller icons instead of the normal
                // set. Draw uses whichever set is loaded here without checking the flag again.
                mando1 = content.Load<Texture2D>("Content/interfaz/mando1b");
                mando2 = content.Load<Texture2D>("Content/interfaz/mando2b");
                mando3 = content.Load<Texture2D>("Content/interfaz/mando3b");
                mando4 = content.Load<Texture2D>("Content/interfaz/mando4b");
            }
            else
            {
                mando1 = content.Load<Texture2D>("Content/interfaz/mando1");
                mando2 = content.Load<Texture2D>("Content/interfaz/mando2");
                mando3 = content.Load<Texture2D>("Content/interfaz/mando3");
                mando4 = content.Load<Texture2D>("Content/interfaz/mando4");
            }

            //hud y posiciones
            int jugadoresActivos = 0;

            // This count alone chooses the layout below; numJug holds the same number, counted by
            // the loop at the top.
            for (int i = 0; i <= 3; i++ )
            {
                if (GameTrivia.player[i].Activo)
                {
                    jugadoresActivos++;
                }
            }
        // With four active players, three others are shown and fill posi[0], posi[1] and posi[2]
        // at x 436, 659 and 887. They are filled left to right in player index order.
        if (jugadoresActivos == 4)
        {
            hud = content.Load<Texture2D>("Content/interfaz/interfaz");
            posi[0] = new Vector2(436, 626);
            posi[1] = new Vector2(659, 626);
            posi[2] = new Vector2(887, 626);
            pos1 = new Vector2(436, 626);
            pos2 = new Vector2(659, 626);
            pos3 = new Vector2(887, 626);
        }
        else if (jugadoresActivos == 3)
        {
            // With three active players only two others are shown, so they use posi[0] and
            // posi[1], the left (436) and right (887) slots. The centre slot at 659 sits in
            // posi[2], which only a third name would reach.
            hud = content.Load<Texture2D>("Content/interfaz/interfaz3");
            posi[0] = new Vector2(436, 626);
            posi[2] = new Vector2(659, 626);
            posi[1] = new Vector2(887, 626);
            pos1 = new Vector2(436, 626);
            pos2 = new Vector2(887, 626);
            pos3 = new Vector2(-1000, -1000);
        }
        else
        {
            // Covers two players and any smaller count. The one other player goes to posi[0], the
            // centre slot at x 659. With a single active player nothing reaches posi at all.
            hud = content.Load<Texture2D>("Content/interfaz/interfaz2");
            posi[0] = new Vector2(659, 626);
            posi[1] = new Vector2(436, 626);
            posi[2] = new Vector2(887, 626);
            pos1 = new Vector2(659, 626);
            pos2 = new Vector2(-1000, -1000);
            pos3 = new Vector2(-1000, -1000);
            }
            //objetos
            cartelaPremio = content.Load<Texture2D>("Content/interfaz/cartelaObjeto");
            botonobjeto = content.Load<Texture2D>("Content/interfaz/ObjetoBoton");

        }

        public override void Update(GameTime gameTime)
        {
            // No HUD state changes here. The turn and scores are changed elsewhere during Update,
            // and Draw reads them fresh each frame.
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The SpriteBatch is created lazily on the first Draw, once the graphics device from
            // GameTrivia is available, and then reused; a draw that fails drops it, since it may
            // be left begun.
            if (spriteBatch == null)
                spriteBatch = new SpriteBatch(GameTrivia.graphics.GraphicsDevice);
            // Everything from Begin to End sits inside the try, so a failure while drawing any
            // part of the HUD skips End and goes to the catch.
            try
            {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

                // The HUD is drawn only while partida.estado is above 1 and not 8 and the game is
                // not paused. In any other state the batch is begun and ended with nothing drawn.
                if (GameTrivia.partida.estado > 1 && GameTrivia.partida.estado != 8 && !GameTrivia.pausa)
                {
            //calculamos el tamaño de los nombres y los puntos para ajustarlos en pantalla
            tamanoName = fuente.MeasureString(GameTrivia.player[GameTrivia.partida.turno].Nombre);
            // Both sizes are measured every frame because the turn, and with it the name and score
            // shown, can change between frames.
            tamanoPuntos = fuente.MeasureString(GameTrivia.player[GameTrivia.partida.turno].Puntos.ToString());
                    spriteBatch.Draw(hud, new Vector2(95, 516), Color.White);
                    // Each text is drawn twice: black first at a point 2 pixels right and 2 down,
                    // then white on top, giving a drop shadow. Subtracting half the measured width
                    // centres the text. For a name 100 pixels wide, black starts at x 550 and
                    // white at x 548, both centred near 600.
                    spriteBatch.DrawString(fuente, GameTrivia.player[GameTrivia.partida.turno].Nombre, new Vector2(600 - (tamanoName.X / 2), 564), Color.Black);
                    spriteBatch.DrawString(fuente, GameTrivia.player[GameTrivia.partida.turno].Nombre, new Vector2(598 - (tamanoName.X / 2), 562), Color.White);
                    // The score uses the same shadow pattern, centred near x 852. For example, a
                    // score 40 pixels wide has its black copy at x 834 and its white copy at x
                    // 832.
                    spriteBatch.DrawString(fuente, GameTrivia.player[GameTrivia.partida.turno].Puntos.ToString(), new Vector2(854 - (tamanoPuntos.X / 2), 564), Color.Black);
                    spriteBatch.DrawString(fuente, GameTrivia.player[GameTrivia.partida.turno].Puntos.ToString(), new Vector2(852 - (tamanoPuntos.X / 2), 562), Color.White);
                    //dibujamos el nombre de los otros jugadores
                    int ii = 0;
                    //jugador 1
                    if (GameTrivia.partida.turno != 0 && GameTrivia.player[0].Activo)
                    {
                        //medimos el texto para saber el tamaño y poder ajustarlo a la posición
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[0].Nombre);
                        //dibujamos el texto
                        //hacemos el borde
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        // Other active players are drawn in index order, skipping the one whose
                        // turn it is; ii counts those already drawn, so each takes the next posi
                        // entry. Example: three active players 0, 1 and 2 with turno 1 puts player
                        // 0 at posi[0] (x 436) and player 2 at posi[1] (x 887). The black copies
                        // on these lines sit at all eight one-pixel offsets around the point,
                        // making an outline for the white copy drawn last.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //medimos y dibujamos los puntos
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[0].Puntos.ToString());
                        // The score sits 92 pixels right of the slot's centre and gets the same
                        // eight-offset outline as the name. For example, a 20-pixel-wide score in
                        // the slot at x 436 is centred at 528, so it starts at x 518.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[0].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //incrementamos la posicion del array para pasar al siguiente
                        ii++;
                    }
                    //jugador 2
                    if (GameTrivia.partida.turno != 1 && GameTrivia.player[1].Activo)
                    {
                        //medimos el texto para saber el tamaño y poder ajustarlo a la posición
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[1].Nombre);
                        //dibujamos el texto
                        //hacemos el borde
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        // Player 1 lands in posi[0] if player 0 was not drawn, being inactive or
                        // on turn, and in posi[1] if it was. Name and score are laid out exactly
                        // as for player 0.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //medimos y dibujamos los puntos
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[1].Puntos.ToString());
                        // The order of the eight black offsets differs from the name's order, but
                        // all eight are still drawn before the white copy, so the outline is the
                        // same.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[1].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //incrementamos la posicion del array para pasar al siguiente
                        ii++;
                    }
                    //jugador 3
                    if (GameTrivia.partida.turno != 2 && GameTrivia.player[2].Activo)
                    {
                        //medimos el texto para saber el tamaño y poder ajustarlo a la posición
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[2].Nombre);
                        //dibujamos el texto
                        //hacemos el borde
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        // By this point ii can be 0, 1 or 2, depending on how many of players 0
                        // and 1 were drawn. Player 2 takes whichever slot that count points to.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //medimos y dibujamos los puntos
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[2].Puntos.ToString());
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[2].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //incrementamos la posicion del array para pasar al siguiente
                        ii++;
                    }
                    //jugador 4
                    if (GameTrivia.partida.turno != 3 && GameTrivia.player[3].Activo)
                    {
                        //medimos el texto para saber el tamaño y poder ajustarlo a la posición
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[3].Nombre);
                        //dibujamos el texto
                        //hacemos el borde
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        // In a four-player game with turno below 3, ii is 2 here, so player 3
                        // always takes the last entry of posi. If it is player 3's turn, this
                        // block is skipped.
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Nombre, new Vector2(posi[ii].X - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //medimos y dibujamos los puntos
                        tamanoOtra = fuenteMini.MeasureString(GameTrivia.player[3].Puntos.ToString());
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 + 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y + 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - 1 - tamanoOtra.X / 2, posi[ii].Y - 1), Color.Black);
                        spriteBatch.DrawString(fuenteMini, GameTrivia.player[3].Puntos.ToString(), new Vector2(posi[ii].X + 92 - tamanoOtra.X / 2, posi[ii].Y), Color.White);
                        //incrementamos la posicion del array para pasar al siguiente
                        ii++;
                    }
                    /*----/-/-/-/-/-/-//-/-/-/HUD OBJETOS /-/-/-/-/-/-******---**/

                    if (GameTrivia.player[GameTrivia.partida.turno].Objeto > 0)
                    {
                        // Shown only while the current player's Objeto is above 0. It is drawn at
                        // the top of the screen, behind the button and object name drawn next.
                        spriteBatch.Draw(cartelaPremio, new Vector2(81, 0), Color.White);
                        //comprobamos si el objeto está siendo seleccionado
                        if (GameTrivia.partida.usaObjeto)
                        {
                            // Yellow marks the object name while partida.usaObjeto is set;
                            // otherwise it stays white. The field is reset every frame the card is
                            // drawn, so the colour never lags behind the flag.
                            colorObjeto = Color.Yellow;
                        }
                        else
                        {
                            colorObjeto = Color.White;
                        }
                        //dependiendo de GameTrivia.player[GameTrivia.partida.turno].Objeto dibujamos un objeto diferente

                        switch (GameTrivia.player[GameTrivia.partida.turno].Objeto)
                        {
                            // Objects 1 to 6 follow one pattern: a Spanish name, replaced by an
                            // English one when GameTrivia.idioma is anything other than "es", and
                            // the use button shown only while partida.estado is 2.
                            case 1:
                                textoObjeto = "Cambio de posición";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "Shift";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    // Every object draws the same button at (499,53), next to the
                                    // name text drawn at (546,42).
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 2:
                                textoObjeto = "Al revés todos";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "Backwards";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 3:
                                textoObjeto = "Doble tirada";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "2xThrow";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 4:
                                textoObjeto = "Roba X2";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "Steal x2";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 5:
                                textoObjeto = "Quitar";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "Remove";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 6:
                                textoObjeto = "Gana X2";
                                //comprobamos idioma
                                if (GameTrivia.idioma != "es")
                                {
                                    //ingles
                                    textoObjeto = "Gain x2";
                                }
                                //pintamos boton
                                if (GameTrivia.partida.estado == 2)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                            case 7:
                                // Object 7 has a single text used for every language. Its button
                                // appears in estado 4 rather than estado 2, unlike objects 1 to 6.
                                textoObjeto = "50%";
                                //pintamos boton
                                if (GameTrivia.partida.estado == 4)
                                {
                                    spriteBatch.Draw(botonobjeto, new Vector2(499, 53), Color.White);
                                }
                                break;
                        }
                        //dibujamos el nombre del objeto
                        spriteBatch.DrawString(fuente, textoObjeto, new Vector2(546, 42), colorObjeto);
                    }
                    // Picks the controller icon from the current player's PlayerIndex and draws it
                    // at (572,515), over the HUD image. Only indexes One to Four have a case, so
                    // any other value draws no icon.
                    switch (GameTrivia.player[GameTrivia.partida.turno].index)
                    {
                        case PlayerIndex.One:
                            spriteBatch.Draw(mando1, new Vector2(572, 515), Color.White);
                            break;
                        case PlayerIndex.Two:
                            spriteBatch.Draw(mando2, new Vector2(572, 515), Color.White);
                            break;
                        case PlayerIndex.Three:
                            spriteBatch.Draw(mando3, new Vector2(572, 515), Color.White);
                            break;
                        case PlayerIndex.Four:
                            spriteBatch.Draw(mando4, new Vector2(572, 515), Color.White);
                            break;
                    }
                }
                // End is reached only when every draw call succeeded. base.Draw then runs the base
                // component's drawing after the HUD.
                spriteBatch.End();
                base.Draw(gameTime);
            }
            catch (Exception e)
            {
                // Debug.WriteLine output appears only in builds compiled with DEBUG defined.
                // Whatever this frame had drawn is lost, and the next Draw builds a new
                // SpriteBatch from GameTrivia.graphics before drawing again.
                Debug.WriteLine(e);
                spriteBatch.Dispose();
                spriteBatch = null;
            }
        }
            
    }
}
