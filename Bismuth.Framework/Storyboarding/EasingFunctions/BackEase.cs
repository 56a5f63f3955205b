/*
 * Back easing: the value first moves the opposite way and then heads toward the target. Amplitude
 * sets how far it pulls back.
 */
using System;

using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public class BackEase : EasingFunctionBase
    {
        private float _amplitude = 2;

        public float Amplitude 
        { 
            get { return _amplitude; }
            set { _amplitude = value; }
        }

        protected override float EaseIn(float normalizedTime)
        {
         
            // Negative amplitudes are clamped to 0, which leaves a plain cubic curve. At t = 0.5
            // with amplitude 2, the result is 0.125 - 2*0.5*1 = -0.875.
            var amp = Math.Max(0, _amplitude);
            return (float)Math.Pow(normalizedTime, 3) - amp * normalizedTime * (float)Math.Sin(MathHelper.Pi * normalizedTime);
        }
    }
}
