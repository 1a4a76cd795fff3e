/*
 * Loads tables of location rows into PGADatabase objects from two sources: semicolon-separated
 * resource streams bundled with the application, and user-added .csv or .txt files in a directory.
 * Every row is split on ';' and each field is parsed as a double into a LocationData. Embedded
 * rows always use ',' as the decimal mark, while custom-file rows first have ',' rewritten to the
 * current culture's separator. Custom files carry their display name on the first line.
 * AddNewDatabase writes that line in front of a source file only after CheckCustomPGAFile has
 * parsed every source line as a 17-field row. GetCustomDatabaseNamesAndPaths reads just those name
 * lines for listing, while LoadAllCustomPGAData parses whole files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Threading;
using System.Collections.ObjectModel;

namespace TSCL
{
    /// <summary>
    /// Holds no state; each call opens, reads and closes its own files or streams.
    /// </summary>
    public static class FileWorks
    {
        #region Load Full Data from Embedded Resource
        /// <summary>
        /// Builds a PGADatabase named databaseName from a WPF resource URI. accType sets how many
        /// fields each row must supply: 0 reads seven, 1 reads twelve, and any other value reads
        /// seventeen. Fields past the ones read are ignored, and a row with fewer fields throws.
        /// </summary>
        public static PGADatabase LoadPGAData(string databaseName, Uri fullManifestResourceName, int accType)
        {
            // Any failure, from a missing resource to a malformed number, is reported as a new
            // Exception carrying a Turkish message with databaseName and the original message.
            try
            {
                var data = new List<LocationData>();
                LocationData singleData;
                var resourceStream = Application.GetResourceStream(fullManifestResourceName);

                // The decimal mark is fixed to ',' whatever the user's culture, so resource text
                // such as "39,92" parses to 39.92 on every machine.
                var numberFormatInfo = new System.Globalization.NumberFormatInfo();
                numberFormatInfo.NumberDecimalSeparator = ",";
                using (StreamReader sr = new StreamReader(resourceStream.Stream))
                {
                    if (accType == 0)
                    {
                        // Peek returns -1 only at end of stream, so the loop reads every line. An
                        // empty line splits to a single empty field, which fails to parse and ends
                        // the load through the catch below.
                        while (sr.Peek() > -1)
                        {
                            var line = sr.ReadLine();
                            var arrayLine = line.Split(';');
                            // Seven fields map to latitude, longitude and the five plain PGA
                            // values; the _SS and _S1 groups stay 0.
                            singleData = new LocationData(Convert.ToDouble(arrayLine[0], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[1], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[2], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[3], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[4], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[5], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[6], numberFormatInfo));

                            data.Add(singleData);
                        }
                    }
                    else if (accType == 1)
                    {
                        while (sr.Peek() > -1)
                        {
                            var line = sr.ReadLine();
                            var arrayLine = line.Split(';');
                            // Twelve fields fill latitude and longitude, then the five _SS values
                            // from fields 2 to 6 and the five _S1 values from fields 7 to 11; the
                            // plain PGA values stay 0.
                            singleData = new LocationData(Convert.ToDouble(arrayLine[0], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[1], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[2], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[3], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[4], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[5], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[6], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[7], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[8], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[9], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[10], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[11], numberFormatInfo));

                            data.Add(singleData);
                        }
                    }
                    else
                    {
                        while (sr.Peek() > -1)
                        {
                            var line = sr.ReadLine();

                            var arrayLine = line.Split(';');
                            // Seventeen fields fill all three groups in file order: plain PGA in
                            // fields 2 to 6, _SS in 7 to 11 and _S1 in 12 to 16. This is the same
                            // layout custom files must follow.
                            singleData = new LocationData(Convert.ToDouble(arrayLine[0], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[1], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[2], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[3], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[4], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[5], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[6], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[7], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[8], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[9], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[10], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[11], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[12], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[13], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[14], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[15], numberFormatInfo),
                                                          Convert.ToDouble(arrayLine[16], numberFormatInfo));

                            data.Add(singleData);
                        }
                    }
                }

                var pgaData = new PGADatabase(databaseName, data);

                return pgaData;
            }
            catch (Exception ex)
            {
                // Only the message text of the original exception is carried over, not the
                // exception object itself.
                throw new Exception(string.Format("Türkiye {0} ivme haritası yüklenemedi. Lütfen programı tekrar çalıştırın, hata devam ederse programı kaldırıp tekrar kurun.\nHata Kodu: {1}", databaseName, ex.Message));
            }
        }
        #endregion

        #region Load All Custom Databases
        /// <summary>
        /// Reads a custom file whose first line is its display name and whose remaining lines are
        /// 17-field rows, the layout AddNewDatabase writes. Parse and I/O errors are not caught
        /// here, so they propagate to the caller. DatabasePath stays unset.
        /// </summary>
        private static PGADatabase LoadSingleCustomPGAData(string filePath)
        {
            var pgaData = new PGADatabase();
            LocationData singleData;

            var dataList = new List<LocationData>();
            string lineValue;
            var numberFormatInfo = new System.Globalization.NumberFormatInfo();
            // Only the decimal mark follows the current culture; every other number setting keeps
            // the NumberFormatInfo defaults.
            numberFormatInfo.NumberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            using (StreamReader sr = new StreamReader(filePath))
            {
                // The name line is consumed before the loop, so it is never parsed as numbers. An
                // empty file leaves DataName null and DataValues empty.
                var name = sr.ReadLine();
                pgaData.DataName = name;
                while (sr.Peek() > -1)
                {
                    lineValue = sr.ReadLine();
                    // Commas are replaced with the current culture's decimal separator, which the
                    // fields are then parsed with.
                    lineValue = lineValue.Replace(',', Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                    // Example with '.' as the culture separator: "39,92;32,85;..." becomes
                    // "39.92;32.85;..." and parses to 39.92 and 32.85. Where the culture uses ',',
                    // the replace changes nothing. Because fields are split on ';', commas are
                    // treated only as decimal marks.
                    var lineArray = lineValue.Split(';');
                    singleData = new LocationData(Convert.ToDouble(lineArray[0], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[1], numberFormatInfo),

                                                  Convert.ToDouble(lineArray[2], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[3], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[4], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[5], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[6], numberFormatInfo),

                                                  Convert.ToDouble(lineArray[7], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[8], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[9], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[10], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[11], numberFormatInfo),

                                                  Convert.ToDouble(lineArray[12], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[13], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[14], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[15], numberFormatInfo),
                                                  Convert.ToDouble(lineArray[16], numberFormatInfo));
                    dataList.Add(singleData);
                }
            }
            pgaData.DataValues = dataList;

            return pgaData;
        }

        /// <summary>
        /// Parses every .csv and .txt file in directoryPath, in the order Directory.GetFiles
        /// returns them. A missing directory yields an empty list. One malformed file throws, and
        /// then no list is returned at all.
        /// </summary>
        public static List<PGADatabase> LoadAllCustomPGAData(string directoryPath)
        {
            var resultList = new List<PGADatabase>();
            if (Directory.Exists(directoryPath))
            {
                var files = Directory.GetFiles(directoryPath);
                for (int i = 0; i < files.Length; i++)
                {
                    // String.Equals is case-sensitive here, so a file ending in ".CSV" or ".TXT"
                    // is skipped.
                    if (Path.GetExtension(files[i]).Equals(".csv") || Path.GetExtension(files[i]).Equals(".txt"))
                    {
                        var pgaData = LoadSingleCustomPGAData(files[i]);
                        resultList.Add(pgaData);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Reads only the first line (the name) of each .csv or .txt file, the files that
        /// LoadAllCustomPGAData loads, and records its path, so whole files are never parsed here.
        /// Returns null, not an empty collection, when the directory is missing or holds no such
        /// files.
        /// </summary>
        public static ObservableCollection<PGADatabase> GetCustomDatabaseNamesAndPaths(string directoryPath)
        {
            try
            {
                ObservableCollection<PGADatabase> customDatabaseList = null;
                if (Directory.Exists(directoryPath))
                {
                    // Applies the same case-sensitive .csv/.txt filter as LoadAllCustomPGAData, so
                    // both methods see the same set of files.
                    string[] databasePaths = Directory.GetFiles(directoryPath).Where(path => Path.GetExtension(path).Equals(".csv") || Path.GetExtension(path).Equals(".txt")).ToArray();
                    if (databasePaths.Length > 0)
                    {
                        customDatabaseList = new ObservableCollection<PGADatabase>();
                        for (int i = 0; i < databasePaths.Length; i++)
                        {
                            PGADatabase temp = new PGADatabase();
                            temp.DatabasePath = databasePaths[i];
                            using (StreamReader sr = new StreamReader(databasePaths[i]))
                            {
                                // ReadLine returns null for an empty file, which leaves DataName
                                // null.
                                temp.DataName = sr.ReadLine();
                            }
                            customDatabaseList.Add(temp);
                        }
                    }
                }
                return customDatabaseList;
            }
            catch (Exception ex)
            {
                // Rethrows with only the message, so the caller receives a plain Exception rather
                // than the original exception type.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Copies a headerless data file to fullTargetPath with dbName inserted as the first line,
        /// producing the layout that LoadSingleCustomPGAData and GetCustomDatabaseNamesAndPaths
        /// read. The source must consist only of 17-field rows, since the check parses every one of
        /// its lines. If it does not, nothing is written and an exception with a Turkish message is
        /// thrown.
        /// </summary>
        public static void AddNewDatabase(string dbName, string fullSourcePath, string fullTargetPath)
        {
            // new value: the first line is database name
            var checkResult = CheckCustomPGAFile(fullSourcePath);
            if (checkResult)
            {
                // geçici dosya oluşturuluyor
                var tmpFilePath = Path.GetTempFileName();
                // The whole file is assembled in the temp file first, so the target is written
                // only after the new content is complete.
                var tmpWriter = new StreamWriter(tmpFilePath);
                var sourceReader = new StreamReader(fullSourcePath);

                // ilk satıra veritabanı adı yazılıyor
                tmpWriter.WriteLine(dbName);
                while (!sourceReader.EndOfStream)
                {
                    tmpWriter.WriteLine(sourceReader.ReadLine());
                }
                // The writer is closed here so that all buffered lines reach disk before File.Copy
                // reads the temp file.
                tmpWriter.Close();
                sourceReader.Close();

                // veri tabanı klasörü yoksa oluşturuluyor
                var dbPath = Path.GetDirectoryName(fullTargetPath);
                if (!Directory.Exists(dbPath))
                {
                    Directory.CreateDirectory(dbPath);
                }
                // Overwrite is true, so an existing file at the target path is replaced; the temp
                // file is removed afterwards.
                File.Copy(tmpFilePath, fullTargetPath, true);
                File.Delete(tmpFilePath);
            }
            else
            {
                throw new Exception("Dosya içeriği formata uygun değil. Lütfen dosyanızı kontrol ediniz");
            }
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent, as long as its directory exists.
        /// </summary>
        public static void DeleteDatabase(string sourcePath)
        {
            File.Delete(sourcePath);
        }

        /// <summary>
        /// Reports whether every line of filePath parses as a 17-field row, using the same comma
        /// rewrite as LoadSingleCustomPGAData. Any exception, including a missing or unreadable
        /// file, becomes false, and a file with no lines returns true. Because the first line is
        /// parsed too, a file that already starts with a name line fails.
        /// </summary>
        public static bool CheckCustomPGAFile(string filePath)
        {
            var numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    while (sr.Peek() > -1)
                    {
                        var lineValue = sr.ReadLine();
                        lineValue = lineValue.Replace(',', Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        var lineArray = lineValue.Split(';');
                        LocationData singleData = new LocationData(Convert.ToDouble(lineArray[0], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[1], numberFormatInfo),

                                                                   Convert.ToDouble(lineArray[2], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[3], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[4], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[5], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[6], numberFormatInfo),

                                                                   Convert.ToDouble(lineArray[7], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[8], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[9], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[10], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[11], numberFormatInfo),

                                                                   Convert.ToDouble(lineArray[12], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[13], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[14], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[15], numberFormatInfo),
                                                                   Convert.ToDouble(lineArray[16], numberFormatInfo));
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
