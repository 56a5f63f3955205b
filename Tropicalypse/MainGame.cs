/*
 * Root of the game, holding shared services: the sound manager, the particle pool, the per-player
 * input bindings, a content manager for legacy XML assets, and the menu and battle scenes.
 * Initialize applies the configured display mode over a fixed 1920×1080 virtual resolution.
 * LoadContent creates the services, registers and loads both scenes, then opens the menu and
 * starts its music.
 */
using Bismuth.Framework;
using Bismuth.Framework.Assets;
using Bismuth.Framework.Audio;
using Bismuth.Framework.Particles;
using Bismuth.Framework.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tropicalypse.Actors;
using Tropicalypse.Inputs;
using Tropicalypse.ParticleEffects;
using Tropicalypse.Scenes;

namespace Tropicalypse
{
	public class MainGame : BismuthGame
	{
		public SoundManager SoundManager { get; private set; }

		public MenuSceen MenuSceen { get; set; }

		public BattleScene BattleScene { get; set; }

		public PlayerInput[] PlayerInputs { get; set; }

		public Pool<Particle> Pool { get; private set; }

		public XmlContentManager LegacyContentManager { get; private set; }

		/// <summary>
		/// The legacy content manager reads from Content/Legacy and is given only the animation and
		/// particle effect asset types.
		/// </summary>
		public MainGame() : base()
		{
			var contentManager = new ContentManager(Services);
			contentManager.RootDirectory = "Content/Legacy";
			LegacyContentManager = new XmlContentManager(contentManager,
				new[]
				{
					typeof (AnimationAsset),
					typeof (ParticleEffectAsset),
				});
		}

		protected override void Initialize()
		{
			base.Initialize();

			var xmlSerializer = new XmlSerializer<DisplaySettings>();
			var settings = xmlSerializer.Load("Content/Configuration.xml");
			ResolutionManager.SetDisplayResolution(settings.Width, settings.Height, settings.IsFullScreen);
			ResolutionManager.SetVirtualResolution(1920, 1080);
			ResolutionManager.ApplyChanges();
			// The mouse cursor shows only in windowed mode.
			IsMouseVisible = !Graphics.IsFullScreen;
		}

		/// <summary>
		/// The order matters here. SoundManager and PlayerInputs must exist before the menu starts
		/// its music and reads input.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();
			Pool = new Pool<Particle>();

			var xmlSerializer = new XmlSerializer<PlayerInput[]>();
			PlayerInputs = xmlSerializer.Load("Content/Inputs/PlayerInput.xml");

			SoundManager = new SoundManager(
				"Content/Audio/Tropicalypse.xgs",
				"Content/Audio/Tropicalypse.xwb",
				"Content/Audio/Tropicalypse.xsb");

			SceneManager.AddScene(SceneNames.Menu, MenuSceen = new MenuSceen(this));
			SceneManager.AddScene(SceneNames.Battle, BattleScene = new BattleScene(this));

			MenuSceen.LoadContent();
			BattleScene.LoadContent();
			
			SceneManager.ChangeScene(SceneNames.Menu);

			// Starts the title cue, which MenuSceen.StopMusic needs before it can stop it.
			MenuSceen.PlayMusic();
		}

		protected override void UnloadContent()
		{
			base.UnloadContent();
		}

		protected override void Update(GameTime gameTime)
		{
			// Updates the sound manager once per frame, before the scenes update.
			SoundManager.Update();
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
		}
	}
}
