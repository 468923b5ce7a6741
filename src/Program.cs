/*
 * Runs one Game1 until it exits, then disposes of it.
 */
namespace TimeGuy
{
    public static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
