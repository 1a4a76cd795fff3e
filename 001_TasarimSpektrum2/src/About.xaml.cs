/*
 * Shows the About window, whose bindings read assembly details from an AboutDataProvider that is
 * created first and then set as the window's data context.
 */
using System.Windows;
using System.Windows.Controls;
using TasarimSpektrum_2.DataProviders;

namespace TasarimSpektrum_2
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        private AboutDataProvider dataProvider;

        public About()
        {
            this.dataProvider = new AboutDataProvider();
            InitializeComponent();
            this.DataContext = dataProvider;
        }

       
    }
}
