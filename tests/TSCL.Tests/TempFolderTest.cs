using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace TSCL.Tests
{
    /// <summary>
    /// Runs each test under the program's tr-TR culture with a fresh temp folder, and writes the
    /// user database that the tests read, as a user would import it: a name line, then rows.
    /// </summary>
    public abstract class TempFolderTest : IDisposable
    {
        // Two grid points that bracket (40,33; 28,47): PGA, then SS, then S1 for 100, 250, 475,
        // 1000 and 2475 years.
        public static readonly string[] Rows =
        {
            "40,2;28,4;0,30;0,40;0,50;0,60;0,70;0,60;0,90;1,10;1,30;1,50;0,20;0,30;0,40;0,50;0,60",
            "40,4;28,6;0,20;0,45;0,40;0,65;0,60;0,50;1,00;1,00;1,40;1,40;0,25;0,20;0,45;0,45;0,70"
        };

        protected readonly string folder;

        protected TempFolderTest()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        protected PGADatabase Database()
        {
            File.WriteAllLines(Path.Combine(folder, "test.csv"), new[] { "Test" }.Concat(Rows));
            return FileWorks.LoadAllCustomPGAData(folder).Single();
        }
    }
}
