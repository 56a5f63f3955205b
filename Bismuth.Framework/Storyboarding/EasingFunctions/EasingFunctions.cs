/*
 * Easing curves that only supply EaseIn, the shape of the curve over a normalized time. BounceEase
 * builds a series of parabolic arcs whose widths and heights shrink geometrically. ElasticEase
 * multiplies an exponential envelope by a sine wave.
 */
using System;

namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public class BounceEase : EasingFunctionBase
    {
        private int _bounces = 3;
        private float _bounciness = 2f;

        public int Bounces
        {
            get
            {
                return _bounces;
            }
            set
            {
                _bounces = value;
            }
        }

        public float Bounciness
        {
            get
            {
                return _bounciness;
            }
            set
            {
                _bounciness = value;
            }
        }

        protected override float EaseIn(float normalizedTime)
        {
            var bounces = Math.Max(0.0f, _bounces);
            var bounciness = _bounciness;
            // Values at or below 1 are raised to 1.001, because 1 - bounciness is a divisor below
            // and bounciness is the base of the logarithm.
            if (bounciness < 1.0f || IsOne(bounciness))
            {
                bounciness = 1.001f;
            }

            var power = (float)Math.Pow(bounciness, bounces);
            var oneMinusBounciness = 1 - bounciness;
            // total is the summed width of all bounces, the geometric series of widths plus half
            // of the last one. With 3 bounces and bounciness 2: power = 8, oneMinusBounciness =
            // -1, total = 7 + 4 = 11.
            var total = ((1 - power) / oneMinusBounciness) + (power * 0.5f);
            var time = normalizedTime * total;
            // Index of the bounce that contains the scaled time. At normalizedTime 1 with the
            // numbers above: time = 11, log2(12) ≈ 3.58, floor 3.
            var bounce = (float)Math.Floor(Math.Log((-time * (1f - bounciness)) + 1, bounciness));
            var bounceStart = (1 - (float)Math.Pow(bounciness, bounce)) / (oneMinusBounciness * total);
            var bounceEnd = (1 - (float)Math.Pow(bounciness, bounce + 1)) / (oneMinusBounciness * total);
            var mid = (bounceStart + bounceEnd) * 0.5f;
            var timeFromMid = normalizedTime - mid;
            var halfWidth = mid - bounceStart;

            // A downward parabola that is zero at both ends of the bounce and peaks at mid with
            // height (1/bounciness)^(bounces - bounce). Continuing the example: bounceStart =
            // 7/11, bounceEnd = 15/11, mid = 1 and timeFromMid = 0, so the result is exactly 1.
            return -(float)Math.Pow(1f / bounciness, bounces - bounce) / (halfWidth * halfWidth) * (timeFromMid - halfWidth) * (timeFromMid + halfWidth);
        }

        private bool IsOne(float value)
        {
            return Math.Abs(value - 1) < float.Epsilon;
        }
    }

    public class ElasticEase : EasingFunctionBase
    {
        private float _oscillations = 3f;
        private float _springiness = 5f;

        public float Oscillations
        {
            get
            {
                return _oscillations;
            }
            set
            {
                _oscillations = value;
            }
        }

        public float Springiness
        {
            get
            {
                return _springiness;
            }
            set
            {
                _springiness = value;
            }
        }

        protected override float EaseIn(float normalizedTime)
        {
            var retVal = normalizedTime;
            var oscillations = Math.Max(0.0f, _oscillations);
            var springiness = Math.Max(0.0f, _springiness);

            // When springiness is 0 the envelope stays linear. Otherwise (e^(s·t) - 1) / (e^s - 1)
            // rises from 0 at t = 0 to 1 at t = 1.
            if (springiness != 0)
            {
                retVal = ((float)Math.Exp(springiness * normalizedTime) - 1) / ((float)Math.Exp(springiness) - 1);
            }

            // The +π/2 phase makes the sine equal 1 at t = 1 for a whole number of oscillations.
            // With oscillations 3, sin(6π + π/2) = 1, so the curve ends at 1.
            return retVal * (float)Math.Sin(((2 * (float)Math.PI * oscillations) + ((float)Math.PI / 2.0f)) * normalizedTime);
        }
    }
}
