/*
 * Manages gamepad vibration for four controllers as a lazily created singleton. RumbleController
 * starts a rumble only if it is stronger than the one already running, and customUpdate counts
 * down each controller's timer every frame, applies any per-frame degrade factor, and zeroes the
 * motors once the timer expires. While the save data's rumble setting is off, requests are ignored
 * and every update stops all motors.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public class MIRIZORumbleEngine
    {
        //singleton
        private static MIRIZORumbleEngine instance;

        /// <summary>
        /// One state slot per controller, indexed by casting PlayerIndex to int.
        /// </summary>
        private RumbleInfo[] controllerRumble = new RumbleInfo[4];

        #region Constructor
        //Default constructor for the Rumble class
        private MIRIZORumbleEngine()
        {
            customLoadContent();
        }
        #endregion

        public static MIRIZORumbleEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZORumbleEngine();
            }

            return instance;
        }

        //Initial rumble state for each controller
        private void customLoadContent()
        {
            for (int i = 0; i < 4; i++)
            {
                controllerRumble[i] = new RumbleInfo();
                controllerRumble[i].RumbleTimer = 0;
                controllerRumble[i].RumbleDegrade = 1;
                controllerRumble[i].RumbleAmount = Vector2.Zero;
            }
        }

        public void customUpdate(GameTime gameTime)
        {
            //in case rumble was turned off mid-play
            if (!Game1.CurrentData.RumbleEnabled)
            {
                StopAllRumbles();
                return; 
            }

            //Update, and kill off, any active rumble parameters
            int activeRumbles = 0;
            for (int i = 0; i < 4; i++)
            {
                // Active rumbles are counted before the decrement, so a rumble that ends on this
                // frame still counts as active.
                if (controllerRumble[i].RumbleTimer > 0)
                {
                    activeRumbles += 1;
                    controllerRumble[i].RumbleTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (controllerRumble[i].RumbleTimer <= 0)
                    {
                        stopRumble((PlayerIndex)i);
                    }
                    else if(controllerRumble[i].RumbleDegrade != 1) //make sure to sacrifice another frame of calculation to check for degrade:
                    {
                        controllerRumble[i].RumbleAmount *= controllerRumble[i].RumbleDegrade;
                        controllerRumble[i].RumbleAmount.X = MathHelper.Clamp(controllerRumble[i].RumbleAmount.X, 0, 1);
                        controllerRumble[i].RumbleAmount.Y = MathHelper.Clamp(controllerRumble[i].RumbleAmount.Y, 0, 1);
                        GamePad.SetVibration((PlayerIndex)i, controllerRumble[i].RumbleAmount.X, controllerRumble[i].RumbleAmount.Y);
                    }
                }
            }

            // With nothing active, zero vibration is sent to all four pads on every frame.
            if (activeRumbles <= 0)
            {
                //just in case some weird bug happens (no rumbling is happening but one flickered for some strange reason)
                StopAllRumbles();
            }
        }

        private void stopRumble(PlayerIndex pIndex)
        {
            GamePad.SetVibration(pIndex, 0, 0);
            controllerRumble[(int)pIndex].RumbleTimer = 0;
            controllerRumble[(int)pIndex].RumbleDegrade = 1;
            controllerRumble[(int)pIndex].RumbleAmount = Vector2.Zero;
        }

        public void StopAllRumbles()
        {
            for (int i = 0; i < 4; i++)
            {
                stopRumble((PlayerIndex)i);
            }
        }

        public void RumbleController(PlayerIndex pIndex, float rumbleTime, Vector2 rumbleAmount)
        {
            if (!Game1.CurrentData.RumbleEnabled)
            {
                return;
            }

            // Passes a degrade of 1, which makes customUpdate hold the amount steady until the
            // timer runs out.
            RumbleController(pIndex, rumbleTime, 1, rumbleAmount);
        }

        public void RumbleController(PlayerIndex pIndex, float rumbleTime, float rumbleDegrade, Vector2 rumbleAmount)
        {
            if (!Game1.CurrentData.RumbleEnabled)
            {
                return;
            }

            // Time is capped at 2500 ms and degrade is kept between 0.01 and 2.0, so neither zero
            // nor a runaway factor gets stored.
            rumbleTime = MathHelper.Clamp(rumbleTime, 0, 2500);
            rumbleDegrade = MathHelper.Clamp(rumbleDegrade, 0.01f, 2.0f);
            rumbleAmount.X = MathHelper.Clamp(rumbleAmount.X, 0, 1);
            rumbleAmount.Y = MathHelper.Clamp(rumbleAmount.Y, 0, 1);

            //if the rumble in the works is more powerful than the rumble that current exists:
            if (controllerRumble[(int)pIndex].RumbleAmount.Length() < rumbleAmount.Length())
            {
                controllerRumble[(int)pIndex].RumbleTimer = rumbleTime;
                controllerRumble[(int)pIndex].RumbleDegrade = rumbleDegrade;
                controllerRumble[(int)pIndex].RumbleAmount = rumbleAmount;
                GamePad.SetVibration(pIndex, rumbleAmount.X, rumbleAmount.Y);
            }

        }

    }

}
