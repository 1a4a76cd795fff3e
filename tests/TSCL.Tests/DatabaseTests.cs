/*
 * Runs a user database through its life with FileWorks in a temp folder: add with a name line,
 * list, load, delete. It also checks that malformed rows are refused and leave no file, and that
 * comma-decimal rows load under en-US. Calculators.FindLargestPGAs must take the larger of the
 * bracketing grid values, or a grid point's own values, and throw for coordinates outside the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TSCL;
using Xunit;

namespace TSCL.Tests
{
    /// <summary>
    /// User databases as the PGA settings window and MainWindow handle them, and the grid lookup.
    /// </summary>
    public class DatabaseTests : TempFolderTest
    {
        [Fact]
        public void UserDatabaseIsAddedListedLoadedAndDeleted()
        {
            string source = Path.Combine(folder, "kaynak.csv");
            File.WriteAllLines(source, Rows);
            // The test never creates this subfolder, yet the later read of target succeeds, so
            // AddNewDatabase writes into it anyway.
            string databases = Path.Combine(folder, "TasarimSpektrum2");
            string target = Path.Combine(databases, "kaynak.csv");

            FileWorks.AddNewDatabase("Benim Haritam", source, target);
            // The target holds the given name as its first line, then the source rows unchanged.
            Assert.Equal(new[] { "Benim Haritam" }.Concat(Rows), File.ReadAllLines(target));

            var listed = FileWorks.GetCustomDatabaseNamesAndPaths(databases).Single();
            Assert.Equal("Benim Haritam", listed.DataName);
            Assert.Equal(target, listed.DatabasePath);
            // The same database read twice is one entry in a set, as Equals says.
            Assert.Single(new HashSet<PGADatabase> { listed, FileWorks.GetCustomDatabaseNamesAndPaths(databases).Single() });

            // DataValues[1] is the second row: 40,4; 28,6; PGA 0,20 0,45 0,40 0,65 0,60; SS 0,50
            // 1,00 1,00 1,40 1,40; S1 0,25 0,20 0,45 0,45 0,70.
            var loaded = FileWorks.LoadAllCustomPGAData(databases).Single();
            Assert.Equal("Benim Haritam", loaded.DataName);
            Assert.Equal(2, loaded.DataValues.Count);
            var second = loaded.DataValues[1];
            // PGA250 is the second PGA (0.45), PGA1000_SS the fourth SS (1.40) and PGA2475_S1 the
            // fifth S1 (0.70).
            Assert.Equal(new[] { 40.4, 28.6, 0.45, 1.40, 0.70 }, new[] { second.Latitude, second.Longitude, second.PGA250, second.PGA1000_SS, second.PGA2475_S1 });

            FileWorks.DeleteDatabase(listed.DatabasePath);
            Assert.False(File.Exists(target));
            // With the only file deleted, listing returns null rather than an empty collection.
            Assert.Null(FileWorks.GetCustomDatabaseNamesAndPaths(databases));

            // A .txt file, the import dialog's first filter, is listed as well as loaded.
            FileWorks.AddNewDatabase("Metin", source, Path.Combine(databases, "kaynak.txt"));
            Assert.Equal("Metin", FileWorks.GetCustomDatabaseNamesAndPaths(databases).Single().DataName);
        }

        [Fact]
        public void UserDatabaseIsAddedAndLoadedUnderAPointDecimalCulture()
        {
            // This replaces the base's tr-TR culture, yet the comma-decimal rows must still parse:
            // "40,4" gives 40.4.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            string source = Path.Combine(folder, "kaynak.csv");
            File.WriteAllLines(source, Rows);
            string databases = Path.Combine(folder, "TasarimSpektrum2");

            FileWorks.AddNewDatabase("Benim Haritam", source, Path.Combine(databases, "kaynak.csv"));

            var second = FileWorks.LoadAllCustomPGAData(databases).Single().DataValues[1];
            Assert.Equal(new[] { 40.4, 28.6, 0.45 }, new[] { second.Latitude, second.Longitude, second.PGA250 });
        }

        /// <summary>
        /// A valid row has 17 fields. The first bad row has 16, one S1 short; the second has 18,
        /// ending in a non-number.
        /// </summary>
        [Theory]
        [InlineData("40,2;28,4;0,30;0,40;0,50;0,60;0,70;0,60;0,90;1,10;1,30;1,50;0,20;0,30;0,40;0,50")]
        [InlineData("40,2;28,4;0,30;0,40;0,50;0,60;0,70;0,60;0,90;1,10;1,30;1,50;0,20;0,30;0,40;0,50;abc")]
        public void MalformedFileIsRefused(string badRow)
        {
            string source = Path.Combine(folder, "bozuk.csv");
            File.WriteAllLines(source, new[] { Rows[0], badRow });
            string target = Path.Combine(folder, "TasarimSpektrum2", "bozuk.csv");

            // Assert.Throws demands exactly Exception, not a subclass, and the message is compared
            // verbatim.
            var error = Assert.Throws<Exception>(() => FileWorks.AddNewDatabase("Bozuk", source, target));
            Assert.Equal("Dosya içeriği formata uygun değil. Lütfen dosyanızı kontrol ediniz", error.Message);
            // A refused file must not be copied into the databases folder.
            Assert.False(File.Exists(target));
        }

        [Fact]
        public void LookupTakesTheLargerBracketingValueOrTheGridLine()
        {
            // The two rows give PGA 0,30 0,40 0,50 0,60 0,70 and 0,20 0,45 0,40 0,65 0,60; the
            // larger of each pair is 0,30 0,45 0,50 0,65 0,70.
            var database = Database();

            // Between grid lines: each value is the larger of (40,2; 28,4) and (40,4; 28,6).
            Assert.Equal(new[] { 0.30, 0.45, 0.50, 0.65, 0.70 },
                         Calculators.FindLargestPGAs("40,3", "28,5", database, Constants.CodeName.AASHTO2007));

            // On grid lines: that point alone.
            Assert.Equal(new[] { 0.30, 0.40, 0.50, 0.60, 0.70 },
                         Calculators.FindLargestPGAs("40,2", "28,4", database, Constants.CodeName.AASHTO2007));
            // Exactly on the second grid point, that row's PGA values come back as they are.
            Assert.Equal(new[] { 0.20, 0.45, 0.40, 0.65, 0.60 },
                         Calculators.FindLargestPGAs("40,4", "28,6", database, Constants.CodeName.AASHTO2007));

            // Outside the database.
            var error = Assert.Throws<Exception>(() => Calculators.FindLargestPGAs("41,0", "30,0", database, Constants.CodeName.AASHTO2007));
            // (41,0; 30,0) lies beyond both grid points, so there is no bracketing pair.
            Assert.Equal("Girdiğiniz koordinatlar veritabanında mevcut değil.", error.Message);
        }
    }
}
