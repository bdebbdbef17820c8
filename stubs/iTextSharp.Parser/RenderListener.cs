// Stand-in for iText 5's iTextSharp.text.pdf.parser (not in the served iTextSharp port):
// the listener that PdfReaderContentParser reports a page's content to.
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    public interface IRenderListener
    {
        void BeginTextBlock();

        void EndTextBlock();

        void RenderImage(ImageRenderInfo renderInfo);

        void RenderText(TextRenderInfo renderInfo);
    }

    public class ImageRenderInfo
    {
        private readonly IPdfImage image;

        internal ImageRenderInfo(IPdfImage image)
        {
            this.image = image;
        }

        public PdfImageObject GetImage()
        {
            return new PdfImageObject(image);
        }
    }

    /// <summary>
    /// Empty here, unlike iText's, which carries the text.
    /// </summary>
    public class TextRenderInfo
    {
    }
}
