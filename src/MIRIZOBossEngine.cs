/*
 * Draws a health bar and name for each opponent of the current challenge arena and eases each bar
 * toward that opponent's share of health. customUpdate grows a list of shown fractions to match
 * the opponents and moves each one a tenth of the way to its target, and customDraw paints those
 * fractions; outside a Level_Challenge neither draws nor tracks anything. Reset empties the list
 * so the bars refill from zero.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Shows the health of the challenge opponents at the bottom of the HUD. The bars ease toward
    /// the opponents' health.
    /// </summary>
    public class MIRIZOBossEngine
    {
        private static MIRIZOBossEngine instance;

        private SpriteFont nameFont;
        private List<float> shownHealth = new List<float>();

        private MIRIZOBossEngine()
        {
            nameFont = Game1.GetInstance().Content.Load<SpriteFont>("Sprites/HUD/dialogueFont");
        }

        public static MIRIZOBossEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZOBossEngine();
            }
            return instance;
        }

        /// <summary>
        /// Returns an empty list when the current level is not a challenge, so the update loop
        /// simply runs zero times.
        /// </summary>
        private static List<Enemy> bosses
        {
            get
            {
                Level_Challenge challenge = Game1.GetInstance().CurrentLevel as Level_Challenge;
                return challenge == null ? new List<Enemy>() : challenge.Bosses;
            }
        }

        public void Reset()
        {
            shownHealth.Clear();
        }

        public void customUpdate(GameTime gameTime)
        {
            List<Enemy> current = bosses;
            // New bars start empty and fill in, since this list only grows here and only Reset
            // shrinks it.
            while (shownHealth.Count < current.Count)
            {
                shownHealth.Add(0);
            }
            for (int i = 0; i < current.Count; i++)
            {
                // The float cast keeps the division from being integer: health 30 of 40 gives
                // 0.75, not 0. A dead opponent's target is 0.
                float health = current[i].Alive ? current[i].Health / (float)current[i].MAX_HEALTH : 0;
                // Moves 10% of the remaining gap each update: from 0 toward 1 the bar shows 0.1,
                // then 0.19, then 0.271.
                shownHealth[i] = MathHelper.Lerp(shownHealth[i], health, 0.1f);
            }
        }

        public void customDraw(SpriteBatch spriteBatch)
        {
            Level_Challenge challenge = Game1.GetInstance().CurrentLevel as Level_Challenge;
            if (challenge == null)
            {
                return;
            }
            // Bounded by both counts because a draw can come before the update that adds the
            // matching entries.
            for (int i = 0; i < challenge.Bosses.Count && i < shownHealth.Count; i++)
            {
                // Bars are 280 wide at a 320 pitch, so three opponents span x 200 to 920 with
                // 40-pixel gaps; the name sits 32 pixels above each bar.
                Vector2 position = new Vector2(200 + i * 320, 640);
                spriteBatch.Draw(Game1.GetInstance().Empty, new Rectangle((int)position.X, (int)position.Y, 280, 16), new Color(0, 0, 0, 160));
                spriteBatch.Draw(Game1.GetInstance().Empty, new Rectangle((int)position.X, (int)position.Y, (int)(280 * shownHealth[i]), 16), Color.Red);
                spriteBatch.DrawString(nameFont, Level_Challenge.BOSS_NAMES[challenge.BossTypes[i]], position - new Vector2(0, 32), Color.White);
            }
        }
    }
}
