using System;
using System.Collections.ObjectModel;
using System.IO;

namespace CSharpUtilities
{
    /// <summary>
    /// Test-only helper: the paths of the files matching a pattern such as
    /// @"dll\WeatherData\TestData\*.epw", relative to the folder of the test
    /// binaries, in sorted order. A backslash in the pattern stands for the
    /// directory separator.
    /// </summary>
    public class TestFileCollection : ReadOnlyCollection<string>
    {
        /// <summary>
        /// Finds the matching files; throws DirectoryNotFoundException where
        /// the pattern's folder is not there.
        /// </summary>
        /// <param name="searchPattern">Folder and file name pattern.</param>
        public TestFileCollection(string searchPattern)
            : base(FindFiles(searchPattern.Replace('\\', Path.DirectorySeparatorChar)))
        {
        }

        static string[] FindFiles(string searchPattern)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, Path.GetDirectoryName(searchPattern));
            string[] files = Directory.GetFiles(folder, Path.GetFileName(searchPattern));
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }
    }
}
