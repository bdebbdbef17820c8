/*
 * Helpers that make input PDFs for the tests and read them back. Write hands a callback an open
 * document and a new TestRenderer, and disposing the document finishes the temp file before it is
 * returned. Pages builds on Write with one paragraph per page, Picture makes in-memory PNG or JPEG
 * streams, and PageTexts returns each page's trimmed text.
 */
using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaraNo.Common.Pdf.Render;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace QuaraNo.Common.Pdf.Tests
{
    /// <summary>
    /// Empty subclass that gives the tests an instance of PdfRendererBase.
    /// </summary>
    public class TestRenderer : PdfRendererBase
    {
    }

    // Test input PDFs, written with the library's own renderer.
    public static class TestPdf
    {
        public static FileInfo Write(Action<Document, PdfRendererBase> write)
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf"));
            using (var stream = new FileStream(file.FullName, FileMode.Create))
            using (var document = new Document())
            {
                PdfWriter.GetInstance(document, stream);
                document.Open();
                write(document, new TestRenderer());
            }

            return file;
        }

        public static string[] PageTexts(FileInfo file)
        {
            // Whitespace around each page's text is trimmed, so exact string comparisons ignore
            // line breaks at the edges of a page.
            return new PdfStringReader().ReadPdfFileToPages(file.FullName).Values.Select(text => text.Trim()).ToArray();
        }

        public static MemoryStream Picture(int width, int height, bool jpeg)
        {
            var stream = new MemoryStream();
            // A single solid color fills the image, because only its size and format matter to the
            // tests.
            using (var image = new Image<Rgb24>(width, height, new Rgb24(200, 30, 30)))
            {
                if (jpeg)
                {
                    image.SaveAsJpeg(stream);
                }
                else
                {
                    image.SaveAsPng(stream);
                }
            }

            // The stream is rewound so the consumer reads the image from its first byte.
            stream.Position = 0;
            return stream;
        }

        public static FileInfo Pages(params string[] pageTexts)
        {
            return Write((document, renderer) =>
            {
                foreach (var text in pageTexts)
                {
                    // iText does not emit an empty page, so calling NewPage before the first
                    // paragraph adds no blank page, and each text gets exactly one page.
                    document.NewPage();
                    document.Add(renderer.NewParagraph(text));
                }
            });
        }
    }
}
