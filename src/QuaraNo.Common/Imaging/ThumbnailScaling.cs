/*
 * Declares the ThumbnailScaling enum, which has no named values.
 */
namespace QuaraNo.Common.Imaging
{
    public enum ThumbnailScaling
    {
    }
}
