/*
 * Gives every game object an axis-aligned box in pixel space, a velocity, and a per-update physics
 * step against the current level's collision grid and against other entities. customUpdate clamps
 * velocity and adds gravity scaled by Weight and EntityTimeSpeed. moveAndRespondToTiles then moves
 * the box one axis at a time: horizontal then side checks, vertical then ceiling and floor checks.
 * Each check reads the grid through the minI/maxI/minJ/maxJ tile bounds, which updateMinMaxIJ
 * recomputes after every shift because each correction moves the box. Velocity moves are scaled by
 * time speed, while tile and entity corrections always move by their full pixel amount, and
 * positive Y points down the screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace TimeGuy
{
    /// <summary>
    /// Subclasses set size, Weight and the behaviour flags, then keep or override customUpdate and
    /// customDraw; the tile and collision handlers are virtual so a subclass can react to
    /// particular cells or entities.
    /// </summary>
    public abstract class Entity
    {
        #region Physics

        /// <summary>
        /// Per-axis cap in pixels per update at full time speed, applied before gravity is added,
        /// so the stored Velocity can sit one gravity step past it until the next update.
        /// </summary>
        private const int MAX_VELOCITY_X = 30;
        private const int MAX_VELOCITY_Y = 30;

        /// <summary>
        /// Downward speed written on landing on a flat cell, so a weighted entity keeps pressing
        /// into the floor and the next vertical move reaches it again.
        /// </summary>
        private const int Y_VELOCITY_ON_FLAT_TILES = 8;
        /// <summary>
        /// Stronger downward speed used on the half-height ramps so the next vertical move still
        /// reaches the ramp surface.
        /// </summary>
        private const int Y_VELOCITY_ON_SLOPED_TILES = 24;

        #endregion

        #region Inherited Classes Must Initialize These...

        /// <summary>
        /// Cached at construction; every grid read goes through its CurrentLevel, so a level must
        /// be loaded before an entity updates.
        /// </summary>
        protected Game1 game;
        /// <summary>
        /// Multiplies gravity each update; at 0 there is no gravity and every velocity reset in the
        /// tile handlers is skipped.
        /// </summary>
        public float Weight;

        protected int width;
        protected int height;

        protected int minJ;
        protected int minI;

        protected int maxJ;
        protected int maxI;

        /// <summary>
        /// Pixels moved per update at time speed 1; Move scales it by EntityTimeSpeed.
        /// </summary>
        public Vector2 Velocity;

        protected bool alwaysUpdate = false;
        protected bool drawOnTop = false;
        protected bool ignoreAllCollisions = false;
        /// <summary>
        /// When false, customUpdate and customDraw return at once; Reset sets it back.
        /// </summary>
        public bool Alive = true;
        protected bool collidesWithTiles = true;
        protected bool collidesWithEntities = false;

        #endregion

        #region Inherited Classes Can Tweak These...

        /// <summary>
        /// Top-left corner of the box; starts at (-200, -200), outside the level, until Teleport or
        /// Center places it.
        /// </summary>
        protected Vector2 position = new Vector2(-200);

        /// <summary>
        /// Cleared at the start of every moveAndRespondToTiles and set again by a floor or slope
        /// correction or by landing on another entity, so it only describes the latest update.
        /// </summary>
        public bool onGround = false;
        public bool onSlope = false;
        /// <summary>
        /// When true, EntityTimeSpeed uses this entity's own clamped value instead of
        /// Game1.TimeSpeed.
        /// </summary>
        protected bool ignoresGlobalTimeSpeed = false;

        protected float minTimeSpeed = Game1.MIN_TIME_SPEED;
        private float entityTimeSpeed = 1f;

        /// <summary>
        /// Scratch vector reused by every tile handler for its correction; its value only means
        /// something inside the handler that just wrote it.
        /// </summary>
        protected Vector2 tileMoveVector = Vector2.Zero;
        /// <summary>
        /// Scratch vector for the two single-axis moves in moveAndRespondToTiles.
        /// </summary>
        private Vector2 moveVector = Vector2.Zero;

        /// <summary>
        /// Scratch result of checkForCollisions; Vector2 is a struct, so callers receive a copy.
        /// </summary>
        private Vector2 adjVector = Vector2.Zero;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Defaults to one tile square and weightless; subclasses change these after this runs.
        /// </summary>
        public Entity()
        {
            game = Game1.GetInstance();

            width = Game1.TileSize;
            height = Game1.TileSize;

            Weight = 0;
        }

        public virtual void Reset()
        {
            Alive = true;
        }

        #endregion

        #region Properties

        public bool AlwaysUpdate
        {
            get
            {
                return alwaysUpdate;
            }
        }

        public bool DrawOnTop
        {
            get
            {
                return drawOnTop;
            }
        }

        public bool IgnoreAllCollisions
        {
            get
            {
                return ignoreAllCollisions;
            }
        }

        public bool CollidesWithTiles
        {
            get
            {
                return collidesWithTiles;
            }
        }

        public bool CollidesWithEntities
        {
            get
            {
                return collidesWithEntities;
            }
        }

        /// <summary>
        /// The getter ignores the stored field unless ignoresGlobalTimeSpeed is set. Without that
        /// flag the setter discards its value and copies Game1.TimeSpeed; with it, the value is
        /// clamped into [minTimeSpeed, 1], so setting 1.5 stores 1.
        /// </summary>
        public float EntityTimeSpeed
        {
            get
            {
                if (!ignoresGlobalTimeSpeed)
                    return Game1.TimeSpeed;

                return entityTimeSpeed;
            }
            set
            {
                if (!ignoresGlobalTimeSpeed)
                {
                    entityTimeSpeed = Game1.TimeSpeed;
                }
                else
                {
                    if (value < minTimeSpeed)
                        value = minTimeSpeed;

                    if (value > 1f)
                        value = 1f;

                    entityTimeSpeed = value;
                }
            }
        }

        public Vector2 Position
        {
            get
            {
                return position;
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
        }

        public float MinX
        {
            get
            {
                return position.X;
            }
        }

        public float MaxX
        {
            get
            {
                return position.X + width;
            }
        }

        public float MinY
        {
            get
            {
                return position.Y;
            }
        }

        public float MaxY
        {
            get
            {
                return position.Y + height;
            }
        }

        /// <summary>
        /// Uses integer halves of width and height, so a width of 33 puts the centre 16 pixels
        /// right of MinX; the setter is the inverse and goes through Teleport.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                return new Vector2(position.X + width / 2, position.Y + height / 2);
            }
            set
            {
                Teleport(new Vector2(value.X - width / 2, value.Y - height / 2));
            }
        }

        /// <summary>
        /// The larger side of the box, not half of it.
        /// </summary>
        public int Radius
        {
            get
            {
                return Math.Max(Width, Height);
            }
        }

        #endregion

        #region Inherited Classes Can Use These Default Behaviors, Or Override Completely

        /// <summary>
        /// Velocity is clamped before gravity, then tile movement and resolution run, and entity
        /// collisions run last so they push from the tile-resolved position. Distance per call
        /// comes from Velocity and time speed, not from elapsedTimeMilliseconds.
        /// </summary>
        public virtual void customUpdate(int elapsedTimeMilliseconds)
        {
            if (!Alive)
                return;

            //Check a max velocity:
            if (Velocity.X > MAX_VELOCITY_X)
            {
                Velocity.X = MAX_VELOCITY_X;
            }
            else if (Velocity.X < -MAX_VELOCITY_X)
            {
                Velocity.X = -MAX_VELOCITY_X;
            }

            if (Velocity.Y > MAX_VELOCITY_Y)
            {
                Velocity.Y = MAX_VELOCITY_Y;
            }
            else if (Velocity.Y < -MAX_VELOCITY_Y)
            {
                Velocity.Y = -MAX_VELOCITY_Y;
            }

            // With Weight 0 this leaves Velocity unchanged.
            Velocity += Game1.Gravity * Weight * EntityTimeSpeed;

            //We have a velocity which dictates the entity movement, 
            //but we will check collisions immediately after movement and respond accordingly.
            moveAndRespondToTiles(elapsedTimeMilliseconds);

            if (collidesWithEntities)
            {
                collideWithEntities();
            }
        }

        public virtual void customDraw(SpriteBatch spriteBatch)
        {
            if (!Alive)
                return;

            // Draws the box as a half-transparent green rectangle with game.Empty, position
            // truncated to whole pixels.
            spriteBatch.Draw(game.Empty, new Rectangle((int)Position.X, (int)Position.Y, width, height), new Color(0, 128, 0, 128));
        }

        public void Teleport(Vector2 position)
        {
            // Sets the top-left directly, with no time scaling and no collision check.
            this.position = position;
        }

        public void Move(Vector2 adjustment)
        {
            // At time speed 0.5 an adjustment of (10, 0) moves the box 5 pixels.
            position += adjustment * EntityTimeSpeed;
        }

        // Allows velocity adjustment to not be affected by time speed
        public void Move(Vector2 adjustment, float overrideTimeSpeed)
        {
            // Tile and entity corrections pass 1 here so they always remove the full overlap
            // whatever the time speed.
            position += adjustment * overrideTimeSpeed;
        }

        /// <summary>
        /// Finds the angle to faceThis with Atan2 (0 along +X), wraps the difference into [-π, π]
        /// so the turn goes the short way, and clamps it to turnSpeed per call. Example:
        /// currentAngle 3.0 and target -3.0 give a raw delta of -6.0, wrapped to about 0.28, so
        /// with turnSpeed 0.1 the result is 3.1.
        /// </summary>
        protected static float TurnToFace(Vector2 position, Vector2 faceThis, float currentAngle, float turnSpeed)
        {
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;
            var targetAngle = (float)Math.Atan2(y, x);
            var desiredAngleDelta = targetAngle - currentAngle;
            desiredAngleDelta = Entity.WrapAngle(desiredAngleDelta);
            desiredAngleDelta = MathHelper.Clamp(desiredAngleDelta, -turnSpeed, turnSpeed);
            var newAngle = currentAngle + desiredAngleDelta;
            newAngle = Entity.WrapAngle(newAngle);

            return newAngle;
        }

        /// <summary>
        /// Adds or subtracts 2π until the angle lies in [-π, π]; each pass moves one full turn, so
        /// large inputs take several passes.
        /// </summary>
        static float WrapAngle(float radians)
        {
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }

        /// <summary>
        /// Measures clockwise on screen from straight up: (0, -1) gives 0, (1, 0) gives π/2, (0, 1)
        /// gives π and (-1, 0) gives -π/2.
        /// </summary>
        public static float Vector2ToRadians(Vector2 input)
        {
            return (float)Math.Atan2(input.X, -input.Y);
        }

        /// <summary>
        /// Shifts the result from [-180, 180] to [0, 360], so up maps to 180 and (1, 0) to 270.
        /// </summary>
        public static float Vector2ToDegrees_Special(Vector2 input)
        {
            return Math.Abs(MathHelper.ToDegrees(Vector2ToRadians(input)) + 180);
        }

        /// <summary>
        /// Rotates the up vector (0, -1) by a random whole number of degrees from
        /// Game1.RandomNumber; a positive CreateRotationZ angle turns it clockwise on screen, so 90
        /// gives (1, 0), the same convention as Vector2ToRadians.
        /// </summary>
        public static Vector2 GetRandom360Vector2()
        {
            Vector2 result = Vector2.Zero;

            result = Vector2.Transform(new Vector2(0,-1), Matrix.CreateRotationZ(
                    MathHelper.ToRadians(Game1.RandomNumber.Next(0, 360))));

            result.Normalize();

            return result;
        }

        /// <summary>
        /// Same as GetRandom360Vector2 but draws the angle from the minDegrees to maxDegrees range,
        /// still measured clockwise from straight up.
        /// </summary>
        public static Vector2 GetRandomVector2(int minDegrees, int maxDegrees)
        {
            Vector2 result = Vector2.Zero;

            result = Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(
                    MathHelper.ToRadians(Game1.RandomNumber.Next(minDegrees, maxDegrees))));

            result.Normalize();

            return result;
        }

        #endregion

        #region Physics

        /// <summary>
        /// Divides the box edges by the tile size and truncates, clamped to the grid so indexing
        /// stays in range even for a box off the level. Because MaxX is MinX + width, a box flush
        /// with a tile edge also covers the next tile: with tile size 32, X 64 and width 32 give
        /// minJ 2 and maxJ 3.
        /// </summary>
        protected void updateMinMaxIJ()
        {
            minJ = (int)MathHelper.Clamp(MinX / Game1.TileSize, 0, game.CurrentLevel.Grid_Collision.GetLength(1) - 1);
            minI = (int)MathHelper.Clamp(MinY / Game1.TileSize, 0, game.CurrentLevel.Grid_Collision.GetLength(0) - 1);

            maxJ = (int)MathHelper.Clamp(MaxX / Game1.TileSize, 0, game.CurrentLevel.Grid_Collision.GetLength(1) - 1);
            maxI = (int)MathHelper.Clamp(MaxY / Game1.TileSize, 0, game.CurrentLevel.Grid_Collision.GetLength(0) - 1);
        }

        /// <summary>
        /// Skips entities flagged to ignore all collisions and the entity itself.
        /// </summary>
        protected virtual bool isRelevant(Entity entity)
        {
            if (entity.IgnoreAllCollisions)
                return false;

            if (entity == this)
                return false;

            return true;     //Generic version accounts for all entities...
        }

        /// <summary>
        /// Only this entity is moved; another entity reacts to the same overlap only in its own
        /// update, and only if it collides with entities too.
        /// </summary>
        protected virtual void collideWithEntities()
        {
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (!isRelevant(e))
                    continue;

                var adj = checkForCollisions(e);
                if (adj != Vector2.Zero)
                    onCollision(e, adj);
            }
        }

        /// <summary>
        /// Only FLAT_FLOOR cells in the top row stop the box here; other values leave it in place.
        /// With tile size 32 and MinY 70, 70 % 32 is 6, so the box moves down 27 to MinY 97, just
        /// under the row boundary at 96.
        /// </summary>
        protected virtual void onTileCollision_Ceiling(int currentJ)
        {
            switch (game.CurrentLevel.Grid_Collision[minI, currentJ])
            {
                case (int)Grid_States.FLAT_FLOOR:
                    tileMoveVector.X = 0;
                    tileMoveVector.Y = Game1.TileSize - MinY % Game1.TileSize + 1;
                    Move(tileMoveVector, 1);
                    if (Weight != 0)
                    {
                        // Upward speed is removed so a weighted entity stops pushing into the cell
                        // above.
                        Velocity = new Vector2(Velocity.X, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Flat cells lift the box onto the cell's top edge; slope cells get a surface height
        /// inside the cell from how far a side edge of the box reaches into it, and lift the box
        /// only when its bottom is below that surface. Values without a case leave the box where it
        /// is.
        /// </summary>
        protected virtual void onTileCollision_Floor(int currentJ)
        {
            switch (game.CurrentLevel.Grid_Collision[maxI, currentJ])
            {
                case (int)Grid_States.FLAT_FLOOR:
                    tileMoveVector.X = 0;
                    // Lifts MaxY to 0.25 above the cell's top edge so maxI falls back to the row
                    // above: with tile size 32, MaxY 100 moves up 4.25 to 95.75, row 2 instead of
                    // 3.
                    tileMoveVector.Y = 0 - (MaxY % Game1.TileSize + 0.25f);
                    Move(tileMoveVector, 1);
                    if (Weight != 0)
                    {
                        Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_FLAT_TILES);
                    }
                    onGround = true;
                    break;
                case (int)Grid_States.SLOPE_0_45_DOWN:
                    // The gap runs from MaxY to one pixel above the bottom of row maxI; the amount
                    // is how far the right edge reaches into the cell, which is the surface height
                    // on this one-to-one ramp. With tile size 32, row bottom 128 and column start
                    // 64: MaxX 74 gives 10, MaxY 120 gives gap 7, so the box moves up 4 to 116.
                    int adjTo150 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY);
                    int adjTo150_amount = (int)(MaxX - currentJ * Game1.TileSize);
                    // The amount <= tile size test skips the cell when the edge has already passed
                    // its far side.
                    if (adjTo150 < adjTo150_amount && adjTo150_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo150 - adjTo150_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, 3);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_0_45_UP:
                    int adjTo30 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY);
                    // Here the height is the distance from MinX to the cell's right edge, so the
                    // surface rises as the left edge moves toward the cell's left side.
                    int adjTo30_amount = (int)((currentJ + 1) * Game1.TileSize - 1 - MinX);      //+1, -1  ...to compensate for rounding errors
                    if (adjTo30 < adjTo30_amount && adjTo30_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo30 - adjTo30_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, 3);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_DOWN:
                    // The 22.5-degree ramps rise half a pixel per pixel, so the amount is halved
                    // and 2 pixels come off the gap; this tile holds the lower half of the rise,
                    // heights 0 to half a tile.
                    int adjTo75 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    int adjTo75_amount = (int)((MaxX - currentJ * Game1.TileSize) / 2);
                    if (adjTo75 < adjTo75_amount && adjTo75_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo75 - adjTo75_amount - 1;
                        Move(tileMoveVector, 1);
                        // Only a falling, weighted entity gets the strong downward speed, so an
                        // upward velocity started on the ramp is kept.
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_DOWN_B:
                    int adjTo67_25 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    // The B tile is the upper half of the same ramp, so half a tile is added:
                    // heights run 16 to 32 with tile size 32.
                    int adjTo67_25_amount = (int)((MaxX - currentJ * Game1.TileSize) / 2 + Game1.TileSize / 2);
                    if (adjTo67_25 < adjTo67_25_amount && adjTo67_25_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo67_25 - adjTo67_25_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_UP:
                    int adjTo60 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    // Measured from the left edge like the 45-degree UP ramp, plus half a tile, so
                    // this tile holds the upper half of its ramp.
                    int adjTo60_amount = (int)(((currentJ + 1) * Game1.TileSize - 1 - MinX) / 2 + Game1.TileSize / 2);      //+1, -1  ...to compensate for rounding errors
                    if (adjTo60 < adjTo60_amount && adjTo60_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo60 - adjTo60_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_UP_B:
                    int adjTo52_75 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    // No half-tile offset here, so this tile holds the lower half, heights 0 to
                    // half a tile.
                    int adjTo52_75_amount = (int)(((currentJ + 1) * Game1.TileSize - 1 - MinX) / 2);      //+1, -1  ...to compensate for rounding errors
                    if (adjTo52_75 < adjTo52_75_amount && adjTo52_75_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo52_75 - adjTo52_75_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads column minJ, the left edge's column, for the given row. Walls push the box right;
        /// UP ramps are handled here because the left edge is the one entering them, lifting the
        /// box as it walks in.
        /// </summary>
        protected virtual void onTileCollision_LeftSide(int currentI)
        {
            switch (game.CurrentLevel.Grid_Collision[currentI, minJ])
            {
                case (int)Grid_States.FULL_WALL:
                    // Moves MinX one pixel past the cell's right edge: with tile size 32, MinX 70
                    // moves right 27 to 97.
                    tileMoveVector.X = Game1.TileSize - MinX % Game1.TileSize + 1;
                    tileMoveVector.Y = 0;
                    Move(tileMoveVector, 1);
                    break;
                case (int)Grid_States.SLOPE_0_45_UP:
                    int adjTo30 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY);
                    int adjTo30_amount = (int)((minJ + 1) * Game1.TileSize - 1 - MinX);
                    if (adjTo30 < adjTo30_amount && adjTo30_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        // No extra pixel is subtracted and velocity is untouched, so the box ends
                        // one pixel lower than the floor handler would place it.
                        tileMoveVector.Y = adjTo30 - adjTo30_amount;
                        Move(tileMoveVector, 1);
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_UP:
                    int adjTo60 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    int adjTo60_amount = (int)(((minJ + 1) * Game1.TileSize - 1 - MinX) / 2 + Game1.TileSize / 2);
                    if (adjTo60 < adjTo60_amount && adjTo60_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo60 - adjTo60_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_UP_B:
                    int adjTo52_75 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    int adjTo52_75_amount = (int)(((minJ + 1) * Game1.TileSize - 1 - MinX) / 2);
                    if (adjTo52_75 < adjTo52_75_amount && adjTo52_75_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo52_75 - adjTo52_75_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirror of the left-side handler for column maxJ: walls push the box left, and DOWN ramps
        /// lift it as its right edge walks into them.
        /// </summary>
        protected virtual void onTileCollision_RightSide(int currentI)
        {
            switch (game.CurrentLevel.Grid_Collision[currentI, maxJ])
            {
                case (int)Grid_States.FULL_WALL:
                    // Moves MaxX one pixel before the cell's left edge: with tile size 32, MaxX
                    // 100 moves left 5 to 95.
                    tileMoveVector.X = 0 - (MaxX % Game1.TileSize + 1);
                    tileMoveVector.Y = 0;
                    Move(tileMoveVector, 1);
                    break;
                case (int)Grid_States.SLOPE_0_45_DOWN:
                    int adjTo150 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY);
                    int adjTo150_amount = (int)(MaxX - maxJ * Game1.TileSize);
                    if (adjTo150 < adjTo150_amount && adjTo150_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo150 - adjTo150_amount;
                        Move(tileMoveVector, 1);
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_DOWN:
                    int adjTo75 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    int adjTo75_amount = (int)((MaxX - maxJ * Game1.TileSize) / 2);
                    if (adjTo75 < adjTo75_amount && adjTo75_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo75 - adjTo75_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
                case (int)Grid_States.SLOPE_22_5_DOWN_B:
                    int adjTo67_25 = (int)((maxI + 1) * Game1.TileSize - 1 - MaxY) - 2;
                    int adjTo67_25_amount = (int)((MaxX - maxJ * Game1.TileSize) / 2 + Game1.TileSize / 2);
                    if (adjTo67_25 < adjTo67_25_amount && adjTo67_25_amount <= Game1.TileSize)
                    {
                        tileMoveVector.X = 0;
                        tileMoveVector.Y = adjTo67_25 - adjTo67_25_amount - 1;
                        Move(tileMoveVector, 1);
                        if (Velocity.Y > 0 && Weight != 0)
                        {
                            Velocity = new Vector2(Velocity.X, Y_VELOCITY_ON_SLOPED_TILES);
                        }
                        onGround = true;
                        onSlope = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Moving one axis at a time lets each pass treat the overlap as caused by that axis.
        /// Within each pass the bounds are recomputed before every cell, and the loop condition
        /// rereads maxI or maxJ, so a correction that shifts the box also changes which cells are
        /// still checked.
        /// </summary>
        protected virtual void moveAndRespondToTiles(float elapsedTimeMilliseconds)
        {
            moveVector = Vector2.Zero;
            onGround = false;
            onSlope = false;

            moveVector.X = Velocity.X;
            moveVector.Y = 0;
            Move(moveVector);

            updateMinMaxIJ();

            if (this.collidesWithTiles)
            {
                for (int i = minI; i <= maxI; i++)
                {
                    updateMinMaxIJ();

                    // Only values from FULL_WALL up to 10 reach a handler; other cell values are
                    // passed over.
                    if (game.CurrentLevel.Grid_Collision[i, minJ] >= (int)Grid_States.FULL_WALL &&
                        game.CurrentLevel.Grid_Collision[i, minJ] <= 10)
                    {
                        onTileCollision_LeftSide(i);
                    }

                    if (game.CurrentLevel.Grid_Collision[i, maxJ] >= (int)Grid_States.FULL_WALL &&
                        game.CurrentLevel.Grid_Collision[i, maxJ] <= 10)
                    {
                        onTileCollision_RightSide(i);
                    }
                }
            }

            moveVector.X = 0;
            moveVector.Y = Velocity.Y;
            Move(moveVector);

            updateMinMaxIJ();

            if (this.collidesWithTiles)
            {
                for (int j = minJ; j <= maxJ; j++)
                {
                    updateMinMaxIJ();

                    if (game.CurrentLevel.Grid_Collision[minI, j] >= (int)Grid_States.FULL_WALL &&
                        game.CurrentLevel.Grid_Collision[minI, j] <= 10)
                    {
                        onTileCollision_Ceiling(j);
                    }

                    if (game.CurrentLevel.Grid_Collision[maxI, j] >= (int)Grid_States.FULL_WALL &&
                        game.CurrentLevel.Grid_Collision[maxI, j] <= 10)
                    {
                        onTileCollision_Floor(j);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the push that separates this box from other along one axis, or zero when they
        /// don't overlap; edges that only touch count as apart. The sign follows which side this
        /// centre lies on, so the push always moves this box away from other.
        /// </summary>
        protected Vector2 checkForCollisions(Entity other)
        {
            adjVector = Vector2.Zero;

            if (MinX < other.MaxX && MaxX > other.MinX &&
                MinY < other.MaxY && MaxY > other.MinY)
            {
                //If we are here, then we are colliding...
                float xAdj  = 0;
                float yAdj = 0;

                if(Center.X < other.Center.X)
                {
                    xAdj = other.MinX - MaxX;
                }
                else
                {
                    xAdj = other.MaxX - MinX;
                }

                adjVector.X = 1;
                adjVector.Y = 0;

                if (Center.Y < other.Center.Y)
                {
                    yAdj = other.MinY - MaxY;   
                }
                else
                {
                    yAdj = other.MaxY - MinY; 
                }

                // Vertical wins unless it is at least 4 pixels longer than the horizontal push.
                // Example: xAdj -3 and yAdj -6 give 6 < 7, so the result is (0, -6).
                if (Math.Abs(yAdj) < Math.Abs(xAdj) + 4)
                {
                    xAdj = yAdj;
                    adjVector.X = 0;
                    adjVector.Y = 1;
                }

                // xAdj now holds the chosen length, and the unit axis turns it into the push
                // vector.
                adjVector = adjVector * xAdj;

                return adjVector;
            }

            return adjVector;
        }

        /// <summary>
        /// Stops velocity only on an axis where it points against the push, then applies the full
        /// push regardless of time speed. Being pushed up while falling counts as landing, and a
        /// weighted entity keeps a small downward speed of 2 so it stays in contact.
        /// </summary>
        protected virtual void onCollision(Entity other, Vector2 adjVector)
        {
            if (Velocity.Y > 0 && adjVector.Y < 0)
            {
                if (this.Weight > 0)
                    Velocity.Y = 2;

                this.onGround = true;
            }
            if (Velocity.Y < 0 && adjVector.Y > 0)
            {
                Velocity.Y = 0;
            }
            if ((Velocity.X < 0 && adjVector.X > 0) ||
                (Velocity.X > 0 && adjVector.X < 0))
            {
                Velocity.X = 0;
            }

            Move(adjVector, 1);
        }

        #endregion
    }
}
