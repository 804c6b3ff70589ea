/*
 * An abstract menu screen that holds a list of entries filled in by subclasses, tracks which one
 * is selected, and draws them in a column beside a sliding preview card for the first four
 * choices. LoadContent loads the four card images into their own MenuEntry objects, waits half a
 * second, and starts the menu music only if the screen is active. Update then pauses or resumes
 * that cue as the screen loses or regains focus. HandleInput moves the selection with wraparound,
 * steps a separate seven-value counter that picks a selection sound, and routes select, sound-off,
 * pause and cancel input to virtual hooks. By default every hook except cancel calls the selected
 * entry's own OnSelectEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Flash_Cards
{
    abstract class MenuScreen : GameScreen
    {
        string menuTitle;
        //testing cards
        MenuEntry abcCard , numberCard, colorCard, objectsCard;
        #region Fields

        /// <summary>
        /// The order here is both the top-to-bottom drawing order and the index that selectedEntry
        /// counts.
        /// </summary>
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        /// <summary>
        /// HandleInput wraps it into 0 to Count - 1; with an empty list, pressing up leaves it at
        /// -1.
        /// </summary>
        int selectedEntry = 0;

        /// <summary>
        /// Created in LoadContent only when the screen is active at load time.
        /// </summary>
        Cue musicCue;
        /// <summary>
        /// Moves with the selection but wraps on its own 0 to 6 range, so with any count of entries
        /// other than seven, the sound and the entry drift apart.
        /// </summary>
        int soundCue = 0;
        #endregion
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // All Screens begin transitions on in this implementation
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        public override void LoadContent()
        {
            // The cards come from the game's shared content manager, not from one owned by this
            // screen.
            ContentManager content = ScreenManager.Game.Content;

            //added to introduce testing
            abcCard = new MenuEntry(content.Load<Texture2D>("Images\\abcButton"));
            numberCard = new MenuEntry(content.Load<Texture2D>("Images\\numberButton"));
            colorCard = new MenuEntry(content.Load<Texture2D>("Images\\colorButton"));
            objectsCard = new MenuEntry(content.Load<Texture2D>("Images\\objectsButton"));

            //stops audio lapping itself from clean up of other screens
            System.Threading.Thread.Sleep(500);

            // IsActive is read only once, here, so a screen loaded while covered gets no cue.
            if (IsActive)
            {
                musicCue = AudioManager.GetCue("Menu_Music");
                musicCue.Play();
            }
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Stepping above the first entry wraps to the last one: with five entries, 0
                // becomes 4.
                selectedEntry--;
                soundCue--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
                // This check repeats the branch's own condition, so a count of -1 always becomes
                // 6.
                if (input.IsMenuUp(ControllingPlayer))
                {
                    if (soundCue == -1)
                    {
                        soundCue = 6;
                    }
                }
                if (input.IsMenuDown(ControllingPlayer))
                {
                    if (soundCue == -1)
                    {
                        soundCue = 0;
                    }
                }

                // The cue numbers run opposite to the counter: 0 plays SelectionOver7 and 6 plays
                // SelectionOver1, so moving up from 0 wraps to 6 and plays SelectionOver1.
                switch (soundCue)
                {
                    case (0):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver7");
                        }
                        break;
                    case (1):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver6");
                        }
                        break;
                    case (2):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver5");
                        }
                        break;
                    case (3):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver4");
                        }
                        break;
                    case (4):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver3");
                        }
                        break;
                    case (5):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver2");
                        }
                        break;
                    case (6):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver1");
                        }
                        break;


                }
            }
            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Stepping past the last entry wraps back to the first; up and down pressed in one
                // frame cancel out and leave the selection where it was.
                selectedEntry++;
                soundCue++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
                // If up was also pressed this frame, a count of 7 returns to 6 rather than
                // wrapping to 0, and the down check below then finds 6.
                if (input.IsMenuUp(ControllingPlayer))
                {
                    if (soundCue == 7)
                    {
                        soundCue = 6;
                    }
                }
                if (input.IsMenuDown(ControllingPlayer))
                {
                    if (soundCue == 7)
                    {
                        soundCue = 0;
                    }
                }
                // This is the same table as above: moving down from 6 wraps to 0 and plays
                // SelectionOver7.
                switch (soundCue)
                {
                    case (0):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver7");
                        }
                        break;
                    case (1):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver6");
                        }
                        break;
                    case (2):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver5");
                        }
                        break;
                    case (3):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver4");
                        }
                        break;
                    case (4):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver3");
                        }
                        break;
                    case (5):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver2");
                        }
                        break;
                    case (6):
                        {
                            AudioManager.PlayCue("Menu_SFX_SelectionOver1");
                        }
                        break;


                }
            }


            // Select, sound-off and the two pause checks are separate ifs, so several hooks can
            // run and several confirm sounds can play in one frame.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
            }

            if (input.IsSoundOff(ControllingPlayer, out playerIndex))
            {
                OnSoundOffEntry(selectedEntry, playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
            }
            if (input.PauseCards(ControllingPlayer, out playerIndex))
            {
                OnPauseCards(selectedEntry, playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
            }
            // Cancel is tested only in the else of this check, so it is ignored in any frame where
            // this input fires.
            if (input.PauseCardsMuteSounds(ControllingPlayer, out playerIndex))
            {
                OnPauseCardsMuteSounds(selectedEntry, playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                
                OnCancel(playerIndex);
                AudioManager.PlayCue("Menu_SFX_Back");
            }
        }
        // added virtual methods for menu options
        public virtual void OnSoundOffEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Uses the selectedEntry field, not entryIndex; HandleInput passes the same value, so
            // the two agree there.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }
        public virtual void OnPauseCards(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        public virtual void OnPauseCardsMuteSounds(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }
        protected virtual void OnSelectEntry(
            int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Has the sender and PlayerIndexEventArgs shape of an event handler and forwards to the
        /// virtual OnCancel, so subclass overrides still apply when it is attached to an event.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; (i < menuEntries.Count); i++)
            {
                // An entry shows as selected only while this screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);
                // Every entry is updated each frame, selected or not, with this screen passed in.
                menuEntries[i].Update(this, isSelected, gameTime);
            }

            // The music follows focus: it is paused while another screen is active and resumed
            // once this one is again.
            if (!IsActive)
            {
                if (musicCue.IsPlaying)
                {
                    musicCue.Pause();
                }
            }

            if (IsActive)
            {
                if (musicCue.IsPaused)
                {
                    musicCue.Resume();
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.ScreenFont;

            // Entries start at (150, 150), and each one below sits 40 pixels lower.
            Vector2 position = new Vector2(150, 150);
            //testing new positions
            if (selectedEntry >= 0 && selectedEntry <= 3)
            {
                // Only while one of the first four entries is selected, and once per drawn frame,
                // since this runs in Draw. Each frame nudges a card back by 0.5 on both axes and
                // then pulls it 5% toward (600, 100), so it settles where p = 0.95(p - 0.5) + 0.05
                // * target, which is (590.5, 90.5).
                abcCard.cardEvenPosition.Y += -0.5f;
                abcCard.cardEvenPosition.X += -0.5f;
                abcCard.cardEvenPosition = Vector2.Lerp(abcCard.cardEvenPosition, new Vector2(600f, 100f), 0.05f);

                numberCard.cardEvenPosition.Y += -0.5f;
                numberCard.cardEvenPosition.X += -0.5f;
                numberCard.cardEvenPosition = Vector2.Lerp(numberCard.cardEvenPosition, new Vector2(600f, 100f), 0.05f);

                colorCard.cardEvenPosition.Y += -0.5f;
                colorCard.cardEvenPosition.X += -0.5f;
                colorCard.cardEvenPosition = Vector2.Lerp(colorCard.cardEvenPosition, new Vector2(600f, 100f), 0.05f);

                objectsCard.cardEvenPosition.Y += -0.5f;
                objectsCard.cardEvenPosition.X += -0.5f;
                objectsCard.cardEvenPosition = Vector2.Lerp(objectsCard.cardEvenPosition, new Vector2(600f, 100f), 0.05f);
            }

            // Checked after the drift above, so in a frame where both apply, this one wins. A lerp
            // amount of 1 returns the target itself, so each card jumps straight to (1400, 100)
            // and the 0.5 nudges before it make no difference.
            if (this.ScreenState == ScreenState.TransitionOff)
            {
                abcCard.cardEvenPosition.Y += -0.5f;
                abcCard.cardEvenPosition.X += -0.5f;
                abcCard.cardEvenPosition = Vector2.Lerp(abcCard.cardEvenPosition, new Vector2(1400f, 100f), 1f);

                numberCard.cardEvenPosition.Y += -0.5f;
                numberCard.cardEvenPosition.X += -0.5f;
                numberCard.cardEvenPosition = Vector2.Lerp(numberCard.cardEvenPosition, new Vector2(1400f, 100f), 1f);

                colorCard.cardEvenPosition.Y += -0.5f;
                colorCard.cardEvenPosition.X += -0.5f;
                colorCard.cardEvenPosition = Vector2.Lerp(colorCard.cardEvenPosition, new Vector2(1400f, 100f), 1f);

                objectsCard.cardEvenPosition.Y += -0.5f;
                objectsCard.cardEvenPosition.X += -0.5f;
                objectsCard.cardEvenPosition = Vector2.Lerp(objectsCard.cardEvenPosition, new Vector2(1400f, 100f), 1f);


            }

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // With TransitionPosition 0.5 the square is 0.25, so the column sits 64 pixels left
            // while coming on and 128 pixels left while going off.
            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X -= transitionOffset * 512;

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);
                // Each test matches a single index, so for selectedEntry 0 to 9 exactly one branch
                // runs per entry, and an index above 9 draws nothing. For 0 to 3 the matching card
                // is drawn again after every entry, inside that entry's own Begin and End pair.
                if (selectedEntry >= 0 && selectedEntry <= 0)
                {
                    spriteBatch.Begin();
                    // The entry is drawn before the card, so the card lands on top wherever the
                    // two overlap.
                    menuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(abcCard.card, abcCard.cardEvenPosition, Color.White);

                    spriteBatch.End();
                }

                if (selectedEntry >= 1 && selectedEntry <= 1)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(numberCard.card, numberCard.cardEvenPosition, Color.White);

                    spriteBatch.End();
                }

                if (selectedEntry >= 2 && selectedEntry <= 2)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(colorCard.card, colorCard.cardEvenPosition, Color.White);

                    spriteBatch.End();
                }
                if (selectedEntry >= 3 && selectedEntry <= 3)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(objectsCard.card, objectsCard.cardEvenPosition, Color.White);

                    spriteBatch.End();
                }

                if (selectedEntry >= 4 && selectedEntry <= 4)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                if (selectedEntry >= 5 && selectedEntry <= 5)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                if (selectedEntry >= 6 && selectedEntry <= 6)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                if (selectedEntry >= 7 && selectedEntry <= 7)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                if (selectedEntry >= 8 && selectedEntry <= 8)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                if (selectedEntry >= 9 && selectedEntry <= 9)
                {
                    spriteBatch.Begin();
                    menuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                // Starting from 150, the third entry is drawn at y = 230.
                position.Y += 40f;
            }
        }
    }
}
