/*
 * Tests the PdfRendererBase building blocks through TestRenderer, an empty subclass. It checks
 * three things: rendered headings, paragraphs, lists and tables read back as text in order;
 * alignments and bottom line styles map to iTextSharp values; and fonts are built from TTF files
 * and style flags.
 */
using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaraNo.Common.Pdf.Render;
using Xunit;

namespace QuaraNo.Common.Pdf.Tests
{
    public class RendererTests
    {
        [Fact]
        public void RendersHeadingParagraphListAndTableThatReadBack()
        {
            var file = TestPdf.Write((document, renderer) =>
            {
                document.Add(renderer.NewParagraph("Report", renderer.Heading1));
                document.Add(renderer.NewParagraph("Body text", PdfAlignment.Right, renderer.defaultFont));
                var list = renderer.CreateList(false);
                var item = renderer.CreateListItem(0);
                item.Add(new Chunk("Item", renderer.defaultFont));
                list.Add(item);
                document.Add(list);
                var table = renderer.NewTable(2);
                var cell = renderer.NewCell("Left cell");
                renderer.SetLineStyleBottom(cell, PdfRendererBase.LineStyle.Double);
                table.AddCell(cell);
                table.AddCell(renderer.NewCell("Right cell"));
                document.Add(table);
            });

            // The list bullet reads back as "•", and the two table cells share one line, joined by
            // a space.
            Assert.Equal(new[] { "Report\nBody text\n• Item\nLeft cell Right cell" }, TestPdf.PageTexts(file));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(file.FullName))
            {
                // Right alignment is checked by position: the last word must end 35 to 40 points
                // from the A4 right edge, which fits the document's default 36-point margin.
                var right = pdf.GetPage(1).GetWords().Single(w => w.Text == "text").BoundingBox.Right;
                Assert.InRange(right, PageSize.A4.Width - 40, PageSize.A4.Width - 35);
            }
        }

        [Fact]
        public void AppliesAlignmentAndBottomLineStyles()
        {
            var renderer = new TestRenderer();
            var single = renderer.NewCell("a");
            var none = renderer.NewCell("b");
            var twice = renderer.NewCell("c");

            renderer.SetLineStyleBottom(single, PdfRendererBase.LineStyle.Single);
            renderer.SetLineStyleBottom(none, null);
            renderer.SetLineStyleBottom(twice, PdfRendererBase.LineStyle.Double);

            Assert.Equal(Element.ALIGN_RIGHT, renderer.NewParagraph("x", PdfAlignment.Right, renderer.defaultFont).Alignment);
            // Bottom is not a horizontal alignment, so the paragraph falls back to left alignment.
            Assert.Equal(Element.ALIGN_LEFT, renderer.NewParagraph("x", PdfAlignment.Bottom, renderer.defaultFont).Alignment);
            // Single gives a plain bottom border with no cell event, and null clears the border.
            // Double draws no border itself but attaches a DoubleLineCellEvent.
            Assert.Equal(Rectangle.BOTTOM_BORDER, single.Border);
            Assert.Null(single.CellEvent);
            Assert.Equal(Rectangle.NO_BORDER, none.Border);
            Assert.Equal(Rectangle.NO_BORDER, twice.Border);
            Assert.IsType<PdfRendererBase.DoubleLineCellEvent>(twice.CellEvent);
        }

        [Fact]
        public void CreatesFontsFromTtfFilesAndStyles()
        {
            var renderer = new TestRenderer();
            var ttf = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ttf"));
            // The font is copied out of the embedded resource into a temp .ttf file, so that
            // CreateFont can load it from disk.
            using (var resource = typeof(PdfRendererBase).Assembly.GetManifestResourceStream("QuaraNo.Common.Pdf.Resources.Fonts.HelveticaNeue-Bold.ttf"))
            using (var stream = ttf.Create())
            {
                resource.CopyTo(stream);
            }

            var font = renderer.CreateFont(ttf);
            var styled = renderer.GetFont(true, true, true);
            // The style argument sets the paragraph font's style, BOLD here and ITALIC on the next
            // line, as asserted below.
            var bold = renderer.NewParagraph("x", renderer.defaultFont, 12, Font.BOLD, renderer.colorLessPrio);
            var italic = renderer.NewParagraph("x", renderer.defaultFont, 12, Font.ITALIC, renderer.colorLessPrio, PdfAlignment.Right);

            // The assertion checks the name inside the font file, LiberationSans-Bold, not the
            // resource's name.
            Assert.Equal("LiberationSans-Bold", font.BaseFont.PostscriptFontName);
            Assert.Equal(renderer.DefaultFontSize, font.Size);
            // For a missing file, CreateBaseFont returns null while CreateFont throws exactly
            // Exception.
            Assert.Null(renderer.CreateBaseFont(new FileInfo(ttf.FullName + ".missing")));
            Assert.Throws<Exception>(() => renderer.CreateFont(new FileInfo(ttf.FullName + ".missing")));
            // With all three flags set, the style combines bold, italic and strikethrough, and
            // size and color come from defaultFont.
            Assert.Equal(Font.BOLD | Font.ITALIC | Font.STRIKETHRU, styled.Style);
            Assert.Equal((renderer.defaultFont.Size, renderer.defaultFont.Color), (styled.Size, styled.Color));
            Assert.Equal((Font.BOLD, Font.ITALIC), (bold.Font.Style, italic.Font.Style));
            Assert.Equal(Font.NORMAL, renderer.GetFont(false, false).Style);
        }
    }
}
