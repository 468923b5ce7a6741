/*
 * Casts a straight ray from a point along a direction and reports what it meets among active
 * entities, player hitboxes and wall tiles of the current level's collision grid. Each public
 * query flips the direction's Y, calls resetAll, then tests the four edges of each candidate box
 * with horCheck and verCheck, which read the shared position and direction fields. Walls are found
 * by stepping along the ray in three-quarter-tile jumps to the first wall tile, which is wrapped
 * in a temporary TileEntity so its edges are tested the same way. Every query ends by writing
 * Length, Rotation and EndPoint, overwriting the previous call's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    /*
     * This class uses some vector math to get some length from point 1 to point 2
     * and determines if that vector collides with an enemy or a tile
     */ 
    public class Ray
    {
        /// <summary>
        /// Distance in pixels from the start to the chosen hit, or MAX_RAY_LENGTH after a miss;
        /// written at the end of every query.
        /// </summary>
        public float Length = 0;
        /// <summary>
        /// Computed as Atan2(-X, -Y) of the flipped unit direction: a ray aimed straight down the
        /// screen gives 0 and one aimed right gives -π/2, whether or not anything was hit.
        /// </summary>
        public float Rotation = 0;
        /// <summary>
        /// World position of the chosen hit, or (-200, -200) after a miss.
        /// </summary>
        public Vector2 EndPoint = Vector2.Zero;

        /// <summary>
        /// FindNearestCollision ignores entity and wall hits at this distance or beyond;
        /// FindPlayerCollision applies it only to world entities and to its final hit-or-miss test;
        /// FindAllCollisions uses it only as the Length reported on a miss.
        /// </summary>
        private const int MAX_RAY_LENGTH = 3000;    // Max Distance the ray can go

        /// <summary>
        /// Origin of the current query; it has to be set before any edge test because horCheck and
        /// verCheck measure from it.
        /// </summary>
        private Vector2 position = Vector2.Zero;
        /// <summary>
        /// Unit direction with Y negated relative to screen space, so Y grows upward here; the
        /// Direction property returns it in this flipped form, not as it was passed in.
        /// </summary>
        private Vector2 direction = Vector2.Zero;
        /// <summary>
        /// Receives each edge intersection from horCheck or verCheck; meaningful only right after
        /// one of them returns true.
        /// </summary>
        private Vector2 currentResult = Vector2.Zero;
        /// <summary>
        /// Closest accepted hit point so far, paired with finalEntity.
        /// </summary>
        private Vector2 finalResult = Vector2.Zero;
        /// <summary>
        /// length receives each candidate's distance; minLength is the closest accepted so far, and
        /// float.MaxValue there means no hit yet.
        /// </summary>
        private float length = float.MaxValue, minLength = float.MaxValue;
        /// <summary>
        /// Cursor and per-step offset of the wall walk, both in screen-space pixels; resetAll
        /// leaves them alone because every walk sets them first.
        /// </summary>
        private Vector2 tilePos = Vector2.Zero;
        private Vector2 slopeIter = Vector2.Zero;
        /// <summary>
        /// Owner of the closest hit: an active entity, a PlayerHitBox, or a TileEntity created
        /// during the wall walk.
        /// </summary>
        private Entity finalEntity = null;

        public Vector2 StartPoint { get { return position; } }
        public Vector2 Direction { get { return direction; } }

        public Ray() { } // nothing to see here

        /// <summary>
        /// Returns the nearest entity or wall the ray hits within MAX_RAY_LENGTH, or null. Bullets,
        /// Money, Health and entities that ignore all collisions are skipped, so the ray passes
        /// through them. For a wall the result is a new TileEntity placed on that tile.
        /// </summary>
        public Entity FindNearestCollision(Vector2 z_position, Vector2 z_direction)
        {
            Entity result = null;
            // conversion from top-down to cartesian coord system
            z_direction.Y *= -1;

            // Clears the previous query's best hit; without it an older, shorter minLength would
            // reject every hit of this query.
            resetAll();
            position = z_position; direction = z_direction;
            // Normalizing gives the wall walk a fixed step length; the slopes in horCheck and
            // verCheck are ratios and do not depend on it.
            direction.Normalize();
            //skipping initial position because I don't want to check EVEN if they are inside entity.
            // Only check if NOT inside entity, so check the neareast exitPoint from the ray
            Vector2 normVert2Dir = Vector2.Zero;
            Vector2 normCurrResult = Vector2.Zero;
            // Tests each active entity's box edge by edge and keeps the closest accepted
            // intersection across all of them.
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (e.IgnoreAllCollisions) continue;
                if (e is Bullet || e is Money || e is Health) continue;
                // Undoes the Y flip, giving the direction in screen space. horCheck and verCheck
                // intersect the whole line through the origin, so a dot product above 0 keeps only
                // points ahead: aiming right from (0,0), a hit at (50,0) passes with dot 1 and one
                // at (-50,0) fails with dot -1.
                normVert2Dir = new Vector2(direction.X, direction.Y * -1);
                normVert2Dir.Normalize();

                // MinY edge, from (MinX, MinY) to (MaxX, MinY); each edge is passed with its Min
                // corner first, as the range checks in horCheck and verCheck expect.
                if (horCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MaxX, e.MinY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        // Distance in pixels from the origin to the intersection, written into the
                        // shared length field.
                        Vector2.Distance(ref position, ref currentResult, out length);
                        // Both limits must hold: a hit at 3200 px is dropped even when it is the
                        // only one, and if a hit at 400 was kept first, one at 250 then replaces
                        // it.
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = e;
                        }
                    }
                }
                // MaxY edge, tested the same way.
                if (horCheck(new Vector2(e.MinX, e.MaxY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = e;
                        }
                    }
                }
                // MinX edge; vertical edges go through verCheck.
                if (verCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MinX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = e;
                        }
                    }
                }
                // MaxX edge. Ties keep the earlier edge or entity, since only a strictly smaller
                // length replaces it.
                if (verCheck(new Vector2(e.MaxX, e.MinY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = e;
                        }
                    }
                }
            }

            // Now we got to detect if we are colliding with a tile.
            // very slow tile brute forcing. Just being lazy and using this instead.
            tilePos = position; slopeIter = (direction * (Game1.TileSize * 0.75f));
            // Turns the step back into screen space so the walk follows the same heading as the
            // entity tests. Each step is three quarters of a tile: with a TileSize of 32 the
            // cursor moves 24 px per step.
            slopeIter.Y *= -1;
            int x = 0, y = 0;
            // The walk runs only while the cursor is strictly inside the camera's view; a ray
            // starting outside the view tests no walls at all.
            while (tilePos.X < Game1.Camera.ViewArea.Right && tilePos.X > Game1.Camera.ViewArea.Left
                && tilePos.Y < Game1.Camera.ViewArea.Bottom && tilePos.Y > Game1.Camera.ViewArea.Top)
            {
                // Column and row are clamped to the grid, whose first dimension is rows, so the
                // read below stays in range; (100, 70) with TileSize 32 gives column 3, row 2.
                x = MathHelper.Clamp((int)tilePos.X / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(1) - 1);
                y = MathHelper.Clamp((int)tilePos.Y / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(0) - 1);
                int tile = Game1.GetInstance().CurrentLevel.Grid_Collision[y, x];
                // Only wall tiles end the walk; any other tile ID lets it step on.
                if (tile == (int)Level.GRID_ID_TYPE.GRID_ID_WALL)
                {
                    // Collision with a wall, build a fake entity for the horCheck and verCheck functions.
                    TileEntity tileEntity = new TileEntity();
                    // Places the temporary tile box on the tile's top-left pixel corner, e.g.
                    // column 3, row 2 becomes (96, 64) with TileSize 32.
                    tileEntity.Teleport(new Vector2(x * Game1.TileSize, y * Game1.TileSize));

                    // Unlike the entity tests there is no dot-product filter here; the tile itself
                    // was reached by stepping forward from the origin.
                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MinY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MaxY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MinX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MaxX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < MAX_RAY_LENGTH && length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }

                    // Stops at the first wall tile met, so tiles further along are not tested; if
                    // that tile's edges yield no accepted hit, no wall is reported.
                    break;
                }

                tilePos += slopeIter;
            }

            // Now find shooting direction,
            if (minLength < float.MaxValue)
            {
                // A wall hit returns the temporary TileEntity, not a grid cell.
                result = finalEntity;
                EndPoint = finalResult;
                Length = (finalResult - position).Length();
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
            }
            else
            {
                // Miss: the end point takes the (-200, -200) value and the length is the full ray.
                EndPoint = new Vector2(-200);
                Length = MAX_RAY_LENGTH;
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
            }
            return result;
        }

        // find all the collisions within a direction search as opposed to one collision
        // Dec. 2017
        // Doesn't get walls
        public List<Entity> FindAllCollisions(Vector2 z_position, Vector2 z_direction)
        {
            // Lists each non-excluded entity the ray crosses ahead of the origin before the first
            // wall, or at any distance when no wall is found in view. Unlike FindNearestCollision
            // it runs the wall walk first, because the wall distance left in minLength is the
            // cut-off for the entity loop.
            List<Entity> entities = new List<Entity>();
            // conversion from top-down to cartesian coord system
            z_direction.Y *= -1;

            // Resets minLength to float.MaxValue so an earlier query's hits cannot shorten this
            // query's cut-off.
            resetAll();
            position = z_position; direction = z_direction;
            direction.Normalize();
            //skipping initial position because I don't want to check EVEN if they are inside entity.
            // Only check if NOT inside entity, so check the neareast exitPoint from the ray

            // Now we got to detect if we are colliding with a tile.
            // very slow tile brute forcing. Just being lazy and using this instead.
            tilePos = position; slopeIter = (direction * (Game1.TileSize * 0.75f));
            // Same three-quarter-tile screen-space step as in FindNearestCollision.
            slopeIter.Y *= -1;
            int x = 0, y = 0;
            // Walks only inside the camera view; the first wall tile found sets the cut-off.
            while (tilePos.X < Game1.Camera.ViewArea.Right && tilePos.X > Game1.Camera.ViewArea.Left
                && tilePos.Y < Game1.Camera.ViewArea.Bottom && tilePos.Y > Game1.Camera.ViewArea.Top)
            {
                x = MathHelper.Clamp((int)tilePos.X / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(1) - 1);
                y = MathHelper.Clamp((int)tilePos.Y / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(0) - 1);
                int tile = Game1.GetInstance().CurrentLevel.Grid_Collision[y, x];
                if (tile == (int)Level.GRID_ID_TYPE.GRID_ID_WALL)
                {
                    // Collision with a wall, build a fake entity for the horCheck and verCheck functions.
                    TileEntity tileEntity = new TileEntity();
                    tileEntity.Teleport(new Vector2(x * Game1.TileSize, y * Game1.TileSize));

                    // No MAX_RAY_LENGTH limit here, so a wall 4000 px away still becomes the
                    // cut-off and the EndPoint.
                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MinY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MaxY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MinX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MaxX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }

                    // Only the first wall tile counts.
                    break;
                }

                tilePos += slopeIter;
            }

            Vector2 normVert2Dir = Vector2.Zero;
            Vector2 normCurrResult = Vector2.Zero;
            // If no wall was accepted, minLength is still float.MaxValue and every crossed entity
            // ahead is listed, however far away.
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (e.IgnoreAllCollisions) continue;
                // Same exclusions as FindNearestCollision: bullets, money, health and entities
                // that ignore all collisions.
                if (e is Bullet || e is Money || e is Health) continue;
                // Screen-space direction for the ahead-of-origin test.
                normVert2Dir = new Vector2(direction.X, direction.Y * -1);
                normVert2Dir.Normalize();

                if (horCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MaxX, e.MinY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        // minLength is never updated in this loop, so each edge that passes
                        // could add the entity again; it is listed once. The list is in
                        // ActiveEntities order, not by distance.
                        if (length < minLength && !entities.Contains(e))
                        {
                            entities.Add(e);
                        }
                    }
                }
                if (horCheck(new Vector2(e.MinX, e.MaxY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength && !entities.Contains(e))
                        {
                            entities.Add(e);
                        }
                    }
                }
                // Vertical edges follow; any single passing edge is enough to list the entity.
                if (verCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MinX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength && !entities.Contains(e))
                        {
                            entities.Add(e);
                        }
                    }
                }
                if (verCheck(new Vector2(e.MaxX, e.MinY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                {
                    normCurrResult = currentResult - position;
                    normCurrResult.Normalize();
                    if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength && !entities.Contains(e))
                        {
                            entities.Add(e);
                        }
                    }
                }
            }

            // Now find shooting direction,
            if (minLength < float.MaxValue)
            {
                EndPoint = finalResult;
                Length = (finalResult - position).Length();
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
            }
            else
            {
                EndPoint = new Vector2(-200);
                Length = MAX_RAY_LENGTH;
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
            }
            // A new list on each call; empty, not null, when nothing qualifies.
            return entities;
        }

        /*
         * This will determine if a player's hitbox collides with anything
         * 
         * */
        public bool FindPlayerCollision(Vector2 z_position, Vector2 z_direction, bool WEBlockable, bool ignorePlayer, out bool hitPlayerTwo)
        {
            // Reports whether the nearest accepted hit is a player hitbox, with hitPlayerTwo
            // telling whether it belongs to PLAYER_TWO. World entities (when WEBlockable is true)
            // and the first wall tile can lie nearer and so block the shot; other entity kinds are
            // not tested by this query.
            Entity result = null;
            // conversion from top-down to cartesian coord system
            z_direction.Y *= -1;

            resetAll();
            position = z_position; direction = z_direction;
            direction.Normalize();
            //skipping initial position because I don't want to check EVEN if they are inside entity.
            // Only check if NOT inside entity, so check the neareast exitPoint from the ray
            Vector2 normVert2Dir = Vector2.Zero;
            Vector2 normCurrResult = Vector2.Zero;
            // With ignorePlayer true neither player's hitboxes are tested, so the method can only
            // return false.
            if (!ignorePlayer)
            {
                // Each hitbox of the main player is tested; hitbox hits have no MAX_RAY_LENGTH
                // check here, but the final test at the end still applies it.
                foreach (PlayerHitBox hitbox in Game1.Player.GetHitboxes)
                {
                    normVert2Dir = new Vector2(direction.X, direction.Y * -1);
                    normVert2Dir.Normalize();

                    if (horCheck(new Vector2(hitbox.MinX, hitbox.MinY), new Vector2(hitbox.MaxX, hitbox.MinY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                // Stores the hitbox itself, so the Owner check at the end can tell
                                // the two players apart.
                                finalEntity = hitbox;
                            }
                        }
                    }
                    if (horCheck(new Vector2(hitbox.MinX, hitbox.MaxY), new Vector2(hitbox.MaxX, hitbox.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity =hitbox;
                            }
                        }
                    }
                    if (verCheck(new Vector2(hitbox.MinX, hitbox.MinY), new Vector2(hitbox.MinX, hitbox.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity = hitbox;
                            }
                        }
                    }
                    if (verCheck(new Vector2(hitbox.MaxX, hitbox.MinY), new Vector2(hitbox.MaxX, hitbox.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity =hitbox;
                            }
                        }
                    }
                }

                // player 2 stuff
                if (GameState_Playing.GetInstance().PLAYER_TWO != null)
                {
                    foreach (PlayerHitBox hitbox in GameState_Playing.GetInstance().PLAYER_TWO.GetHitboxes)
                    {
                        normVert2Dir = new Vector2(direction.X, direction.Y * -1);
                        normVert2Dir.Normalize();

                        if (horCheck(new Vector2(hitbox.MinX, hitbox.MinY), new Vector2(hitbox.MaxX, hitbox.MinY), out currentResult))
                        {
                            normCurrResult = currentResult - position;
                            normCurrResult.Normalize();
                            if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                            {
                                Vector2.Distance(ref position, ref currentResult, out length);
                                if (length < minLength)
                                {
                                    minLength = length;
                                    finalResult = currentResult;
                                    finalEntity = hitbox;
                                }
                            }
                        }
                        if (horCheck(new Vector2(hitbox.MinX, hitbox.MaxY), new Vector2(hitbox.MaxX, hitbox.MaxY), out currentResult))
                        {
                            normCurrResult = currentResult - position;
                            normCurrResult.Normalize();
                            if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                            {
                                Vector2.Distance(ref position, ref currentResult, out length);
                                if (length < minLength)
                                {
                                    minLength = length;
                                    finalResult = currentResult;
                                    finalEntity = hitbox;
                                }
                            }
                        }
                        if (verCheck(new Vector2(hitbox.MinX, hitbox.MinY), new Vector2(hitbox.MinX, hitbox.MaxY), out currentResult))
                        {
                            normCurrResult = currentResult - position;
                            normCurrResult.Normalize();
                            if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                            {
                                Vector2.Distance(ref position, ref currentResult, out length);
                                if (length < minLength)
                                {
                                    minLength = length;
                                    finalResult = currentResult;
                                    finalEntity = hitbox;
                                }
                            }
                        }
                        if (verCheck(new Vector2(hitbox.MaxX, hitbox.MinY), new Vector2(hitbox.MaxX, hitbox.MaxY), out currentResult))
                        {
                            normCurrResult = currentResult - position;
                            normCurrResult.Normalize();
                            if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                            {
                                Vector2.Distance(ref position, ref currentResult, out length);
                                if (length < minLength)
                                {
                                    minLength = length;
                                    finalResult = currentResult;
                                    finalEntity = hitbox;
                                }
                            }
                        }
                    }
                }
            }

            // Only WorldEntity instances can block here, and only within MAX_RAY_LENGTH; all other
            // active entities are ignored by this query.
            if (WEBlockable)
            {
                foreach (Entity e in EntityFactory.ActiveEntities)
                {
                    if (e.IgnoreAllCollisions) continue;
                    if (!(e is WorldEntity)) continue;
                    normVert2Dir = new Vector2(direction.X, direction.Y * -1);
                    normVert2Dir.Normalize();

                    if (horCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MaxX, e.MinY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < MAX_RAY_LENGTH && length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity = e;
                            }
                        }
                    }
                    if (horCheck(new Vector2(e.MinX, e.MaxY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < MAX_RAY_LENGTH && length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity = e;
                            }
                        }
                    }
                    if (verCheck(new Vector2(e.MinX, e.MinY), new Vector2(e.MinX, e.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < MAX_RAY_LENGTH && length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity = e;
                            }
                        }
                    }
                    if (verCheck(new Vector2(e.MaxX, e.MinY), new Vector2(e.MaxX, e.MaxY), out currentResult))
                    {
                        normCurrResult = currentResult - position;
                        normCurrResult.Normalize();
                        if (Vector2.Dot(normVert2Dir, normCurrResult) > 0)
                        {
                            Vector2.Distance(ref position, ref currentResult, out length);
                            if (length < MAX_RAY_LENGTH && length < minLength)
                            {
                                minLength = length;
                                finalResult = currentResult;
                                finalEntity = e;
                            }
                        }
                    }
                }
            }

            // Now we got to detect if we are colliding with a tile.
            // very slow tile brute forcing. Just being lazy and using this instead.
            tilePos = position; slopeIter = (direction * (Game1.TileSize * 0.75f));
            // Same three-quarter-tile screen-space step as the other walks.
            slopeIter.Y *= -1;

            //need to handle bounds of tile size checking at higher speeds or longer distance checks.
            // I know it's not in the 300x300 px middle of the screen
            int x = 0, y = 0;
            // start stays false for the first 24 steps, so the walk keeps going even outside the
            // camera view until it turns true.
            bool start = false;
            int iter = 0;
            // && binds tighter than ||, so this reads (cursor inside view) || !start.
            while (tilePos.X < Game1.Camera.ViewArea.Right && tilePos.X > Game1.Camera.ViewArea.Left
                && tilePos.Y < Game1.Camera.ViewArea.Bottom && tilePos.Y > Game1.Camera.ViewArea.Top || !start)
            {
                iter++;
                // On the 25th step start becomes true, so at least 25 steps, 18.75 tiles (600 px
                // with TileSize 32), are walked unless a wall stops the walk first.
                if (iter > 24) start = true;
                // The forced steps can carry the cursor off the grid; clamping then reads the
                // nearest border cell instead of going out of range.
                x = MathHelper.Clamp((int)tilePos.X / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(1) - 1);
                y = MathHelper.Clamp((int)tilePos.Y / Game1.TileSize, 0, Game1.GetInstance().CurrentLevel.Grid_Collision.GetLength(0) - 1);
                int tile = Game1.GetInstance().CurrentLevel.Grid_Collision[y, x];
                if (tile == (int)Level.GRID_ID_TYPE.GRID_ID_WALL)
                {
                    // Collision with a wall, build a fake entity for the horCheck and verCheck functions.
                    TileEntity tileEntity = new TileEntity();
                    tileEntity.Teleport(new Vector2(x * Game1.TileSize, y * Game1.TileSize));

                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MinY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        // Wall hits have no MAX_RAY_LENGTH check of their own; the final test
                        // below applies it.
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (horCheck(new Vector2(tileEntity.MinX, tileEntity.MaxY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MinX, tileEntity.MinY), new Vector2(tileEntity.MinX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }
                    if (verCheck(new Vector2(tileEntity.MaxX, tileEntity.MinY), new Vector2(tileEntity.MaxX, tileEntity.MaxY), out currentResult))
                    {
                        Vector2.Distance(ref position, ref currentResult, out length);
                        if (length < minLength)
                        {
                            minLength = length;
                            finalResult = currentResult;
                            finalEntity = tileEntity;
                        }
                    }

                    // The first wall tile ends the walk.
                    break;
                }

                tilePos += slopeIter;
            }

            // Now find shooting direction,
            if (minLength < MAX_RAY_LENGTH)
            {
                result = finalEntity;
                EndPoint = finalResult;
                Length = (finalResult - position).Length();
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
                // if it hit player
                if (finalEntity is PlayerHitBox)
                {
                    // Owner is compared with PLAYER_TWO; a hitbox with any other owner counts as
                    // player one.
                    if (GameState_Playing.GetInstance().PLAYER_TWO != null &&
                        ((PlayerHitBox)finalEntity).Owner == GameState_Playing.GetInstance().PLAYER_TWO)
                    {
                        hitPlayerTwo = true;
                    }
                    else
                    {
                        hitPlayerTwo = false;
                    }
                    return true;
                }
                // The nearest hit within range was a wall tile or a world entity.
                hitPlayerTwo = false;
                return false;
            }
            else
            {
                // Miss values, as in the other queries; hitPlayerTwo is assigned on every path
                // because it is an out parameter.
                EndPoint = new Vector2(-200);
                Length = MAX_RAY_LENGTH;
                Rotation = (float)Math.Atan2(-direction.X, -direction.Y);
                hitPlayerTwo = false;
                return false;
            }
        }

        /// <summary>
        /// Resets the best-hit fields at the start of every query. The public outputs are not
        /// touched here; each query writes them itself before returning.
        /// </summary>
        private void resetAll()
        {
            finalEntity = null;
            currentResult = Vector2.Zero; finalResult = Vector2.Zero;
            length = float.MaxValue; minLength = float.MaxValue;
        }

        //intersects horizontal ray
        private bool horCheck(Vector2 line_point1, Vector2 line_point2, out Vector2 intersectionPoint)
        {
            // Intersects the ray's full line, both ahead of and behind the origin, with a
            // horizontal edge at line_point1.Y spanning line_point1.X to line_point2.X. Example:
            // origin (0,0), screen direction (1,1), edge at Y 10 from X 5 to 15 gives slope 1 and
            // a hit at (10,10).
            Vector2 point = Vector2.Zero;
            // Despite the names, xv_1 holds the direction's Y and yv_1 its X.
            float xv_1 = direction.Y; float yv_1 = direction.X;
            // xv_2 is the edge's Y difference, zero for each call in this class because both ends
            // share one Y.
            float xv_2 = line_point1.Y - line_point2.Y;

            // this is important, because 2 vectors with m1=m2 are separated. (differen origins though..)
            // A horizontal edge is parallel to the ray only when the ray has no Y component.
            if ((xv_1 == 0) && (xv_2 == 0))
            {
                intersectionPoint = Vector2.Zero;
                return false;
            }

            // if yv_1 == 0, then the subsequent calc would have been a divide by zero, so I
            // set it to a really low value.
            if (yv_1 == 0) yv_1 = 0.0000001f;

            //get normal
            float m = -(xv_1 / yv_1); // slope

            // The hit lies on the edge's own Y; solving the line for X gives where the ray crosses
            // it.
            point.Y = line_point1.Y; // y dist
            // For a straight-down ray yv_1 was set to 0.0000001, m becomes huge and the X offset
            // shrinks to almost nothing, so a vertical ray hits at its own X.
            point.X = ((point.Y - position.Y) / m) + position.X;

            // Inclusive on both ends, so a ray through a corner hits both edges that meet there;
            // it also needs line_point1.X no greater than line_point2.X.
            if (point.X >= line_point1.X && point.X <= line_point2.X)
            {
                intersectionPoint = point;
                return true;
            }

            // Zero on a miss; callers read the point only when true is returned.
            intersectionPoint = Vector2.Zero;
            return false;
        }

        // vertical ray
        private bool verCheck(Vector2 line_point1, Vector2 line_point2, out Vector2 intersectionPoint)
        {
            // Counterpart of horCheck for a vertical edge at line_point1.X spanning line_point1.Y
            // to line_point2.Y, again intersecting the full line. Example: origin (0,0), screen
            // direction (1,1), edge at X 10 from Y 5 to 15 gives a hit at (10,10).
            Vector2 point = Vector2.Zero;
            float xv_1 = direction.X; float yv_1 = direction.Y;
            // xv_2 is zero for every vertical edge passed in, so the test below returns false
            // whenever the ray has no X component, that is, when it aims straight up or down the
            // screen.
            float xv_2 = line_point1.X - line_point2.X;

            if (xv_1 == 0 && xv_2 == 0)
            {
                intersectionPoint = Vector2.Zero;
                return false;
            }
            // if xv_1 == 0, then the subsequent calc would have been a divide by zero, so I
            // set it to a really low value.
            if (xv_1 == 0) xv_1 = 0.0000001f;

            // m is the ray's slope in screen space: screen direction (0.6, 0.8), stored flipped as
            // (0.6, -0.8), gives 0.8 / 0.6 ≈ 1.33.
            float m = -(yv_1 / xv_1);
            point.X = line_point1.X; // x dist
            // Line through the origin evaluated at the edge's X: from (0,0) with slope 1.33, an
            // edge at X 30 is crossed at Y 40.
            point.Y = position.Y + m * (point.X - position.X);

            // Same inclusive range rule as horCheck, with line_point1.Y first.
            if (point.Y >= line_point1.Y && point.Y <= line_point2.Y)
            {
                intersectionPoint = point;
                return true;
            }

            intersectionPoint = Vector2.Zero;
            return false;
        }
    }
}
