using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace QuaraNo.Common.Pdf
{
    /// <summary>
    /// Merges PDFs into a temp file that is reserved through the base class.
    /// </summary>
    public class PdfMerge : PathHelpersBase
    {
        //Concat given files to new one indetified by ins written to the FileInfo
        public FileInfo Concat(List<FileInfo> files)
        {
            // GetTempFileInfo has already created the empty file, which FileMode.Truncate
            // requires.
            var fileInfo = GetTempFileInfo("pdf");

            using (var stream = new FileStream(fileInfo.FullName, FileMode.Truncate))
            {

                using (var doc = new Document())
                {
                    // Pages are appended in list order. Files that have no pages add nothing to
                    // the output.
                    PdfCopy pdf = new PdfCopy(doc, stream);
                    doc.Open();

                    //Loop through each file
                    foreach (var file in files)
                    {
                        //Create a PdfReader bound to that file
                        PdfReader reader = new PdfReader(file.FullName);

                        //Make sure we are not trying to import and empty document...
                        if (reader.NumberOfPages >= 1)
                        {
                            // iText page numbers are 1-based, so the loop runs to NumberOfPages
                            // inclusive.
                            for (int pageNo = 1; pageNo <= reader.NumberOfPages; pageNo++)
                            {
                                //Image of the page . . .
                                PdfImportedPage page = pdf.GetImportedPage(reader, pageNo);

                                //... added to the document
                                pdf.AddPage(page);
                            }

                            reader.Close();

                        }
                    }

                    //Close the document
                    doc.Close();

                    // The document and stream are disposed before the caller receives the
                    // FileInfo, so the file is complete when returned.
                    return fileInfo;
                }
            }
        }
    }
}
