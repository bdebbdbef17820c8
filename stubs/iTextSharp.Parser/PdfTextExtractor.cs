// Stand-in for iText 5's iTextSharp.text.pdf.parser (not in the served iTextSharp port):
// the text of a page, read with PdfPig and put in reading order by location.
using System;
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber, LocationTextExtractionStrategy strategy)
        {
            using (var document = PdfReaderContentParser.Open(reader))
            {
                return strategy.GetResultantText(document.GetPage(pageNumber).GetWords());
            }
        }
    }

    public class LocationTextExtractionStrategy
    {
        // Lines from top to bottom, words left to right; a word within half its size of a line's baseline is on it.
        internal string GetResultantText(IEnumerable<Word> words)
        {
            // Takes PdfPig words and is internal, unlike iText's public, parameterless
            // GetResultantText.
            var lines = new List<List<Word>>();
            foreach (var word in words.OrderByDescending(Baseline))
            {
                var line = lines.LastOrDefault();
                if (line != null && Math.Abs(Baseline(line[0]) - Baseline(word)) < word.Letters[0].PointSize / 2)
                {
                    line.Add(word);
                }
                else
                {
                    lines.Add(new List<Word> { word });
                }
            }

            return string.Join("\n", lines.Select(line => string.Join(" ", line.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text))));
        }

        private static double Baseline(Word word)
        {
            return word.Letters[0].StartBaseLine.Y;
        }
    }
}
