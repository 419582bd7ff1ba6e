using System.IO;

namespace ZenreLin
{
    public static class StringExtensions
    {
        /// <summary>The library's own folder under the given path.</summary>
        public static string AddPelnelinToPath(this string path)
        {
            return Path.Combine(path, "Pelnelin");
        }
    }
}
