/*
 * A user control that gathers a coordinate pair and a soil class. It re-raises its inner text
 * boxes' TextChanged and LostFocus events to its own subscribers. Callers check IsReady before
 * they read Latitude, Longitude and SoilType. The soil list is bound only when the control has
 * loaded, so SoilType stays -1 until it has loaded and a class has been picked.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TSCC
{
    /// <summary>
    /// Interaction logic for DLH.xaml
    /// </summary>
    public partial class DLH : UserControl
    {
        public delegate void OnTextBoxChangedEventHandler(object sender, TextChangedEventArgs e);
        public delegate void OnTextBoxLostFocusEventHandler(object sender, RoutedEventArgs e);
        public event OnTextBoxChangedEventHandler TextBoxChanged;
        public event OnTextBoxLostFocusEventHandler TextBoxLostFocus;

        /// <summary>
        /// The null-conditional invoke makes a missing subscriber a no-op, and the sender passed on
        /// is the inner TextBox, not this control.
        /// </summary>
        protected virtual void OnTextBoxChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged?.Invoke(sender, e);
        }

        protected virtual void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxLostFocus?.Invoke(sender, e);
        }

        /// <summary>
        /// The original sender is kept, so subscribers can tell which box changed.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextBoxChanged(sender, e);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            OnTextBoxLostFocus(sender, e);
        }

        /// <summary>
        /// Ready when both coordinate boxes hold non-whitespace text and a soil class is selected.
        /// </summary>
        public bool IsReady
        {
            get
            {
                bool isReady = true;
                // Only direct TextBox children of grdControls are checked, and the loop stops at
                // the first blank one.
                foreach (var txtBox in grdControls.Children.OfType<TextBox>())
                {
                    if (string.IsNullOrWhiteSpace(txtBox.Text))
                    {
                        isReady = false;
                        break;
                    }
                }
                // Both conditions must hold: boxes holding "40,33" and "28,47" with no soil class
                // picked still give false.
                return isReady && cmbSoilTypes.SelectedIndex != -1;
            }
        }

        public string HeaderText
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        /// <summary>
        /// This is the raw box text, unparsed, so callers parse it themselves.
        /// </summary>
        public string Latitude
        {
            get { return txtEnlem.Text; }
        }

        public string Longitude
        {
            get { return txtBoylam.Text; }
        }

        public DLH()
        {
            InitializeComponent();
        }

        public int SoilType
        {
            // Indexes Constants.DLHSoils; -1 when nothing is selected, 5 is class F.
            get { return cmbSoilTypes.SelectedIndex; }
        }

        /// <summary>
        /// Binding here rather than in the constructor leaves the combo box empty until the control
        /// has loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            cmbSoilTypes.ItemsSource = TSCL.Constants.DLHSoils;
        }
    }
}
