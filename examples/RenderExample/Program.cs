/*
 * Writes a small report PDF through the renderer helpers, then prints the file's page count and
 * its extracted text. Write binds an iTextSharp Document to a PdfWriter on the file stream and
 * adds a heading, a note, a two-item list and a two-column table. Disposing the document completes
 * the file, so Main can read it back afterwards.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaraNo.Common.Pdf;
using QuaraNo.Common.Pdf.Render;

namespace RenderExample
{
    public class ReportRenderer : PdfRendererBase
    {
        public void Write(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            using (var document = new Document())
            {
                // The writer must be attached before Open. It registers itself with the document,
                // so the returned instance is not kept.
                PdfWriter.GetInstance(document, stream);
                document.Open();

                document.Add(NewParagraph("Quarterly report", Heading1));
                document.Add(NewParagraph("All figures are in euro."));

                var list = CreateList(false);
                foreach (var text in new[] { "Sales grew", "Costs fell" })
                {
                    var item = CreateListItem(0);
                    item.Add(new Chunk(text, defaultFont));
                    list.Add(item);
                }
                document.Add(list);

                var table = NewTable(2);
                var total = NewCell("Total", defaultFontBolt);
                // The tests show that a double line means no border, plus a cell event that draws
                // the two lines.
                SetLineStyleBottom(total, LineStyle.Double);
                table.AddCell(total);
                table.AddCell(NewCell("1,250"));
                document.Add(table);
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // args[0] must be given. Write has closed the file before it is read again.
            new ReportRenderer().Write(args[0]);

            var file = new FileInfo(args[0]);
            Console.WriteLine($"Pages: {file.PdfNumberOfPages()}");
            Console.WriteLine(new PdfStringReader().ReadPdfFile(file.FullName));
        }
    }
}
