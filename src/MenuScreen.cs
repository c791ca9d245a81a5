using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace trivia
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        #region Fields

        private string menuTitle;

        private int menuNumero;

        private List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index into menuEntries. Up and down wrap it around both ends. With an empty list,
        /// pressing up leaves it at -1.
        /// </summary>
        private int selectedEntry = 0;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        #endregion

        #region Initialization


        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;
            
            // The screen takes 1 s to transition on and 0.5 s to transition off.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Update and Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Moving up from the first entry wraps to the last.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Moving down from the last entry wraps to the first.
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Select is checked before cancel, so if both arrive in the same frame only the
                // selection runs.
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // The pause flag is lowered before OnCancel runs, so an override already sees it
                // false.
                if (GameTrivia.pausa)
                {
                    GameTrivia.pausa = false;
                }
                   OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            try
            {
                // Any exception from the entry's handler is swallowed, and the menu stays as it
                // was.
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            catch (Exception)
            { }
        }

        public int menuNum
        {
            get { return menuNumero; }
            set { menuNumero = value; }
        }

        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
            protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            if (GameTrivia.pausa)
            {
                GameTrivia.pausa = false;
            }
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            if (GameTrivia.pausa)
            {
                GameTrivia.pausa = false;
            }
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only an active screen highlights an entry, so a covered menu shows none
                // selected.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Entries start at a fixed pixel point (726, 295) and stack downward.
            Vector2 position = new Vector2(726f, 182f + 113f);

            // Draw each menu entry in turn.
            spriteBatch.Begin();


            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);
                
                // Each entry is placed below the previous one by its GetHeight, one line of the
                // menu font.
                position.Y += menuEntry.GetHeight(this);


            }

            spriteBatch.End();
        }


        #endregion
    }
}
