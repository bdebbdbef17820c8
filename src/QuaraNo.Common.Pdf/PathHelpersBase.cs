/*
 * Lets derived classes reserve a fresh, empty file in the system temp folder and resolve paths
 * against a base folder into full paths.
 */
using System;
using System.IO;

namespace QuaraNo.Common.Pdf
{
    public abstract class PathHelpersBase
    {
        protected virtual FileInfo GetTempFileInfo(string extension)
        {
            return new FileInfo(GetTempFileName(extension));
        }

        protected virtual string GetTempFileName(string fileExtension)
        {
            var tempPath = Path.GetTempPath();
            var tryCount = 100;
            // Tries up to 100 random names. Opening with CreateNew fails if the name was taken in
            // the meantime; that error is swallowed and the next name is tried. The created empty
            // file stays on disk as the reservation.
            while(tryCount-- > 0)
            {
                // A null or empty extension gives a bare random name with no dot.
                string filename = !string.IsNullOrEmpty(fileExtension) ?
                    Path.GetRandomFileName() + "." + fileExtension :
                    Path.GetRandomFileName();
                var combinedFileName = Normalize(tempPath, filename);
                if (!File.Exists(combinedFileName))
                {
                    try
                    {
                        using (File.Open(combinedFileName, FileMode.CreateNew, FileAccess.Write))
                        {
                            return combinedFileName;
                        }
                    }
                    catch
                    {

                    }
                }
            }

            throw new Exception("Can't create temporary file");
        }

        protected virtual string Normalize(string basepath, string path)
        {
            // A path starting with ~ is rebased, so "~/a.pdf" becomes "./a.pdf" under basepath,
            // and GetFullPath then yields basepath/a.pdf.
            if (path.StartsWith("."))
            {
                path = Path.Combine(basepath, path);
            }
            else if (path.StartsWith("~"))
            {
                path = Path.Combine(basepath, "." + path.Substring(1));
            }
            else
            {
                path = Path.Combine(basepath, path);
            }

            return Normalize(path);
        }

        public static string Normalize(string path)
        {
            return Path.GetFullPath(path);
        }
    }
}
