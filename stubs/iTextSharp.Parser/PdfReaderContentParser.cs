// Stand-in for iText 5's iTextSharp.text.pdf.parser (not in the served iTextSharp port):
// reads a page of the PdfReader's document with PdfPig and reports its images to a listener.
namespace iTextSharp.text.pdf.parser
{
    public class PdfReaderContentParser
    {
        private readonly PdfReader reader;

        public PdfReaderContentParser(PdfReader reader)
        {
            this.reader = reader;
        }

        public void ProcessContent(int pageNumber, IRenderListener listener)
        {
            using (var document = Open(reader))
            {
                // Only images reach the listener; iText also reports text.
                foreach (var image in document.GetPage(pageNumber).GetImages())
                {
                    listener.RenderImage(new ImageRenderInfo(image));
                }
            }
        }

        internal static UglyToad.PdfPig.PdfDocument Open(PdfReader reader)
        {
            var file = reader.SafeFile;
            file.ReOpen();
            try
            {
                var bytes = new byte[file.Length];
                file.Seek(0);
                file.ReadFully(bytes);
                return UglyToad.PdfPig.PdfDocument.Open(bytes);
            }
            finally
            {
                file.Close();
            }
        }
    }
}
