// Stand-in for iText 5's iTextSharp.text.pdf.parser (not in the served iTextSharp port):
// an image of a page, read with PdfPig.
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Tokens;

namespace iTextSharp.text.pdf.parser
{
    public class PdfImageObject
    {
        public class ImageBytesType
        {
            public static readonly ImageBytesType JPG = new ImageBytesType("jpg");
            public static readonly ImageBytesType PNG = new ImageBytesType("png");
            public static readonly ImageBytesType JP2 = new ImageBytesType("jp2");
            public static readonly ImageBytesType CCITT = new ImageBytesType("tif");

            private ImageBytesType(string fileExtension)
            {
                FileExtension = fileExtension;
            }

            public string FileExtension { get; }
        }

        private readonly IPdfImage image;

        internal PdfImageObject(IPdfImage image)
        {
            this.image = image;
        }

        // A name entry of the image dictionary, as the port's own static PdfName where it has one.
        public PdfObject Get(PdfName key)
        {
            // Entries that are not names give null; iText returns a value of any type.
            if (!image.ImageDictionary.TryGet(NameToken.Create(key.Key), out NameToken name))
            {
                return null;
            }

            return PdfName.StaticNames.TryGetValue(name.Data, out var staticName) ? staticName : new PdfName(name.Data);
        }

        // The JPEG itself for DCTDecode, else the image encoded as PNG.
        public byte[] GetImageAsBytes()
        {
            if (Get(PdfName.Filter) == PdfName.Dctdecode)
            {
                return image.RawBytes.ToArray();
            }

            return image.TryGetPng(out var png) ? png : null;
        }
    }
}
