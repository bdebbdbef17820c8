/*
 * Copies every page of a PDF to a new file and gives each page a trim box inset by the same margin
 * on all four sides.
 */
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace QuaraNo.Common.Pdf.Reader;

public class TrimBox
{
	public void AddTrimBox(FileInfo sourceFile, FileInfo destinationFile, float trimBoxSizeCm)
	{
		float trimBoxSizeDots = ConvertExtension.CmToDots(trimBoxSizeCm);
		using PdfReader pdfReader = new PdfReader(sourceFile.FullName);
		using Document document = new Document(pdfReader.GetPageSizeWithRotation(1));
		PdfCopy pdfCopy = new PdfCopy(document, new FileStream(destinationFile.FullName, FileMode.Create));
		document.Open();
		for (int i = 1; i <= pdfReader.NumberOfPages; i++)
		{
			PdfImportedPage importedPage = pdfCopy.GetImportedPage(pdfReader, i);
			Rectangle pageSizeWithRotation = pdfReader.GetPageSizeWithRotation(i);
			float width = pageSizeWithRotation.Width;
			float height = pageSizeWithRotation.Height;
			float left = trimBoxSizeDots;
			// Example: a 595x842 page with a 28-dot margin gets the box from (28, 28) to (567,
			// 814).
			float right = width - trimBoxSizeDots;
			float bottom = trimBoxSizeDots;
			float top = height - trimBoxSizeDots;
			PdfDictionary pageN = pdfReader.GetPageN(i);
			Rectangle rectangle = new Rectangle(left, bottom, right, top);
			// The trim box goes into the reader's page dictionary before AddPage, so the copied
			// page carries it.
			pageN.Put(PdfName.Trimbox, new PdfRectangle(rectangle));
			pdfCopy.AddPage(importedPage);
		}
	}
}
