using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Holds the level's live entities, and updates and draws them. An entity added while the
    /// entities update joins them after that update.
    /// </summary>
    public class EntityFactory
    {
        private static EntityFactory instance;
        private static List<Entity> entities = new List<Entity>();
        private static List<Entity> added = new List<Entity>();
        private static bool updating = false;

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

        public static IEnumerable<Entity> ActiveEntities
        {
            get { return entities.Where(e => e.Alive); }
        }

        /// <summary>
        /// Resets the entity and makes it live.
        /// </summary>
        public T Add<T>(T entity) where T : Entity
        {
            entity.Reset();
            if (updating)
            {
                added.Add(entity);
            }
            else
            {
                entities.Add(entity);
            }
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

        public void Clear()
        {
            entities.Clear();
            added.Clear();
        }

        public void customUpdate(int elapsedTimeMilliseconds)
        {
            updating = true;
            for (int i = 0; i < entities.Count; i++)
            {
                Entity e = entities[i];
                if (e.Alive)
                {
                    e.customUpdate(elapsedTimeMilliseconds);
                }
            }
            updating = false;

            entities.RemoveAll(e => !e.Alive);
            entities.AddRange(added);
            added.Clear();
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
