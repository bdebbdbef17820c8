/*
 * Tests the Ghostscript helpers and Process.Execute, so Ghostscript and the sleep command must be
 * installed on the machine. Together they cover splitting through paths with spaces, in-place
 * validation, rendering pages to PNG, and each failure case of Execute.
 */
using System;
using System.IO;
using QuaraNo.Common.IO.Cli;
using QuaraNo.Common.Pdf.Reader;
using Xunit;

namespace QuaraNo.Common.Pdf.Tests
{
    public class GhostscriptTests
    {
        [Fact]
        public void SplitFileWritesTheAskedPagesAlsoThroughAPathWithSpaces()
        {
            // The folder and both file names contain spaces. Each path therefore has to reach
            // Ghostscript quoted as a single argument.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs split " + Path.GetRandomFileName()));
            var source = TestPdf.Pages("Page 1", "Page 2", "Page 3").CopyTo(Path.Combine(folder.FullName, "in put.pdf"));
            var destination = new FileInfo(Path.Combine(folder.FullName, "out put.pdf"));

            Assert.True(GhostscriptHelper.Available());
            Assert.True(GhostscriptHelper.SplitFile(source, destination, 2, 3));
            Assert.Equal(new[] { "Page 2", "Page 3" }, TestPdf.PageTexts(destination));
        }

        [Fact]
        public void ValidatePdfRewritesAValidFileOnly()
        {
            var pdf = TestPdf.Pages("Page 1", "Page 2");
            var before = File.ReadAllBytes(pdf.FullName);
            var text = Path.ChangeExtension(pdf.FullName, ".txt");
            File.WriteAllText(text, "not a pdf");

            // A valid PDF is rewritten in place, so its bytes change while its page count stays 2.
            Assert.True(GhostscriptHelper.ValidatePdf(pdf.FullName));
            Assert.NotEqual(before, File.ReadAllBytes(pdf.FullName));
            Assert.Equal(2, pdf.PdfNumberOfPages());
            // A file that is not a PDF gives false, and its content is left untouched.
            Assert.False(GhostscriptHelper.ValidatePdf(text));
            Assert.Equal("not a pdf", File.ReadAllText(text));
        }

        [Fact]
        public void ExtractsPagesAsImagesAt300Dpi()
        {
            var pdf = TestPdf.Pages("Page 1", "Page 2", "Page 3");
            // PNGs already in the temp folder are counted first, so the test can check at the end
            // that extraction leaves no files behind.
            var tempPngs = Directory.GetFiles(Path.GetTempPath(), "*.png").Length;

            var range = GhostscriptHelper.ExtractPagesAsImages(pdf.FullName, 2, 3);
            var all = GSPdfImageExtractor.ExtractImages(pdf.FullName);

            Assert.Equal(new[] { "page_2.png", "page_3.png" }, range.ConvertAll(i => i.ImageName));
            Assert.Equal(new int?[] { 2, 3 }, range.ConvertAll(i => i.PageNumber));
            // An A4 page is 595 by 842 points. At 300 dpi that gives 595 / 72 × 300 ≈ 2479.2 and
            // 842 / 72 × 300 ≈ 3508.3 pixels, so either rounding is accepted.
            Assert.InRange(range[0].Image.Width, 2479, 2480);
            Assert.InRange(range[0].Image.Height, 3508, 3509);
            Assert.Equal(new[] { "page_1.png", "page_2.png", "page_3.png" }, all.ConvertAll(i => i.ImageName));
            // Page 0 is outside the 1-based range and must throw exactly Exception.
            Assert.Throws<Exception>(() => GhostscriptHelper.ExtractPagesAsImages(pdf.FullName, 0, 1));
            Assert.Equal(tempPngs, Directory.GetFiles(Path.GetTempPath(), "*.png").Length);
        }

        [Fact]
        public void ExecuteIsFalseWhenTheProgramIsMissingFailsOrRunsPastTheTimeout()
        {
            // Exit code 0 gives true. A missing program, a non-zero exit caused by a bad argument,
            // and a 10 s sleep past a 200 ms timeout all give false.
            Assert.True(Process.Execute("sleep", "0", 5000));
            Assert.False(Process.Execute("no-such-program", "", 1000));
            Assert.False(Process.Execute("sleep", "x", 5000));
            Assert.False(Process.Execute("sleep", "10", 200));
        }
    }
}
