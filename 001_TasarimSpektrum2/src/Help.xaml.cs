using System;
using System.IO;
using System.Windows;
using System.Windows.Xps.Packaging;

namespace TasarimSpektrum_2
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : Window
    {
        public Help()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resolved from the application's base directory rather than the working
                // directory, so it does not depend on where the program was launched from.
                string resourcesPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "help.xps");
                XpsDocument xpsDocument = new XpsDocument(resourcesPath, FileAccess.Read);
                // The viewer reads pages from the file while it is shown, so the file is closed
                // with the window.
                this.Closed += (s, args) => xpsDocument.Close();
                dViewer.Document = xpsDocument.GetFixedDocumentSequence();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Yardım dosyası açılamadı, hata kodu:\n" + ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the window closes itself, so an empty viewer is never left open.
                this.Close();
            }
        }
    }
}
