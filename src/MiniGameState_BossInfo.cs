namespace TimeGuy
{
    /// <summary>
    /// The boss information overlay. Game1 preloads it; no menu in this code reaches it, so it holds nothing yet.
    /// </summary>
    public class MiniGameState_BossInfo : MiniGameState
    {
        private static MiniGameState_BossInfo instance;

        private MiniGameState_BossInfo(Game1 game)
            : base(game)
        {
        }

        public static MiniGameState_BossInfo GetInstance()
        {
            if (instance == null)
            {
                instance = new MiniGameState_BossInfo(Game1.GetInstance());
            }
            return instance;
        }
    }
}
