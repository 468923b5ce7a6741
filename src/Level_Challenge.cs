using System.Collections.Generic;

namespace TimeGuy
{
    /// <summary>
    /// A challenge arena on the placeholder arena map: its 'S' tiles spawn the three opponents
    /// chosen with SetBosses, in order. No boss class is in this code, so an opponent is one of
    /// the kitties: 0 normal, 1 barrel, 2 hairball.
    /// </summary>
    public class Level_Challenge : Level
    {
        public static readonly string[] BOSS_NAMES = { "KITTY", "BARREL KITTY", "HAIRBALL KITTY" };

        private int[] bossTypes = new int[3];

        public List<Enemy> Bosses = new List<Enemy>();

        public Level_Challenge()
            : this("m_boss")
        {
        }

        protected Level_Challenge(string music)
            : base(-1, music, "arena")
        {
        }

        public void SetBosses(int boss1, int boss2, int boss3)
        {
            bossTypes[0] = boss1;
            bossTypes[1] = boss2;
            bossTypes[2] = boss3;
        }

        public int[] BossTypes
        {
            get { return bossTypes; }
        }

        /// <summary>
        /// True once every opponent has been beaten.
        /// </summary>
        public bool Cleared
        {
            get { return Bosses.Count > 0 && Bosses.TrueForAll(boss => !boss.Alive); }
        }

        public override void Reset()
        {
            Bosses.Clear();
            base.Reset();
        }

        protected override void spawn(char code, int i, int j)
        {
            if (code == 'S' && Bosses.Count < bossTypes.Length)
            {
                Enemy boss;
                switch (bossTypes[Bosses.Count])
                {
                    case 1:
                        boss = new E_KittyBarrel();
                        break;
                    case 2:
                        boss = new E_KittyHairball();
                        break;
                    default:
                        boss = new E_KittyNormal();
                        break;
                }
                standOnTile(EntityFactory.getInstance().Add(boss), i, j);
                Bosses.Add(boss);
            }
            base.spawn(code, i, j);
        }
    }
}
