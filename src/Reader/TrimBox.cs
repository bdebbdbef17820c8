using System.Drawing;
using System.IO;

using iTextSharp.text.pdf;

namespace QuaraNo.Common.Pdf.Reader;

public class TrimBox
{
	public void AddTrimBox(FileInfo sourceFile, FileInfo destinationFile, float trimBoxSizeCm)
	{
		float num = ConvertExtension.CmToDots(trimBoxSizeCm);
		int num2 = 1;
		using PdfReader pdfReader = new PdfReader(sourceFile.FullName);
		using iTextSharp.text.Document document = new iTextSharp.text.Document(pdfReader.GetPageSizeWithRotation(num2));
		PdfCopy pdfCopy = new PdfCopy(document, new FileStream(destinationFile.FullName, FileMode.Create));
		document.Open();
		for (int i = num2; i <= pdfReader.NumberOfPages; i++)
		{
			PdfImportedPage importedPage = pdfCopy.GetImportedPage(pdfReader, i);
			iTextSharp.text.Rectangle pageSizeWithRotation = pdfReader.GetPageSizeWithRotation(i);
			float width = pageSizeWithRotation.Width;
			float height = pageSizeWithRotation.Height;
			float left = num;
			float right = width - num;
			float bottom = num;
			float top = height - num;
			PdfDictionary pageN = pdfReader.GetPageN(i);
			iTextSharp.text.Rectangle rectangle = new iTextSharp.text.Rectangle(left, bottom, right, top);
			pageN.Put(PdfName.Trimbox, new PdfRectangle(rectangle));
			pdfCopy.AddPage(importedPage);
		}
	}
}
