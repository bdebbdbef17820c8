/*
 * Uses iTextSharp to parse one page's content with an image-collecting listener, then reports
 * whether images exist or returns them under generated names. Each call opens the file with its
 * own reader, and each page gets a fresh listener so images from different pages don't mix.
 */
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuaraNo.Common.Pdf.Reader;

public static class PdfImageExtractor
{
	public static bool PageContainsImages(string filename, int pageNumber)
	{
		using (PdfReader pdfReader = new PdfReader(filename))
		{
			PdfReaderContentParser pdfReaderContentParser = new PdfReaderContentParser(pdfReader);
			ImageRenderListener imageRenderListener = new ImageRenderListener();
			pdfReaderContentParser.ProcessContent(pageNumber, imageRenderListener);
			return imageRenderListener.Images.Count > 0;
		}
	}

	/// <summary>
	/// Marked as an error, so any call to this overload fails to compile; it numbers images from 1
	/// on each page, across all pages.
	/// </summary>
	[Obsolete("Replaced with GSPdfImgeExtractor", error: true)]
	public static List<ImageIndex> ExtractImages(string filename)
	{
		List<ImageIndex> list = new List<ImageIndex>();
		using PdfReader pdfReader = new PdfReader(filename);
		PdfReaderContentParser pdfReaderContentParser = new PdfReaderContentParser(pdfReader);
		for (int i = 1; i <= pdfReader.NumberOfPages; i++)
		{
			ImageRenderListener imageRenderListener = new ImageRenderListener();
			int pageImageNumber = 1;
			pdfReaderContentParser.ProcessContent(i, imageRenderListener);
			if (imageRenderListener.Images.Count > 0)
			{
				foreach (KeyValuePair<Image, string> image in imageRenderListener.Images)
				{
					list.Add(new ImageIndex
					{
						PageNumber = i,
						PageImageNumber = pageImageNumber,
						ImageName = Path.GetFileNameWithoutExtension(filename),
						Image = image.Key
					});
					pageImageNumber++;
				}
			}
		}
		return list;
	}

	public static Dictionary<string, Image> ExtractImages(string filename, int pageNumber)
	{
		using PdfReader pdfReader = new PdfReader(filename);
		PdfReaderContentParser pdfReaderContentParser = new PdfReaderContentParser(pdfReader);
		ImageRenderListener imageRenderListener = new ImageRenderListener();
		int index = 1;
		pdfReaderContentParser.ProcessContent(pageNumber, imageRenderListener);
		if (imageRenderListener.Images.Count > 0)
		{
			// index++ runs once per entry, so keys number images from 0001; for example, page 3 of
			// report.pdf gives "report _Page_0003 _Image_0001 " followed by the listener's string
			// value.
			return imageRenderListener.Images.ToDictionary(k => $"{Path.GetFileNameWithoutExtension(filename)} _Page_{pageNumber:0000} _Image_{index++:0000} {k.Value}", v => v.Key);
		}
		// Returns null rather than an empty dictionary when the page has no images.
		return null;
	}
}
