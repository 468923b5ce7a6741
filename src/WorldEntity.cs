namespace TimeGuy
{
    /// <summary>
    /// A block in the world. The player stands on or is stopped by one that is not Passable; a
    /// Destructible one breaks after enough damage. It has no art, so the default box is drawn.
    /// </summary>
    public class WorldEntity : Entity
    {
        private const int MAX_HEALTH = 30;

        public bool Passable = false;
        public bool Destructible = false;
        private int health = MAX_HEALTH;

        public WorldEntity()
            : base()
        {
            Weight = 0;
            collidesWithTiles = false;
            collidesWithEntities = false;
        }

        public override void Reset()
        {
            health = MAX_HEALTH;
            base.Reset();
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
        }

        public void TakeDamage(int damageAmount)
        {
            if (!Destructible || !Alive)
            {
                return;
            }

            IJCHUDEngine.GetInstance().HitDestructibleObject();
            health -= damageAmount;
            if (health <= 0)
            {
                Alive = false;
                MIRIZOAudioEngine.GetInstance().PlaySound("destructible_1");
            }
        }
    }
}
