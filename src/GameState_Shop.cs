/*
 * Sells upgrades that are written straight into the save data. Rows run one per weapon from
 * Revolver through RemoteMine by enum value, then health bar, energy bar, turbo charger and BACK.
 * buy and mainDraw both derive each row's meaning from its index the same way, so the two must
 * change together. A purchase checks availability and money, deducts, grants and saves at once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Spends CurrentData.Money on what the player reads from the save: the weapons not owned
    /// yet, one more health bar (to 12), one more energy bar (to 6) and the turbo charger.
    /// </summary>
    public class GameState_Shop : GameState
    {
        private const int FIRST_WEAPON = (int)WeaponType.Revolver;
        private const int LAST_WEAPON = (int)WeaponType.RemoteMine;
        private const int WEAPON_PRICE = 1000;
        private const int HEALTH_BAR_PRICE = 500;
        private const int ENERGY_BAR_PRICE = 500;
        private const int TURBO_CHARGER_PRICE = 2000;
        /// <summary>
        /// Counts both ends, so weapon row k is enum value FIRST_WEAPON + k.
        /// </summary>
        private const int WEAPON_ITEMS = LAST_WEAPON - FIRST_WEAPON + 1;
        /// <summary>
        /// Three upgrade rows and BACK follow the weapons.
        /// </summary>
        private const int ITEM_COUNT = WEAPON_ITEMS + 4;

        private static GameState_Shop instance;


        private GameState_Shop(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_Shop GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Shop(Game1.GetInstance());
            }
            return instance;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            moveSelection(ITEM_COUNT);
            // Every row but the last buys; BACK or MenuBack returns to the main menu.
            if (MenuOK && menuItem < ITEM_COUNT - 1)
            {
                buy(menuItem);
            }
            else if (MenuOK || MenuBack)
            {
                game.ChangeGameState(GameState_MainMenu.GetInstance());
            }
        }

        /// <summary>
        /// Buys the item when the money suffices and it is neither owned nor full.
        /// </summary>
        private void buy(int item)
        {
            SaveGameData data = Game1.CurrentData;
            int price;
            bool available;
            // Price and availability are settled first so one check covers all four kinds.
            if (item < WEAPON_ITEMS)
            {
                price = WEAPON_PRICE;
                available = !data.WeaponsOwned[FIRST_WEAPON + item];
            }
            else if (item == WEAPON_ITEMS)
            {
                price = HEALTH_BAR_PRICE;
                // The caps of 12 health bars and 6 energy bars must agree with the figures drawn
                // in mainDraw.
                available = data.HealthBars < 12;
            }
            else if (item == WEAPON_ITEMS + 1)
            {
                price = ENERGY_BAR_PRICE;
                available = data.EnergyBars < 6;
            }
            else
            {
                price = TURBO_CHARGER_PRICE;
                available = !data.HasTurboCharger;
            }

            // A refused purchase changes nothing; for example, with 1200 money a weapon at 1000
            // leaves 200, and a second weapon is then refused with menuNO.
            if (!available || data.Money < price)
            {
                MIRIZOAudioEngine.GetInstance().PlaySound("menuNO");
                return;
            }

            data.Money -= price;
            if (item < WEAPON_ITEMS)
            {
                data.WeaponsOwned[FIRST_WEAPON + item] = true;
            }
            else if (item == WEAPON_ITEMS)
            {
                data.HealthBars++;
            }
            else if (item == WEAPON_ITEMS + 1)
            {
                data.EnergyBars++;
            }
            else
            {
                data.HasTurboCharger = true;
            }
            MIRIZOAudioEngine.GetInstance().PlaySound("menuPurchase");
            // Each purchase is saved at once, before the player can leave.
            MIRIZOSaveGameEngine.GetInstance().Save();
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            SaveGameData data = Game1.CurrentData;
            string[] items = new string[ITEM_COUNT];
            for (int i = 0; i < WEAPON_ITEMS; i++)
            {
                // Weapon names come from Game1.Player; once a weapon is bought, OWNED replaces its
                // price.
                items[i] = Game1.Player.GetWeaponName((WeaponType)(FIRST_WEAPON + i)) + "  " + (data.WeaponsOwned[FIRST_WEAPON + i] ? "OWNED" : "$" + WEAPON_PRICE);
            }
            items[WEAPON_ITEMS] = "HEALTH BAR (" + data.HealthBars + "/12)  $" + HEALTH_BAR_PRICE;
            items[WEAPON_ITEMS + 1] = "ENERGY BAR (" + data.EnergyBars + "/6)  $" + ENERGY_BAR_PRICE;
            items[WEAPON_ITEMS + 2] = "TURBO CHARGER  " + (data.HasTurboCharger ? "OWNED" : "$" + TURBO_CHARGER_PRICE);
            items[ITEM_COUNT - 1] = "BACK";
            drawMenu(spriteBatch, "SHOP  $" + data.Money, items);
        }
    }
}
