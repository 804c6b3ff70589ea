/*
 * Base menu screen for the mini-game selector: derived screens fill MiniGameMenuEntries in their
 * constructors, and this class moves the highlighted index with up and down input, plays one of
 * seven selection cues on each move, and passes a confirm press to the highlighted entry.
 * LoadContent picks either trial or full preview textures for three demo cards and starts the menu
 * music. Update pauses and resumes that music as the screen loses and regains focus. Draw slides
 * the preview cards toward a fixed spot and lays the entries out in a column that slides in from
 * the left during transitions.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
namespace Flash_Cards
{
    /// <summary>
    /// Abstract: a concrete menu supplies the title and the entries, and may override
    /// OnSelectEntry.
    /// </summary>
    abstract class MiniGameMenuScreen : GameScreen
    {
        string menuTitle;

        /// <summary>
        /// The demo card, used for showing the cards in the main menu.
        /// </summary>
        MiniGameMenuEntry demoCard;

        /// <summary>
        /// The demo card two, used for showing the cards in the main menu.
        /// </summary>
        MiniGameMenuEntry demoCardTwo;

        /// <summary>
        /// The demo card three, used for showing the cards in the main menu.
        /// </summary>
        MiniGameMenuEntry demoCardThree;
        /// <summary>
        /// Exposes the same list instance that Update, HandleInput and Draw iterate, so entries
        /// added by a derived constructor are the ones navigated and drawn. Their order sets both
        /// the on-screen order and the meaning of selectedEntry.
        /// </summary>
        protected IList<MiniGameMenuEntry> MiniGameMenuEntries
        {
            get { return miniGameMenuEntries; }
        }

        /// <summary>
        /// Created in LoadContent only when the screen is active at that moment. It is then paused,
        /// resumed, stopped and disposed by the other methods.
        /// </summary>
        Cue musicCue;
        List<MiniGameMenuEntry> miniGameMenuEntries = new List<MiniGameMenuEntry>();

        /// <summary>
        /// Index of the highlighted entry in miniGameMenuEntries; the wrap-around in HandleInput
        /// keeps it within 0..Count-1.
        /// </summary>
        int selectedEntry = 0;

        /// <summary>
        /// A separate counter for the selection sound that cycles through 0..6 no matter how many
        /// entries exist. A value of 0 plays SelectionOver7 and a value of 6 plays SelectionOver1.
        /// </summary>
        int soundCue = 0;

        public MiniGameMenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // The transition takes half a second in each direction.
            TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // Guide.IsTrialMode chooses between the trial and full preview textures. Each texture
            // is wrapped in a MiniGameMenuEntry so that Draw can use its card and
            // cardEvenPosition.
            if (Guide.IsTrialMode)
            {
                //This loads the demo card.  It shows what the mini game will look like in the select screen.
                demoCard = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\trialdemoCard"));
                demoCardTwo = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\trialdemoCardTwo"));
                demoCardThree = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\trialdemoCardThree"));
            }

            else
            {
                //This loads the demo card.  It shows what the mini game will look like in the select screen.
                demoCard = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\demoCard"));
                demoCardTwo = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\demoCardTwo"));
                demoCardThree = new MiniGameMenuEntry(content.Load<Texture2D>(@"Images\demoCardThree"));
            }


            // Music starts only if the screen is already active when its content loads.
            if (IsActive)
            {
                musicCue = AudioManager.GetCue("Menu_Music");
                musicCue.Play();
            }
        }

        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Moving up wraps the index from the first entry to the last, so with six entries
                // 0 becomes 5.
                selectedEntry--;
                soundCue--;

                if (selectedEntry < 0)
                    selectedEntry = miniGameMenuEntries.Count - 1;


                // The sound counter wraps on its own: from -1 it jumps to 6, so one press up from
                // 0 plays SelectionOver1.
                if (input.IsMenuUp(ControllingPlayer) && soundCue == -1)
                {
                    soundCue = 6;
                }

                if (input.IsMenuDown(ControllingPlayer) && soundCue == -1)
                {
                    soundCue = 0;
                }

                // Only one of these cues plays for any value from 0 to 6.
                if (soundCue == 0)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver7");
                }

                if (soundCue == 1)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver6");
                }

                if (soundCue == 2)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver5");
                }

                if (soundCue == 3)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver4");
                }

                if (soundCue == 4)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver3");
                }

                if (soundCue == 5)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver2");
                }

                if (soundCue == 6)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver1");
                }
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Moving down wraps the index from the last entry back to 0.
                selectedEntry++;
                soundCue++;

                if (selectedEntry >= miniGameMenuEntries.Count)
                    selectedEntry = 0;

                // This check runs only if up is also held in the same frame, and then 7 becomes 6
                // instead of 0.
                if (input.IsMenuUp(ControllingPlayer) && soundCue == 7)
                {
                    soundCue = 6;
                }

                // On a plain down press the counter wraps from 7 back to 0, so pressing down from
                // 6 plays SelectionOver7.
                if (input.IsMenuDown(ControllingPlayer) && soundCue == 7)
                {
                    soundCue = 0;
                }

                if (soundCue == 0)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver7");
                }

                if (soundCue == 1)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver6");
                }

                if (soundCue == 2)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver5");
                }

                if (soundCue == 3)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver4");
                }

                if (soundCue == 4)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver3");
                }

                if (soundCue == 5)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver2");
                }

                if (soundCue == 6)
                {
                    AudioManager.PlayCue("Menu_SFX_SelectionOver1");
                }
            }

            PlayerIndex playerIndex;

            // Accept or cancel the menu?
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The entry's selection runs first. Then the confirm cue plays, and the menu music
                // is stopped at once and disposed.
                OnSelectEntry(selectedEntry, playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
                musicCue.Stop(AudioStopOptions.Immediate);
                musicCue.Dispose();
            }

          
        }


        /// <summary>
        /// Passes the choice to the highlighted entry's OnSelectEntry, the same as OnSelectEntry
        /// below.
        /// </summary>
        public virtual void OnSoundOffEntry(int entryIndex, PlayerIndex playerIndex)
        {

            miniGameMenuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }


        /// <summary>
        /// Called from HandleInput on a confirm press. It passes the confirming player's index to
        /// the OnSelectEntry of the highlighted entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {

            miniGameMenuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }


        #region Update and Draw

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first. Then each entry is told whether it is highlighted, and
            // no entry counts as highlighted while the screen is inactive.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < miniGameMenuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == selectedEntry);

                miniGameMenuEntries[i].Update(this, isSelected, gameTime);
            }

            // The music pauses while the screen is inactive and resumes from the same point once
            // it is active again.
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


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            SpriteFont font = this.ScreenManager.ScreenFont;


            // Position of the menu
            Vector2 position = new Vector2(150, 150);

            // For selectedEntry 0..4, all three preview cards drift each frame. Each first moves
            // 0.5 px up and left, then covers 5% of the remaining distance to (600,100), so the
            // cards ease in and settle near that point.
            if (!(this.selectedEntry < 0 || this.selectedEntry > 4))
            {
                demoCard.cardEvenPosition.Y += -0.5f;
                demoCard.cardEvenPosition.X += -0.5f;
                Vector2 screenPosition = new Vector2(600, 100);
                demoCard.cardEvenPosition = Vector2.Lerp(demoCard.cardEvenPosition, screenPosition, 0.05f);


                demoCardTwo.cardEvenPosition.Y += -0.5f;
                demoCardTwo.cardEvenPosition.X += -0.5f;
                demoCardTwo.cardEvenPosition = Vector2.Lerp(demoCardTwo.cardEvenPosition, screenPosition, 0.05f);


                demoCardThree.cardEvenPosition.Y += -0.5f;
                demoCardThree.cardEvenPosition.X += -0.5f;
                demoCardThree.cardEvenPosition = Vector2.Lerp(demoCardThree.cardEvenPosition, screenPosition, 0.05f);
            }

            // While transitioning off, a lerp amount of 1 lands each card at (1400,100). This
            // overrides the 0.5 px step just before it, so the cards sit off to the right.
            if (this.ScreenState == ScreenState.TransitionOff)
            {
                demoCard.cardEvenPosition.Y += -0.5f;
                demoCard.cardEvenPosition.X += -0.5f;
                Vector2 screenPosition = new Vector2(1400, 100);
                demoCard.cardEvenPosition = Vector2.Lerp(demoCard.cardEvenPosition, screenPosition, 1f);

                demoCardTwo.cardEvenPosition.Y += -0.5f;
                demoCardTwo.cardEvenPosition.X += -0.5f;
                demoCardTwo.cardEvenPosition = Vector2.Lerp(demoCardTwo.cardEvenPosition, screenPosition, 1f);


                demoCardThree.cardEvenPosition.Y += -0.5f;
                demoCardThree.cardEvenPosition.X += -0.5f;
                demoCardThree.cardEvenPosition = Vector2.Lerp(demoCardThree.cardEvenPosition, screenPosition, 1f);
            }

            // Squaring TransitionPosition eases the slide. At 0.5 the factor is 0.25, which moves
            // the column 64 px left while transitioning on and 128 px otherwise. At 0 the column
            // sits at x = 150.
            float transitionOffset = (float)System.Math.Pow(TransitionPosition, 2);

            if (this.ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X -= transitionOffset * 512;

            // Draw each menu entry in turn.
            for (int i = 0; i < miniGameMenuEntries.Count; i++)
            {
                MiniGameMenuEntry miniGameMenuEntry = miniGameMenuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                // For selectedEntry 0..5, each entry is drawn inside exactly one of the following
                // blocks, each with its own Begin and End. Blocks 0 to 3 also draw a preview card
                // on top: demoCard for 0, demoCardTwo for 1, and demoCardThree for 2 and 3. Blocks
                // 4 and 5 draw only the entry. Because this is inside the loop, the card is drawn
                // once per entry at the same place.
                if (!(this.selectedEntry < 0 || this.selectedEntry > 0))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(demoCard.card, demoCard.cardEvenPosition, Color.White);
                    spriteBatch.End();
                }


                if (!(this.selectedEntry < 1 || this.selectedEntry > 1))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(demoCardTwo.card, demoCardTwo.cardEvenPosition, Color.White);
                    spriteBatch.End();
                }


                if (!(this.selectedEntry < 2 || this.selectedEntry > 2))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(demoCardThree.card, demoCardThree.cardEvenPosition, Color.White);
                    spriteBatch.End();
                }

                if (!(this.selectedEntry < 3 || this.selectedEntry > 3))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.Draw(demoCardThree.card, demoCardThree.cardEvenPosition, Color.White);
                    spriteBatch.End();
                }

                if (!(this.selectedEntry < 4 || this.selectedEntry > 4))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);
                    spriteBatch.End();
                }

                if (!(this.selectedEntry < 5 || this.selectedEntry > 5))
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    miniGameMenuEntry.Draw(this, position, isSelected, gameTime);

                    spriteBatch.End();
                }

                // Move down for the next entry the size of this entry.
                position.Y += 40;
            }
        }
        #endregion
    }
}
