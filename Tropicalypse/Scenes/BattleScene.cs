/*
 * Runs the battle level. LoadContent builds the player, collision manager, physics world, particle
 * effects and map, and creates a zombie spawner for each map node named with "ZS". Update handles
 * exit, steps the world, then the camera and particles. Draw renders the map, shadows, actors and
 * particles through the camera, then the score, health and game-over overlay in virtual-resolution
 * space. Actors reach the player, collision manager and world through this scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bismuth.Framework;
using Bismuth.Framework.Content;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Particles;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Scenes;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tropicalypse.Actors;
using Tropicalypse.Audio;
using Tropicalypse.ParticleEffects;

namespace Tropicalypse.Scenes
{
    public class BattleScene : Scene
    {
        public Camera Camera
        {
            get;
            set;
        }

        public Player Player
        {
            get;
            set;
        }

        public CollisionManager CollisionManager
        {
            get;
            private set;
        }

        public IVisual Map
        {
            get;
            set;
        }

        public World World
        {
            get;
            private set;
        }

        public ParticleEffectDictionary ParticleEffects
        {
            get;
            private set;
        }

        public List<Zombie> Zombies = new List<Zombie>();

        /// <summary>
        /// Null until PlayMusic runs; StopMusic needs it to be set.
        /// </summary>
        private Cue _music;
        private Texture2D _dropShadow;

        private SpriteFont _spriteFont;
        private Texture2D _gameover;

        public BattleScene(MainGame game)
            : base(game)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _spriteFont = Game.ContentManager.Load<SpriteFont>("Textures/Generel/Numbers");
            _gameover = Game.ContentManager.Load<Texture2D>("Textures/Generel/GameOver");

            ParticleEffects = new ParticleEffectDictionary();

            Player = new Player((MainGame)Game);
            Player.Input = ((MainGame)Game).PlayerInputs[0];
            Player.Position = new Vector2(2200, 700);

            CollisionManager = new CollisionManager();

            World = new World();
            // Positive Y gravity pulls actors down the screen.
            World.PhysicsSimulator = new PhysicsSimulator(new Vector2(0, 1.8f)) { LinkIterations = 5 };
            // The player is added to the world before its content is loaded.
            World.Add(Player);

            ParticleEffects.LoadContent((MainGame)Game);

            Player.LoadContent();

            Map = Game.ContentManager.Load<IVisual>("Worlds/Battle1/Map");
            // Platforms come from the map visual, so this must follow loading the map.
            CollisionManager.LoadFromVisual(Map);

            _dropShadow = Game.ContentManager.Load<Texture2D>("Textures/Generel/Shadow");
            
            List<ZombieSpawner> zs = new List<ZombieSpawner>();
            // Spawners are added to the world inside GetZombieSpawners; the list only collects
            // them.
            GetZombieSpawners(zs, Map);

            Camera = new Camera(Player, Game.ResolutionManager);
        }

        /// <summary>
        /// Depth-first search of the whole tree. Every descendant whose name starts with "ZS"
        /// becomes a spawner at its world position, and the search continues into matched nodes
        /// too.
        /// </summary>
        public void GetZombieSpawners(IList<ZombieSpawner> spawners, IVisual visual)
        {
            foreach (IVisual child in visual.Children)
            {
                if (child.Name.StartsWith("ZS"))
                {
                    ZombieSpawner spawner = new ZombieSpawner((MainGame)Game, World);
                    spawner.Position = child.WorldPosition;
                    
                    spawners.Add(spawner);
                    World.Add(spawner);
                }

                GetZombieSpawners(spawners, child);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Exit
            if (((MainGame)Game).PlayerInputs.Any(pi => pi.Exit.IsPressedOnce))
            {
                this.StopMusic();
                Game.SceneManager.ChangeScene(SceneNames.Menu, new SceneTransitions.FadeSceneTransition((MainGame)Game));
                ((MainGame)Game).MenuSceen.PlayMusic();
            }

            // The world is stepped before the camera, so the camera follows the player's updated
            // position.
            World.Update(gameTime);

            Camera.Update(gameTime);

            foreach (IParticleEffect pe in this.ParticleEffects)
            {
                pe.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);

            // The camera transform is combined with the resolution transform. Immediate mode draws
            // in call order, so later draws appear on top.
            Game.SpriteBatch.Begin(
                SpriteSortMode.Immediate,
                null,
                null,
                null,
                null, null,
                Camera.WorldTransform * Game.ResolutionManager.TransformMatrix);

            // The map goes first, then every shadow, then every actor, so no shadow covers an
            // actor.
            DrawableVisualTreeHelper.Draw(Map, Game.SpriteBatch);

            foreach (Actor actor in World.Actors)
            {
                PlatformActor platformActor = actor as PlatformActor;

                if (platformActor != null)
                {
                    DrawDropShadow(platformActor);
                }
            }

            foreach (Actor actor in World.Actors)
            {
                PlatformActor platformActor = actor as PlatformActor;

                // Only platform actors with a loaded visual are drawn.
                if (platformActor != null && platformActor.Visual != null)
                {
                    DrawableVisualTreeHelper.Draw(platformActor.Visual, Game.SpriteBatch);
                }
            }

            foreach (IParticleEffect pe in this.ParticleEffects)
            {
                pe.Draw(gameTime, Game.SpriteBatch, Vector2.Zero);
            }

            Game.SpriteBatch.End();

            // GUI

            Game.SpriteBatch.Begin(
                SpriteSortMode.Immediate,
                null,
                null,
                null,
                null, null,
                Game.ResolutionManager.TransformMatrix);

            Game.SpriteBatch.DrawString(
                _spriteFont, 
                Player.Health.ToString(), 
                new Vector2(0, 0), 
                Color.White);

            // The score is right-aligned: with a 1280-wide viewport and text measuring 40, it is
            // drawn at X 1240.
            string s = Player.Score.ToString();
            Vector2 sm = _spriteFont.MeasureString(s);
            Viewport vp = Game.ResolutionManager.GetVirtualViewport();

            Game.SpriteBatch.DrawString(
                _spriteFont,
                s,
                new Vector2(vp.Width - sm.X, 0),
                Color.White);

            if (Player.IsKilled)
            {
                // Centred using integer division of the leftover space.
                Game.SpriteBatch.Draw(
                    _gameover,
                    new Vector2((vp.Width - _gameover.Width) / 2, (vp.Height - _gameover.Height) / 2),
                    Color.White);
            }

            Game.SpriteBatch.End();

            // The primitive batch gets the same virtual-resolution transform and soft-edge mode.
            Game.PrimitiveBatch.TransformMatrix = Game.ResolutionManager.TransformMatrix;
            Game.PrimitiveBatch.RenderMode = PrimitiveBatchRenderMode.SoftEdges;
            Game.PrimitiveBatch.Apply();
        }

        public void DrawDropShadow(PlatformActor actor)
        {
            // An actor with no platform below it gets no shadow.
            if (actor.CurrentPlatform != null)
            {
                // The origin is the texture's centre, so the shadow is centred on the surface
                // point under the actor.
                Vector2 origin = new Vector2(_dropShadow.Width, _dropShadow.Height) * 0.5f;

                Game.SpriteBatch.Draw(
                    _dropShadow,
                    new Vector2(actor.Position.X, actor.CurrentPlatform.GetY(actor.Position.X)),
                    null,
                    Color.White * (1.0f - (actor.CurrentPlatform.GetY(actor.Position.X) - actor.Position.Y) / 300),
                    0f,
                    origin,
                    actor.DropShadowScale,
                    SpriteEffects.None,
                    0f);
            }
        }

        public void StopMusic()
        {
            _music.Stop(AudioStopOptions.Immediate);
        }

        public void PlayMusic()
        {
            // A new cue is fetched on each call and replaces the stored one.
            _music = ((MainGame)Game).SoundManager.GetCue(MusicNames.GameSong);
            _music.Play();
        }
    }
}
