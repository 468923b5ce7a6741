/*
 * Pause-menu overlay with three rows: Weapon1, Weapon2 and BACK. The cursor moves over the rows,
 * and left, right or OK on a weapon row steps that slot through the owned weapons, a list rebuilt
 * from the save flags on each read; the result is written straight into Game1.CurrentData and the
 * HUD is told. BACK or cancel swaps the pause menu back in as the parent's overlay rather than
 * closing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Opened from the pause menu: left and right pick Weapon1 and Weapon2 among the owned
    /// weapons. Back returns to the pause menu.
    /// </summary>
    public class MiniGameState_WeaponSelect : MiniGameState
    {
        private static MiniGameState_WeaponSelect instance;

        private int itemSelected = 0;

        private MiniGameState_WeaponSelect(Game1 game)
            : base(game)
        {
        }

        public static MiniGameState_WeaponSelect GetInstance()
        {
            if (instance == null)
            {
                instance = new MiniGameState_WeaponSelect(Game1.GetInstance());
            }
            return instance;
        }

        /// <summary>
        /// The owned weapons, in WeaponType order.
        /// </summary>
        public List<WeaponType> OwnedWeapons
        {
            get
            {
                // Index i of WeaponsOwned is read as WeaponType i, so the flags must follow the
                // enum order.
                List<WeaponType> owned = new List<WeaponType>();
                for (int i = 0; i < Game1.CurrentData.WeaponsOwned.Length; i++)
                {
                    if (Game1.CurrentData.WeaponsOwned[i])
                    {
                        owned.Add((WeaponType)i);
                    }
                }
                return owned;
            }
        }

        public override void Reset(GameState parent)
        {
            // Each opening starts on the Weapon1 row.
            itemSelected = 0;
            base.Reset(parent);
        }

        public override void updateBackground(GameTime gameTime)
        {
            // Base input runs first, so a cursor move in the same frame changes which row left or
            // right acts on.
            base.updateBackground(gameTime);
            // Row 2 is BACK, which has no value to cycle. Left wins when both directions are
            // pressed.
            if (itemSelected < 2 && (GameState.MenuLeft || GameState.MenuRight))
            {
                cycle(GameState.MenuLeft ? -1 : 1);
            }
        }

        private void cycle(int step)
        {
            List<WeaponType> owned = OwnedWeapons;
            WeaponType current = itemSelected == 0 ? Game1.CurrentData.Weapon1 : Game1.CurrentData.Weapon2;
            // Wraps both ways: with owned [A, B, C] and B current, step -1 gives (1 - 1 + 3) % 3 =
            // 0, so A. A current weapon not in the list has index -1, so step 1 picks the first
            // owned weapon. At least one weapon must be owned, as the count is the divisor.
            int index = (owned.IndexOf(current) + step + owned.Count) % owned.Count;
            if (itemSelected == 0)
            {
                Game1.CurrentData.Weapon1 = owned[index];
            }
            else
            {
                Game1.CurrentData.Weapon2 = owned[index];
            }
            // Called only after the slot is written, so the HUD sees the new weapon.
            IJCHUDEngine.GetInstance().ChangedWeapon();
            MIRIZOAudioEngine.GetInstance().PlaySound("changeWeap");
        }

        protected override void moveUp()
        {
            itemSelected = MathHelper.Clamp(itemSelected - 1, 0, 2);
        }

        protected override void moveDown()
        {
            itemSelected = MathHelper.Clamp(itemSelected + 1, 0, 2);
        }

        protected override void pressOK()
        {
            if (itemSelected == 2)
            {
                // OK on BACK behaves like cancel.
                pressCancel();
            }
            else
            {
                cycle(1);
            }
        }

        protected override void pressCancel()
        {
            // Replacing the overlay instead of closing it returns to the pause menu in one step.
            parent.SetMiniState(MiniGameState_Pause.GetInstance());
            MiniGameState_Pause.GetInstance().SkipPolish();
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), new Color(Color.Black, 200));
            game.DrawStringCentered("WEAPON SELECT", new Vector2(640, 200), Color.White);
            string[] items =
            {
                "WEAPON 1  < " + Game1.Player.GetWeaponName(Game1.CurrentData.Weapon1) + " >",
                "WEAPON 2  < " + Game1.Player.GetWeaponName(Game1.CurrentData.Weapon2) + " >",
                "BACK",
            };
            for (int i = 0; i < items.Length; i++)
            {
                game.DrawStringCentered(items[i], new Vector2(640, 300 + i * 48), i == itemSelected ? Color.Yellow : Color.Gray);
            }
        }
    }
}
