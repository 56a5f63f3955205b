/*
 * Deserializable particle effect descriptions whose Load builds runtime effects. The basic
 * description creates a BasicParticleEffect, or an instance of a named subclass, and copies its
 * settings across. On the way it converts the angle ranges from degrees to radians and resolves
 * the animation reference through the content manager. The multi description loads each nested
 * description in list order into one MultiParticleEffect, so nesting can go to any depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Bismuth.Framework.Assets;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Assets
{
    /// <summary>
    /// XmlInclude registers both derived types on the base, so the serializer accepts either one
    /// wherever a ParticleEffect is expected, including inside a MultiParticleEffect list.
    /// </summary>
    [XmlType("ParticleEffect"), XmlInclude(typeof(MultiParticleEffectAsset)), XmlInclude(typeof(BasicParticleEffectAsset))]
    public abstract class ParticleEffectAsset : XmlAsset
    {
    }

    [XmlType("BasicParticleEffect")]
    public class BasicParticleEffectAsset : ParticleEffectAsset
    {
        public string Class { get; set; }

        public AnimationReferenceAsset Animation { get; set; }
        public ParticleAnimationMode AnimationMode { get; set; }

        public Color[] Colors { get; set; }
        public ParticleColorMode ColorMode { get; set; }

        public InitialVelocityType InitialVelocityType { get; set; }

        public RandomInt SpawnCount { get; set; }
        public RandomVector2 SpawnPosition { get; set; }
        public RandomFloat SpawnRadius { get; set; }

        public RandomFloat InitialAngle { get; set; }
        public RandomFloat InitialVelocity { get; set; }
        public RandomFloat InitialRotation { get; set; }
        public RandomFloat InitialAngularVelocity { get; set; }
        public RandomFloat Duration { get; set; }

        public Vector2 Gravity { get; set; }
        public float Damping { get; set; }

        public float FadeInDuration { get; set; }
        public float FadeOutDuration { get; set; }

        public override object Load(XmlContentManager content)
        {
            BasicParticleEffect basicParticleEffect = null;

            // A given Class is resolved with Type.GetType, so it must be a name the runtime can
            // find from that string alone (assembly-qualified for types outside this assembly and
            // the core library). The cast throws unless the type is BasicParticleEffect or derives
            // from it.
            if (string.IsNullOrEmpty(this.Class))
            {
                basicParticleEffect = new BasicParticleEffect();
            }
            else
            {
                Type type = Type.GetType(this.Class);
                basicParticleEffect = (BasicParticleEffect)Activator.CreateInstance(type);
            }

            if (this.Animation != null)
                basicParticleEffect.Animation = this.Animation.Load(content) as Graphics.Animation;

            basicParticleEffect.AnimationMode = this.AnimationMode;

            basicParticleEffect.ColorMode = this.ColorMode;
            // Colors must be present in the XML because its length is read unconditionally. Each
            // entry is rebuilt with Color.FromNonPremultiplied, which scales the colour channels
            // by alpha, e.g. alpha 128 roughly halves them.
            basicParticleEffect.Colors = new Color[this.Colors.Length];
            for (int i = 0; i < this.Colors.Length; i++)
            {
                basicParticleEffect.Colors[i] = Color.FromNonPremultiplied(this.Colors[i].B, this.Colors[i].G, this.Colors[i].R, this.Colors[i].A);
            }

            basicParticleEffect.InitialVelocityType = InitialVelocityType;

            basicParticleEffect.SpawnCount = this.SpawnCount;
            basicParticleEffect.SpawnPosition = this.SpawnPosition;
            basicParticleEffect.SpawnRadius = this.SpawnRadius;

            // Angle, rotation and angular velocity ranges are authored in degrees and converted
            // bound by bound, e.g. 0..180 becomes 0..π. Velocity, duration, spawn values and
            // gravity are copied unchanged.
            basicParticleEffect.InitialAngle = new RandomFloat(MathHelper.ToRadians(this.InitialAngle.Min), MathHelper.ToRadians(this.InitialAngle.Max));
            basicParticleEffect.InitialVelocity = this.InitialVelocity;
            basicParticleEffect.InitialRotation = new RandomFloat(MathHelper.ToRadians(this.InitialRotation.Min), MathHelper.ToRadians(this.InitialRotation.Max));
            basicParticleEffect.InitialAngularVelocity = new RandomFloat(MathHelper.ToRadians(this.InitialAngularVelocity.Min), MathHelper.ToRadians(this.InitialAngularVelocity.Max));
            basicParticleEffect.Duration = this.Duration;

            basicParticleEffect.Gravity = this.Gravity;
            basicParticleEffect.Damping = this.Damping;

            basicParticleEffect.FadeInDuration = this.FadeInDuration;
            basicParticleEffect.FadeOutDuration = this.FadeOutDuration;
            

            return basicParticleEffect;
        }
    }

    [XmlType("MultiParticleEffect")]
    public class MultiParticleEffectAsset : ParticleEffectAsset
    {
        private List<ParticleEffectAsset> _particleEffects = new List<ParticleEffectAsset>();
        public List<ParticleEffectAsset> ParticleEffects { get { return this._particleEffects; } }

        public override object Load(XmlContentManager content)
        {
            MultiParticleEffect multiParticleEffect = new MultiParticleEffect();

            // Children load in list order, and each must produce an IParticleEffect or the cast
            // throws.
            foreach (ParticleEffectAsset particleEffect in this._particleEffects)
            {
                multiParticleEffect.ParticleEffects.Add((IParticleEffect)particleEffect.Load(content));
            }

            return multiParticleEffect;
        }
    }
}
