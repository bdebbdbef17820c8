using System.IO;
using System.Text;

namespace QuaraNo.Common.Extensions
{
    public static class StringBuilderExtension
    {
        // The file's full path in quotes, so that a path with spaces stays one argument.
        public static StringBuilder AppendConsoleFileName(this StringBuilder builder, string fileName)
        {
            // A relative name becomes absolute against the process's current directory.
            return builder.Append('"').Append(Path.GetFullPath(fileName)).Append('"');
        }

        public static StringBuilder AppendConsoleFileName(this StringBuilder builder, FileInfo file)
        {
            return builder.AppendConsoleFileName(file.FullName);
        }
    }
}
