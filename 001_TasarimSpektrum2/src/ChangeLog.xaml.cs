using System;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Windows.Documents;

namespace TasarimSpektrum_2
{
    public partial class ChangeLog : Window
    {
        public ChangeLog()
        {
            InitializeComponent();

            // The change log is read from the Resources folder beside the executable. If the file
            // is missing, Open throws and the window is never built.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "changelog.rtf");
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

            FlowDocument tempDoc = new FlowDocument();
            TextRange start = new TextRange(tempDoc.ContentStart, tempDoc.ContentEnd);
            // The RTF is loaded into a new document that is then given to the reader. The stream
            // is closed once it is read.
            start.Load(fileStream, DataFormats.Rtf);
            fileStream.Close();

            reader.Document = tempDoc;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing this window clears the first-run flag and saves it, so the flag stays
            // cleared on later starts.
            Properties.Settings.Default.IsFirstRun = false;
            Properties.Settings.Default.Save();
        }
    }
}
