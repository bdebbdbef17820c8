/*
 * Runs the Ghostscript command-line program gs through Process.Execute to check that it is
 * present, to cut a page range into a new PDF, to rewrite a PDF in place, and to rasterise pages
 * into in-memory images. Each call builds one argument string, with file names passed through
 * AppendConsoleFileName, and a false result from Process.Execute counts as failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using QuaraNo.Common.Extensions;
using QuaraNo.Common.IO;
using QuaraNo.Common.IO.Cli;
using SixLabors.ImageSharp;

using QuaraNo.Common.Pdf.Reader;

namespace QuaraNo.Common.Pdf
{
    public class GhostscriptHelper
    {
        public static bool Available()
        {
            // Asks for the version with a one-second limit, only to check that gs can be run; the
            // output is not read.
            return Process.Execute("gs", "-v", timeout: 1000);
        }

        public static bool SplitFile(FileInfo sourceFile, FileInfo destination, int pageFrom, int pageTill)
        {
            // Page numbers are 1-based and both ends are inclusive, so pageFrom 2 and pageTill 4
            // writes three pages to destination.
            var args = new StringBuilder()
                .Append("-dNOPAUSE -dQUIET -dBATCH -sDEVICE=pdfwrite ")
                .Append($"-sOutputFile=").AppendConsoleFileName(destination.FullName).Append(" ")
                .Append($"-dFirstPage={pageFrom} ")
                .Append($"-dLastPage={pageTill} ")
                .AppendConsoleFileName(sourceFile.FullName);

            return Process.Execute("gs", arguments: args.ToString(), timeout: 60000);
        }

        public static bool ValidatePdf(string filename)
        {
            var sourceFile = PathHelpers.FileInfo(filename);
            var tempFile = PathHelpers.GetTempFileInfo("pdf");
            var args = new StringBuilder()
                .Append("-sDEVICE=pdfwrite -dSAFER -dCompatibilityLevel=1.4 -dPDFSETTINGS=/printer -dNOPAUSE -dBATCH ")
                .Append($"-sOutputFile=").AppendConsoleFileName(tempFile.FullName)
                .Append(" ")
                .AppendConsoleFileName(sourceFile.FullName);

            // If Ghostscript fails, the source file is left untouched. If it succeeds, its
            // rewritten output (PDF 1.4, printer settings) is copied over the source file.
            if (!Process.Execute("gs", arguments: args.ToString(), timeout: 60000))
            {
                return false;
            }

            // Copy validated file over input file
            tempFile.CopyTo(sourceFile.FullName, true);

            return true;
        }

        public static List<ImageIndex> ExtractPagesAsImages(string filename)
        {
            int numberOfPages = 0;

            using (PdfReader reader = new PdfReader(filename))
            {
                numberOfPages = reader.NumberOfPages;
            }

            // The page count comes from iTextSharp, so a file that iTextSharp cannot open fails
            // here before Ghostscript is run.
            return ExtractPagesAsImages(filename, 1, numberOfPages);
        }

        public static List<ImageIndex> ExtractPagesAsImages(string filename, int pageFrom, int pageTill)
        {
            // Pages number from 1. When pageTill is below pageFrom, the loop never runs and an
            // empty list is returned.
            if (pageFrom == 0)
            {
                throw new System.Exception("PageFrom should be at lest 1");
            }

            var sourceFile = PathHelpers.FileInfo(filename);
            var result = new List<ImageIndex>();

            for (int currentPage = pageFrom; currentPage <= pageTill; currentPage++)
            {
                var tempFile = PathHelpers.GetTempFileInfo("png");

                // Runs Ghostscript once per page, writing 24-bit PNG at 300 dpi, with -sPageList
                // selecting the single page. An A4 page therefore comes out at about 2480 × 3508
                // pixels.
                var args = new StringBuilder()
                .Append("-sDEVICE=png16m ")
                .Append("-r300 ")
                .Append("-dNOPAUSE -dBATCH ")
                .Append("-sOutputFile=")
                .AppendConsoleFileName(tempFile.FullName)
                .Append(" ")
                .Append($"-sPageList={currentPage} ")
                .AppendConsoleFileName(sourceFile);

                var status = Process.Execute("gs", arguments: args.ToString(), timeout: 60000);

                if (!status)
                {
                    throw new System.Exception("Failed to convert page");
                }

                tempFile.Refresh();

                // The PNG is loaded fully into memory before the temporary file is deleted.
                // PageImageNumber is 1 because each page becomes exactly one image.
                result.Add(new ImageIndex
                {
                    PageNumber = currentPage,
                    PageImageNumber = 1,
                    Image = Image.Load(tempFile.FullName),
                    ImageName = $"page_{currentPage}.png"
                });

                tempFile.Delete();
            }

            return result;
        }

    }
}
