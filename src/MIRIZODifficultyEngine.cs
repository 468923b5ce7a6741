/*
 * Maps Game1.DifficultyLevel to a multiplier for enemy elapsed time through one lazily created
 * instance; the value is worked out on every read, so a difficulty change takes effect at once.
 */
namespace TimeGuy
{
    /// <summary>
    /// Scales the enemies' timers by Game1.DifficultyLevel: on harder settings they attack sooner.
    /// </summary>
    public class MIRIZODifficultyEngine
    {
        private static MIRIZODifficultyEngine instance;

        private MIRIZODifficultyEngine()
        {
        }

        public static MIRIZODifficultyEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZODifficultyEngine();
            }
            return instance;
        }

        public float Enemy_ElapsedTimeModifier
        {
            get
            {
                // Normal and any value not listed fall to the default of 1.0; Easy sits below it
                // and the two harder settings above.
                switch (Game1.DifficultyLevel)
                {
                    case DifficultyLevel.Easy:
                        return 0.8f;
                    case DifficultyLevel.Hard:
                        return 1.2f;
                    case DifficultyLevel.VeryHard:
                        return 1.4f;
                    default:
                        return 1.0f;
                }
            }
        }
    }
}
