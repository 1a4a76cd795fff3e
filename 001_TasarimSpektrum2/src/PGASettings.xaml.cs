/*
 * Lets the user see and delete the custom PGA databases kept under the application's local data
 * folder, and add new ones through the ImportFile dialog. FileWorks fills an observable collection
 * from that folder, and the collection is bound to the user list box. Adding a database reloads
 * the whole collection, while deleting one removes the file first and then the list item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using TasarimSpektrum_2.Properties;
using TSCL;


namespace TasarimSpektrum_2
{
    public partial class PGASettings : Window
    {

        ObservableCollection<PGADatabase> allCustomDatabases;

        public PGASettings()
        {
            // This runs before InitializeComponent, so lsbUser is still null here and the binding
            // waits for Window_Loaded.
            InitializeDatabases();

            InitializeComponent();
        }

        private void InitializeDatabases()
        {
            string appDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Settings.Default.AppDataDirectory);
            this.allCustomDatabases = FileWorks.GetCustomDatabaseNamesAndPaths(appDataPath);

            if (this.lsbUser != null && allCustomDatabases != null)
            {
                this.lsbUser.DataContext = allCustomDatabases;
            }
        }

        private void btnAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ImportFile window = new ImportFile();
            bool? success = window.ShowDialog();

            if (success.HasValue && success.Value)
            {
                // Reloading replaces the collection, and because lsbUser exists by now, the list
                // is rebound on the spot.
                InitializeDatabases();
            }
        }

        private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.lsbUser.SelectedItems.Count== 0)
            {
                return;
            }

            try
            {
                PGADatabase itemToRemove = this.lsbUser.SelectedItem as PGADatabase;

                if (itemToRemove != null)
                {
                    FileWorks.DeleteDatabase(itemToRemove.DatabasePath);
                    // The item leaves the list only after DeleteDatabase returns; if that call
                    // throws, the list stays as it was and the message box shows the error.
                    this.allCustomDatabases.Remove(itemToRemove);
                }              
            }
            catch (Exception ex)
            {
                MessageBox.Show("Dosya silinemedi:\n" + ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.lsbUser.DataContext = this.allCustomDatabases;
        }
    }
}
