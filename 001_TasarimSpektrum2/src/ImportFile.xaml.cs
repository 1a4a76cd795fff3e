/*
 * A dialog that takes a display name and a .txt or .csv file path chosen through a file dialog,
 * and passes them to FileWorks.AddNewDatabase along with a destination path. The destination sits
 * in the configured folder under local application data and keeps the source file name. On success
 * the dialog returns true and closes.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using TasarimSpektrum_2.Properties;
using System.IO;
using TSCL;

namespace TasarimSpektrum_2
{
    /// <summary>
    /// Interaction logic for ImportFile.xaml
    /// </summary>
    public partial class ImportFile : Window
    {
        public ImportFile()
        {
            InitializeComponent();
        }

        private void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = "PGA dosyası seçiniz";
            openFileDialog.Filter = "Metin Dosyası (*.txt)|*.txt|CSV Dosyası (*.csv)|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                txtPath.Text = openFileDialog.FileName;
            }
        }

        private void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // If either box is blank or whitespace, nothing happens: no message is shown and
                // the window stays open.
                if (!String.IsNullOrWhiteSpace(txtName.Text) && !String.IsNullOrWhiteSpace(txtPath.Text))
                {
                    // For example, a source of D:\data\pga.csv maps to
                    // <LocalAppData>\<AppDataDirectory>\pga.csv. Two sources with the same file
                    // name in different folders therefore get the same destination.
                    string destination = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Settings.Default.AppDataDirectory, System.IO.Path.GetFileName(txtPath.Text));

                    FileWorks.AddNewDatabase(txtName.Text, txtPath.Text, destination);
                    DialogResult = true;
                    Close();
                }


            }
            catch (Exception ex)
            {
                // Any exception from building the path or from AddNewDatabase is reported here,
                // and the window stays open with DialogResult unset.
                MessageBox.Show("Veritabanı eklenemedi. Hata kodu:\n" + ex.Message);
            }

        }
    }
}
