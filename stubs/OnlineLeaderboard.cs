// Stand-in for the online leaderboard service the arcade scores are uploaded to, which cannot be
// reached here. It keeps every score it is given, in order, for this run of the program.
using System.Collections.Generic;

namespace TimeGuy
{
    public static class OnlineLeaderboard
    {
        public struct Entry
        {
            public int Score;
            public int Time;
            public int Difficulty;
        }

        public static List<Entry> Entries = new List<Entry>();

        public static void Upload(int score, int time, int difficulty)
        {
            Entries.Add(new Entry { Score = score, Time = time, Difficulty = difficulty });
        }
    }
}
