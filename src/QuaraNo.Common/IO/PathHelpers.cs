/*
 * Gives static shortcuts over PathHelpersBase. GetTempFileName is an instance member, so it is
 * called through one shared instance.
 */
using System.IO;
using QuaraNo.Common.Pdf;

namespace QuaraNo.Common.IO
{
    public class PathHelpers : PathHelpersBase
    {
        private static readonly PathHelpers Instance = new PathHelpers();

        public static FileInfo FileInfo(string path)
        {
            return new FileInfo(Normalize(path));
        }

        public static new FileInfo GetTempFileInfo(string extension)
        {
            return new FileInfo(Instance.GetTempFileName(extension));
        }
    }
}
