// Stand-in for DOTween (DG.Tweening library): the Ease enum and the standard (Penner) easing equations.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset = 0, Linear = 1,
        InSine = 2, OutSine = 3, InOutSine = 4,
        InQuad = 5, OutQuad = 6, InOutQuad = 7,
        InCubic = 8, OutCubic = 9, InOutCubic = 10,
        InQuart = 11, OutQuart = 12, InOutQuart = 13,
        InQuint = 14, OutQuint = 15, InOutQuint = 16,
        InExpo = 17, OutExpo = 18, InOutExpo = 19,
        InCirc = 20, OutCirc = 21, InOutCirc = 22,
        InElastic = 23, OutElastic = 24, InOutElastic = 25,
        InBack = 26, OutBack = 27, InOutBack = 28,
        /// <summary>
        /// The enum ends at InOutBounce. DOTween's Ease also has Flash, InFlash, OutFlash and
        /// InOutFlash, which this stub lacks.
        /// </summary>
        InBounce = 29, OutBounce = 30, InOutBounce = 31
    }

    internal static class EaseManager
    {
        internal const float DefaultOvershoot = 1.70158f;

        /// <summary>The eased fraction for t in [0, 1]; overshoot is the Back easings' overshoot.</summary>
        internal static float Evaluate(Ease ease, float t, float overshoot)
        {
            double x = t, s = overshoot;
            const double c4 = 2 * Math.PI / 3, c5 = 2 * Math.PI / 4.5;
            double r;
            switch (ease)
            {
                case Ease.Linear: r = x; break;
                case Ease.InSine: r = 1 - Math.Cos(x * Math.PI / 2); break;
                case Ease.OutSine: r = Math.Sin(x * Math.PI / 2); break;
                case Ease.InOutSine: r = -(Math.Cos(Math.PI * x) - 1) / 2; break;
                case Ease.InQuad: r = x * x; break;
                case Ease.Unset:
                case Ease.OutQuad: r = 1 - (1 - x) * (1 - x); break;
                case Ease.InOutQuad: r = x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2; break;
                case Ease.InCubic: r = x * x * x; break;
                case Ease.OutCubic: r = 1 - Math.Pow(1 - x, 3); break;
                case Ease.InOutCubic: r = x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2; break;
                case Ease.InQuart: r = Math.Pow(x, 4); break;
                case Ease.OutQuart: r = 1 - Math.Pow(1 - x, 4); break;
                case Ease.InOutQuart: r = x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - Math.Pow(-2 * x + 2, 4) / 2; break;
                case Ease.InQuint: r = Math.Pow(x, 5); break;
                case Ease.OutQuint: r = 1 - Math.Pow(1 - x, 5); break;
                case Ease.InOutQuint: r = x < 0.5 ? 16 * Math.Pow(x, 5) : 1 - Math.Pow(-2 * x + 2, 5) / 2; break;
                case Ease.InExpo: r = x <= 0 ? 0 : Math.Pow(2, 10 * x - 10); break;
                case Ease.OutExpo: r = x >= 1 ? 1 : 1 - Math.Pow(2, -10 * x); break;
                case Ease.InOutExpo:
                    r = x <= 0 ? 0 : x >= 1 ? 1 : x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;
                    break;
                case Ease.InCirc: r = 1 - Math.Sqrt(1 - x * x); break;
                case Ease.OutCirc: r = Math.Sqrt(1 - (x - 1) * (x - 1)); break;
                case Ease.InOutCirc:
                    r = x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2;
                    break;
                // The elastic cases take no amplitude or period and ignore overshoot, so each
                // gives one fixed curve. DOTween's elastic eases use the overshoot value as their
                // amplitude and also take a period.
                case Ease.InElastic:
                    r = x <= 0 ? 0 : x >= 1 ? 1 : -Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * c4);
                    break;
                case Ease.OutElastic:
                    r = x <= 0 ? 0 : x >= 1 ? 1 : Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * c4) + 1;
                    break;
                case Ease.InOutElastic:
                    r = x <= 0 ? 0 : x >= 1 ? 1 : x < 0.5
                        ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
                        : Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1;
                    break;
                case Ease.InBack: r = x * x * ((s + 1) * x - s); break;
                case Ease.OutBack: r = 1 + (s + 1) * Math.Pow(x - 1, 3) + s * Math.Pow(x - 1, 2); break;
                case Ease.InOutBack:
                    double s2 = s * 1.525;
                    r = x < 0.5
                        ? Math.Pow(2 * x, 2) * ((s2 + 1) * 2 * x - s2) / 2
                        : (Math.Pow(2 * x - 2, 2) * ((s2 + 1) * (2 * x - 2) + s2) + 2) / 2;
                    break;
                case Ease.InBounce: r = 1 - OutBounce(1 - x); break;
                case Ease.OutBounce: r = OutBounce(x); break;
                case Ease.InOutBounce: r = x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2; break;
                default: r = x; break;
            }
            return (float)r;
        }

        static double OutBounce(double x)
        {
            const double n1 = 7.5625, d1 = 2.75;
            if (x < 1 / d1)
                return n1 * x * x;
            if (x < 2 / d1)
                return n1 * (x -= 1.5 / d1) * x + 0.75;
            if (x < 2.5 / d1)
                return n1 * (x -= 2.25 / d1) * x + 0.9375;
            return n1 * (x -= 2.625 / d1) * x + 0.984375;
        }
    }
}
