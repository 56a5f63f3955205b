/*
 * Scrolls the view sideways to follow the player. Each Update moves 5% of the remaining distance
 * toward keeping the player at mid-screen, clamped so that the view stays within a world 4400
 * wide.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tropicalypse.Actors;
using Bismuth.Framework;

namespace Tropicalypse
{
	public class Camera
	{
		public Viewport Viewport { get; set; }

		public Matrix WorldTransform { get; set; }

		private const float Factor = 0.05f;

		private readonly Player _player;

		private readonly ResolutionManager _resolutionManager;

		private float _position;

		public Camera(Player player, ResolutionManager resolutionManager)
		{
			_player = player;
			_resolutionManager = resolutionManager;
			WorldTransform = Matrix.Identity;
		}

		public void Update(GameTime gameTime)
		{
			var width = _resolutionManager.GetVirtualViewport().Width;

			// Example: width 1920, _position 0 and the player at 2000 give a target of 1040, so
			// this step moves 52 toward it.
			_position -= (_position + width * 0.5f - _player.Body.Position.X) * Factor;
			_position = MathHelper.Clamp(_position, 0f, 4400 - width);

			WorldTransform = Matrix.CreateTranslation(-_position, 0.0f, 0.0f);
		}
	}
}
