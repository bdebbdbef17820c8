/*
 * Defines ImageIndex, which holds a picture taken from a PDF page; a render listener that collects
 * images met while iTextSharp parses page content; and an extractor based on Ghostscript.
 * GSPdfImageExtractor renders each whole page to one PNG rather than pulling out the embedded
 * pictures.
 */
using System.Collections.Generic;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using SixLabors.ImageSharp;
using QuaraNo.Common.Extensions;
using QuaraNo.Common.IO;
using QuaraNo.Common.Pdf.Reader;

namespace QuaraNo.Common.Pdf.Reader
{
    public class ImageIndex
    {
        public int? PageNumber { get; set; }
        public int? PageImageNumber { get; set; }
        public string ImageName { get; set; }
        public Image Image { get; set; }
    }

    class ImageRenderListener : IRenderListener
    {
        public Dictionary<Image, string> Images { get; } = new();

        public void BeginTextBlock() { }

        public void EndTextBlock() { }

        /// <summary>
        /// Each decoded image is stored with an extension chosen from its stream's compression
        /// filter. A filter other than the four checked leaves the extension as a bare ".". An
        /// image that does not decode is skipped.
        /// </summary>
        public void RenderImage(ImageRenderInfo renderInfo)
        {
            PdfImageObject image = renderInfo.GetImage();
            PdfObject filter = image.Get(PdfName.Filter);

            Image bitmap = image.GetDrawingImage();

            if (bitmap != null)
            {
                var fileExt = ".";

                if (filter == PdfName.Dctdecode)
                    fileExt += PdfImageObject.ImageBytesType.JPG.FileExtension;
                else if (filter == PdfName.Jpxdecode)
                    fileExt += PdfImageObject.ImageBytesType.JP2.FileExtension;
                else if (filter == PdfName.Flatedecode)
                    fileExt += PdfImageObject.ImageBytesType.PNG.FileExtension;
                else if (filter == PdfName.Lzwdecode)
                    fileExt += PdfImageObject.ImageBytesType.CCITT.FileExtension;

                Images.Add(bitmap, fileExt);
            }
        }

        public void RenderText(TextRenderInfo renderInfo) { }
    }


    public static class GSPdfImageExtractor
    {
        public static List<ImageIndex> ExtractImages(string filename)
        {
            // Fails early with a clear message when gs does not respond, instead of failing on the
            // first page.
            if (!GhostscriptHelper.Available())
            {
                throw new System.Exception("Ghostscript not installed or not found");
            }

            return GhostscriptHelper.ExtractPagesAsImages(filename);
        }
    }
}
