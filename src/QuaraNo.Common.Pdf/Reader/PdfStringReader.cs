/*
 * Extracts the text of a PDF with iTextSharp, either as one string or as a map from 1-based page
 * number to that page's text.
 */
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using System.Collections.Generic;
using System.IO;

namespace QuaraNo.Common.Pdf
{
    public class PdfStringReader
    {
        public string ReadPdfFile(string fileName)
        {
            using PdfReader reader = new PdfReader(fileName);
            StringWriter output = new StringWriter();
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                // A fresh LocationTextExtractionStrategy for each page keeps the collected text of
                // one page out of the next; WriteLine ends each page with a line break.
                output.WriteLine(PdfTextExtractor.GetTextFromPage(reader, i, new LocationTextExtractionStrategy()));
            }
            return output.ToString();
        }

        public Dictionary<int, string> ReadPdfFileToPages(string fileName)
        {
            using PdfReader reader = new PdfReader(fileName);
            Dictionary<int, string> result = new Dictionary<int, string>();
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                var output = new StringWriter();
                output.WriteLine(PdfTextExtractor.GetTextFromPage(reader, i, new LocationTextExtractionStrategy()));
                // Each value also ends with the line break added by WriteLine.
                result.Add(i,output.ToString());
            }

            return result;
        }
    }
}
