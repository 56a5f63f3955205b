/*
 * Drives the player character. LoadContent builds the sprite tree, the damage textures, the
 * storyboards, the braid and the blood emitter, so it must run before Update, which uses them
 * without checks. Each frame, Update reads PlayerInput and the first gamepad's thumbsticks, moves
 * the body, advances one storyboard to match the current state, aims the arms and head, and spawns
 * arrows into the world. TakeDamage takes one health point per call and changes the look at fixed
 * thresholds. Once IsKilled is set, Update only plays the death animation.
 */
using System;
using Bismuth.Framework;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Input;
using Bismuth.Framework.Particles;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Storyboarding;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tropicalypse.Audio;
using Tropicalypse.Inputs;
using Tropicalypse.ParticleEffects;

namespace Tropicalypse.Actors
{
	public class Player : PlatformActor
	{
		public int Score;
		private IVisual ArmUpper;
		private IVisual ArmUpperBack;


		private IVisual Head;

		public Braid Braid;
		public bool IsKilled;
		/// <summary>
		/// Three damage stages, from undamaged to badly hurt, filled in LoadContent.
		/// </summary>
		public Texture2D[] Texture = new Texture2D[3];
		/// <summary>
		/// Aim angle in radians for keyboard aiming, kept between -π/2 and π/2.
		/// </summary>
		private float _aimAngle;
		public float Health = 100;
		public ParticleEmitter BloodParticleEmitter = new ParticleEmitter();
		/// <summary>
		/// Chooses whether the aim comes from _aimAngle (keys) or from the stick direction.
		/// </summary>
		private bool _useKeyboard = true;
		public Storyboard IdleStoryboard { get; set; }
		public Storyboard RunStoryboard { get; set; }
		public Storyboard JumpStoryboard { get; set; }
		public Storyboard FallStoryboard { get; set; }
		public Storyboard ShootStoryboard { get; set; }
		public Storyboard KillStoryboard { get; set; }
		public PlayerInput Input { get; set; }
		public IVisual Gun { get; private set; }

		public Player(MainGame game)
			: base(game)
		{
		}

		/// <summary>
		/// Emits blood three times at a random point in a box 100 wide, from the body position up
		/// to 170 above it. Health drops by one only while the player is not yet killed. Comparing
		/// the old and new health makes each texture swap happen once, exactly when a threshold is
		/// crossed: 71 to 70 switches to Texture[1], while 70 to 69 does nothing.
		/// </summary>
		public void TakeDamage()
		{
			var randomVector2 = new RandomVector2(Body.Position + new Vector2(-50, -170), Body.Position + new Vector2(50, 0));
			BloodParticleEmitter.Position = randomVector2.GetValue();
			BloodParticleEmitter.Emit();
			BloodParticleEmitter.Emit();
			BloodParticleEmitter.Emit();

			var previousHealth = Health;
			if (!IsKilled)
				Health--;

			if (Health <= 0)
			{
				IsKilled = true;
			}

			if (previousHealth > 70 && Health <= 70)
			{
				ReplaceTexture(Visual, Texture[1]);
			}

			if (previousHealth > 30 && Health <= 30)
			{
				ReplaceTexture(Visual, Texture[2]);
			}
		}

		/// <summary>
		/// Walks the whole visual tree recursively and sets the texture on every SpriteVisual whose
		/// sprite is a SpriteFrame. The edited frame is assigned back to Sprite.
		/// </summary>
		public void ReplaceTexture(IVisual visual, Texture2D texture)
		{
			var spriteVisual = visual as SpriteVisual;
			if (spriteVisual != null && spriteVisual.Sprite is SpriteFrame)
			{
				var f = (SpriteFrame)spriteVisual.Sprite;
				f.Texture = texture;
				spriteVisual.Sprite = f;
			}

			foreach (var child in visual.Children)
			{
				ReplaceTexture(child, texture);
			}
		}

		/// <summary>
		/// Game.BattleScene must already exist, because the braid's world and the blood effect come
		/// from it.
		/// </summary>
		public void LoadContent()
		{
			Visual = Game.ContentManager.Load<IVisual>("Visuals/Girl");

			// Named parts of the Girl visual. Update rotates the arms and head and launches arrows
			// from GunMouth.
			Gun = VisualTreeHelper.FindVisual(Visual, "GunMouth");
			ArmUpper = VisualTreeHelper.FindVisual(Visual, "ArmUpper");
			ArmUpperBack = VisualTreeHelper.FindVisual(Visual, "ArmUpperBack");
			Head = VisualTreeHelper.FindVisual(Visual, "Head");
			// Loads Girl0 to Girl2, one texture per damage stage.
			for (var i = 0; i < 3; i++)
			{
				Texture[i] = Game.ContentManager.Load<Texture2D>("Textures/Players/Girl" + i);
			}

			Visual.Scale = 0.70f;
			IdleStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Idle");
			RunStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Run");
			JumpStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Jump");
			FallStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Fall");
			ShootStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Shoot");
			KillStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Girl", "Killed");

			// Every storyboard except Shoot starts playing here. Update then advances only the one
			// that fits the current state, so each one resumes where it stopped. Shoot is
			// restarted on each shot.
			IdleStoryboard.Visual = Visual;
			IdleStoryboard.Initialize();
			IdleStoryboard.Play();

			RunStoryboard.Visual = Visual;
			RunStoryboard.Initialize();
			RunStoryboard.Play();

			JumpStoryboard.Visual = Visual;
			JumpStoryboard.Initialize();
			JumpStoryboard.Play();

			FallStoryboard.Visual = Visual;
			FallStoryboard.Initialize();
			FallStoryboard.Play();

			ShootStoryboard.Visual = Visual;
			ShootStoryboard.Initialize();

			KillStoryboard.Visual = Visual;
			KillStoryboard.Initialize();
			KillStoryboard.Play();

			Visual.Position = Position;

			Braid = new Braid();
			Braid.Load(Visual, Game.BattleScene.World);

			BloodParticleEmitter.ParticleEffect = Game.BattleScene.ParticleEffects.Blood;

			// Starts with the undamaged texture.
			ReplaceTexture(Visual, Texture[0]);

		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// A killed player stops moving sideways and only advances the death storyboard and the
			// braid. Input, aiming and the position clamp are skipped.
			if (IsKilled)
			{
				Body.Velocity.X = 0;
				Visual.Position = Position;
				KillStoryboard.Update(gameTime);
				VisualTreeHelper.Update(Visual, gameTime);
				Braid.Update();
				Braid.BraidBody.Velocity = Body.Velocity;
				return;
			}

			// Reset every frame and set again only while Left or Right is held.
			IsRunning = false;
			var dir = new Vector2(1, 0);
			// The left stick takes precedence over the right. The stick Y is flipped because
			// screen Y grows downward. Any stick movement switches aiming to the stick.
			var gpstate = GamePad.GetState(PlayerIndex.One);
			if (gpstate.ThumbSticks.Left.LengthSquared() > 0)
			{
				dir = Vector2.Normalize(gpstate.ThumbSticks.Left);
				dir.Y = -dir.Y;
				_useKeyboard = false;
			}
			else if (gpstate.ThumbSticks.Right.LengthSquared() > 0)
			{
				dir = Vector2.Normalize(gpstate.ThumbSticks.Right);
				dir.Y = -dir.Y;
				if (!IsRunning)
				{
					if (dir.X < 0)
					{
						RunDirection = RunDirection.Left;
					}

					if (dir.X > 0)
					{
						RunDirection = RunDirection.Right;
					}


				}
				_useKeyboard = false;
			}

			// Holding Left or Right sets a fixed speed of 500. With neither held, the speed decays
			// to 82.5% each frame.
			if (Input.Left.IsPressed)
			{
				RunDirection = RunDirection.Left;
				Body.Velocity.X = -500;
				IsRunning = true;
			}
			else
				if (Input.Right.IsPressed)
				{
					RunDirection = RunDirection.Right;
					Body.Velocity.X = 500;
					IsRunning = true;
				}
				else
				{
					Body.Velocity.X *= 0.825f;
				}

			// Jumping needs a fresh press while on the ground, and it restarts the fall storyboard
			// from its beginning.
			if (Input.Jump.IsPressedOnce && IsOnGround)
			{
				Body.Velocity.Y = -1000;
				FallStoryboard.Stop();
				FallStoryboard.Reset();
				FallStoryboard.Play();
				IsOnGround = false;
			}

			// Holding Down or Up turns the aim by 0.1 rad per frame, within ±π/2, and switches
			// aiming back to the keys.
			if (Input.Down.IsPressed)
			{
				_aimAngle += 0.1f;
				if (_aimAngle > MathHelper.PiOver2)
					_aimAngle = MathHelper.PiOver2;
				_useKeyboard = true;
			}
			else if (Input.Up.IsPressed)
			{
				_aimAngle -= 0.1f;
				if (_aimAngle < -MathHelper.PiOver2)
					_aimAngle = -MathHelper.PiOver2;
				_useKeyboard = true;
			}

			// Picks one storyboard: running on the ground, standing, moving down (positive Y) or
			// otherwise rising.
			if (IsRunning && IsOnGround)
			{
				RunStoryboard.Update(gameTime);
			}
			else if (IsOnGround)
			{
				IdleStoryboard.Update(gameTime);
			}
			else if (Body.Velocity.Y > 0)
			{
				FallStoryboard.Update(gameTime);
			}
			else
				JumpStoryboard.Update(gameTime);

			// With the stick, the angle comes from the stick direction. With the keys, the
			// direction vector is rebuilt from the stored angle.
			var aimAngle = _aimAngle;
			if (!_useKeyboard)
			{
				aimAngle = (float)Math.Atan2(dir.Y, dir.X * (int) RunDirection);
			}

			if (_useKeyboard)
				dir = new Polar2(aimAngle, 1).ToVector2();

			// Makes the horizontal part of the shot point the way the character faces.
			if (RunDirection == RunDirection.Left && dir.X > 0)
				dir.X = -dir.X;
			if (RunDirection == RunDirection.Right && dir.X < 0)
				dir.X = -dir.X;

			// A fresh FireA press plays the shot sound, restarts the shoot animation and spawns an
			// arrow at the gun mouth's world position, moving at 2500 along the aim.
			if (Input.FireA.IsPressedOnce)
			{
				Game.SoundManager.GetCue(SfxNames.Shoot).Play();
				ShootStoryboard.Stop();
				ShootStoryboard.Reset();
				ShootStoryboard.Play();
				ShootStoryboard.Update(gameTime);

				var arrow = new Arrow(Game);
				arrow.LoadContent();
				World.Add(arrow);
				ArmUpper.Rotation = aimAngle - MathHelper.PiOver2;
				var direction = Vector2.Normalize(dir) * 2500;
				arrow.Body.Velocity = direction;
				arrow.Position = Gun.WorldPosition;
			}
			else
			{
				ShootStoryboard.Update(gameTime);
			}


			// Keeps the body between x 100 and 4300, inside the 4400-wide range that Camera
			// scrolls over.
			Body.Position.X = MathHelper.Clamp(Position.X, 100, 4300);
			Visual.Position = Position;
			Visual.FlipH = RunDirection == RunDirection.Left;
			VisualTreeHelper.Update(Visual, gameTime);
			// The arms follow the aim, shifted by -π/2. The back arm sits 0.4 rad further round.
			ArmUpper.Rotation = aimAngle - MathHelper.PiOver2;
			ArmUpperBack.Rotation = ArmUpper.Rotation + 0.4f;

			Head.Rotation = aimAngle;
			// The head follows the aim, but its wrapped angle is capped at 0.3 rad in one
			// direction.
			if (MathHelper.WrapAngle(Head.Rotation) > 0.3)
				Head.Rotation = 0.3f;

			Braid.Update();
			// Gives the braid the body's velocity so it trails along.
			Braid.BraidBody.Velocity = Body.Velocity;

		}
	}
}
