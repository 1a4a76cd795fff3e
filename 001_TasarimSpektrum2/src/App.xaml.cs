using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls.Ribbon;
using TSCL;

namespace TasarimSpektrum_2
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
