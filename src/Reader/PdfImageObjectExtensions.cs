/*
 * Decodes a PDF image object's bytes with ImageSharp and converts them to an Rgba32 image,
 * returning null when iTextSharp yields no bytes.
 */
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using System.IO;

namespace QuaraNo.Common.Pdf.Reader;

public static class PdfImageObjectExtensions
{
	public static Image? GetDrawingImage(this PdfImageObject pdfImageObject)
	{
		byte[] imageAsBytes = pdfImageObject.GetImageAsBytes();
		if (imageAsBytes == null)
		{
			return null;
		}
		return Image.Load(new MemoryStream(imageAsBytes)).CloneAs<Rgba32>();
	}
}
