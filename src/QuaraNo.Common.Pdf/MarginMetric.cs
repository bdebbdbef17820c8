/*
 * Holds four page margins, each 1 by default; the single-value constructor sets all four to the
 * same size.
 */
namespace QuaraNo.Common.Pdf
{
    public class MarginMetric
    {
        public float Top { get; set; } = 1f;
        public float right { get; set; } = 1f;
        public float Bottom { get; set; } = 1f;
        public float Left { get; set; } = 1f;

        public MarginMetric()
        {

        }
        public MarginMetric(float size)
        {
            this.Bottom = Left = right = Top = size;
        }
    }
}
