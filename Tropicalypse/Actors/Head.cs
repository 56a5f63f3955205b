/*
 * Plays out a detached head that bounces off the ground, spins with its horizontal speed, fades
 * out over its last second and removes itself from the world about six seconds after it is
 * created.
 */
using Bismuth.Framework.Environment;
using Microsoft.Xna.Framework;

namespace Tropicalypse.Actors
{
	public class Head : PlatformActor
	{
		/// <summary>
		/// Seconds left to live, reduced by the elapsed seconds in each Update.
		/// </summary>
		private float fadeCounter = 6f;


		public Head(MainGame game)
			: base(game)
		{
			
		}

		public override void Update(GameTime gameTime)
		{

			var elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			fadeCounter -= elapsed * 0.001f;

			// Read before base.Update so that the bounce below uses the velocity the head had
			// before it touched the ground.
			var lastVelocity = Body.Velocity;

			base.Update(gameTime);
			if (IsOnGround)
			{
				// Each bounce reverses the vertical speed and keeps 80% of both components.
				// Clearing IsOnGround lets the next contact bounce again.
				Body.Velocity.Y = -lastVelocity.Y * 0.8f;
				Body.Velocity.X = lastVelocity.X * 0.8f;
				IsOnGround = false;
			}
			Visual.Position = Body.Position;
			Visual.Rotation = Body.Rotation;
			Body.AngularVelocity = Body.Velocity.X * 0.015f;

			if (fadeCounter < 1f)
			{
				Visual.Opacity = fadeCounter;
			}
			
			if (fadeCounter <= 0)
			{
				World.Remove(this);
			}

		}

	}
}
