/*
 * Lets the player rebind the keyboard keys kept in Game1.CurrentData through a two-step menu.
 * mainUpdate either moves the selection over the nine action rows plus BACK, or, once OK picks a
 * row, sets waitingForKey and watches for the next newly pressed key, which setKey writes into the
 * save data. mainDraw reads each binding back through getKey and shows PRESS A KEY on the row
 * being rebound. Reset clears the waiting flag so the screen always opens in menu mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    /// <summary>
    /// Rebinds the nine Keys_Win_* keys: choose one, then press the new key (Escape keeps the old
    /// one). Back returns to PC Options.
    /// </summary>
    public class GameState_KeyConfig : GameState
    {
        /// <summary>
        /// Row labels; the position of each must match the case of the same index in getKey and
        /// setKey.
        /// </summary>
        private static readonly string[] NAMES = { "JUMP", "SLOW TIME", "SWITCH LEFT", "SWITCH RIGHT", "SECONDARY FIRE", "UP", "DOWN", "LEFT", "RIGHT" };

        private static GameState_KeyConfig instance;

        private bool waitingForKey = false;

        private GameState_KeyConfig(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_KeyConfig GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_KeyConfig(Game1.GetInstance());
            }
            return instance;
        }

        public override void Reset()
        {
            waitingForKey = false;
            base.Reset();
        }

        /// <summary>
        /// Maps a row to its binding: indices 0..7 have their own case, and every other index, here
        /// only 8, falls to Keys_Win_Right.
        /// </summary>
        private static Keys getKey(int index)
        {
            SaveGameData data = Game1.CurrentData;
            switch (index)
            {
                case 0: return data.Keys_Win_Jump;
                case 1: return data.Keys_Win_SlowTime;
                case 2: return data.Keys_Win_SwitchLeft;
                case 3: return data.Keys_Win_SwitchRight;
                case 4: return data.Keys_Win_SecondaryFire;
                case 5: return data.Keys_Win_Up;
                case 6: return data.Keys_Win_Down;
                case 7: return data.Keys_Win_Left;
                default: return data.Keys_Win_Right;
            }
        }

        /// <summary>
        /// Writes straight into the shared save data; no check rejects a key already bound to
        /// another row, so two actions can share one key.
        /// </summary>
        private static void setKey(int index, Keys key)
        {
            SaveGameData data = Game1.CurrentData;
            switch (index)
            {
                case 0: data.Keys_Win_Jump = key; break;
                case 1: data.Keys_Win_SlowTime = key; break;
                case 2: data.Keys_Win_SwitchLeft = key; break;
                case 3: data.Keys_Win_SwitchRight = key; break;
                case 4: data.Keys_Win_SecondaryFire = key; break;
                case 5: data.Keys_Win_Up = key; break;
                case 6: data.Keys_Win_Down = key; break;
                case 7: data.Keys_Win_Left = key; break;
                default: data.Keys_Win_Right = key; break;
            }
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            if (waitingForKey)
            {
                // A key counts only when it is down now and was up in the previous frame, so the
                // OK key still held from choosing the row is not taken as the new binding; the
                // first such key in GetPressedKeys order wins.
                foreach (Keys key in Game1.kbs.GetPressedKeys())
                {
                    if (Game1.pkbs.IsKeyUp(key))
                    {
                        // Escape ends the wait with the old binding kept.
                        if (key != Keys.Escape)
                        {
                            setKey(menuItem, key);
                        }
                        waitingForKey = false;
                        MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
                        break;
                    }
                }
                // While waiting, nothing below runs, so arrows, OK and Back cannot move or leave
                // the menu until a key arrives.
                return;
            }

            moveSelection(NAMES.Length + 1);
            // Rows 0..8 start a rebind; row 9 (BACK) and MenuBack from any row return to PC
            // Options.
            if (MenuOK && menuItem < NAMES.Length)
            {
                waitingForKey = true;
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
            }
            else if (MenuOK || MenuBack)
            {
                game.ChangeGameState(GameState_PCOptions.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            string[] items = new string[NAMES.Length + 1];
            for (int i = 0; i < NAMES.Length; i++)
            {
                items[i] = NAMES[i] + "  " + (waitingForKey && i == menuItem ? "PRESS A KEY" : getKey(i).ToString());
            }
            items[NAMES.Length] = "BACK";
            drawMenu(spriteBatch, "KEY CONFIG", items);
        }
    }
}
