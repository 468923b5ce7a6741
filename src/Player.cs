/*
 * Drives the player character each frame: it reads pad, keyboard and mouse input and turns it into
 * running, jumping, wall jumps, air dodges, firing and weapon switching, and it runs the
 * time-slowing meter that sets Game1.TimeSpeed. customUpdate handles input and timers first, then
 * calls the base entity update, places three hit boxes along a body axis, and finally works out
 * the sprite pose that customDraw renders from one sprite sheet. Most state passes between these
 * steps through timers: dodgeTimer marks an active dodge, hurtTimer is positive during hurt flight
 * and negative during invincibility, and cooldownTimer and weaponVectorTimer gate firing and the
 * aiming pose. TakeDamage, die and the collision callbacks feed the same flags and timers, while
 * the Health and Energy setters clamp to maxima derived from bar counts. The class also keeps
 * per-level money, style-rank and arcade statistics, and in co-op it combines both players'
 * slow-time input through static totals.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace TimeGuy
{
	public class Player : Entity
	{
		/// <summary>
		/// Positioned each frame in updateHitboxes: the middle box sits on Center and the top and
		/// bottom boxes sit HITBOX_DISTANCE_FROM_CENTER either way along hitBoxVector; all three
		/// are also held in hitboxes in T, M, B order.
		/// </summary>
		private PlayerHitBox hitBoxT;
		private PlayerHitBox hitBoxM;
		private PlayerHitBox hitBoxB;
		private PlayerDodgeDetector dodgeDetector;
		protected Texture2D t_playerSpriteSheet;
		/// <summary>
		/// Pixels between the middle hit box and each outer one, so the three boxes span 80 px
		/// along the body axis.
		/// </summary>
		private const int HITBOX_DISTANCE_FROM_CENTER = 40;
		/// <summary>
		/// squishCount must exceed this, so the player dies on the sixth consecutive update with
		/// opposing contacts.
		/// </summary>
		private const int MAX_SQUISHES_BEFORE_DEATH = 5;
		/// <summary>
		/// Milliseconds a jump press stays buffered in jumpTimer; landing within this window still
		/// triggers the jump.
		/// </summary>
		private const int JUMP_TIME = 60;
		/// <summary>
		/// Upward speed set on a ground jump; Velocity.Y becomes -24 because screen Y grows
		/// downward.
		/// </summary>
		private const int JUMP_POWER = 24;
		private const int WALLJUMP_POWER = 21;
		private const int WALLJUMP_SPEED = 18;
		private const float MAX_MOVE_SPEED = 16f;
		private const float ACCEL_SPEED_GROUND = 1.6f;
		private const float ACCEL_SPEED_AIR = 1.25f;
		private const float DEACCEL_SPEED_GROUND = 0.9f;
		private const float DEACCEL_SPEED_AIR = 0.92f;
		/// <summary>
		/// Dodge length in milliseconds; holding jump makes dodge_persist drain it at 0.325 speed,
		/// stretching 140 ms to about 431 ms.
		/// </summary>
		private const int DODGE_TIME = 140;
		/// <summary>
		/// Fraction of the way dodgeVector moves toward the steering direction on each update of a
		/// dodge.
		/// </summary>
		private const float AIR_CONTROL = 0.075f;
		private const int MAX_DODGES = 3;
		/// <summary>
		/// After hurt flight ends, hurtTimer is set to minus this value and counts up to 0, and
		/// TakeDamage ignores hits until it reaches 0.
		/// </summary>
		private const int INVINCIBILITY_MILSEC = 500;
		private const int HURT_FLYING_MILSEC = 300;
		/// <summary>
		/// Hurt flight length used by die; when it runs out while Dying, the game switches to the
		/// game-over state.
		/// </summary>
		private const int DYING_FLYING_MILSEC = 575;
		/// <summary>
		/// Lowest EntityTimeSpeed the player gets while alive, so the player moves at least at half
		/// speed however far world time is slowed.
		/// </summary>
		private const float MIN_TIME_SPEED = 0.5f;
		/// <summary>
		/// Camera push grows by 0.75 of this per update while slowing time and shrinks by 1.5 of it
		/// otherwise, so it eases out twice as fast as in.
		/// </summary>
		private const float CAM_PUSH_SPEED = 0.0075f;
		private const float MAX_CAM_PUSH = 0.125f;
		/// <summary>
		/// How far the shoulders sit from Center along hitBoxVector; the dodge value puts them
		/// higher up the rotated body.
		/// </summary>
		private const int SHOULDER_LENGTH_UP_SPINE_NORMAL = 12;
		private const int SHOULDER_LENGTH_UP_SPINE_DODGE = 32;
		private const int SHOULDER_WIDTH = 18;
		/// <summary>
		/// Length of the vector from shoulder to hand used by FrontHand, BackHand and FrontHand180.
		/// </summary>
		private const int ARM_LENGTH = 44;
		/// <summary>
		/// When true, aiming input still turns weaponVector while a cooldown is running, without
		/// firing.
		/// </summary>
		protected bool INPUT_ROTATES_ARMS_WHEN_COOLDOWN_IS_ACTIVE = false;
		/// <summary>
		/// Unit direction of the body axis in screen space; (0, -1) is upright. updateHitboxes sets
		/// it and updateAnimations rotates the head, body, feet and arms from it.
		/// </summary>
		private Vector2 hitBoxVector = new Vector2(0, -1);
		private List<PlayerHitBox> hitboxes = new List<PlayerHitBox>();
		private bool leftCollision = false;
		private bool rightCollision = false;
		private bool ceilingCollision = false;
		private bool floorCollision = false;
		/// <summary>
		/// Consecutive updates in which the player was pressed from both sides; reset to 0 on any
		/// update without such contact.
		/// </summary>
		private int squishCount = 0;
		private bool onWall = false;
		/// <summary>
		/// Counts down the buffered jump; a value above 0 means a jump press is still waiting for
		/// ground or a wall.
		/// </summary>
		private float jumpTimer = 0.0f;
		private bool facingRight = true;
		/// <summary>
		/// Air dodges left; refilled to MAX_DODGES whenever the player is on the ground outside
		/// hurt flight.
		/// </summary>
		protected int dodgesRemaining = 0;
		protected float dodgeTimer = 0.0f;
		protected Vector2 dodgeVector = new Vector2(0, 0);
		/// <summary>
		/// Positive values count down to 0 between shots; negative values count up to 0, and firing
		/// only happens when it is exactly 0.
		/// </summary>
		protected float cooldownTimer = 0.0f;
		/// <summary>
		/// Selects which of the two weapon slots in save data is active; see CurrentWeapon.
		/// </summary>
		public bool weapon1Selected = true;
		/// <summary>
		/// Indexed by the integer value of WeaponType, so each position must hold the weapon whose
		/// WeaponType value equals that index.
		/// </summary>
		protected List<Weapon> weaponList = new List<Weapon>();
		protected const int WEAPON_TIMER_EXTRA_TIME = 125;
		/// <summary>
		/// Health bar count, clamped to 6..12 by HealthBars; MaxHealth is ten times this.
		/// </summary>
		private int healthBars = 6;
		private int health = 60;
		protected float ENERGY_DRAIN_SPEED = 0.18f; //9 seconds to drain energy
		protected float ENERGY_RCOVR_SPEED = .11f; //16 seconds to regain energy
		protected float ENERGY_RCOVR_SPEED_TURBO = .16f; //12.5 seconds to regain energy
		/// <summary>
		/// Above 0 the player is in hurt flight and ignores input; below 0 the player is invincible
		/// but in control; 0 means a hit can land.
		/// </summary>
		private int hurtTimer = 0;
		/// <summary>
		/// Base direction of hurt flight before TakeDamage mirrors X and scales it by the
		/// knockback.
		/// </summary>
		private Vector2 HURT_FLYING_VECTOR = new Vector2(1, -0.4f);
		private bool dying = false;
		private int energyBars = 3;
		private float energy = 30;
		/// <summary>
		/// TimeRestricted is only lifted once a new Energy value goes above this, not merely when
		/// energy rises above 0.
		/// </summary>
		protected float TIME_RESTRICTION_LIFTED_AT = 30.0f;
		public bool TimeRestricted = false;
		/// <summary>
		/// Single-player camera push, kept between 0 and MAX_CAM_PUSH.
		/// </summary>
		private float cameraPushAmount = 0;
		/// <summary>
		/// Money banked by SaveMoney; TotalMoneyGainedThisLevel adds it to the unbanked amount.
		/// </summary>
		private int moneySavedThisMission = 0;
		private int moneyGainedThisLevel = 0;
		private int moneyCollectedThisArcadeModePlaythrough = 0;
		/// <summary>
		/// One average style rank per arcade level, slot levelNumber - 1, filled by
		/// ArcadeModeClearedLevel.
		/// </summary>
		private int[] arcadeStyleTracker = new int[7];
		private int arcadeTimer = 0;
		private int deathsThisLevel = 0;
		private int styleTimer = 0;
		/// <summary>
		/// Update counts for style ranks 0..4; customLoadContent fills all five slots, which the
		/// indexers in customUpdate and AverageStyleRank depend on.
		/// </summary>
		private List<int> styleTracker = new List<int>(5);
		private float a_bodyRotation = 0;
		private int a_bodyFrameX = 0;
		private int a_bodyFrameY = 0;
		private float a_headRotation = 0;
		private int a_headFrameX = 0;
		private int a_headFrameY = 0;
		private Vector2 a_headCenter = Vector2.Zero;
		/// <summary>
		/// Head offset from Center for an upright body; updateAnimations rotates it by the
		/// hitBoxVector angle.
		/// </summary>
		private Vector2 HEAD_DISTANCE_FROM_BODY = new Vector2(0, -45.0f);
		private int a_feetFrameX = 0;
		private int a_feetFrameY = 0;
		private Vector2 a_feetCenter = Vector2.Zero;
		private Vector2 FEET_DISTANCE_FROM_BODY_DODGE = new Vector2(0, 42f);
		private Vector2 FEET_DISTANCE_FROM_BODY_GROUND = new Vector2(0, 42f);
		private float a_feetRotation = 0;
		/// <summary>
		/// Accumulates time scaled by running speed; the feet frame advances once it passes 1000 /
		/// a_feetFPS.
		/// </summary>
		private float a_feetTimer = 0f;
		private int a_feetFPS = 15;
		private Vector2 a_frontArmCenter = Vector2.Zero;
		private Vector2 a_backArmCenter = Vector2.Zero;
		protected float a_armRotation = 0;
		protected SpriteEffects armSpriteEffects = SpriteEffects.None;
		/// <summary>
		/// Time left to hold the aiming pose after a shot; when it runs out weaponVector is zeroed
		/// and customDraw stops drawing the arms.
		/// </summary>
		protected float weaponVectorTimer = 0.0f;
		/// <summary>
		/// Aim direction in screen space, Y down; Vector2.Zero means not aiming, which picks the
		/// movement-based head frames.
		/// </summary>
		protected Vector2 weaponVector = Vector2.Zero;
		private SpriteEffects spriteEffects = SpriteEffects.None;
		/// <summary>
		/// Vertical offset added to the body, head and arm positions; set from the feet frame only
		/// while on the ground, so in the air it keeps its last value.
		/// </summary>
		private Vector2 a_bobVector = Vector2.Zero;
		private int dodgeFXTimer = 0;
		/// <summary>
		/// Ground state captured at the start of customUpdate, used at the end to spot the first
		/// update after leaving a ledge.
		/// </summary>
		private bool previousOnGround = false;
		/// <summary>
		/// Co-op share of camera push, kept within 0..0.06; COOP_ONLY_TOTAL_CAMERA_PUSH sums both
		/// players' values.
		/// </summary>
		public float COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0;
		/// <summary>
		/// Co-op share of time reduction, kept within 0..0.425; Game1.TimeSpeed becomes 1 minus the
		/// sum of both players' values.
		/// </summary>
		public float COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0;
		#region Methods
		/// <summary>
		/// Draws the back arm of whichever weapon is current, at the shoulder position and rotation
		/// worked out in updateAnimations.
		/// </summary>
		protected virtual void drawBackArm(SpriteBatch spriteBatch)
		{
			weaponList[(int)CurrentWeapon].DrawBackArm(spriteBatch, BackArmCenter, ArmRotation, armSpriteEffects, drawColour);
		}
		protected virtual void drawFrontArm(SpriteBatch spriteBatch)
		{
			weaponList[(int)CurrentWeapon].DrawFrontArm(spriteBatch, FrontArmCenter, ArmRotation, armSpriteEffects, drawColour);
		}
		/// <summary>
		/// Toggles between the two save-data weapon slots and lets the HUD and audio react; the
		/// switch takes effect through CurrentWeapon at once.
		/// </summary>
		protected virtual void switchWeapons()
		{
			weapon1Selected = !weapon1Selected;

			IJCHUDEngine.GetInstance().ChangedWeapon();
			MIRIZOAudioEngine.GetInstance().PlaySound("changeWeap");
		}
		/// <summary>
		/// Takes an aim vector with Y pointing up, as thumbsticks give it. The arm angle is taken
		/// from its Y-flipped copy, then Y is flipped so Fire and weaponVector get screen-space
		/// direction. The weapon's COOLDOWN seeds cooldownTimer, and the pose lasts its absolute
		/// value plus 125 ms: a cooldown of -300 gives 425 ms.
		/// </summary>
		protected virtual void fireWeapon(Vector2 shotVector)
		{
			a_armRotation = Vector2ToRadians(shotVector * new Vector2(1.0f, -1.0f));
			shotVector.Y *= -1;
			weaponList[(int)CurrentWeapon].Fire(FrontHandWeapon, shotVector, this);
			cooldownTimer = weaponList[(int)CurrentWeapon].COOLDOWN;
			weaponVector = shotVector;
			if (weaponVector != Vector2.Zero) weaponVector.Normalize();
			weaponVectorTimer = Math.Abs(cooldownTimer) + WEAPON_TIMER_EXTRA_TIME;
		}
		private void weaponSecondaryAction()
		{
			weaponList[(int)CurrentWeapon].SecondaryAction();
		}
		/// <summary>
		/// Moves cooldownTimer toward 0 from either side by the elapsed time, clamping at 0 so it
		/// never crosses over.
		/// </summary>
		protected virtual void incrementCooldownTimer(int elapsedTimeMilliseconds)
		{
			if (cooldownTimer > 0)
			{
				cooldownTimer -= elapsedTimeMilliseconds;
				if (cooldownTimer <= 0) cooldownTimer = 0;
			}
			else
			{
				// Once aiming and fire input are released, a negative cooldown longer than 120 ms
				// is cut to -120, so at most 120 ms remain; while any fire input is held the full
				// negative wait plays out.
				if (Game1.gps.ThumbSticks.Right.Length() < 0.5f)
				{
					if (Game1.gps.Buttons.X != ButtonState.Pressed && Game1.mouseState.LeftButton == ButtonState.Released && cooldownTimer < -120)
						cooldownTimer = -120;
				}
				cooldownTimer += elapsedTimeMilliseconds;
				if (cooldownTimer >= 0) cooldownTimer = 0;
			}
		}
		/// <summary>
		/// Same as the parameterless version but reads the pad state passed in and does not look at
		/// the mouse.
		/// </summary>
		protected virtual void incrementCooldownTimer(int elapsedTimeMilliseconds, GamePadState gps, GamePadState pgps)
		{
			if (cooldownTimer > 0)
			{
				cooldownTimer -= elapsedTimeMilliseconds;
				if (cooldownTimer <= 0) cooldownTimer = 0;
			}
			else
			{
				if (gps.ThumbSticks.Right.Length() < 0.5f)
				{
					if (gps.Buttons.X != ButtonState.Pressed && cooldownTimer < -120)
						cooldownTimer = -120;
				}
				cooldownTimer += elapsedTimeMilliseconds;
				if (cooldownTimer >= 0) cooldownTimer = 0;
			}
		}

		/// <summary>
		/// Does nothing here; virtual so a subclass can add energy for an action.
		/// </summary>
		public virtual void addEnergy_roboWrynOnly(int action)
		{

		}

		/// <summary>
		/// Starts a dodge if any remain. The direction is normalized and scaled component by
		/// component by DODGE_SPEED, so horizontal speed can reach 20 but vertical only 10: (1, -1)
		/// becomes about (14.1, -7.1).
		/// </summary>
		protected virtual void dodge_initiate(Vector2 direction)
		{
			if (dodgesRemaining <= 0) return;

			dodgeVector = direction;
			// On the ground, a direction not pointing up past -0.2 loses its Y, so ground dodges
			// are level unless aimed clearly upward.
			if(onGround)
			{
				if(dodgeVector.Y > -.2f)
				{
					dodgeVector.Y = 0;
				}
			}
			// No direction at all dodges straight up.
			if (dodgeVector == Vector2.Zero)
			{ dodgeVector.Y = -1; }
			if (dodgeVector != Vector2.Zero)
			{
				dodgeVector.Normalize();
				dodgeVector *= DODGE_SPEED;
				// The dodge pose, hit box heading and FX all depend on dodgeTimer being above 0
				// from here on.
				dodgeTimer = DODGE_TIME;
				dodge_initiateFX();
				Game1.Camera.Shake(Vector2.Zero, 4.0f);
				// Velocity is overwritten, so any earlier momentum is discarded for the length of
				// the dodge.
				Velocity = dodgeVector;
				dodgesRemaining--;
				MIRIZOAudioEngine.GetInstance().PlaySound("playerDash");
			}
		}

		/// <summary>
		/// Counts the dodge down; while jump is held the timer drains at 0.325 speed. On expiry
		/// dodgeVector is zeroed, which also returns the hit boxes to upright on the next
		/// updateHitboxes.
		/// </summary>
		protected virtual void dodge_persist(int elapsedTimeMilliseconds)
		{
			float timer = elapsedTimeMilliseconds;
			if ((Game1.CurrentData.OldSchoolControls && Game1.gps.Buttons.A == ButtonState.Pressed) ||
				Game1.gps.Triggers.Right > 0.25f || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Jump))
			{
				timer *= 0.325f;
			}
			dodgeTimer -= timer;
			if (dodgeTimer <= 0.0f)
			{
				dodgeTimer = 0.0f;
				dodgeVector = Vector2.Zero;
			}
		}

		/// <summary>
		/// Same as the parameterless version but only the passed pad state can slow the timer.
		/// </summary>
		protected virtual void dodge_persist(int elapsedTimeMilliseconds, GamePadState gps, GamePadState pgps)
		{
			float timer = elapsedTimeMilliseconds;
			if ((Game1.CurrentData.OldSchoolControls && gps.Buttons.A == ButtonState.Pressed) ||
				gps.Triggers.Right > 0.25f)
			{
				timer *= 0.325f;
			}
			dodgeTimer -= timer;
			if (dodgeTimer <= 0.0f)
			{
				dodgeTimer = 0.0f;
				dodgeVector = Vector2.Zero;
			}
		}

		protected virtual void dodge_trailFX()
		{
			// Trail particle spawned slightly ahead of Center along the dodge direction and turned
			// to face it.
			ParticleFactory.getInstance().MakeGenericParticle(Center + (dodgeVector * 4), Vector2.Zero, t_playerSpriteSheet, new Rectangle(118, 160, 80, 80), 5.0f, 1.04f, 60, 5, Vector2ToRadians(dodgeVector), 0.0f, new Vector2(40, 40), 1, 0, false, 0.0f, Color.White);
		}

		protected virtual void dodge_initiateFX()
		{
			// Two burst particles at the dodge start; only the first is rotated to the dodge
			// direction.
			ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, t_playerSpriteSheet, new Rectangle(0, 160, 66, 80), 5.0f, 1.035f, 160, 12, Vector2ToRadians(dodgeVector), 0.0f, new Vector2(33, 48), 1, 0, false, 0.0f, Color.White);
			ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, t_playerSpriteSheet, new Rectangle(66, 160, 52, 52), 5.0f, 1.09f, 128, 14, 0, 0.0f, new Vector2(26, 26), 1, 0, false, 0.0f, Color.White);
		}

		/// <summary>
		/// Builds the draw pose from the current state: frame indices, rotations and centers for
		/// head, body, feet and arms, plus the bob offset. It runs after updateHitboxes in
		/// customUpdate, so it reads the freshly set hitBoxVector and may overwrite it during hurt
		/// flight.
		/// </summary>
		private void updateAnimations(float elapsedTimeMilliseconds)
		{
			//reset frame offsets
			a_bodyFrameY = 0;
			// Rows are reset each call; the branches below only raise them for the running,
			// airborne and hurt cases.
			a_headFrameY = 0;
			a_feetFrameY = 0;

			//hurt
			if (hurtTimer > 0)
			{
				// During hurt flight the body axis leans 55% of the way from upright toward the
				// travel direction: moving right, (1, 0) gives (0.55, -0.45). This lasts until the
				// next updateHitboxes.
				Vector2 velo = Velocity;
				if (velo != Vector2.Zero) velo.Normalize();
				velo = Vector2.Lerp(new Vector2(0, -1), velo, 0.55f);
				hitBoxVector = velo;
			}

			//decrement weapon vector
			if (weaponVectorTimer > 0)
			{
				// Once the aim pose time runs out, weaponVector goes back to zero so the head
				// switches to movement frames below.
				weaponVectorTimer -= elapsedTimeMilliseconds;
				if (weaponVectorTimer <= 0)
				{
					weaponVectorTimer = 0;
					weaponVector = Vector2.Zero;
				}
			}

			//head
			a_headCenter = Vector2.Transform(HEAD_DISTANCE_FROM_BODY, Matrix.CreateRotationZ(Vector2ToRadians(hitBoxVector)));
			// Head center is the upright offset rotated by the body angle, then moved to world
			// space.
			a_headCenter += Center;
			a_headRotation = 0;
			// Without aiming, head frames 3 and 5 are level, 0 and 2 rising and 6 and 8 falling,
			// with the smaller index for facing left.
			if (weaponVector == Vector2.Zero)
			{
				//jump rotation
				if (onGround)
				{
					if (facingRight)
					{
						a_headFrameX = 5;
					}
					else
					{
						a_headFrameX = 3;
					}
				}
				else if (Math.Abs(Velocity.Y) < 4)
				{
					// Near the top of a jump, vertical speed under 4, counts as level.
					if (facingRight) { a_headFrameX = 5; }
					else a_headFrameX = 3;
				}
				else if (Velocity.Y < 0)
				{
					if (facingRight) { a_headFrameX = 2; }
					else a_headFrameX = 0;
				}
				else
				{
					if (facingRight) { a_headFrameX = 8; }
					else a_headFrameX = 6;
				}

			}
			else
			{
				// Aiming picks from a 3 by 3 grid of head frames: rows up, level and down are
				// centered on 1, 4 and 7, and X moves one column left or right. Aiming (0.8, -0.6)
				// gives 1 then 2.
				if (weaponVector.Y < -0.4f)
				{
					a_headFrameX = 1;
				}
				else if (weaponVector.Y > 0.4f)
				{
					a_headFrameX = 7;
				}
				else
				{
					a_headFrameX = 4;
				}
				if (weaponVector.X < -0.3f)
				{
					a_headFrameX--;
				}
				else if (weaponVector.X > 0.3f)
				{
					a_headFrameX++;
				}
			}

			//rotate and clamp head
			if (dodgeTimer > 0)
			{
				// During a dodge the aim angle is measured relative to the body: adding 360 minus
				// the body angle and wrapping once above 360. A body angle of 90 and an aim of 100
				// give 10, which picks head 5 and body 2 below.
				float hitboxDegrees = Vector2ToDegrees_Special(hitBoxVector);
				if (weaponVector != Vector2.Zero)
				{
					float offsetToLeft = 360 - hitboxDegrees;
					float weaponDegrees = Vector2ToDegrees_Special(weaponVector) + offsetToLeft;
					if (weaponDegrees > 360)
					{
						weaponDegrees -= 360;
					}
					// The head uses eight 45 degree sectors centered on 0, 45, 90 and so on, and
					// the body four 90 degree sectors; the other branch mirrors both tables for a
					// body heading with X at or below 0.
					if (hitBoxVector.X > 0)
					{
						if (weaponDegrees < 22.5f || weaponDegrees > 337.5f)
						{
							a_headFrameX = 5;
						}
						else if (weaponDegrees > 292.5f)
						{
							a_headFrameX = 2;
						}
						else if (weaponDegrees > 247.5f)
						{
							a_headFrameX = 1;
						}
						else if (weaponDegrees > 202.5f)
						{
							a_headFrameX = 0;
						}
						else if (weaponDegrees > 157.5f)
						{
							a_headFrameX = 3;
						}
						else if (weaponDegrees > 112.5f)
						{
							a_headFrameX = 6;
						}
						else if (weaponDegrees > 67.5f)
						{
							a_headFrameX = 7;
						}
						else
						{
							a_headFrameX = 8;
						}
						if (weaponDegrees < 45 || weaponDegrees > 315)
						{
							a_bodyFrameX = 2;
						}
						else if (weaponDegrees > 225)
						{
							a_bodyFrameX = 1;
						}
						else if (weaponDegrees > 135)
						{
							a_bodyFrameX = 0;
						}
						else
						{
							a_bodyFrameX = 3;
						}
						// Head rotation is the body angle less 90 degrees on this side and plus 90
						// degrees on the mirrored side.
						a_headRotation = Vector2ToRadians(hitBoxVector) - MathHelper.ToRadians(90);
						spriteEffects = SpriteEffects.None;
					}
					else
					{
						if (weaponDegrees < 22.5f || weaponDegrees > 337.5f)
						{
							a_headFrameX = 3;
						}
						else if (weaponDegrees > 292.5f)
						{
							a_headFrameX = 6;
						}
						else if (weaponDegrees > 247.5f)
						{
							a_headFrameX = 7;
						}
						else if (weaponDegrees > 202.5f)
						{
							a_headFrameX = 8;
						}
						else if (weaponDegrees > 157.5f)
						{
							a_headFrameX = 5;
						}
						else if (weaponDegrees > 112.5f)
						{
							a_headFrameX = 2;
						}
						else if (weaponDegrees > 67.5f)
						{
							a_headFrameX = 1;
						}
						else
						{
							a_headFrameX = 0;
						}
						if (weaponDegrees < 45 || weaponDegrees > 315)
						{
							a_bodyFrameX = 2;
						}
						else if (weaponDegrees > 225)
						{
							a_bodyFrameX = 3;
						}
						else if (weaponDegrees > 135)
						{
							a_bodyFrameX = 0;
						}
						else
						{
							a_bodyFrameX = 1;
						}
						a_headRotation = Vector2ToRadians(hitBoxVector) + MathHelper.ToRadians(90);
						spriteEffects = SpriteEffects.FlipHorizontally;

					}

				}
				else
				{
					// Dodging toward the facing side uses body frame 5, and dodging backwards
					// frame 4; the head picks a level frame and turns 90 degrees to line up with
					// the body.
					if((dodgeVector.X > 0 && facingRight)||
						(dodgeVector.X < 0 && !facingRight))
					{
						a_bodyFrameX = 5;

						if (facingRight)
						{ a_headFrameX = 5; }
						else
						{ a_headFrameX = 3; }
					}
					else
					{
						a_bodyFrameX = 4;

						if (facingRight)
						{ a_headFrameX = 3; }
						else
						{ a_headFrameX = 5; }
					}
					a_headRotation = Vector2ToRadians(hitBoxVector);
					if (a_headFrameX == 3)
					{
						a_headRotation += MathHelper.ToRadians(90);
					}
					else
					{
						a_headRotation -= MathHelper.ToRadians(90);
					}
				}
				// Whichever way the player faces, the flip here depends only on the sign of
				// hitBoxVector.X.
				if (facingRight)
				{
					if (hitBoxVector.X > 0)
					{
						spriteEffects = SpriteEffects.None;
					}
					else
					{
						spriteEffects = SpriteEffects.FlipHorizontally;
					}
				}
				else
				{
					if (hitBoxVector.X > 0)
					{
						spriteEffects = SpriteEffects.None;

					}
					else
					{
						spriteEffects = SpriteEffects.FlipHorizontally;
					}
				}
			}
			else if (hurtTimer > 0)
			{
				// Hurt head frame 9, tilted 25 degrees and taken from row 1 or 2 by facing.
				a_headRotation = Vector2ToRadians(hitBoxVector);
				a_headFrameX = 9;
				if (facingRight)
				{
					a_headRotation += MathHelper.ToRadians(25);
					a_headFrameY = 1;

				}
				else
				{
					a_headRotation -= MathHelper.ToRadians(25);
					a_headFrameY = 2;
				}
			}
			else
			{
				// Body frame 6 is the plain standing pose; the block further down replaces it when
				// the aim pose is not active.
				a_bodyFrameX = 6;
				if (facingRight)
				{
					spriteEffects = SpriteEffects.None;
				}
				else
				{
					spriteEffects = SpriteEffects.FlipHorizontally;
				}
			}


			//body
			a_bodyRotation = Vector2ToRadians(hitBoxVector);
			//rotate and clamp arms
			a_armRotation = Vector2ToRadians(weaponVector);
			// Shoulder point: Center moved along the body axis by 12 px, or 32 px while dodging.
			Vector2 armCenter = hitBoxVector;
			if (dodgeTimer > 0)
			{
				armCenter *= SHOULDER_LENGTH_UP_SPINE_DODGE;
			}
			else
			{
				armCenter *= SHOULDER_LENGTH_UP_SPINE_NORMAL;
			}
			armCenter += Center;
			// Dodging spreads the shoulders along the body axis; otherwise they sit side by side
			// horizontally.
			if (dodgeTimer > 0)
			{
				a_backArmCenter = (hitBoxVector);
				a_frontArmCenter = (hitBoxVector);

			}
			else
			{ //Off to the side if not dodging
				a_backArmCenter = (new Vector2(1, 0));
				a_frontArmCenter = (new Vector2(1, 0));
			}
			// Back and front shoulders go on opposite sides of the shoulder point: upright and
			// aiming right, back is (18, -12) from Center and front (-18, -12).
			a_backArmCenter *= SHOULDER_WIDTH;
			a_frontArmCenter *= -SHOULDER_WIDTH;

			//just so the back arm doesnt go through the body when not dodging.
			if (dodgeTimer <= 0 && weaponVector.X < 0)
			{
				// Aiming left outside a dodge swaps the two sides.
				a_backArmCenter *= -1;
				a_frontArmCenter *= -1;
			}
			a_backArmCenter += armCenter;
			a_frontArmCenter += armCenter;
			// Arms with a positive rotation are drawn flipped vertically.
			if (a_armRotation > 0)
			{
				armSpriteEffects = SpriteEffects.FlipVertically;
			}
			else
			{
				armSpriteEffects = SpriteEffects.None;
			}


			//feet
			a_feetRotation = a_bodyRotation;
			// Feet center is the body offset rotated by the body angle; the dodge and ground
			// offsets are currently equal.
			if (dodgeTimer > 0)
			{
				a_feetCenter = Vector2.Transform(FEET_DISTANCE_FROM_BODY_DODGE, Matrix.CreateRotationZ(Vector2ToRadians(hitBoxVector)));
			}
			else
			{
				a_feetCenter = Vector2.Transform(FEET_DISTANCE_FROM_BODY_GROUND, Matrix.CreateRotationZ(Vector2ToRadians(hitBoxVector)));
			}
			a_feetCenter += Center;

			if (dodgeTimer > 0)
			{
				// In a dodge the feet frame follows the body frame: 0..3 map to themselves, 4 to
				// 0, 5 to 2, and any other value to 4.
				switch (a_bodyFrameX)
				{
					case 0:
						a_feetFrameX = 0;
						break;
					case 1:
						a_feetFrameX = 1;
						break;
					case 2:
						a_feetFrameX = 2;
						break;
					case 3:
						a_feetFrameX = 3;
						break;
					case 4:
						a_feetFrameX = 0;
						break;
					case 5:
						a_feetFrameX = 2;
						break;
					default:
						a_feetFrameX = 4;
						break;
				}
			}
			else
			{
				//jump rotation
				if (onGround)
				{
					// On the ground the feet stay level regardless of body tilt.
					a_feetRotation = 0;
					if (Math.Abs(Velocity.X) > 5)
					{
						a_feetFrameY = 1;
						// Running speed scales the frame clock: at 16 it advances about every 66
						// ms, at 8 about every 133 ms.
						a_feetTimer += elapsedTimeMilliseconds * (Math.Abs(Velocity.X) / MAX_MOVE_SPEED);
						if (a_feetTimer > 1000 / a_feetFPS)
						{
							a_feetFrameX++;

							// Walk sound on frames 2 and 5, two steps per six-frame cycle.
							if (a_feetFrameX == 2 || a_feetFrameX == 5)
							{
								MIRIZOAudioEngine.GetInstance().PlaySound("playerWalk");
							}

							a_feetTimer = 0;
						}
						// Wraps the six running frames 0..5.
						if (a_feetFrameX > 5) a_feetFrameX = 0;
					}
					else
					{
						a_feetTimer = 0;
						a_feetFrameY = 0;
						// Standing feet use frame 5 while the aim pose is active and frame 4
						// otherwise.
						if (weaponVectorTimer > 0)
						{
							a_feetFrameX = 5;
						}
						else
						{
							a_feetFrameX = 4;
						}
					}
				}
				else
				{
					a_feetFrameY = 0;
					// Air feet frames: 8 near the top of a jump, 6 rising, 7 falling.
					if (Math.Abs(Velocity.Y) < 4)
					{
						a_feetFrameX = 8;
					}
					else if (Velocity.Y < 0)
					{
						a_feetFrameX = 6;
					}
					else
					{
						a_feetFrameX = 7;
					}
				}
			}
			// Only without an active aim pose or dodge does the body follow movement; otherwise
			// the dodge or aim frame chosen above is kept.
			if (weaponVectorTimer <= 0)
			{

				if (dodgeTimer <= 0)
				{
					if (onGround)
					{
						if (Math.Abs(Velocity.X) > 5)
						{
							a_bodyFrameY = 1;
							// Running body row 1 copies the feet frame, keeping body and legs in
							// step.
							a_bodyFrameX = a_feetFrameX;

						}
						else
						{
							a_bodyFrameX = 7;
						}
					}
					else
					{
						a_bodyFrameY = 1;
						if (Math.Abs(Velocity.Y) < 4)
						{
							a_bodyFrameX = 8;
						}
						else if (Velocity.Y < 0)
						{
							a_bodyFrameX = 6;
						}
						else
						{
							a_bodyFrameX = 7;
						}
					}
				}
			}

			// Running bob cycles -5, -10, 0 px across the feet frames; standing (row 0) bobs -5 on
			// frame 5 and -10 otherwise.
			if (onGround)
			{
				switch (a_feetFrameX)
				{
					case 0:
						a_bobVector.Y = -5;
						break;
					case 1:
						a_bobVector.Y = -10;
						break;
					case 2:
						a_bobVector.Y = 0;
						break;
					case 3:
						a_bobVector.Y = -5;
						break;
					case 4:
						a_bobVector.Y = -10;
						break;
					case 5:
						a_bobVector.Y = 0;
						break;
					default:
						a_bobVector.Y = 0;
						break;
				}
				if (a_feetFrameY == 0)
				{
					if (a_feetFrameX == 5)
					{ a_bobVector.Y = -5; }
					else
					{ a_bobVector.Y = -10; }
				}
			}
		}

		/// <summary>
		/// Sets the body axis and places the three hit boxes along it. Outside a dodge the axis is
		/// upright, leaning 0.35 in X at speeds of 10 or more: speed 12 gives about (0.33, -0.94),
		/// so the top box sits near Center + (13.2, -37.8). In a dodge the axis is dodgeVector and
		/// no lean is added.
		/// </summary>
		private void updateHitboxes(int elapsedTimeMilliseconds)
		{
			if (dodgeTimer > 0)
			{
				hitBoxVector = dodgeVector;
			}
			else
			{
				hitBoxVector = new Vector2(0, -1);
			}

			//left and right hitboxes
			if (dodgeTimer <= 0)
			{
				if (Math.Abs(Velocity.X) < 10)
				{
					hitBoxVector.X = 0;
				}
				else if (Velocity.X > 0)
				{
					hitBoxVector.X = 0.35f;
				}
				else
				{
					hitBoxVector.X = -0.35f;
				}
			}



			// A zero dodge vector is left unnormalized, which would stack all three boxes on
			// Center.
			if(hitBoxVector!= Vector2.Zero)
			hitBoxVector.Normalize();

			hitBoxM.Center = Center;
			hitBoxT.Center = Center + (hitBoxVector * HITBOX_DISTANCE_FROM_CENTER);
			hitBoxB.Center = Center + (hitBoxVector * -HITBOX_DISTANCE_FROM_CENTER);
			// Each box is updated only after its new center is set.
			hitBoxT.customUpdate(elapsedTimeMilliseconds);
			hitBoxM.customUpdate(elapsedTimeMilliseconds);
			hitBoxB.customUpdate(elapsedTimeMilliseconds);
		}

		private void updateHitboxes(int elapsedTimeMilliseconds, GamePadState gps, GamePadState pgps)
		{
			
			if (dodgeTimer > 0)
			{
				hitBoxVector = dodgeVector;
			}
			else
			{
				hitBoxVector = new Vector2(0, -1);
			}

			// Sets each box's Owner to this player on every call.
			hitBoxT.Owner = this;
			hitBoxM.Owner = this;
			hitBoxB.Owner = this;


			//left and right hitboxes
			if (dodgeTimer <= 0)
			{
				if (Math.Abs(Velocity.X) < 10)
				{
					hitBoxVector.X = 0;
				}
				else if (Velocity.X > 0)
				{
					hitBoxVector.X = 0.35f;
				}
				else
				{
					hitBoxVector.X = -0.35f;
				}
			}

			if (hitBoxVector != Vector2.Zero)
				hitBoxVector.Normalize();

			hitBoxM.Center = Center;
			hitBoxT.Center = Center + (hitBoxVector * HITBOX_DISTANCE_FROM_CENTER);
			hitBoxB.Center = Center + (hitBoxVector * -HITBOX_DISTANCE_FROM_CENTER);
			hitBoxT.customUpdate(elapsedTimeMilliseconds);
			hitBoxM.customUpdate(elapsedTimeMilliseconds);
			hitBoxB.customUpdate(elapsedTimeMilliseconds);

		}

		/// <summary>
		/// Goes through the Health setter, so the result is capped at MaxHealth.
		/// </summary>
		private void addHealth(int healthAmount)
		{
			Health += healthAmount;
		}

		/// <summary>
		/// Starts the death sequence once: it counts the death, slows global time and this entity
		/// heavily, and sets a 575 ms flight that customUpdate turns into the game-over switch. The
		/// Dying check stops squish, bounds and damage paths from starting it twice.
		/// </summary>
		private void die()
		{
			if (Dying) return;

			deathsThisLevel++;
			hurtTimer = DYING_FLYING_MILSEC;
			Game1.TimeSpeed = Game1.MIN_TIME_SPEED;
			// EntityTimeSpeed is only reassigned in customUpdate while not Dying, so this value
			// holds for the whole death flight.
			EntityTimeSpeed = 0.075f;
			MIRIZOAudioEngine.GetInstance().PlaySound("death");
			MIRIZOAudioEngine.GetInstance().PlayMusic("m_death");
			MIRIZODialogueEngine.GetInstance().Reset();
			dying = true;
		}

		/// <summary>
		/// Goes through TakeDamage so death runs the same sounds, shake, HUD and die path as any
		/// lethal hit.
		/// </summary>
		public void InstantKill()
		{
			// Dropping health to 1 first skips the buffer in the Health setter, so the 9999 damage
			// always reaches 0. Clearing hurtTimer lets it land during hurt flight or invincibility.
			Game1.Player.Health = 1;
			hurtTimer = 0;
			TakeDamage(9999, 40);
		}

		/// <summary>
		/// Replaces the sprite sheet so the second co-op player draws with a different texture.
		/// </summary>
		public void COOP_ONLY_THIS_IS_PLAYER_TWO()
		{
			t_playerSpriteSheet = game.Content.Load<Texture2D>("Sprites/Player/player_coop");
		}

		/// <summary>
		/// Does nothing here; TakeDamage calls it first, so a subclass can add hit effects.
		/// </summary>
		protected virtual void damageFX()
		{

		}

		/// <summary>
		/// Applies a hit unless hurtTimer is non-zero, which covers both hurt flight and the
		/// invincibility window after it. A hit therefore leads to 300 ms of flight and then 500 ms
		/// of invincibility, counted in this entity's time, before the next one can land.
		/// </summary>
		public void TakeDamage(int damageAmount, int knockback)
		{
			if (hurtTimer != 0) return;

			damageFX();
			// Health is read and written on Game1.Player, so in co-op a hit on either player
			// lowers the same pool, at half damage.
			if (GameState_Playing.GetInstance().PLAYER_TWO == null)
			{
				Game1.Player.Health -= damageAmount;
			}
			else
			{
				Game1.Player.Health -= (int)(damageAmount * 0.5f);
			}
			hurtTimer = HURT_FLYING_MILSEC;

			//fly away from the hit
			Vector2 flyVector = HURT_FLYING_VECTOR;
			// Flight goes against the current motion: moving right faster than 1 flies left; when
			// nearly still, it flies opposite the facing side.
			if (Math.Abs(Velocity.X) > 1)
			{
				if (Velocity.X > 1) flyVector.X *= -1;
			}
			else if (facingRight)
			{
				flyVector.X *= -1;
			}
			// Knockback scales the flight vector and the rise is capped: knockback 40 gives (±40,
			// -16), then Y becomes -15.
			Velocity = flyVector * knockback;
			if (Velocity.Y < -15) Velocity.Y = -15;
			// Facing is set opposite to the flight, so the player faces where they flew from.
			if (Velocity.X > 0)
			{
				facingRight = false;
			}
			else
			{
				facingRight = true;
			}
			// Leaves only 5 ms of aim pose and ends any dodge, so the hurt pose takes over at
			// once.
			weaponVectorTimer = 5;
			dodgeTimer = 0;

			if (Game1.Player.Health <= 0)
			{
				die();
			}
			else
			{
				string hurtSound;
				float rumbleTime;
				float rumbleStrength;
				// Sound and rumble strength step up as health falls, in quarters of MaxHealth: 12
				// of 60 is at or below 25% and picks hurt4 with full strength.
				if (Game1.Player.Health <= MaxHealth * 0.25f)
				{
					hurtSound = "hurt4";
					rumbleTime = 350;
					rumbleStrength = 1.0f;
				}
				else if (Game1.Player.Health <= MaxHealth * 0.5f)
				{
					hurtSound = "hurt3";
					rumbleTime = 300;
					rumbleStrength = 0.75f;
				}
				else if (Game1.Player.Health <= MaxHealth * 0.75f)
				{
					hurtSound = "hurt2";
					rumbleTime = 250;
					rumbleStrength = 0.5f;
				}
				else
				{
					hurtSound = "hurt1";
					rumbleTime = 200;
					rumbleStrength = 0.25f;
				}
				MIRIZOAudioEngine.GetInstance().PlaySound(hurtSound);

				//rumble the pad of whoever got hit
				if (GameState_Playing.GetInstance().PLAYER_TWO != null && this == GameState_Playing.GetInstance().PLAYER_TWO)
				{
					// Rumbles the controller of whichever player was hit.
					MIRIZORumbleEngine.GetInstance().RumbleController(GameState_Playing.GetInstance().ControllingPlayerTWO, rumbleTime, new Vector2(rumbleStrength, rumbleStrength));
				}
				else
				{
					MIRIZORumbleEngine.GetInstance().RumbleController(Game1.ControllingPlayer, rumbleTime, new Vector2(rumbleStrength, rumbleStrength));
				}
			}
			// Shake strength is the knockback held to 1..40.
			Game1.Camera.Shake(Vector2.Zero, MathHelper.Clamp(knockback, 1, 40));
			IJCHUDEngine.GetInstance().GotHurt();
		}

		public List<PlayerHitBox> GetHitboxes => hitboxes;
		/// <summary>
		/// Applied component by component, so dodges move up to twice as fast horizontally as
		/// vertically.
		/// </summary>
		private Vector2 DODGE_SPEED => new Vector2(20, 10);
		/// <summary>
		/// Reads the weapon type from the save-data slot picked by weapon1Selected.
		/// </summary>
		public WeaponType CurrentWeapon
		{
		get
			{
				if (weapon1Selected)
				{
					return Game1.CurrentData.Weapon1;
				}
				else
				{
					return Game1.CurrentData.Weapon2;
				}
			}
		}

		public string CurrentWeaponName
		{
			get
			{
				return weaponList[(int)CurrentWeapon].Name;
			}
		}
		public string GetWeaponName(WeaponType type)
		{
			return weaponList[(int)type].Name;
		}

		/// <summary>
		/// Clamped to 6..12 bars, giving MaxHealth from 60 to 120.
		/// </summary>
		public int HealthBars
		{
			set
			{
				if (value > 12) value = 12;
				if (value < 6) value = 6;
				healthBars = value;
			}
			get { return healthBars; }
		}


		/// <summary>
		/// A hit that would take health from above 2 to 0 or below leaves it at 2; only from 2 or
		/// less can it reach 0. With 10 health, 30 damage leaves 2 and the next hit leaves 0. Every
		/// result is finally held to 0..MaxHealth.
		/// </summary>
		public int Health
		{
			get { return health; }
			set
			{
				if (health > 2)
				{
					health = value;
					if (health <= 0) health = 2;
				}
				else
				{
					health = value;
				}
				if (health <= 0) health = 0;
				if (health > MaxHealth) health = MaxHealth;
			}
		}
		public int MaxHealth
		{
			get { return healthBars * 10; }
		}
		public bool Dying
		{
			get { return dying; }
		}
		/// <summary>
		/// Clamped to 3..6 bars, giving MaxEnergy from 30 to 60.
		/// </summary>
		public int EnergyBars
		{
			set
			{
				if (value > 6) value = 6;
				if (value < 3) value = 3;
				energyBars = value;
			}
			get { return energyBars; }
		}
		/// <summary>
		/// Reaching 0 sets TimeRestricted, and only a value above 30 clears it. The test runs
		/// before the cap, so with 3 bars, 29.95 plus 0.11 gives 30.06, which lifts the restriction
		/// and is then capped to 30.
		/// </summary>
		public float Energy
		{
			get { return energy; }
			set
			{
				energy = value;
				if (energy <= 0)
				{
					energy = 0;
					TimeRestricted = true;
				}
				if (energy > TIME_RESTRICTION_LIFTED_AT)
				{
					TimeRestricted = false;
				}
				if (energy > MaxEnergy) energy = MaxEnergy;
			}
		}
		private int MaxEnergy
		{
			get { return energyBars * 10; }
		}
		/// <summary>
		/// Banks the money gained so far into the mission total, so it is kept when the level money
		/// is cleared.
		/// </summary>
		public void SaveMoney()
		{
			moneySavedThisMission += moneyGainedThisLevel;
			moneyGainedThisLevel = 0;
		}
		public int TotalMoneyGainedThisLevel
		{
			get { return moneyGainedThisLevel + moneySavedThisMission; }
		}
		/// <summary>
		/// Ignores zero and negative amounts; the HUD multiplier scales the amount and the result
		/// is truncated: 15 at 1.5 becomes 22.
		/// </summary>
		public void AddStat_Money(int moneyAmount)
		{
			if (moneyAmount <= 0) return;

			moneyGainedThisLevel += (int)(moneyAmount * IJCHUDEngine.GetInstance().Multiplier);
			IJCHUDEngine.GetInstance().AddedMoney();
		}
		public int ArcadeMoneyTracker
		{
			get { return moneyCollectedThisArcadeModePlaythrough; }
		}
		public int[] ArcadeStyleTracker
		{
			get { return arcadeStyleTracker; }
		}
		public int ArcadeTimer
		{
			get { return arcadeTimer; }
		}

		/// <summary>
		/// Clears the arcade run totals and replaces the style array with a fresh seven-slot one.
		/// </summary>
		public void BeginArcadeMode()
		{
			arcadeTimer = 0;
			moneyCollectedThisArcadeModePlaythrough = 0;
			arcadeStyleTracker = new int[7];
		}

		public void ArcadeModeClearedLevel(int pointsToAdd, int levelNumber)
		{
			moneyCollectedThisArcadeModePlaythrough += pointsToAdd;
			// Only levels 1 to 7 fill slots 0 to 6; other level numbers add points but record no
			// rank.
			if (levelNumber - 1 >= 0 && levelNumber - 1 <= 6)
			{
				arcadeStyleTracker[levelNumber - 1] = AverageStyleRank;
			}
		}
		/// <summary>
		/// On game over the current level's money is added to the run first. The stored best for
		/// the difficulty is only raised, never lowered, and the upload reports time 0 for a run
		/// that ended in game over.
		/// </summary>
		public void SaveArcadeModeScore(bool gameOver)
		{
			if (gameOver) moneyCollectedThisArcadeModePlaythrough += TotalMoneyGainedThisLevel;
			if (Game1.CurrentData.ArcadeModeScores[(int)Game1.DifficultyLevel] < moneyCollectedThisArcadeModePlaythrough)
			{
				Game1.CurrentData.ArcadeModeScores[(int)Game1.DifficultyLevel] = moneyCollectedThisArcadeModePlaythrough;
			}
			int timeUploading = ArcadeTimer;
			if (gameOver) timeUploading = 0;
			MIRIZOAchievementEngine.GetInstance().UploadScore(ArcadeMoneyTracker, timeUploading, (int)Game1.DifficultyLevel);
		}

		public int DeathsThisLevel
		{
			get { return deathsThisLevel; }
		}
		/// <summary>
		/// Weighted average of the rank counts with weights 1 to 5 for slots 0 to 4, rounded with
		/// Math.Round, which rounds halves to even. Counts 0, 0, 2, 1, 1 give 15 over 4 = 3.75, so
		/// 4. With no samples it returns 0.
		/// </summary>
		public int AverageStyleRank
		{
			get
			{
				int tempD = styleTracker[0];
				int tempC = styleTracker[1] * 2;
				int tempB = styleTracker[2] * 3;
				int tempA = styleTracker[3] * 4;
				int tempAPlus = styleTracker[4] * 5;
				float total = tempAPlus + tempA + tempB + tempC + tempD;
				float number = styleTracker[0] + styleTracker[1] + styleTracker[2] + styleTracker[3] + styleTracker[4];
				float rFinal = 0;
				if (number > 0)
				{
					rFinal = total / number;
				}
				return (int)Math.Round(rFinal);
			}
		}

		/// <summary>
		/// Resets money and death counts and zeroes the five style slots in place, keeping the
		/// list's length.
		/// </summary>
		public void ClearLevelStats()
		{
			moneySavedThisMission = 0;
			moneyGainedThisLevel = 0;
			deathsThisLevel = 0;
			for (int i = 0; i <= 4; i++)
			{
				styleTracker[i] = 0;
			}
		}
		/// <summary>
		/// True only while dodgeTimer is above 0.
		/// </summary>
		public bool InDodge
		{
			get
			{
				if (dodgeTimer > 0)
				{
					return true;
				}
				return false;
			}
		}
		public float ArmRotation { get { return a_armRotation; } }
		/// <summary>
		/// Arm centers include the bob offset so the drawn arms move with the body.
		/// </summary>
		public Vector2 FrontArmCenter { get { return a_frontArmCenter + a_bobVector; } }
		/// <summary>
		/// Hand position: a 44 px arm pointing up, turned by the arm rotation, added to the front
		/// shoulder. It starts from a_frontArmCenter, without the bob offset that FrontArmCenter
		/// adds.
		/// </summary>
		public Vector2 FrontHand { get { Vector2 newVector = new Vector2(0, -ARM_LENGTH); newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation)); newVector += a_frontArmCenter; return newVector; } }
		/// <summary>
		/// Muzzle point passed to Fire: the weapon's muzzle offset, mirrored in X when aiming
		/// right, turned by the arm rotation and added to FrontHand.
		/// </summary>
		public Vector2 FrontHandWeapon
		{
			get
			{
				Vector2 newVector = weaponList[(int)CurrentWeapon].MUZZLE_POSITION;
				if (weaponVector.X > 0)
				{
					newVector.X *= -1;
				}
				newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation));
				newVector += FrontHand;
				return newVector;
			}
		}
		/// <summary>
		/// Same as the front arm members but from the back shoulder.
		/// </summary>
		public Vector2 BackArmCenter { get { return a_backArmCenter + a_bobVector; } }
		public Vector2 BackHand { get { Vector2 newVector = new Vector2(0, -ARM_LENGTH); newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation)); newVector += a_backArmCenter; return newVector; } }
		public Vector2 BackHandWeapon
		{
			get
			{
				Vector2 newVector = weaponList[(int)CurrentWeapon].MUZZLE_POSITION;
				if (weaponVector.X > 0)
				{
					newVector.X *= -1;
				}
				newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation));

				newVector += BackHand;
				return newVector;
			}
		}
		/// <summary>
		/// Hand and muzzle for the arm turned a further 180 degrees; the muzzle mirror is applied
		/// for the opposite X sign.
		/// </summary>
		public Vector2 FrontHand180 { get { Vector2 newVector = new Vector2(0, -ARM_LENGTH); newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation + MathHelper.ToRadians(180))); newVector += a_frontArmCenter; return newVector; } }
		public Vector2 FrontHandWeapon180
		{
			get
			{
				Vector2 newVector = weaponList[(int)CurrentWeapon].MUZZLE_POSITION;
				if (weaponVector.X < 0)
				{
					newVector.X *= -1;
				}
				newVector = Vector2.Transform(newVector, Matrix.CreateRotationZ(a_armRotation + MathHelper.ToRadians(180)));
				newVector += FrontHand180;
				return newVector;
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Sets the body size and physics flags, then loads hit boxes, weapons and textures through
		/// customLoadContent, which subclasses can override.
		/// </summary>
		public Player()
			: base()
		{
			width = 48;
			height = 126;
			Weight = 3.0f;
			collidesWithEntities = true;
			collidesWithTiles = true;
			// The player keeps its own time scale through EntityTimeSpeed instead of following the
			// global time speed directly.
			ignoresGlobalTimeSpeed = true;
			minTimeSpeed = 0.25f;
			EntityTimeSpeed = 1.0f;
			customLoadContent();
		}
		public virtual void customLoadContent()
		{
			// Creates the hit boxes and fills hitboxes, weaponList and styleTracker; the weapons
			// are added in the order their WeaponType values index.
			hitBoxT = new PlayerHitBox();
			hitBoxM = new PlayerHitBox();
			hitBoxB = new PlayerHitBox();
			dodgeDetector = new PlayerDodgeDetector();

			hitboxes.Add(hitBoxT);
			hitboxes.Add(hitBoxM);
			hitboxes.Add(hitBoxB);

			weaponList.Add(new Weapon_Minigun());
			weaponList.Add(new Weapon_Rocket());
			weaponList.Add(new Weapon_Revolver());
			weaponList.Add(new Weapon_Laser());
			weaponList.Add(new Weapon_Shotgun());
			weaponList.Add(new Weapon_Katana());
			weaponList.Add(new Weapon_Flamethrower());
			weaponList.Add(new Weapon_Mines());
			weaponList.Add(new Weapon_Homing());
			weaponList.Add(new Weapon_TwoWay());
			weaponList.Add(new Weapon_Chainsaw());
			weaponList.Add(new Weapon_White());

			// The second assignment replaces the first, so the standard sheet is the one kept;
			// COOP_ONLY_THIS_IS_PLAYER_TWO reloads the other one.
			t_playerSpriteSheet = game.Content.Load<Texture2D>("Sprites/Player/player_coop");
			t_playerSpriteSheet = game.Content.Load<Texture2D>("Sprites/Player/player");

			// Five slots are added because customUpdate and AverageStyleRank index styleTracker
			// directly by rank 0..4.
			styleTracker.Clear();
			for (int i = 0; i <= 4; i++)
			{
				styleTracker.Add(0);
				styleTracker[i] = 0;
			}
		}
		/// <summary>
		/// Per-update step for the main player using the global input states. Order matters: input
		/// and timers first, then the base update, then hit boxes, the dodge detector and finally
		/// the animation pose, which reads the positions just set.
		/// </summary>
		public override void customUpdate(int elapsedTimeMilliseconds)
		{
			previousOnGround = onGround;
			// Collision flags are read here and cleared near the end, so they hold only what the
			// collision callbacks reported since the last clear; opposing contacts on more than
			// five updates in a row kill.
			if ((leftCollision && rightCollision) || (ceilingCollision && floorCollision))
			{
				squishCount++;
				if (squishCount > MAX_SQUISHES_BEFORE_DEATH)
				{
					die();
				}
			}
			else
			{
				squishCount = 0;
			}


			// Dies below the bottom of the collision grid or past its right side, each with a
			// three-tile margin, or more than 192 px left of 0. GetLength(0) is rows, so it bounds
			// Y, and GetLength(1) bounds X.
			if (Center.Y > (game.CurrentLevel.Grid_Collision.GetLength(0) + 3) * Game1.TileSize)
			{
				die();
			}
			if (Center.X > (game.CurrentLevel.Grid_Collision.GetLength(1) + 3) * Game1.TileSize)
			{
				die();
			}
			if (Center.X < -192)
			{
				die();
			}

			// Input is only handled outside hurt flight; during flight the else branch only counts
			// the timer down and slows X.
			if (hurtTimer <= 0)
			{
				if (onGround)
				{
					dodgesRemaining = MAX_DODGES;
				}

				if (dodgeTimer > 0)
				{
					// During a dodge velocity is forced to the slowly decaying dodge vector each
					// update, so gravity and input acceleration do not build up.
					dodgeVector *= 0.999f;
					Velocity = dodgeVector;
					dodge_persist(elapsedTimeMilliseconds);
					//const input to rotate midair
					if(Game1.gps.ThumbSticks.Left != Vector2.Zero)
					{
						// Stick steering: the stick is turned to screen-down Y, scaled like a
						// dodge, undone by the camera rotation, and blended in by AIR_CONTROL.
						Vector2 direction = Game1.gps.ThumbSticks.Left * new Vector2(1, -1);
						if (direction != Vector2.Zero) direction.Normalize();
						direction *= DODGE_SPEED;
						direction = Vector2.Transform(direction, Matrix.CreateRotationZ(-Game1.Camera.Rotation));
						dodgeVector = Vector2.Lerp(dodgeVector, direction, AIR_CONTROL);
					}
					else if(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Up) ||
						Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Down) ||
						Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left) ||
						Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right))
					{
						Vector2 direction = Vector2.Zero;
						if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left))
						{
							direction.X = -1;
						}
						else if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right))
						{
							direction.X = 1;
						}

						if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Up))
						{
							direction.Y = -1;
						}
						else if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Down))
						{
							direction.Y = 1;
						}

						if (direction != Vector2.Zero) direction.Normalize();
						// Keyboard steering adds an upward bias of 0.15 unless pointing down:
						// right alone becomes (1, -0.15), then (20, -1.5) after scaling.
						if (direction.Y <= 0)
						{ direction.Y -= 0.15f; }
						direction *= DODGE_SPEED;
						direction = Vector2.Transform(direction, Matrix.CreateRotationZ(-Game1.Camera.Rotation));
						dodgeVector = Vector2.Lerp(dodgeVector, direction, AIR_CONTROL);
					}
					
					// Spawns a trail particle every 25 ms; leftover time past 25 is dropped.
					dodgeFXTimer += elapsedTimeMilliseconds;
					if (dodgeFXTimer >= 25)
					{
						dodge_trailFX();
						dodgeFXTimer = 0;
					}
				}
				else
				{
					dodgeFXTimer = 0;
				}
				// Jump press is detected on the edge from released to pressed for each input, so
				// holding it does not repeat.
				if ((Game1.CurrentData.OldSchoolControls && Game1.gps.Buttons.A == ButtonState.Pressed && Game1.pgps.Buttons.A != ButtonState.Pressed) ||
									(Game1.gps.Triggers.Right >= 0.25f && Game1.pgps.Triggers.Right < 0.25f) ||
									(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Jump) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Jump)))
				{
					// Dodges start only in the air; when wall jumps are enabled and the player is
					// on a wall, the press becomes a wall jump below instead.
					if (dodgesRemaining > 0 && !onGround)
					{
						if (!Game1.CurrentData.WallJumpEnabled || !onWall)
						{
							//const input to dodge
							Vector2 direction = Vector2.Zero;
							if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left))
							{
								direction.X = -1;
							}
							else if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right))
							{
								direction.X = 1;
							}

							if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Up))
							{
								direction.Y = -1;
							}
							else if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Down))
							{
								direction.Y = 1;
							}

							if (direction != Vector2.Zero) direction.Normalize();
							// A fresh jump key press dodges along the held arrow keys, and
							// otherwise along the left stick with Y turned screen-down; a zero
							// direction dodges straight up.
							if (Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Jump) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Jump))
							{
								dodge_initiate(direction);
							}
							else
							{
								dodge_initiate(new Vector2(Game1.gps.ThumbSticks.Left.X, -Game1.gps.ThumbSticks.Left.Y));
							}

						}
					}
				}

				// Steering adds a fixed amount per update; facing only changes while on the
				// ground, so air control does not turn the sprite.
				if (Game1.gps.ThumbSticks.Left.X > 0.4f || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right))
				{
					if (onGround)
					{
						facingRight = true;
						Velocity.X += ACCEL_SPEED_GROUND;
					}
					else
					{
						Velocity.X += ACCEL_SPEED_AIR;
					}
				}
				else if (Game1.gps.ThumbSticks.Left.X < -0.4f || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left))
				{
					if (onGround)
					{
						facingRight = false;
						Velocity.X -= ACCEL_SPEED_GROUND;
					}
					else
					{
						Velocity.X -= ACCEL_SPEED_AIR;
					}
				}
				else
				{
					float deacceleration = 0;
					if (onGround)
					{
						// Releasing steering removes 10% of X speed per update on the ground and
						// 8% in the air, scaled by EntityTimeSpeed: 10 on the ground drops to 9,
						// or to 9.5 at half time speed.
						deacceleration = ((Velocity.X * DEACCEL_SPEED_GROUND) - Velocity.X) * EntityTimeSpeed;
					}
					else
					{
						deacceleration = ((Velocity.X * DEACCEL_SPEED_AIR) - Velocity.X) * EntityTimeSpeed;
					}
					Velocity.X += deacceleration;
					// Snaps small speeds to 0 so the player comes to a full stop.
					if (Math.Abs(Velocity.X) <= 0.1f)
					{
						Velocity.X = 0;
					}
				}
				// Speeds above the cap shrink by 20% per update instead of being clamped, so
				// faster motion fades over a few updates: 17.6 drops to 14.08.
				if (Math.Abs(Velocity.X) > MAX_MOVE_SPEED)
				{
					Velocity.X *= 0.8f;
				}
				if ((Game1.CurrentData.OldSchoolControls && Game1.gps.Buttons.A == ButtonState.Pressed && Game1.pgps.Buttons.A != ButtonState.Pressed) ||
					(Game1.gps.Triggers.Right >= 0.25f && Game1.pgps.Triggers.Right < 0.25f) ||
					(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Jump) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_Jump)))
				{
					// The same press that may have started a dodge also buffers a jump, which
					// fires if the player lands or reaches a wall within 60 ms.
					jumpTimer = JUMP_TIME;
				}
				if (jumpTimer > 0)
				{
					if (onGround)
					{
						ParticleFactory.getInstance().MakeP_JumpEffect(Center + new Vector2(0, Width));

						Velocity.Y = -JUMP_POWER;
						jumpTimer = 0;
						MIRIZOAudioEngine.GetInstance().PlaySound("playerJump");
					}
					else if (Game1.CurrentData.WallJumpEnabled && onWall)
					{
						Velocity.Y = -WALLJUMP_POWER;
						// A wall jump sends X away from the current motion at 18: moving right at
						// any speed gives -18, and a zero speed counts as moving right.
						if (Velocity.X == 0) Velocity.X = 1;
						Velocity.X /= Math.Abs(Velocity.X);
						Velocity.X *= -WALLJUMP_SPEED;
						if (Game1.gps.ThumbSticks.Left.X > 0 || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Left))
						{
							facingRight = true;
						}
						else if (Game1.gps.ThumbSticks.Left.X < 0 || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_Right))
						{
							facingRight = false;
						}
						jumpTimer = 0;
						MIRIZOAudioEngine.GetInstance().PlaySound("playerJump");
						ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, ParticleFactory.weaponParticleTexture, new Rectangle(200, 464, 30, 30), 4.0f, 1.05f, 80, 8, 0, 0, new Vector2(15, 15), 1, 0, false, 0.0f, Color.White);
					}
					else
					{
						// Only counts the buffer down while neither ground nor wall can take the
						// jump.
						jumpTimer -= elapsedTimeMilliseconds;
					}
				}

				// Letting go of jump cuts the rise by 25% per update while rising faster than 5,
				// giving short hops: -24 falls to -18, -13.5, -10.1, -7.6, -5.7 and then stops.
				if (!(Game1.CurrentData.OldSchoolControls && Game1.gps.Buttons.A == ButtonState.Pressed) && Game1.gps.Triggers.Right < 0.25f && Velocity.Y <= -5)
				{
					if (Game1.kbs.IsKeyUp(Game1.CurrentData.Keys_Win_Jump))
					{
						Velocity.Y *= 0.75f;
					}
					
				}

				// A running cooldown only counts down; with
				// INPUT_ROTATES_ARMS_WHEN_COOLDOWN_IS_ACTIVE set, aiming still turns weaponVector
				// in screen space without firing.
				if (cooldownTimer != 0)
				{
					incrementCooldownTimer(elapsedTimeMilliseconds);
					if (INPUT_ROTATES_ARMS_WHEN_COOLDOWN_IS_ACTIVE)
					{
						if (Game1.gps.ThumbSticks.Right.Length() >= 0.5f)
						{
							Vector2 shootVector = Vector2.Transform(Game1.gps.ThumbSticks.Right, Matrix.CreateRotationZ(Game1.Camera.Rotation));
							shootVector.Y *= -1;
							weaponVector = shootVector;
						}
						else if (Game1.mouseState.LeftButton == ButtonState.Pressed)
						{
							// Both axes are negated, giving the cursor direction directly in
							// screen space, the convention weaponVector uses.
							Vector2 aimVector = Center - Game1.CursorPosition_WorldSpace;
							if (aimVector != Vector2.Zero) aimVector.Normalize();
							aimVector.X *= -1;
							aimVector.Y *= -1;
							weaponVector = aimVector;
						}
					}
				}
				else
				{
					// The right stick takes priority over the mouse, and the mouse over old-school
					// X; each aim is turned by the camera rotation except the mouse, which is
					// already in world space.
					if (Game1.gps.ThumbSticks.Right.Length() >= 0.5f)
					{
						fireWeapon(Vector2.Transform(Game1.gps.ThumbSticks.Right, Matrix.CreateRotationZ(Game1.Camera.Rotation)));
					}
					else if (Game1.mouseState.LeftButton == ButtonState.Pressed)
					{
						// Only X is negated here, giving an up-positive aim like a thumbstick,
						// which fireWeapon then flips.
						Vector2 aimVector = Center - Game1.CursorPosition_WorldSpace;
						if (aimVector != Vector2.Zero) aimVector.Normalize();
						aimVector.X *= -1;
						fireWeapon(aimVector);
					}
					else if (Game1.CurrentData.OldSchoolControls)
					{
						if (Game1.gps.Buttons.X == ButtonState.Pressed)
						{
							// Old-school firing aims along the left stick, or straight ahead by
							// facing when it is centered.
							Vector2 shootVector = Game1.gps.ThumbSticks.Left;
							if (shootVector == Vector2.Zero)
							{
								if (facingRight)
								{
									shootVector = new Vector2(1, 0);
								}
								else
								{
									shootVector = new Vector2(-1, 0);
								}
							}
							if (shootVector != Vector2.Zero) shootVector.Normalize();
							fireWeapon(Vector2.Transform(shootVector, Matrix.CreateRotationZ(Game1.Camera.Rotation)));
						}
					}
				}

				// Any newly pressed stick click, middle mouse button or secondary key runs the
				// weapon's secondary action.
				if ((Game1.gps.Buttons.LeftStick == ButtonState.Pressed && Game1.pgps.Buttons.LeftStick != ButtonState.Pressed) ||
					Game1.gps.Buttons.RightStick == ButtonState.Pressed && Game1.pgps.Buttons.RightStick != ButtonState.Pressed ||
					Game1.mouseState.MiddleButton == ButtonState.Pressed && Game1.previousMouseState.MiddleButton == ButtonState.Released ||
					(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_SecondaryFire) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_SecondaryFire)))
				{
					weaponSecondaryAction();
				}
				// Counts the invincibility window up to 0, after which TakeDamage accepts hits
				// again.
				if (hurtTimer < 0)
				{
					hurtTimer += elapsedTimeMilliseconds;
					if (hurtTimer >= 0)
					{
						hurtTimer = 0;
					}
				}
			}
			else
			{
				hurtTimer -= elapsedTimeMilliseconds;

				// When hurt flight ends: while dying the game-over state is entered and hurtTimer
				// is kept positive; otherwise invincibility begins.
				if (hurtTimer <= 0)
				{
					if (Dying)
					{
						hurtTimer = 1;
						game.ChangeGameState(GameState_GameOver.GetInstance());
					}
					else
					{
						hurtTimer = -INVINCIBILITY_MILSEC;
					}

				}
				float deacceleration = 0;
				if (Dying)
				{
					// Dying flight keeps 96% of X speed per update, so the body slides further
					// than in normal hurt flight.
					deacceleration = ((Velocity.X * 0.96f) - Velocity.X) * EntityTimeSpeed;
				}
				else
				{
					deacceleration = ((Velocity.X * DEACCEL_SPEED_AIR) - Velocity.X) * EntityTimeSpeed;
				}
				Velocity.X += deacceleration;
				if (Math.Abs(Velocity.X) <= 0.1f)
				{
					Velocity.X = 0;
				}
			}
			if (!Dying)
			{
				// Slow time works per player: single player changes Game1.TimeSpeed by steps of
				// 0.055, while co-op rebuilds it from both players' totals.
				if (GameState_Playing.GetInstance().PLAYER_TWO == null)
				{
					// Slowing needs the trigger, right mouse button or slow key and no
					// TimeRestricted; the restriction is read from Game1.Player, so both co-op
					// players share it.
					if ((Game1.gps.Triggers.Left > 0.25f || Game1.mouseState.RightButton == ButtonState.Pressed || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_SlowTime)) && !Game1.Player.TimeRestricted)
					{
						if (cameraPushAmount <= 0)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("slowTime");
						}
						// Each update held lowers time speed by 0.055 and drains the meter;
						// releasing raises it by the same step and refills it, faster with the
						// turbo charger.
						Game1.TimeSpeed -= 0.055f;
						cameraPushAmount += CAM_PUSH_SPEED * 0.75f;
						if (cameraPushAmount > MAX_CAM_PUSH) cameraPushAmount = MAX_CAM_PUSH;
						Energy -= ENERGY_DRAIN_SPEED;
						//drain the meter while it slows down
					}
					else
					{
						// The return sound plays only while time is still at or below 0.16, which
						// gives one cue as time starts to speed back up from deep slow motion.
						if (Game1.TimeSpeed <= 0.16f)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("normTime");
						}
						Game1.TimeSpeed += 0.055f;
						cameraPushAmount -= CAM_PUSH_SPEED * 1.5f;
						if (cameraPushAmount < 0) cameraPushAmount = 0;
						if (Game1.CurrentData.HasTurboCharger)
						{
							Energy += ENERGY_RCOVR_SPEED_TURBO;
						}
						else
						{
							Energy += ENERGY_RCOVR_SPEED;
						}

					}
					Game1.Camera.Push(cameraPushAmount);
				}
				else
				{
					if ((Game1.gps.Triggers.Left > 0.25f || Game1.mouseState.RightButton == ButtonState.Pressed || Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_SlowTime)) && !Game1.Player.TimeRestricted)
					{

						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("slowTime");
						}

						// Each co-op player adds up to 0.425, so with both holding time runs at 1
						// - 0.85 = 0.15.
						COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION += 0.035f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0.425f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION <= 0) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0;
						COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH += 0.0025f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH >= 0.06f) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0.06f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0;

						// Co-op drain and refill are halved and always go to Game1.Player's meter,
						// shared by both players.
						Game1.Player.Energy -= (ENERGY_DRAIN_SPEED / 2.0f);
					}
					else
					{
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("normTime");
						}

						COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION -= 0.035f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0.425f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION <= 0) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0;
						COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH -= 0.005f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH >= 0.06f) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0.06f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0;

						// Refill only happens when neither player is slowing time, that is when
						// the combined reduction is 0.
						if (COOP_ONLY_TOTAL_TIME_REDUCTION <= 0)
						{
							if (Game1.CurrentData.HasTurboCharger)
							{
								Game1.Player.Energy += (ENERGY_RCOVR_SPEED_TURBO / 2.0f);
							}
							else
							{
								Game1.Player.Energy += (ENERGY_RCOVR_SPEED / 2.0f);
							}
						}
					}
					Game1.TimeSpeed = 1.0f - COOP_ONLY_TOTAL_TIME_REDUCTION;
					Game1.Camera.Push(COOP_ONLY_TOTAL_CAMERA_PUSH);
				}
				// The player follows world time but never runs slower than half speed.
				EntityTimeSpeed = Game1.TimeSpeed;
				if (EntityTimeSpeed < MIN_TIME_SPEED) EntityTimeSpeed = MIN_TIME_SPEED;
				// Start or Escape, newly pressed, opens the pause state.
				if (Game1.gps.Buttons.Start == ButtonState.Pressed && Game1.pgps.Buttons.Start != ButtonState.Pressed ||
				    (Game1.kbs.IsKeyDown(Keys.Escape) && Game1.pkbs.IsKeyUp(Keys.Escape)))
				{
					GameState_Playing.GetInstance().SetMiniState(MiniGameState_Pause.GetInstance());
				}
				// Either shoulder, either switch key or any scroll wheel change swaps weapons; a
				// change in either direction does the same toggle.
				if ((Game1.gps.Buttons.LeftShoulder == ButtonState.Pressed && Game1.pgps.Buttons.LeftShoulder != ButtonState.Pressed) ||
					Game1.gps.Buttons.RightShoulder == ButtonState.Pressed && Game1.pgps.Buttons.RightShoulder != ButtonState.Pressed ||
					(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_SwitchLeft) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_SwitchLeft)) ||
					(Game1.kbs.IsKeyDown(Game1.CurrentData.Keys_Win_SwitchRight) && Game1.pkbs.IsKeyUp(Game1.CurrentData.Keys_Win_SwitchRight) ||
					Game1.mouseState.ScrollWheelValue != Game1.previousMouseState.ScrollWheelValue))
				{
					switchWeapons();
				}
			}

			// Cleared before the base update so the next read sees only contacts reported after
			// this point.
			leftCollision = false;
			rightCollision = false;
			ceilingCollision = false;
			floorCollision = false;
			onWall = false;

			//update for stats

			//track the various ranks through the level
			styleTimer += elapsedTimeMilliseconds;
			// Every 400 ms one sample goes to the current HUD style rank, capped at 500000; time
			// past 400 is dropped on reset.
			if (styleTimer > 400)
			{
				styleTracker[IJCHUDEngine.GetInstance().StyleRank] = styleTracker[IJCHUDEngine.GetInstance().StyleRank] + 1;
				if (styleTracker[IJCHUDEngine.GetInstance().StyleRank] > 500000)
				{
					styleTracker[IJCHUDEngine.GetInstance().StyleRank] = 500000;
				}
				styleTimer = 0;
			}

			//arcade mode
			if (Game1.GameType == GameType.Arcade)
			{
				// Arcade time uses real elapsed time, not slowed time, and stops at one hour
				// (3,600,000 ms).
				arcadeTimer += Game1.ActualTimeElapsedMilliseconds;
				if (arcadeTimer >= 3600000)
				{
					arcadeTimer = 3600000;
				}
			}

			//update
			base.customUpdate(elapsedTimeMilliseconds);
			// While dodging the base update runs a second time, so whatever it advances per update
			// is applied twice.
			if (dodgeTimer > 0)
			{
				base.customUpdate(elapsedTimeMilliseconds);
			}
			// Hit boxes are placed after the base update so they follow the position it produced,
			// and the animation pose after them so it uses the new hitBoxVector.
			updateHitboxes(elapsedTimeMilliseconds);
			dodgeDetector.customUpdate(elapsedTimeMilliseconds);
			updateAnimations(elapsedTimeMilliseconds);

			// On the first update after walking off a ledge, a fall faster than 5 is reset to 1,
			// so the drop starts gently.
			if (!InDodge && !Dying && previousOnGround && !onGround && Velocity.Y > 5)
			{
				Velocity.Y = 1;
			}

		}
		/// <summary>
		/// Same sequence as customUpdate but with pad states passed in and no keyboard or mouse
		/// checks, used where input comes from a given controller.
		/// </summary>
		public void customUpdate(int elapsedTimeMilliseconds, GamePadState gps, GamePadState pgps)
		{
			previousOnGround = onGround;
			if ((leftCollision && rightCollision) || (ceilingCollision && floorCollision))
			{
				squishCount++;
				if (squishCount > MAX_SQUISHES_BEFORE_DEATH)
				{
					die();
				}
			}
			else
			{
				squishCount = 0;
			}


			if (Center.Y > (game.CurrentLevel.Grid_Collision.GetLength(0) + 3) * Game1.TileSize)
			{
				die();
			}
			if (Center.X > (game.CurrentLevel.Grid_Collision.GetLength(1) + 3) * Game1.TileSize)
			{
				die();
			}
			if (Center.X < -192)
			{
				die();
			}

			if (hurtTimer <= 0)
			{
				if (onGround)
				{
					dodgesRemaining = MAX_DODGES;
				}

				if (dodgeTimer > 0)
				{
					dodgeVector *= 0.999f;
					Velocity = dodgeVector;
					dodge_persist(elapsedTimeMilliseconds, gps, pgps);
					//const input to rotate midair
					if (gps.ThumbSticks.Left != Vector2.Zero)
					{
						Vector2 direction = gps.ThumbSticks.Left * new Vector2(1, -1);
						if (direction != Vector2.Zero) direction.Normalize();
						direction *= DODGE_SPEED;
						direction = Vector2.Transform(direction, Matrix.CreateRotationZ(-Game1.Camera.Rotation));
						dodgeVector = Vector2.Lerp(dodgeVector, direction, AIR_CONTROL);
					}
					dodgeFXTimer += elapsedTimeMilliseconds;
					if (dodgeFXTimer >= 25)
					{
						dodge_trailFX();
						dodgeFXTimer = 0;
					}
				}
				else
				{
					dodgeFXTimer = 0;
				}
				// Dodge and jump presses come only from the passed pad's A button (old-school) or
				// right trigger edge.
				if ((Game1.CurrentData.OldSchoolControls && gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A != ButtonState.Pressed) ||
					(gps.Triggers.Right >= 0.25f && pgps.Triggers.Right < 0.25f))
				{
					if (dodgesRemaining > 0 && !onGround)
					{
						if (!Game1.CurrentData.WallJumpEnabled || !onWall)
						{
							dodge_initiate(new Vector2(gps.ThumbSticks.Left.X, -gps.ThumbSticks.Left.Y));
						}
					}
				}

				if (gps.ThumbSticks.Left.X > 0.4f)
				{
					if (onGround)
					{
						facingRight = true;
						Velocity.X += ACCEL_SPEED_GROUND;
					}
					else
					{
						Velocity.X += ACCEL_SPEED_AIR;
					}
				}
				else if (gps.ThumbSticks.Left.X < -0.4f)
				{
					if (onGround)
					{
						facingRight = false;
						Velocity.X -= ACCEL_SPEED_GROUND;
					}
					else
					{
						Velocity.X -= ACCEL_SPEED_AIR;
					}
				}
				else
				{
					float deacceleration = 0;
					if (onGround)
					{
						deacceleration = ((Velocity.X * DEACCEL_SPEED_GROUND) - Velocity.X) * EntityTimeSpeed;
					}
					else
					{
						deacceleration = ((Velocity.X * DEACCEL_SPEED_AIR) - Velocity.X) * EntityTimeSpeed;
					}
					Velocity.X += deacceleration;
					if (Math.Abs(Velocity.X) <= 0.1f)
					{
						Velocity.X = 0;
					}
				}
				if (Math.Abs(Velocity.X) > MAX_MOVE_SPEED)
				{
					Velocity.X *= 0.8f;
				}
				if ((Game1.CurrentData.OldSchoolControls && gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A != ButtonState.Pressed) ||
					(gps.Triggers.Right >= 0.25f && pgps.Triggers.Right < 0.25f))
				{
					jumpTimer = JUMP_TIME;
				}
				if (jumpTimer > 0)
				{
					if (onGround)
					{
						ParticleFactory.getInstance().MakeP_JumpEffect(Center + new Vector2(0, Width));

						Velocity.Y = -JUMP_POWER;
						jumpTimer = 0;
						MIRIZOAudioEngine.GetInstance().PlaySound("playerJump");
					}
					else if (Game1.CurrentData.WallJumpEnabled && onWall)
					{
						Velocity.Y = -WALLJUMP_POWER;
						if (Velocity.X == 0) Velocity.X = 1;
						Velocity.X /= Math.Abs(Velocity.X);
						Velocity.X *= -WALLJUMP_SPEED;
						if (gps.ThumbSticks.Left.X > 0)
						{
							facingRight = true;
						}
						else if (gps.ThumbSticks.Left.X < 0)
						{
							facingRight = false;
						}
						jumpTimer = 0;
						MIRIZOAudioEngine.GetInstance().PlaySound("playerJump");
						ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, ParticleFactory.weaponParticleTexture, new Rectangle(200, 464, 30, 30), 4.0f, 1.05f, 80, 8, 0, 0, new Vector2(15, 15), 1, 0, false, 0.0f, Color.White);
					}
					else
					{
						jumpTimer -= elapsedTimeMilliseconds;
					}
				}

				// Without a keyboard check, releasing the pad jump input alone is enough to cut
				// the rise.
				if (!(Game1.CurrentData.OldSchoolControls && gps.Buttons.A == ButtonState.Pressed) && gps.Triggers.Right < 0.25f && Velocity.Y <= -5)
				{
					Velocity.Y *= 0.75f;
				}

				if (cooldownTimer != 0)
				{
					incrementCooldownTimer(elapsedTimeMilliseconds, gps, pgps);
					if (INPUT_ROTATES_ARMS_WHEN_COOLDOWN_IS_ACTIVE)
					{
						if (gps.ThumbSticks.Right.Length() >= 0.5f)
						{
							Vector2 shootVector = Vector2.Transform(gps.ThumbSticks.Right, Matrix.CreateRotationZ(Game1.Camera.Rotation));
							shootVector.Y *= -1;
							weaponVector = shootVector;
						}
					}
				}
				else
				{
					if (gps.ThumbSticks.Right.Length() >= 0.5f)
					{
						fireWeapon(Vector2.Transform(gps.ThumbSticks.Right, Matrix.CreateRotationZ(Game1.Camera.Rotation)));
					}
				}

				if ((gps.Buttons.LeftStick == ButtonState.Pressed && pgps.Buttons.LeftStick != ButtonState.Pressed) ||
					gps.Buttons.RightStick == ButtonState.Pressed && pgps.Buttons.RightStick != ButtonState.Pressed)
				{
					weaponSecondaryAction();
				}
				if (hurtTimer < 0)
				{
					hurtTimer += elapsedTimeMilliseconds;
					if (hurtTimer >= 0)
					{
						hurtTimer = 0;
					}
				}
			}
			else
			{
				hurtTimer -= elapsedTimeMilliseconds;

				if (hurtTimer <= 0)
				{
					if (Dying)
					{
						hurtTimer = 1;
						game.ChangeGameState(GameState_GameOver.GetInstance());
					}
					else
					{
						hurtTimer = -INVINCIBILITY_MILSEC;
					}

				}
				float deacceleration = 0;
				if (Dying)
				{
					deacceleration = ((Velocity.X * 0.96f) - Velocity.X) * EntityTimeSpeed;
				}
				else
				{
					deacceleration = ((Velocity.X * DEACCEL_SPEED_AIR) - Velocity.X) * EntityTimeSpeed;
				}
				Velocity.X += deacceleration;
				if (Math.Abs(Velocity.X) <= 0.1f)
				{
					Velocity.X = 0;
				}
			}
			if (!Dying)
			{
				if (GameState_Playing.GetInstance().PLAYER_TWO == null)
				{
					if (gps.Triggers.Left > 0.25f && !Game1.Player.TimeRestricted)
					{
						if (cameraPushAmount <= 0)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("slowTime");
						}
						Game1.TimeSpeed -= 0.055f;
						cameraPushAmount += CAM_PUSH_SPEED * 0.75f;
						if (cameraPushAmount > MAX_CAM_PUSH) cameraPushAmount = MAX_CAM_PUSH;
						Energy -= ENERGY_DRAIN_SPEED;
						//drain the meter while it slows down
					}
					else
					{
						if (Game1.TimeSpeed <= 0.16f)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("normTime");
						}
						Game1.TimeSpeed += 0.055f;
						cameraPushAmount -= CAM_PUSH_SPEED * 1.5f;
						if (cameraPushAmount < 0) cameraPushAmount = 0;
						if (Game1.CurrentData.HasTurboCharger)
						{
							Energy += ENERGY_RCOVR_SPEED_TURBO;
						}
						else
						{
							Energy += ENERGY_RCOVR_SPEED;
						}

					}
					Game1.Camera.Push(cameraPushAmount);
				}
				else
				{
					if (gps.Triggers.Left > 0.25f && !Game1.Player.TimeRestricted)
					{

						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("slowTime");
						}

						COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION += 0.035f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0.425f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION <= 0) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0;
						COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH += 0.0025f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH >= 0.06f) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0.06f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0;

						Game1.Player.Energy -= (ENERGY_DRAIN_SPEED / 2.0f);
					}
					else
					{
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f)
						{
							MIRIZOAudioEngine.GetInstance().PlaySound("normTime");
						}

						COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION -= 0.035f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION >= 0.425f) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0.425f;
						if (COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION <= 0) COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION = 0;
						COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH -= 0.005f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH >= 0.06f) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0.06f;
						if (COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH <= 0) COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH = 0;

						if (COOP_ONLY_TOTAL_TIME_REDUCTION <= 0)
						{
							if (Game1.CurrentData.HasTurboCharger)
							{
								Game1.Player.Energy += (ENERGY_RCOVR_SPEED_TURBO / 2.0f);
							}
							else
							{
								Game1.Player.Energy += (ENERGY_RCOVR_SPEED / 2.0f);
							}
						}
					}
					Game1.TimeSpeed = 1.0f - COOP_ONLY_TOTAL_TIME_REDUCTION;
					Game1.Camera.Push(COOP_ONLY_TOTAL_CAMERA_PUSH);
				}
				EntityTimeSpeed = Game1.TimeSpeed;
				if (EntityTimeSpeed < MIN_TIME_SPEED) EntityTimeSpeed = MIN_TIME_SPEED;
				if ((gps.Buttons.LeftShoulder == ButtonState.Pressed && pgps.Buttons.LeftShoulder != ButtonState.Pressed) ||
					gps.Buttons.RightShoulder == ButtonState.Pressed && pgps.Buttons.RightShoulder != ButtonState.Pressed)
				{
					switchWeapons();
				}
			}

			leftCollision = false;
			rightCollision = false;
			ceilingCollision = false;
			floorCollision = false;
			onWall = false;

			//update for stats

			//track the various ranks through the level
			styleTimer += elapsedTimeMilliseconds;
			if (styleTimer > 400)
			{
				styleTracker[IJCHUDEngine.GetInstance().StyleRank] = styleTracker[IJCHUDEngine.GetInstance().StyleRank] + 1;
				if (styleTracker[IJCHUDEngine.GetInstance().StyleRank] > 500000)
				{
					styleTracker[IJCHUDEngine.GetInstance().StyleRank] = 500000;
				}
				styleTimer = 0;
			}

			//arcade mode
			if (Game1.GameType == GameType.Arcade)
			{
				arcadeTimer += Game1.ActualTimeElapsedMilliseconds;
				if (arcadeTimer >= 3600000)
				{
					arcadeTimer = 3600000;
				}
			}

			//update
			base.customUpdate(elapsedTimeMilliseconds);
			if (dodgeTimer > 0)
			{
				base.customUpdate(elapsedTimeMilliseconds);
			}
			updateHitboxes(elapsedTimeMilliseconds, gps, pgps);

			dodgeDetector.customUpdate(elapsedTimeMilliseconds);
			updateAnimations(elapsedTimeMilliseconds);

			if (!InDodge && !Dying && previousOnGround && !onGround && Velocity.Y > 5)
			{
				Velocity.Y = 1;
			}

		}
		/// <summary>
		/// 0 without a second player; otherwise the sum of both players' camera push, at most 0.12.
		/// </summary>
		public static float COOP_ONLY_TOTAL_CAMERA_PUSH
		{
			get {
				if (GameState_Playing.GetInstance().PLAYER_TWO == null) return 0.0f;

				return Game1.Player.COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH + GameState_Playing.GetInstance().PLAYER_TWO.COOP_ONLY_THIS_PLAYERS_CAMERA_PUSH;
			}
		}
		/// <summary>
		/// 0 without a second player; otherwise the sum of both players' time reduction, at most
		/// 0.85.
		/// </summary>
		public static float COOP_ONLY_TOTAL_TIME_REDUCTION
		{
			get
			{
				if (GameState_Playing.GetInstance().PLAYER_TWO == null) return 0.0f;

				return Game1.Player.COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION + GameState_Playing.GetInstance().PLAYER_TWO.COOP_ONLY_THIS_PLAYERS_TIME_REDUCTION;
			}
		}
		protected Color drawColour = Color.White;
        public Color DrawColour => drawColour;

		/// <summary>
		/// Draws in layers: back arm, body, feet, head, then front arm, the arms only while an aim
		/// pose is active. The sheet is a grid of 32 px cells drawn four times larger around their
		/// centers; head rows start at 0, body rows at 32 and feet rows at 96.
		/// </summary>
		public override void customDraw(SpriteBatch spriteBatch)
		{
			if (weaponVectorTimer > 0)
			{
				drawBackArm(spriteBatch);
			}
			spriteBatch.Draw(t_playerSpriteSheet, Center + a_bobVector, new Rectangle(a_bodyFrameX * 32, 32 + a_bodyFrameY * 32, 32, 32), drawColour, a_bodyRotation, new Vector2(16), 4, spriteEffects, 0);
			spriteBatch.Draw(t_playerSpriteSheet, a_feetCenter, new Rectangle(a_feetFrameX * 32, 96 + a_feetFrameY * 32, 32, 32), drawColour, a_feetRotation, new Vector2(16), 4, spriteEffects, 0);
			// The head is drawn at 3.8 scale and never flipped, relying on its separate left and
			// right frames instead.
			spriteBatch.Draw(t_playerSpriteSheet, a_headCenter + a_bobVector, new Rectangle(a_headFrameX * 32, a_headFrameY * 32, 32, 32), drawColour, a_headRotation, new Vector2(16), 3.8f, SpriteEffects.None, 0);
			if (weaponVectorTimer > 0)
			{
				// With head frame 1 the back arm is drawn again after the head, placing it above
				// the head and body.
				if (a_headFrameX == 1)
				{
					if (weaponVectorTimer > 0)
					{
						drawBackArm(spriteBatch);
					}
				}
			}
			if (weaponVectorTimer > 0)
			{
				drawFrontArm(spriteBatch);
			}
			// Draws the three hit boxes only in debug mode.
			if (Game1.DebugMode)
			{
				hitBoxT.customDraw(spriteBatch);
				hitBoxM.customDraw(spriteBatch);
				hitBoxB.customDraw(spriteBatch);
			}
		}
		/// <summary>
		/// Restores a fresh state for a new attempt. The bar counts come from save data before
		/// Health and Energy are set, so the maxima already use the new counts. updateAnimations(1)
		/// builds a valid pose before the first draw.
		/// </summary>
		public override void Reset()
		{
			ceilingCollision = false;
			floorCollision = false;
			leftCollision = false;
			rightCollision = false;
			squishCount = 0;

			HealthBars = Game1.CurrentData.HealthBars;

			EnergyBars = Game1.CurrentData.EnergyBars;
			Health = MaxHealth;
			Energy = MaxEnergy;
			moneyGainedThisLevel = 0;
			// Teleports to the level start only when a level is loaded.
			if (game.CurrentLevel != null) Teleport(game.CurrentLevel.startVector);
			dodgesRemaining = MAX_DODGES;
			hitBoxVector = new Vector2(0, -1);
			Velocity = Vector2.Zero;
			cameraPushAmount = 0;
			facingRight = true;
			cooldownTimer = 0;
			dodgeTimer = 0;
			hurtTimer = 0;
			dodgeFXTimer = 0;
			dying = false;
			Game1.TimeSpeed = 1;
			EntityTimeSpeed = 1;
			updateAnimations(1);
		}
		/// <summary>
		/// Entities not matching these types are filtered out before onCollision.
		/// </summary>
		protected override bool isRelevant(Entity entity)
		{
			//for now, I think I only want the player to handle world entities
			if (entity is WorldEntity || entity is LevelExit || entity is Money || entity is Health)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Pickups and passable or inactive entities are handled before any collision flags are
		/// set. Solid contacts then set the side flags from the sign of the push and let the base
		/// class resolve them, and finally the player is carried by the other entity's velocity.
		/// </summary>
		protected override void onCollision(Entity other, Vector2 adjVector)
		{
			//a chance to ignore things
			//dont collide with things that dont exist or are out of world space
			if (!other.Alive) return;
			// Dead entities and entities that ignore collisions are skipped before any flags are
			// set.
			if (other.IgnoreAllCollisions) return;
			//dont collide with stuff we're not trying to collide with.
			if (other is WorldEntity && ((WorldEntity)other).Passable) return;
			if (other is Health)
			{
				// Health pickups heal and are removed without counting as a contact or pushing the
				// player.
				addHealth(((Health)other).HealthWorth);
				((Health)other).Die();
				return;
			}

			//collide with things
			if (adjVector.X > 0)
			{
				// A positive push in X means the obstacle is on the left; a positive push in Y
				// means it is above.
				leftCollision = true;
			}
			else if (adjVector.X < 0)
			{
				rightCollision = true;
			}
			if (adjVector.Y > 0)
			{
				ceilingCollision = true;
			}
			else if (adjVector.Y < 0)
			{
				floorCollision = true;
			}
			base.onCollision(other, adjVector);
			// The other entity's motion is passed on: X always, Y only when pushed vertically and
			// only downward, so the player rides moving platforms.
			Vector2 v = other.Velocity;
			if (v.Y < 0) v.Y = 0; //just incase we ran through the floor
			if (adjVector.Y == 0) v.Y = 0;
			Move(new Vector2(0, v.Y), 1.0f);
			Move(new Vector2(v.X, 0));
		}
		protected override void onTileCollision_Ceiling(int currentJ)
		{
			// Only flat floor tiles act as a ceiling; other tile types above are passed through.
			int tileSpace = game.CurrentLevel.Grid_Collision[minI, currentJ];
			if (tileSpace == (int)Grid_States.FLAT_FLOOR)
			{
				base.onTileCollision_Ceiling(currentJ);
				ceilingCollision = true;
			}
		}
		protected override void onTileCollision_Floor(int currentJ)
		{
			int tileSpace = game.CurrentLevel.Grid_Collision[maxI, currentJ];
			// Floor tiles include the 22.5 degree slopes besides flat floor. Only a full wall
			// counts as a wall for wall jumps and squish tests.
			if (tileSpace == (int)Grid_States.FLAT_FLOOR || tileSpace == (int)Grid_States.SLOPE_22_5_DOWN || tileSpace == (int)Grid_States.SLOPE_22_5_DOWN_B ||
				tileSpace == (int)Grid_States.SLOPE_22_5_UP || tileSpace == (int)Grid_States.SLOPE_22_5_UP_B)
			{
				base.onTileCollision_Floor(currentJ);
				floorCollision = true;
			}
		}
		/// <summary>
		/// Full walls and 22.5 degree up-slopes block on the left, but only a full wall sets onWall
		/// and leftCollision, which wall jumps and the squish test read.
		/// </summary>
		protected override void onTileCollision_LeftSide(int currentI)
		{
			int tileSpace = game.CurrentLevel.Grid_Collision[currentI, minJ];
			if (tileSpace == (int)Grid_States.FULL_WALL || tileSpace == (int)Grid_States.SLOPE_22_5_UP || tileSpace == (int)Grid_States.SLOPE_22_5_UP_B)
			{
				base.onTileCollision_LeftSide(currentI);
				if (tileSpace == (int)Grid_States.FULL_WALL)
				{
					onWall = true;
					leftCollision = true;
				}
			}
		}
		protected override void onTileCollision_RightSide(int currentI)
		{
			int tileSpace = game.CurrentLevel.Grid_Collision[currentI, maxJ];
			// Mirror of the left side, with down-slopes blocking on the right.
			if (tileSpace == (int)Grid_States.FULL_WALL || tileSpace == (int)Grid_States.SLOPE_22_5_DOWN || tileSpace == (int)Grid_States.SLOPE_22_5_DOWN_B)
			{
				base.onTileCollision_RightSide(currentI);
				if (tileSpace == (int)Grid_States.FULL_WALL)
				{
					onWall = true;
					rightCollision = true;
				}
			}
		}
		#endregion
	}
}
