/*
 * Tests text and image reading on one shared two-page PDF. Page 1 holds a title, a one-item list,
 * a PNG and a JPEG, and page 2 holds only text. The file is written once into a static field, and
 * both tests reuse it.
 */
using System.IO;
using System.Linq;
using iTextSharp.text;
using QuaraNo.Common.Pdf.Reader;
using Xunit;

namespace QuaraNo.Common.Pdf.Tests
{
    public class ReaderTests
    {
        private static readonly FileInfo File = TestPdf.Write((document, renderer) =>
        {
            var list = renderer.CreateList(false);
            var item = renderer.CreateListItem(0);
            item.Add(new Chunk("First item", renderer.defaultFont));
            list.Add(item);
            document.Add(renderer.NewParagraph("Title", renderer.Heading1));
            document.Add(list);
            document.Add(TestPdf.Picture(40, 20, jpeg: false), 100, 100, 200, 150);
            document.Add(TestPdf.Picture(30, 60, jpeg: true), 300, 100, 330, 160);
            document.NewPage();
            document.Add(renderer.NewParagraph("Second page"));
        });

        [Fact]
        public void ReadsTextInReadingOrderByPage()
        {
            var reader = new PdfStringReader();

            var text = reader.ReadPdfFile(File.FullName);
            var pages = reader.ReadPdfFileToPages(File.FullName);

            // Whole-file text follows reading order: the title, then the bulleted item, then the
            // second page. Carriage returns are removed first, so the pattern holds for either
            // newline style.
            Assert.Matches(@"^Title\n• First item\s+Second page\s*$", text.Replace("\r", ""));
            // Page keys are 1-based and cover every page.
            Assert.Equal(new[] { 1, 2 }, pages.Keys);
            Assert.Contains("Second page", pages[2]);
            Assert.DoesNotContain("Title", pages[2]);
        }

        [Fact]
        public void FindsAndExtractsImagesOfAPage()
        {
            Assert.True(PdfImageExtractor.PageContainsImages(File.FullName, 1));
            Assert.False(PdfImageExtractor.PageContainsImages(File.FullName, 2));

            var images = PdfImageExtractor.ExtractImages(File.FullName, 1);

            // Each image is keyed by a name that ends in its format's extension, and each keeps
            // its pixel size.
            Assert.Equal(2, images.Count);
            var png = images.Single(i => i.Key.EndsWith(".png")).Value;
            var jpg = images.Single(i => i.Key.EndsWith(".jpg")).Value;
            Assert.Equal((40, 20), (png.Width, png.Height));
            Assert.Equal((30, 60), (jpg.Width, jpg.Height));
            // A page without images yields null, not an empty collection.
            Assert.Null(PdfImageExtractor.ExtractImages(File.FullName, 2));
        }
    }
}
