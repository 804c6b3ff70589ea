using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of both input devices, and implements query
    /// methods for high level input actions such as "move up through the menu"
    /// or "pause the game". It also carries the card options chosen on the main
    /// menu to the card screens.
    /// </summary>
    class InputState
    {
        #region Fields

        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// True where the pad was connected on the previous update, so a pad that is
        /// missing now has just been unplugged.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        /// <summary>
        /// Card option: each card waits for the A button. Set by PauseCards and
        /// PauseCardsMuteSounds, cleared by a plain menu select outside the pause menus.
        /// </summary>
        public bool pauseSound;

        /// <summary>
        /// Card option: the voices are muted and the gameplay music plays. Set by IsSoundOff
        /// and PauseCardsMuteSounds, cleared by a plain menu select outside the pause menus.
        /// </summary>
        public bool soundIsNowOff;

        /// <summary>
        /// Where the gamepads are read. A test hands in its own states here, as a pad would.
        /// </summary>
        internal static Func<PlayerIndex, GamePadState> ReadGamePad = GamePad.GetState;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = ReadGamePad((PlayerIndex)i);

                GamePadWasConnected[i] = LastGamePadStates[i].IsConnected;
            }
        }

        /// <summary>
        /// Helper for checking if a key was newly pressed during this update. The
        /// controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a keypress
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer,
                                            out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Helper for checking if a button was newly pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                                     out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Checks for a "menu select" input action: Space or Enter, or the A or Start
        /// button. It starts the cards with their voices on, so it clears both card options.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            bool select = IsPauseMenuSelect(controllingPlayer, out playerIndex);

            if (select)
            {
                pauseSound = false;
                soundIsNowOff = false;
            }

            return select;
        }

        /// <summary>
        /// Checks for a select in a pause menu: the keys and buttons of IsMenuSelect, but the
        /// card options chosen on the main menu stay for the rest of the run.
        /// </summary>
        public bool IsPauseMenuSelect(PlayerIndex? controllingPlayer,
                                      out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu cancel" input action: Escape or the Back button.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "cancel" of a message box: Escape or Backspace, or the B or
        /// Back button.
        /// </summary>
        public bool IsBoxCancel(PlayerIndex? controllingPlayer,
                                out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu up" input action: the Up key, the D-pad or the left stick.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu down" input action: the Down key, the D-pad or the left stick.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "pause the game" input action: Escape, or the Back or Start button.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Card option "sound off": the S key or the X button. The voices are muted
        /// and the gameplay music plays.
        /// </summary>
        public bool IsSoundOff(PlayerIndex? controllingPlayer,
                               out PlayerIndex playerIndex)
        {
            bool soundOff = IsNewKeyPress(Keys.S, controllingPlayer, out playerIndex) ||
                            IsNewButtonPress(Buttons.X, controllingPlayer, out playerIndex);

            if (soundOff)
            {
                soundIsNowOff = true;
                pauseSound = false;
            }

            return soundOff;
        }

        /// <summary>
        /// Card option "pause cards": the P key or the Y button. Each card waits
        /// for the A button.
        /// </summary>
        public bool PauseCards(PlayerIndex? controllingPlayer,
                               out PlayerIndex playerIndex)
        {
            bool pause = IsNewKeyPress(Keys.P, controllingPlayer, out playerIndex) ||
                         IsNewButtonPress(Buttons.Y, controllingPlayer, out playerIndex);

            if (pause)
            {
                pauseSound = true;
                soundIsNowOff = false;
            }

            return pause;
        }

        /// <summary>
        /// Card option "pause cards and mute sounds": the M key or the B button.
        /// </summary>
        public bool PauseCardsMuteSounds(PlayerIndex? controllingPlayer,
                                         out PlayerIndex playerIndex)
        {
            bool pauseMute = IsNewKeyPress(Keys.M, controllingPlayer, out playerIndex) ||
                             IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);

            if (pauseMute)
            {
                pauseSound = true;
                soundIsNowOff = true;
            }

            return pauseMute;
        }

        /// <summary>
        /// Checks for "continue" in the mini games: Space, Enter or Z, or the A button.
        /// </summary>
        public bool ContinuePressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Z, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for "exit" in the mini games: X or Backspace, or the B button.
        /// </summary>
        public bool ExitPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.X, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }

        #endregion
    }
}
