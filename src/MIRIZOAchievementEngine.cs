using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Online scores and the secret-mission unlock flag. No achievement is shown by any code here,
    /// so its update and draw have nothing to do.
    /// </summary>
    public class MIRIZOAchievementEngine
    {
        private static MIRIZOAchievementEngine instance;

        /// <summary>
        /// Cleared by the HUD when the player is hurt or kills an enemy.
        /// </summary>
        public bool IsSecretMission_7_EligibileForUnlock = true;

        private MIRIZOAchievementEngine()
        {
        }

        public static MIRIZOAchievementEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZOAchievementEngine();
            }
            return instance;
        }

        public void customUpdate(GameTime gameTime)
        {
        }

        public void customDraw(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Sends an arcade score to the online leaderboard.
        /// </summary>
        public void UploadScore(int money, int time, int difficulty)
        {
            OnlineLeaderboard.Upload(money, time, difficulty);
        }
    }
}
