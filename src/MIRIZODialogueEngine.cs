namespace TimeGuy
{
    /// <summary>
    /// In-level dialogue. No code here shows any, so there is nothing to reset.
    /// </summary>
    public class MIRIZODialogueEngine
    {
        private static MIRIZODialogueEngine instance;

        private MIRIZODialogueEngine()
        {
        }

        public static MIRIZODialogueEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZODialogueEngine();
            }
            return instance;
        }

        public void Reset()
        {
        }
    }
}
