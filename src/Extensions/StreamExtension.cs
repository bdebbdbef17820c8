/*
 * Copies data into a destination stream in 1024-byte chunks, from either a file or another stream,
 * and reads a whole stream into a byte array.
 */
using System.IO;

namespace QuaraNo.Common.Pdf.Extensions;

internal static class StreamExtension
{
	public static void WriteFileToStream(this Stream stream, FileInfo file)
	{
		byte[] buffer = new byte[1024];
		using (BinaryReader binaryReader = new BinaryReader(File.Open(file.FullName, FileMode.Open, FileAccess.Read)))
		{
			int count;
			// Read returns 0 only at end of input, and only count bytes are written, so a short
			// last chunk adds no stale bytes.
			while ((count = binaryReader.Read(buffer, 0, buffer.Length)) > 0)
			{
				stream.Write(buffer, 0, count);
			}
		}
	}

	public static void WriteStream(this Stream stream, Stream streamToRead)
	{
		byte[] buffer = new byte[1024];
		int count;
		while ((count = streamToRead.Read(buffer, 0, buffer.Length)) > 0)
		{
			stream.Write(buffer, 0, count);
		}
	}

	public static byte[] ReadByteArray(this Stream input)
	{
		// Rewinds first, so the whole stream is copied whatever was read before; the stream must
		// be seekable.
		input.Position = 0L;
		using MemoryStream memoryStream = new MemoryStream();
		input.CopyTo(memoryStream);
		return memoryStream.ToArray();
	}
}
