/*
 * Converts lengths between centimetres, inches and PDF points (called dots here), at 72 points per
 * inch and 2.54 cm per inch. Each float overload widens to double, calls its double twin and
 * narrows the result back.
 */
namespace QuaraNo.Common.Pdf
{
    public static class ConvertExtension
    {
        public const double PointsPerInch = 72d;
        public const double CmPerInch = 2.54f;
        public static float CmToInch(this float value)
        {
            return (float)CmToInch((double)value);
        }
        public static float DotsToCm(this float value)
        {
            return (float)DotsToCm((double)value);
        }
        public static float DotsToInch(this float value)
        {
            return (float)DotsToInch((double)value);
        }
        public static float CmToDots(this float value)
        {
            return (float)CmToDots((double)value);
        }
        public static float InchToDots(this float value)
        {
            return (float)InchToDots((double)value);
        }

        public static double CmToInch(this double value)
        {
            return value / CmPerInch;
        }
        public static double DotsToCm(this double value)
        {
            // The conversion goes through inches: 72 dots is 1 inch, which is 2.54 cm, so one
            // point is about 0.0353 cm.
            return (value / PointsPerInch) * CmPerInch;
        }
        public static double DotsToInch(this double value)
        {
            return value / PointsPerInch;
        }
        public static double CmToDots(this double value)
        {
            // This is the inverse of DotsToCm: 1 cm is 0.3937 inch, which is about 28.35 dots. The
            // renderer uses this factor for the sizes it keeps in cm.
            return (value / CmPerInch) * PointsPerInch;
        }
        public static double InchToDots(this double value)
        {
            return value * PointsPerInch;
        }
    }
}
