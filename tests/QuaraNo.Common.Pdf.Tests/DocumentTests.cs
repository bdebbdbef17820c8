/*
 * Tests page-level operations on PDFs made by TestPdf: placing an image in a box, counting and
 * extracting pages, merging files and adding trim boxes. Results are read back with PdfPig, with
 * iTextSharp's PdfReader, or as page text through TestPdf.PageTexts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaraNo.Common.Pdf.Reader;
using Xunit;

namespace QuaraNo.Common.Pdf.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void AddPlacesAnImageInTheBox()
        {
            // Add takes left, bottom, right and top in points. The image must fill exactly that
            // 200 by 50 box, even though the picture itself is 10 by 10.
            var file = TestPdf.Write((document, renderer) => Assert.True(document.Add(TestPdf.Picture(10, 10, jpeg: false), 100, 200, 300, 250)));

            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(file.FullName))
            {
                var bounds = pdf.GetPage(1).GetImages().Single().BoundingBox;
                Assert.Equal((100d, 200d, 300d, 250d), (bounds.Left, bounds.Bottom, bounds.Right, bounds.Top));
            }
        }

        [Fact]
        public void CountsAndExtractsPages()
        {
            var source = TestPdf.Pages("Page 1", "Page 2", "Page 3", "Page 4");
            var output = Path.ChangeExtension(source.FullName, ".part.pdf");

            // Pages 2 to 3 are 1-based and inclusive, and the source file keeps all four pages.
            source.PdfExtractPages(output, 2, 3);

            Assert.Equal(4, source.PdfNumberOfPages());
            Assert.Equal(new[] { "Page 2", "Page 3" }, TestPdf.PageTexts(new FileInfo(output)));
        }

        [Fact]
        public void MergesAllPagesInOrder()
        {
            // Concat returns the merged file, with the files in list order and each file's pages
            // in their own order.
            var merged = new PdfMerge().Concat(new List<FileInfo> { TestPdf.Pages("A1", "A2"), TestPdf.Pages("B1") });

            Assert.Equal(new[] { "A1", "A2", "B1" }, TestPdf.PageTexts(merged));
        }

        [Fact]
        public void AddsTrimBoxInsetOnEveryPage()
        {
            var source = TestPdf.Pages("One", "Two");
            var destination = new FileInfo(Path.ChangeExtension(source.FullName, ".trim.pdf"));

            new TrimBox().AddTrimBox(source, destination, 1f);

            using (var reader = new PdfReader(destination.FullName))
            {
                Assert.Equal(2, reader.NumberOfPages);
                for (int page = 1; page <= 2; page++)
                {
                    var trim = reader.GetBoxSize(page, "trim");
                    // The 1f argument is taken as 1 cm, which is 72 / 2.54 ≈ 28.35 points cut from
                    // each side of the A4 page.
                    var inset = 72f / 2.54f;
                    Assert.Equal(inset, trim.Left, 2);
                    Assert.Equal(inset, trim.Bottom, 2);
                    Assert.Equal(PageSize.A4.Width - inset, trim.Right, 2);
                    Assert.Equal(PageSize.A4.Height - inset, trim.Top, 2);
                }
            }
        }
    }
}
