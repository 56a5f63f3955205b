/*
 * Scene transition that fades to a color and back. Begin sets a counter to SceneChangeTime. Update
 * lowers it by one per call, and IsFinished becomes true once it drops below zero. Draw shows the
 * old scene during the first half and the new scene during the second, under a full-screen overlay
 * whose strength follows a sine curve.
 */
using Bismuth.Framework.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Tropicalypse.SceneTransitions
{
	public class FadeSceneTransition : ISceneTransition
	{
		public MainGame Game { get; private set; }

		public Color Color { get; set; }

		public float SceneChangeCounter;

		public bool IsFinished { get; private set; }

		public float SceneChangeTime = 100;

		private Texture2D _pixelTexture;


		private Scene _currentScene, _nextScene;

		public FadeSceneTransition(MainGame game)
		{
			Game = game;
			// A 1×1 white texture, stretched and tinted to draw the overlay.
			_pixelTexture = new Texture2D(Game.GraphicsDevice, 1, 1);
			_pixelTexture.SetData(new[] { Color.White });

			Color = Color.Black;
		}
		public FadeSceneTransition(MainGame game, Color color)
			: this(game)
		{
			Color = color;
		}

		public FadeSceneTransition(MainGame game, Color color, float sceneChangeTime)
			: this(game)
		{
			Color = color;
			SceneChangeTime = sceneChangeTime;
		}

		public void Begin(Scene currentScene, Scene nextScene)
		{
			SceneChangeCounter = SceneChangeTime;
			IsFinished = false;
			_currentScene = currentScene;
			_nextScene = nextScene;
		}

		/// <summary>
		/// Counts calls, not time, so the default 100 lasts 100 updates whatever the frame rate.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			SceneChangeCounter--;

			if (SceneChangeCounter < 0)
			{
				IsFinished = true;
			}
		}

		/// <summary>
		/// Exactly at the midpoint the screen is cleared to black instead of drawing either scene.
		/// The current scene may be null, but the next one must not be.
		/// </summary>
		public void Draw(GameTime gameTime)
		{
			var halfChangeTime = SceneChangeTime / 2;
			if (SceneChangeCounter > halfChangeTime)
			{
				if (_currentScene != null)
				{
					_currentScene.Draw(gameTime);
				}
				else
				{
					Game.GraphicsDevice.Clear(Color.Black);
				}
			}
			else if (SceneChangeCounter < halfChangeTime)
			{
				_nextScene.Draw(gameTime);
			}
			else
			{
				Game.GraphicsDevice.Clear(Color.Black);
			}


			Game.SpriteBatch.Begin(
				SpriteSortMode.Immediate,
				null,
				null,
				null,
				null,
				null,
				Game.ResolutionManager.TransformMatrix);

			// The overlay alpha is sin(π·counter/time): zero at both ends and full at the
			// midpoint. For example, a counter of 75 out of 100 gives about 0.71. The rectangle
			// covers the 1920×1080 virtual screen.
			Game.SpriteBatch.Draw(
			_pixelTexture,
			new Rectangle(0, 0, 1920, 1080),
			null,
			Color * (float)System.Math.Sin(MathHelper.Pi * SceneChangeCounter / SceneChangeTime),
			0f,
			Vector2.Zero,
			SpriteEffects.None,
			1f);

			Game.SpriteBatch.End();
		}
	}
}
