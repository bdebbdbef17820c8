using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Diagnostics;

namespace QuaraNo.Common.Pdf
{
    /// <summary>
    /// Page copying and counting on PDF files, using iTextSharp readers.
    /// </summary>
    public static class FileInfoExtension
    {
        /// <summary>
        /// Create a new pdf file based on provided file info using the starpage and endpage vars.
        /// </summary>
        /// <param name="sourcePDF">File info of the file in which pages has to be copied </param>
        /// <param name="outputPDFpath">Path of the folder in which the file have to be created</param>
        /// <param name="startpage">First page to be in copied in the new file </param>
        /// <param name="endpage">Last page to be copied in the new file</param>
        public static void PdfExtractPages(this FileInfo sourcePDF, string outputPDFpath, int startpage, int endpage)
        {
            // Intialize a new PdfReader instance with the contents of the source Pdf file:
            PdfCopy copy = null;
            PdfImportedPage importedpage;
            // The output document starts with the size and rotation of startpage, so startpage
            // must be a valid page of the source.
            using (PdfReader reader = new PdfReader(sourcePDF.FullName))
            using (Document DocToAppend = new Document(reader.GetPageSizeWithRotation(startpage)))
            {
                // outputPDFpath is used as the output file path itself, and FileMode.Create
                // overwrites an existing file.
                try
                {
                    // Intialize an instance of PdfCopy to create the output pdf and save it to file:
                    copy = new PdfCopy(DocToAppend, new FileStream(outputPDFpath, FileMode.Create));
                    // The document must be open before PdfCopy accepts pages.
                    DocToAppend.Open();
                    // Page numbers are 1-based and both bounds are inclusive. If endpage is below
                    // startpage, no pages are copied.
                    for (int i = startpage; i <= endpage; i++)
                    {
                        importedpage = copy.GetImportedPage(reader, i);

                        copy.AddPage(importedpage);
                    }
                }
                catch
                {
                    // Pauses in an attached debugger, then rethrows the same exception with its
                    // stack trace intact.
                    Debugger.Break();
                    throw;
                }
            }
        }

        /// <summary>
        ///  Extracts the total number of pages from a PDF file.
        /// </summary>
        /// <param name="sourcePDF">File info of the file in which pages number has to be counted</param>
        /// <returns>The numbet of pages (i.e Integer Data Type) </returns>
        public static int PdfNumberOfPages(this FileInfo sourcePDF)
        {
            int numberOfPages; // Holds the number of Pages in the source Pdf file.

            //Intialize a new PdfReader instance with the contents of the source Pdf file:
            using (PdfReader reader = new PdfReader(sourcePDF.FullName))
            {
                // Get the number of pages in the original PDF file:
                numberOfPages = reader.NumberOfPages;
            }
            return numberOfPages; // Return the value of numberOfPages object.
        }
    }

}
