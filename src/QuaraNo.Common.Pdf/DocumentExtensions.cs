/*
 * Adds an image read from a stream to an iText document at a fixed page position, stretched to
 * fill the given box in points regardless of its aspect ratio.
 */
using iTextSharp.text;
using System.IO;

namespace iTextSharp.text
{
    public static class DocumentExtensions
    {
        public static bool Add(this Document doc, MemoryStream imageStream, float left, float bottom, float right, float top)
        {
            var image = Image.GetInstance(imageStream);
            image.SetAbsolutePosition(left, bottom);
            image.ScaleAbsoluteWidth(right - left);
            image.ScaleAbsoluteHeight(top - bottom);

            return doc.Add(image);
        }
    }
}
