/*
 * Holds the player's saved settings and progress as public fields with default values: volumes,
 * HUD size, owned weapons and equipped loadout, bar counts, level and arcade results, keyboard
 * bindings, and option toggles. Other code reads it through Game1.CurrentData, for example
 * HUDOffset for HUD placement and RumbleEnabled for vibration. Money is the one value kept
 * private, behind a clamping property.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public class SaveGameData
    {

        //Volume values (1-10)
        public int SFXVolume = 8;
        public int MusicVolume = 6;

        //HUD Size
        public int HUDOffset = 2;

        //How much money the player has.
        private int money = 0;

        //Weapons Owned
        public bool[] WeaponsOwned = new bool[] {true, true, false, false, false, false, false, false};
        
        //Stats (bullets, etc.)
        public WeaponType Weapon1 = WeaponType.Pistols;
        public WeaponType Weapon2 = WeaponType.RocketLauncher;
        public bool HasTurboCharger = false;

        //Health Bars
        public int HealthBars = 6;
        public int EnergyBars = 3;

        //Levels Progress
        public int[] LevelsCleared = new int[] { -1, -1, -1, -1, -1, -1, -1 };

        //Arcade High Scores/Times
        public int[] ArcadeModeScores = new int[4];
        public bool[] ArcadeCleared = new bool[4];

        //Wall Jumping Toggle
        public bool WallJumpEnabled = true;

        //Win Control Customization
        public Keys Keys_Win_Jump = Keys.Space;
        public Keys Keys_Win_SlowTime = Keys.LeftShift;
        public Keys Keys_Win_SwitchLeft = Keys.Q;
        public Keys Keys_Win_SwitchRight = Keys.E;
        public Keys Keys_Win_SecondaryFire = Keys.F;
        public Keys Keys_Win_Up = Keys.W;
        public Keys Keys_Win_Down = Keys.S;
        public Keys Keys_Win_Left = Keys.A;
        public Keys Keys_Win_Right = Keys.D;
        public int MouseSensitivity = 4;
        public int ReticleColour = 0;

        //Co-Op Chat
        public bool CoopTextOn = true;

        //Xbox 360 Rumble Toggle
        public bool RumbleEnabled = true;

        //Double Jump and Weapon Switching On X and Y buttons
        public bool OldSchoolControls = false;

        public int Money
        { 
            get 
            { 
                return money;
            }
            set
            {
                // Values are clamped to the range 0 to 999,999,999, so setting -5 stores 0 and
                // oversized totals store the cap.
                if (value > 999999999)
                {
                    value = 999999999;
                }
                if (value < 0)
                {
                    value = 0;
                }

                money = value;
            }
        }

        /// <summary>
        /// Leaves every value at its field default.
        /// </summary>
        public SaveGameData()
        {
        }

    }

}
