/*
 * Provides overridable factories for iTextSharp paragraphs, lists, list items, tables, cells and
 * fonts, with sizes kept in centimetres and converted to points through ConvertExtension. The
 * constructor calls Init, which loads the embedded Helvetica Neue regular and bold faces and
 * builds the default, smaller, small and six heading fonts from defaultFontSizeCm. Most overloads
 * fill in defaults and pass on to one fullest overload, so overriding that overload changes all of
 * its callers. Font sizes are fixed when Init runs.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuaraNo.Common.Imaging;
using QuaraNo.Common.Pdf.Extensions;

namespace QuaraNo.Common.Pdf.Render
{
    /// <summary>
    /// PdfRendererBase, helper class for rendering Pdf documents.
    /// </summary>
    public abstract class PdfRendererBase
    {
        public enum LineStyle
        {
            None,
            Single,
            Double
        }

        /// <summary>
        /// Init is virtual and runs here, before any derived constructor body. The property
        /// initializers of this class and of derived classes have already run, so the default sizes
        /// are in place, but values set in a derived constructor are not yet.
        /// </summary>
        public PdfRendererBase()
        {
            Init();
        }

        /// <summary>
        /// Has no initializer, so it starts at 0. With a fixed leading of zero, only the multiplier
        /// counts, and the line height is leadingFactor × font size.
        /// </summary>
        public virtual float defaultLeadingCm { get; set; }
        public virtual float defaultSpacingCm { get; set; } = 0.3f;
        /// <summary>
        /// Example: the default font is 0.4 cm ≈ 11.34 pt, so a factor of 1.6 gives about 18.1 pt
        /// between baselines.
        /// </summary>
        public virtual float leadingFactor { get; set; } = 1.6f;

        public virtual float defaultSpacingTop { get; set; } = 0.3f;
        public virtual float defaultSpacingBottom { get; set; } = 0.3f;
        public virtual float defaultFontSizeCm { get; set; } = 0.4f;
        /// <summary>
        /// Size in points for the CreateFont overloads that take no size; Init sizes its fonts from
        /// defaultFontSizeCm instead.
        /// </summary>
        public virtual float DefaultFontSize { get; set; } = 10;

        /// <summary>
        /// Converted to points when a list is created: 0.5 cm ≈ 14.17 pt of room for the bullet or
        /// number.
        /// </summary>
        public virtual float ListSymbolIndentCm { get; set; } = 0.5f;
        public virtual float ListItemIndentationLeftCm { get; set; } = 0.5f;
        public virtual float ListItemIndentationRightCm { get; set; } = 0.5f;
        /// <summary>
        /// A list item picks its symbol by indent modulo the number of entries, so several symbols
        /// cycle with nesting depth.
        /// </summary>
        public virtual List<string> ListItemBullets { get; set; } = new List<string>() { "•" };


        /// <summary>
        /// Draws a double rule along the bottom of a cell after layout, in place of a border.
        /// </summary>
        public class DoubleLineCellEvent : IPdfPCellEvent
        {
            public void CellLayout(PdfPCell cell, Rectangle position, PdfContentByte[] canvases)
            {
                // LINECANVAS is drawn above cell backgrounds and below text, so the rules sit on
                // top of any fill.
                var cb = canvases[PdfPTable.LINECANVAS];
                cb.MoveTo(position.Left, position.Bottom);
                cb.LineTo(position.Right, position.Bottom);

                // The second rule lies 0.05 cm ≈ 1.42 pt above the first; the single Stroke call
                // strokes both paths.
                var space = ConvertExtension.CmToDots(0.05f);
                cb.MoveTo(position.Left, position.Bottom + space);
                cb.LineTo(position.Right, position.Bottom + space);

                cb.Stroke();
            }
        }

        public virtual BaseColor defaultColor { get; set; }
        public virtual BaseColor colorLessPrio { get; set; }
        public virtual Font defaultFont { get; set; }
        public virtual Font defaultFontBolt { get; set; }
        public virtual Font defaultFontEmphasis { get; set; }
        public virtual Font defaultFontBoldEmphasis { get; set; }
        public virtual Font defaultSmallerFont { get; set; }
        public virtual Font defaultSmallFont { get; set; }
        /// <summary>
        /// Returns the same Font object as defaultFontBolt.
        /// </summary>
        [Obsolete]
        public virtual Font defaultBoltFont { get { return defaultFontBolt; } }


        public virtual Font Heading1 { get; set; }
        public virtual Font Heading2 { get; set; }
        public virtual Font Heading3 { get; set; }
        public virtual Font Heading4 { get; set; }
        public virtual Font Heading5 { get; set; }
        public virtual Font Heading6 { get; set; }

        public virtual BaseFont Helvetica { get; private set; }
        public virtual BaseFont HelveticaBold { get; private set; }

        protected virtual void Init()
        {
            defaultColor = BaseColor.Black;
            colorLessPrio = new BaseColor(128, 128, 128);

            // Both TTF files are read from resources embedded in this assembly, and both streams
            // are disposed once the BaseFonts have been built.
            using (var fontStream = typeof(PdfRendererBase).Assembly.GetManifestResourceStream("QuaraNo.Common.Pdf.Resources.Fonts.HelveticaNeue.ttf"))
            using (var fontBoldStream = typeof(PdfRendererBase).Assembly.GetManifestResourceStream("QuaraNo.Common.Pdf.Resources.Fonts.HelveticaNeue-Bold.ttf"))
            {
                Helvetica = CreateBaseFont(fontStream, "HelveticaNeue.ttf");
                HelveticaBold = CreateBaseFont(fontBoldStream, "HelveticaNeue-Bold.ttf");
            }


            // Sizes come from cm: 0.4 cm ≈ 11.34 pt for the default and bold fonts, 0.32 cm ≈ 9.07
            // pt for the smaller font and 0.28 cm ≈ 7.94 pt for the small font.
            defaultFont = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm), Font.NORMAL, BaseColor.Black);
            defaultFontBolt = CreateFont(HelveticaBold, ConvertExtension.CmToDots(defaultFontSizeCm), Font.BOLD, BaseColor.Black);
            defaultSmallerFont = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm * 0.8f), Font.NORMAL, BaseColor.Black);
            defaultSmallFont = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm * 0.7f), Font.NORMAL, BaseColor.Black);


            // Headings step down from 1.6 to 1.1 times the default size, so Heading1 is about 18.1
            // pt and Heading6 about 12.5 pt. All of them use the regular face with the bold style
            // flag, not HelveticaBold.
            Heading1 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.6f, Font.BOLD, BaseColor.Black);
            Heading2 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.5f, Font.BOLD, BaseColor.Black);
            Heading3 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.4f, Font.BOLD, BaseColor.Black);
            Heading4 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.3f, Font.BOLD, BaseColor.Black);
            Heading5 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.2f, Font.BOLD, BaseColor.Black);
            Heading6 = CreateFont(Helvetica, ConvertExtension.CmToDots(defaultFontSizeCm) * 1.1f, Font.BOLD, BaseColor.Black);
        }

        public virtual Paragraph NewParagraph()
        {
            return NewParagraph("", PdfAlignment.Left, defaultFont);
        }

        public virtual Paragraph NewParagraph(string text)
        {
            return NewParagraph(text, PdfAlignment.Left, defaultFont);
        }

        public virtual Paragraph NewParagraph(string text, Font font)
        {
            return NewParagraph(text, PdfAlignment.Left, font);
        }

        /// <summary>
        /// Keeps only the base face of font; the style comes from defaultFont and the colour from
        /// defaultColor, at the given size.
        /// </summary>
        public virtual Paragraph NewParagraph(string text, Font font, float size, PdfAlignment pdfAlignment)
        {
            var makeFont = CreateFont(font.BaseFont, size, defaultFont.Style, defaultColor);
            return NewParagraph(text, pdfAlignment, makeFont);
        }

        /// <summary>
        /// Builds a copy of the base face of font with the given size, style and colour, and
        /// left-aligns the paragraph.
        /// </summary>
        public virtual Paragraph NewParagraph(string text, Font font, float size, int style, BaseColor color)
        {
            var makeFont = CreateFont(font, size, style, color);
            return NewParagraph(text, PdfAlignment.Left, makeFont);
        }

        public virtual Paragraph NewParagraph(string text, Font font, float size, int style, BaseColor color, PdfAlignment pdfAlignment)
        {
            var makeFont = CreateFont(font, size, style, color);
            return NewParagraph(text, pdfAlignment, makeFont);
        }

        /// <summary>
        /// All the NewParagraph overloads that take text end here. The paragraph gets
        /// defaultSpacingCm (0.3 cm ≈ 8.5 pt) as spacing after and none before. A null or empty
        /// text gives a paragraph with no chunk.
        /// </summary>
        public virtual Paragraph NewParagraph(string text, PdfAlignment pdfAlignment, Font font)
        {
            var paragraph = CreateParagraph(font,
                leadingFactor,
                ConvertExtension.CmToDots(defaultSpacingCm),
                0);

            SetAlignment(paragraph, pdfAlignment);

            if (!string.IsNullOrEmpty(text))
            {
                paragraph.Add(new Chunk(text, font));
            }

            return paragraph;
        }

        /// <summary>
        /// Chunks without their own font take the paragraph's font, which is defaultFont; the chunk
        /// objects are changed in place.
        /// </summary>
        public virtual Paragraph NewParagraph(List<Chunk> chunks)
        {
            var paragraph = CreateParagraph();
            foreach (var chunk in chunks)
            {
                if (chunk.Font == null)
                {
                    chunk.Font = paragraph.Font;
                }

                paragraph.Add(chunk);
            }
            return paragraph;
        }

        public virtual Paragraph CreateParagraph()
        {
            return CreateParagraph(defaultFont, leadingFactor, ConvertExtension.CmToDots(defaultSpacingCm) , 0);
        }
        public virtual Paragraph CreateParagraph(Font font)
        {
            return CreateParagraph(font ?? defaultFont, leadingFactor, ConvertExtension.CmToDots(defaultSpacingCm), 0);
        }

        /// <summary>
        /// Fixes the spacing before at 0 and passes spacingDots on to the six-argument overload as
        /// the spacing after.
        /// </summary>
        public virtual Paragraph CreateParagraph(Font font,
            float leadingFactorMultiplier, 
            float spacingDots,
            int alignment) 
        {
            return CreateParagraph(font, defaultLeadingCm, leadingFactorMultiplier, 0, spacingDots, alignment);
        }


        /// <summary>
        /// The fixed part of the leading is read from defaultLeadingCm converted to points, and
        /// leadingFactorMultiplier adds a multiple of the font size. A null font falls back to
        /// defaultFont.
        /// </summary>
        public virtual Paragraph CreateParagraph(Font font,
            float leadingFactorDots,
            float leadingFactorMultiplier,
            float spacingBeforeDots,
            float spacingAfterDots,
            int alignment)
        {
            var paragraph = new Paragraph();
            paragraph.Font = font ?? defaultFont;
            paragraph.SetLeading(ConvertExtension.CmToDots(defaultLeadingCm), leadingFactorMultiplier);
            paragraph.SpacingBefore = spacingBeforeDots;
            paragraph.SpacingAfter = spacingAfterDots;
            paragraph.Alignment = alignment;

            return paragraph;
        }

        /// <summary>
        /// Maps PdfAlignment to iText constants; any value other than Right or Center becomes left.
        /// </summary>
        public virtual void SetAlignment(Paragraph paragraph, PdfAlignment pdfAlignment)
        {
            switch (pdfAlignment)
            {
                case PdfAlignment.Left:
                    paragraph.Alignment = Element.ALIGN_LEFT;
                    break;
                case PdfAlignment.Right:
                    paragraph.Alignment = Element.ALIGN_RIGHT;
                    break;

                case PdfAlignment.Center:
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    break;

                default:
                    paragraph.Alignment = Element.ALIGN_LEFT;
                    break;
            }
        }

        public virtual List CreateList(bool numbered)
        {
            return CreateList(numbered, ListSymbolIndentCm);
        }

        public virtual List CreateList(bool numbered, float listSymbolIndentCm)
        {
            return new List(numbered, ConvertExtension.CmToDots(listSymbolIndentCm));
        }

        public virtual ListItem CreateListItem(int indent)
        {
            return CreateListItem(indent, ListItemBullets);
        }

        /// <summary>
        /// Passes a new, unset Font, so the symbol uses that font rather than defaultFont; the font
        /// ?? defaultFont fallback applies only when a caller passes null.
        /// </summary>
        public virtual ListItem CreateListItem(int indent, List<string> bullets)
        {
            return CreateListItem(indent, bullets, new Font());
        }

        public virtual ListItem CreateListItem(int indent, List<string> bullets, Font font)
        {

            return CreateListItem(indent,
                bullets,
                font,
                defaultLeadingCm,
                leadingFactor,
                0,
                ConvertExtension.CmToDots(defaultSpacingCm),
                Element.ALIGN_LEFT);
        }

        /// <summary>
        /// The symbol is bullets[indent % count]. With bullets {"•", "–"} and indent 3, it is "–".
        /// An empty list divides by zero and a negative indent gives a negative index; both throw.
        /// </summary>
        public virtual ListItem CreateListItem(int indent, List<string> bullets, Font font,
            float leadingFactorDots,
            float leadingFactorMultiplier,
            float spacingBeforeDots,
            float spacingAfterDots,
            int alignment
            )
        {

            var listItem = new ListItem()
            {
                ListSymbol = new Chunk(bullets[indent % bullets.Count], font ?? defaultFont),
                IndentationLeft = ConvertExtension.CmToDots(ListItemIndentationLeftCm),
                IndentationRight = ConvertExtension.CmToDots(ListItemIndentationRightCm)
            };

            listItem.SetLeading(leadingFactorDots, leadingFactorMultiplier);
            listItem.SpacingBefore = spacingBeforeDots;
            listItem.SpacingAfter = spacingAfterDots;
            listItem.Alignment = alignment;

            return listItem;
        }

        /// <summary>
        /// Returns a full-width, left-aligned table with defaultSpacingCm converted to points below
        /// it and no space above.
        /// </summary>
        public virtual PdfPTable NewTable(int columns)
        {
            return new PdfPTable(columns)
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                WidthPercentage = 100,
                SpacingBefore = 0,
                SpacingAfter = ConvertExtension.CmToDots(defaultSpacingCm)
            };
        }

        /// <summary>
        /// Cells start with no padding and no border, so any spacing or rules must be added
        /// explicitly, for example through SetLineStyleBottom.
        /// </summary>
        public virtual PdfPCell NewCell()
        {
            return new PdfPCell
            {
                Padding = 0,
                Border = 0,
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_TOP
            };
        }

        public virtual PdfPCell NewCell(string text)
        {
            return NewCell(NewParagraph(text));
        }

        public virtual PdfPCell NewCell(string text, Font font)
        {
            return NewCell(NewParagraph(text, font));
        }

        /// <summary>
        /// AddElement puts the cell into composite mode, where the element's own alignment and
        /// spacing govern its layout rather than the cell's.
        /// </summary>
        public virtual PdfPCell NewCell(IElement element)
        {
            PdfPCell cell = NewCell();
            cell.AddElement(element);
            return cell;
        }

        /// <summary>
        /// Returns null for a missing file. IDENTITY_H with embedding on writes the used glyphs
        /// into the PDF, so Unicode text renders without the reader having the font installed.
        /// </summary>
        public virtual BaseFont CreateBaseFont(FileInfo ttfFile)
        {
            return ttfFile.Exists ? BaseFont.CreateFont(ttfFile.FullName, BaseFont.IDENTITY_H, true) : null;
        }

        /// <summary>
        /// The stream's bytes become the font program. Because caching is on, fontName also serves
        /// as iTextSharp's cache key, so a repeated name returns the font first loaded under it.
        /// </summary>
        public virtual BaseFont CreateBaseFont(Stream stream, string fontName)
        {
            var data = stream.ReadByteArray();
            
           return BaseFont.CreateFont(fontName, BaseFont.IDENTITY_H, true, true, data, null);
        }

        public virtual Font CreateFont(FileInfo ttfFile)
        {
            return CreateFont(ttfFile, DefaultFontSize, Font.NORMAL, defaultColor);
        }

        public virtual Font CreateFont(BaseFont font)
        {
            return new Font(font, DefaultFontSize, Font.NORMAL, defaultColor);
        }

        public virtual Font CreateFont(BaseFont font, float size, int style, BaseColor color)
        {
            return new Font(font, size, style, color);
        }

        /// <summary>
        /// Copies only the base face and size from font. The style is then set, and the colour is
        /// taken as RGB from color, so its alpha is not carried over.
        /// </summary>
        public virtual Font CreateFont(Font font, float size, int style, BaseColor color)
        {
            var newFont = new Font(font.BaseFont, size);
            newFont.SetStyle(style);
            newFont.SetColor(color.R, color.G, color.B);

            return newFont;
        }
        /// <summary>
        /// Unlike CreateBaseFont(FileInfo), a null or missing file throws here rather than yielding
        /// null.
        /// </summary>
        public virtual Font CreateFont(FileInfo ttfFile, float size, int style, BaseColor color)
        {
            if (ttfFile != null && ttfFile.Exists)
            {
                BaseFont baseFont = CreateBaseFont(ttfFile);

                if (baseFont != null)
                {
                    return new Font(baseFont, size, style, color);
                }
            }

            throw new Exception("Cant create basefont from ttf");
        }

        public virtual Font GetFont(bool bold, bool emphasis)
        {
            return GetFont(bold, emphasis, false);
        }
        public virtual Font GetFont(bool bold, bool emphasis, bool strikethrough)
        {
            return GetFont(defaultFont, bold, emphasis, strikethrough);
        }

        /// <summary>
        /// Works on a copy and replaces its whole style with the combined flags. Bold and emphasis
        /// give BOLD | ITALIC, and all false clears any style the source font had.
        /// </summary>
        public virtual Font GetFont(Font font, bool bold, bool emphasis, bool strikethrough)
        {
            var newFont = new Font(font);
            newFont.SetStyle(
                (bold ? Font.BOLD : Font.NORMAL) |
                (emphasis ? Font.ITALIC : Font.NORMAL) |
                (strikethrough ? Font.STRIKETHRU : Font.NORMAL));
            return newFont;
        }

        public virtual FileInfo GetThumbnail(FileInfo file, ThumbnailScaling scaling, int width, int height)
        {
            throw new NotImplementedException("GetThumbnail has to be overridden.");
        }

        /// <summary>
        /// Single keeps only the cell's bottom border. Double clears all borders and draws both
        /// rules through DoubleLineCellEvent. None or null leaves the cell as it was.
        /// </summary>
        public virtual void SetLineStyleBottom(PdfPCell cell, LineStyle? lineStyle)
        {
            switch (lineStyle ?? LineStyle.None)
            {
                case LineStyle.Single:
                    cell.Border = Rectangle.BOTTOM_BORDER;

                    break;
                case LineStyle.Double:
                    cell.Border = Rectangle.NO_BORDER;
                    cell.CellEvent = new DoubleLineCellEvent();

                    break;
                default:
                    break;
            }
        }
    }
}
