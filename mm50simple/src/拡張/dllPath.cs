/*
 * Returns the folder of the assembly whose code called FolderPath, such as a plugin, rather than
 * the folder of this library.
 */
using System.Reflection;
using System.IO;

namespace mm50simple.拡張 {
    /// <summary>
    /// dllのパスを得る
    /// </summary>
    public class dllPath {
        public static string FolderPath() {
            var path = Assembly.GetCallingAssembly().Location;
            return Path.GetDirectoryName(path);
        }

    }

}
