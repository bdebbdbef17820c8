/*
 * Horizontal alignments use values 0-2 and vertical ones use 4-6.
 */
namespace QuaraNo.Common.Pdf.Render;

public enum PdfAlignment
{
	Left = 0,
	Center = 1,
	Right = 2,
	Top = 4,
	Middle = 5,
	Bottom = 6
}
