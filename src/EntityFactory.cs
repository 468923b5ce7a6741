using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Holds the level's live entities, and updates and draws them.
    /// </summary>
    public class EntityFactory
    {
        private static EntityFactory instance;
        private static List<Entity> entities = new List<Entity>();

        private EntityFactory()
        {
        }

        public static EntityFactory getInstance(Game1 game)
        {
            return getInstance();
        }

        public static EntityFactory getInstance()
        {
            if (instance == null)
            {
                instance = new EntityFactory();
            }
            return instance;
        }

        /// <summary>
        /// The live entities as they are now; entities added while it is walked are not in it.
        /// </summary>
        public static IEnumerable<Entity> ActiveEntities
        {
            get { return entities.Where(e => e.Alive).ToArray(); }
        }

        /// <summary>
        /// Resets the entity and makes it live.
        /// </summary>
        public T Add<T>(T entity) where T : Entity
        {
            entity.Reset();
            entities.Add(entity);
            return entity;
        }

        public void makeE_Barrel(Vector2 position, Vector2 velocity)
        {
            Add(new E_Barrel()).SetParameters(position, velocity);
        }

        public void makeEB_Hairball(Vector2 position, Vector2 velocity, int damage)
        {
            EB_Hairball hairball = Add(new EB_Hairball());
            hairball.SetParameters(velocity);
            hairball.Center = position;
            hairball.DAMAGE = damage;
        }

        /// <summary>
        /// Ends every entity and drops it, so one still held elsewhere (a thrown mine) is over too.
        /// </summary>
        public void Clear()
        {
            foreach (Entity e in entities)
            {
                e.Alive = false;
            }
            entities.Clear();
        }

        /// <summary>
        /// An entity added during the update is updated in the same frame.
        /// </summary>
        public void customUpdate(int elapsedTimeMilliseconds)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i].Alive)
                {
                    entities[i].customUpdate(elapsedTimeMilliseconds);
                }
            }
            entities.RemoveAll(e => !e.Alive);
        }

        /// <summary>
        /// Entities that draw on top come last.
        /// </summary>
        public void customDraw(SpriteBatch spriteBatch)
        {
            foreach (Entity e in entities)
            {
                if (e.Alive && !e.DrawOnTop) e.customDraw(spriteBatch);
            }
            foreach (Entity e in entities)
            {
                if (e.Alive && e.DrawOnTop) e.customDraw(spriteBatch);
            }
        }
    }
}
