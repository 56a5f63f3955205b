/*
 * Holds the settings of a link between two bodies and computes nothing itself. The settings are a
 * minimum and maximum distance, an enabled flag, a static flag, an influence mode and a factor.
 * The defaults are enabled, MaxDistance 1, MinDistance 0, Factor 1, IsStatic false, and the zero
 * value of InfluenceMode.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics
{
    public class Link
    {
        /// <summary>
        /// Leaves A and B null, while the field defaults below still apply.
        /// </summary>
        public Link()
        {
        }

        /// <summary>
        /// Sets only the bodies and the upper distance. MinDistance stays 0.
        /// </summary>
        public Link(Body a, Body b, float maxDistance)
        {
            A = a;
            B = b;
            MaxDistance = maxDistance;
        }

        public Body A
        {
            get;
            set;
        }

        public Body B
        {
            get;
            set;
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        public float MaxDistance
        {
            get
            {
                return _maxDistance;
            }
            set
            {
                _maxDistance = value;
            }
        }

        public float MinDistance
        {
            get
            {
                return _minDistance;
            }
            set
            {
                _minDistance = value;
            }
        }

        public bool IsStatic
        {
            get
            {
                return _isStatic;
            }
            set
            {
                _isStatic = value;
            }
        }

        public InfluenceMode Influence
        {
            get
            {
                return _influence;
            }
            set
            {
                _influence = value;
            }
        }

        /// <summary>
        /// Factor is a public field rather than a property, so it can be set without going through
        /// an accessor.
        /// </summary>
        public float Factor = 1.0f;

        private bool _isEnabled = true;
        private float _maxDistance = 1;
        private float _minDistance;
        private bool _isStatic;
        private InfluenceMode _influence;
       

    }
}
