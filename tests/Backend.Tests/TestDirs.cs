using System;
using System.IO;

namespace Backend.Tests
{
    /// <summary>
    /// A fresh temporary folder for a test.
    /// </summary>
    public static class TestDirs
    {
        public static string New()
        {
            string dir = Path.Combine(Path.GetTempPath(), "obmevan-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
