/*
 * Checks particle effects, emitters and the legacy XML content loader, all without a running game.
 * Effect builds a BasicParticleEffect with its own pool, a single-value spawn count and duration,
 * animated colours and gravity (0, 1); Step wraps a millisecond delta in a GameTime. The tests
 * follow particles from spawn through expiry back into the pool, an emitter spawning through a
 * MultiParticleEffect whose pool reaches its children, and named effects loaded from an XML file
 * written to a temporary directory.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Bismuth.Framework;
using Bismuth.Framework.Assets;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class ParticleTests
    {
        private static GameTime Step(double milliseconds)
        {
            // Only the elapsed time matters to these updates; the total time stays zero.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// The tests count on a single-value RandomInt or RandomFloat giving that value every time,
        /// so a count of 3 spawns exactly 3.
        /// </summary>
        private static BasicParticleEffect Effect(int count, float duration, params Color[] colors)
        {
            return new BasicParticleEffect
            {
                Pool = new Pool<Particle>(),
                SpawnCount = new RandomInt(count),
                Duration = new RandomFloat(duration),
                Colors = colors,
                ColorMode = ParticleColorMode.Animated,
                Gravity = new Vector2(0, 1),
            };
        }

        [Fact]
        public void ParticlesSpawnAtTheEmitterAndExpireAfterTheirDuration()
        {
            var effect = Effect(3, 100, Color.Red, Color.Blue);
            var first = new Particle();
            // A particle put in the pool beforehand is the one Spawn takes, which lets the test
            // follow its position and colour.
            effect.Pool.Insert(first);

            effect.Spawn(new ParticleEmitter { Position = new Vector2(10, 20) });
            Assert.Equal(3, effect.ParticleCount);
            Assert.Equal(new Vector2(10, 20), first.Position);

            // 50 ms of a 100 ms life; the particle is expected 2.5 lower than where it spawned.
            effect.Update(Step(50));
            Assert.Equal(3, effect.ParticleCount);
            Assert.Equal(22.5f, first.Position.Y, 3);
            // Half way through its life the colour is half way from red to blue.
            Assert.Equal(new Vector4(0.5f, 0, 0.5f, 1), first.Color);

            // 110 ms in total is past the 100 ms duration, so all three particles expire.
            effect.Update(Step(60));
            Assert.Equal(0, effect.ParticleCount);
            // Expired particles go back to the pool and are handed out again.
            Assert.Contains(first, new[] { effect.Pool.Fetch(), effect.Pool.Fetch(), effect.Pool.Fetch() });
        }

        [Fact]
        public async Task EmitterSpawnsAtItsRateWhileActiveAndMultiEffectsShareThePool()
        {
            var multi = new MultiParticleEffect();
            multi.ParticleEffects.Add(Effect(1, 1000, Color.White));
            multi.ParticleEffects.Add(Effect(2, 1000, Color.White));
            // The pool is set after the children are added and still reaches them, as the next
            // check shows.
            multi.Pool = new Pool<Particle>();
            Assert.Same(multi.Pool, multi.ParticleEffects[1].Pool);

            var emitter = new ParticleEmitter { ParticleEffect = multi, SpawnRate = 10 };
            // A new emitter is inactive, so time passing spawns nothing.
            emitter.Update(Step(35));
            Assert.Equal(0, multi.ParticleCount);

            emitter.IsActive = true;
            emitter.Update(Step(35));
            // Nine particles are three spawns of the multi effect, each making 1 + 2.
            Assert.Equal(9, multi.ParticleCount);

            // An active emitter left at the default rate of zero spawns nothing by itself.
            var unset = new ParticleEmitter { ParticleEffect = Effect(0, 1000), IsActive = true };
            // The update runs on a task with a five-second limit, so a hang at rate zero fails the
            // test instead of blocking the run.
            var update = Task.Run(() => unset.Update(Step(35)));
            Assert.Same(update, await Task.WhenAny(update, Task.Delay(TimeSpan.FromSeconds(5))));
        }

        [Fact]
        public void LegacyContentLoadsNamedAssetsOnceUnlessANewInstanceIsAsked()
        {
            // A fresh temporary folder holds the XML file, laid out as the content path
            // ParticleEffects/Sparks expects.
            var root = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(root, "ParticleEffects"));
            File.WriteAllText(Path.Combine(root, "ParticleEffects", "Sparks.xml"),
                @"<Content xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <Asset xsi:type=""BasicParticleEffect"" Name=""Spark"">
    <Colors><Color><B>200</B><G>10</G><R>0</R><A>255</A></Color></Colors>
    <SpawnCount><Min>2</Min><Max>2</Max></SpawnCount>
    <InitialAngle><Min>90</Min><Max>90</Max></InitialAngle>
  </Asset>
  <Asset xsi:type=""MultiParticleEffect"" Name=""Sparks"">
    <ParticleEffects>
      <ParticleEffect xsi:type=""BasicParticleEffect""><Colors><Color><A>255</A></Color></Colors></ParticleEffect>
      <ParticleEffect xsi:type=""BasicParticleEffect""><Colors><Color><A>255</A></Color></Colors></ParticleEffect>
    </ParticleEffects>
  </Asset>
</Content>");
            // The XmlContentManager wraps an XNA ContentManager rooted at the temporary folder and
            // is handed AnimationAsset and ParticleEffectAsset as types.
            var content = new XmlContentManager(new ContentManager(new GameServiceContainer(), root), typeof(AnimationAsset), typeof(ParticleEffectAsset));

            // Spark is picked out of the file by its Name attribute.
            var spark = content.Load<BasicParticleEffect>("ParticleEffects/Sparks", "Spark");
            Assert.Same(spark, content.Load<BasicParticleEffect>("ParticleEffects/Sparks", "Spark"));
            Assert.NotSame(spark, content.Load<BasicParticleEffect>("ParticleEffects/Sparks", "Spark", true));
            Assert.Equal(2, spark.SpawnCount.Min);
            // The XML gives 90 and the value loads as π/2, so angles are read in degrees and
            // converted to radians.
            Assert.Equal(MathHelper.PiOver2, spark.InitialAngle.Max, 5);
            // Legacy colours are stored with red and blue the other way round.
            Assert.Equal(new Color(200, 10, 0, 255), spark.Colors[0]);

            var sparks = content.Load<MultiParticleEffect>("ParticleEffects/Sparks", "Sparks");
            Assert.Equal(2, sparks.ParticleEffects.Count);

            // A name absent from the file throws exactly System.Exception.
            Assert.Throws<Exception>(() => content.Load<BasicParticleEffect>("ParticleEffects/Sparks", "Smoke"));
        }
    }
}
