/*
 * A list of particle effects that also has a named property for each of its six members, so
 * callers can loop over all of them or reach one directly; Player takes Blood from here.
 */
using System.Collections.Generic;
using Bismuth.Framework.Particles;
using Microsoft.Xna.Framework.Content;

namespace Tropicalypse.ParticleEffects
{
	public class ParticleEffectDictionary : List<IParticleEffect>
	{
		public BasicParticleEffect Blood { get; set; }
		public BasicParticleEffect Damage { get; set; }
		public BasicParticleEffect Dust { get; set; }
		public BasicParticleEffect Dusty { get; set; }
		public BasicParticleEffect BloodSplatter { get; set; }
		public BasicParticleEffect BloodSpring { get; set; }


		public List<IParticleEffect> Effects { get; private set; }

		/// <summary>
		/// Clears first, so calling it again does not add duplicate entries. Every effect shares
		/// the game's particle pool, so game.Pool must already exist. Two asset files supply two
		/// effects each: Blood gives Blood and BloodSplatter, and Damage gives Damage and
		/// BloodSpring.
		/// </summary>
		public void LoadContent(MainGame game)
		{
			Clear();

			Blood = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Blood", "Blood");
			Blood.Pool = game.Pool;
			Add(Blood);

			Damage = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Damage", "Blood");
			Damage.Pool = game.Pool;
			Add(Damage);

			Dust = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Dust", "Dust");
			Dust.Pool = game.Pool;
			Add(Dust);

			Dusty = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Dusty", "Dusty");
			Dusty.Pool = game.Pool;
			Add(Dusty);

			BloodSplatter = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Blood", "BloodSplatter");
			BloodSplatter.Pool = game.Pool;
			Add(BloodSplatter);

			BloodSpring = game.LegacyContentManager.Load<BasicParticleEffect>("ParticleEffects/Damage", "BloodSpring");
			BloodSpring.Pool = game.Pool;
			Add(BloodSpring);
		}
	}
}
