/*
 * Title menu scene. It draws a title visual on black and checks every player's input each frame:
 * any Jump press fades to the battle scene, and any Exit press quits. It holds the title song cue
 * so the song can be stopped when the menu is left.
 */
using System.Linq;
using Bismuth.Framework;
using Bismuth.Framework.Scenes;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Tropicalypse.Audio;
using Tropicalypse.SceneTransitions;

namespace Tropicalypse.Scenes
{
	public class MenuSceen : Scene
	{
		public IVisual Title { get; set; }

		Cue _music;

		public MenuSceen(BismuthGame game)
			: base(game)
		{
		}

		public override void LoadContent()
		{
			base.LoadContent();
			Title = Game.ContentManager.Load<IVisual>("Worlds/MenuSceen");
		}

		/// <summary>
		/// The battle content is loaded again and its music started each time the battle is entered
		/// from the menu.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			if (((MainGame)Game).PlayerInputs.Any(pi => pi.Jump.IsPressedOnce))
			{
				StopMusic();
				Game.SceneManager.ChangeScene(SceneNames.Battle, new FadeSceneTransition((MainGame)Game));

				((MainGame)Game).BattleScene.LoadContent();
				((MainGame)Game).BattleScene.PlayMusic();
			}

			if (((MainGame)Game).PlayerInputs.Any(pi => pi.Exit.IsPressedOnce))
			{
				StopMusic();
				Game.Exit();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			Game.GraphicsDevice.Clear(Color.Black);

			Game.SpriteBatch.Begin(
				SpriteSortMode.Immediate,
				null,
				null,
				null,
				null,
				null,
				Game.ResolutionManager.TransformMatrix);

			DrawableVisualTreeHelper.Draw(Title, Game.SpriteBatch);

			Game.SpriteBatch.End();
		}

		/// <summary>
		/// PlayMusic must have run first, because the cue is only set there.
		/// </summary>
		public void StopMusic()
		{
			_music.Stop(AudioStopOptions.Immediate);
		}

		public void PlayMusic()
		{
			_music = ((MainGame)Game).SoundManager.GetCue(MusicNames.TitleSong);
			_music.Play();
		}

	}
}
