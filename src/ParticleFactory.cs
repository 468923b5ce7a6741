/*
 * Keeps one list of particles made through MakeGenericParticle or its presets; customUpdate
 * advances all of them once per call and drops each whose alpha reaches zero. Motion and spin
 * scale with Game1.TimeSpeed, while growth and fading take a fixed step per update. customDraw
 * paints in two passes so the particles marked DrawOnTop are submitted last. The shared textures
 * are loaded when the singleton is first created.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Short-lived sprites (blood, dust, flashes) that move, spin, scale and fade each frame until
    /// they are transparent.
    /// </summary>
    public class ParticleFactory
    {
        private class Particle
        {
            public Vector2 Position, Velocity, Origin;
            public Texture2D Texture;
            public Rectangle Source;
            public float Scale, ScaleRate, Rotation, RotationSpeed, VelocityRate, LayerDepth, Weight;
            public int Alpha, AlphaRate;
            public bool DrawOnTop;
            public Color Colour;
        }

        private static ParticleFactory instance;

        /// <summary>
        /// Static but set in the constructor, so they are loaded only once getInstance has run.
        /// </summary>
        public static Texture2D particleLibrary;
        public static Texture2D weaponParticleTexture;

        private List<Particle> particles = new List<Particle>();

        private ParticleFactory(Game1 game)
        {
            particleLibrary = game.Content.Load<Texture2D>("Sprites/Particles/particleLibrary");
            weaponParticleTexture = game.Content.Load<Texture2D>("Sprites/Particles/weaponParticles");
        }

        /// <summary>
        /// The game argument is used only on first creation; later calls return the existing
        /// instance.
        /// </summary>
        public static ParticleFactory getInstance(Game1 game)
        {
            if (instance == null)
            {
                instance = new ParticleFactory(game);
            }
            return instance;
        }

        public static ParticleFactory getInstance()
        {
            return getInstance(Game1.GetInstance());
        }

        /// <summary>
        /// Each frame: velocity scales by velocityRate and gains gravity times weight (1 for flying
        /// blood and gibs, 0 for splats and effects), scale multiplies by scaleRate, alpha drops by
        /// alphaRate; the particle is gone at alpha 0.
        /// </summary>
        public void MakeGenericParticle(Vector2 position, Vector2 velocity, Texture2D texture, Rectangle source, float scale, float scaleRate, int alpha, int alphaRate, float rotation, float rotationSpeed, Vector2 origin, float velocityRate, float layerDepth, bool drawOnTop, float weight, Color colour)
        {
            particles.Add(new Particle
            {
                Position = position, Velocity = velocity, Texture = texture, Source = source, Scale = scale, ScaleRate = scaleRate,
                Alpha = alpha, AlphaRate = alphaRate, Rotation = rotation, RotationSpeed = rotationSpeed, Origin = origin,
                VelocityRate = velocityRate, LayerDepth = layerDepth, DrawOnTop = drawOnTop, Weight = weight, Colour = colour,
            });
        }

        /// <summary>
        /// The puff of dust under a jump.
        /// </summary>
        public void MakeP_JumpEffect(Vector2 position)
        {
            // The 24 by 8 source has its origin at (12, 8), its bottom middle, so the puff grows
            // upward and sideways from the position. Alpha 160 falling by 10 per update lasts 16
            // updates, and scale 4 grows by 1.04 each update to about 7.2 before the puff is
            // removed.
            MakeGenericParticle(position, Vector2.Zero, particleLibrary, new Rectangle(0, 0, 24, 8), 4, 1.04f, 160, 10, 0, 0, new Vector2(12, 8), 1, 0, false, 0, Color.White);
        }

        public void Clear()
        {
            particles.Clear();
        }

        public void customUpdate()
        {
            float timeSpeed = Game1.TimeSpeed;
            foreach (Particle p in particles)
            {
                // Velocity decays by its rate before gravity is added; weight 0 gives no fall, and
                // a rate of 1 keeps the speed.
                p.Velocity = p.Velocity * p.VelocityRate + Game1.Gravity * p.Weight * timeSpeed;
                p.Position += p.Velocity * timeSpeed;
                p.Rotation += p.RotationSpeed * timeSpeed;
                // Not scaled by TimeSpeed, so growth and fading keep the same pace whatever the
                // time speed.
                p.Scale *= p.ScaleRate;
                p.Alpha -= p.AlphaRate;
            }
            // Removal waits until after the loop, as the list can't change while foreach walks it.
            // A particle with an alpha rate of 0 or less is never removed here.
            particles.RemoveAll(p => p.Alpha <= 0);
        }

        public void customDraw(SpriteBatch spriteBatch)
        {
            foreach (Particle p in particles)
            {
                // Two passes put every DrawOnTop particle after all the others in submission
                // order.
                if (!p.DrawOnTop) draw(spriteBatch, p);
            }
            foreach (Particle p in particles)
            {
                if (p.DrawOnTop) draw(spriteBatch, p);
            }
        }

        private void draw(SpriteBatch spriteBatch, Particle p)
        {
            // Alpha is clamped so a starting alpha above 255 still fits the colour's byte range.
            spriteBatch.Draw(p.Texture, p.Position, p.Source, new Color(p.Colour.R, p.Colour.G, p.Colour.B, MathHelper.Clamp(p.Alpha, 0, 255)), p.Rotation, p.Origin, p.Scale, SpriteEffects.None, p.LayerDepth);
        }
    }
}
