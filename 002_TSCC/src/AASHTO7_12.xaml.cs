/*
 * A WPF user control that collects a location, a fault distance from a slider and a soil type from
 * a combo box, and exposes each as a read-only property. Text changes and lost focus on its text
 * boxes are passed on to the host through the TextBoxChanged and TextBoxLostFocus events. On
 * Loaded, the soil list is chosen by comparing HeaderText against two TSCL.Constants headers, so
 * the host must set HeaderText before the control loads. IsReady lets the host check that all
 * input is present before reading the values.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TSCC
{
    /// <summary>
    /// Interaction logic for AASHTO7_12.xaml
    /// </summary>
    public partial class AASHTO7_12 : UserControl
    {
        public delegate void OnTextBoxChangedEventHandler(object sender, TextChangedEventArgs e);
        public delegate void OnTextBoxLostFocusEventHandler(object sender, RoutedEventArgs e);
        public event OnTextBoxChangedEventHandler TextBoxChanged;
        public event OnTextBoxLostFocusEventHandler TextBoxLostFocus;

        /// <summary>
        /// Passes on the original sender, so subscribers can tell which text box changed; nothing
        /// happens when no handler is attached.
        /// </summary>
        protected virtual void OnTextBoxChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged?.Invoke(sender, e);
        }

        protected virtual void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxLostFocus?.Invoke(sender, e);
        }
           
        private void txtEnlem_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            OnTextBoxChanged(sender, e);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            OnTextBoxLostFocus(sender, e);
        }

        public bool IsReady
        {
            get
            {
                bool isReady = true;
                // Only text boxes that are direct children of grdControls are checked, and
                // whitespace-only text counts as empty, so "  " makes the control not ready.
                foreach (var txtBox in grdControls.Children.OfType<TextBox>())
                {
                    if (string.IsNullOrWhiteSpace(txtBox.Text))
                    {
                        isReady = false;
                        break;
                    }
                }
                // SelectedIndex is -1 when no soil is chosen, so all text boxes being filled is
                // not enough on its own.
                return isReady && cmbSoilTypes.SelectedIndex != -1;
            }
        }

        public string HeaderText
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public string Latitude
        {
            get { return txtEnlem.Text; }
        }

        public string Longitude
        {
            get { return txtBoylam.Text; }
        }

        public double FaultDistance
        {
            get { return sldFaultDistance.Value; }
        }

        public AASHTO7_12()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zero-based index into whichever soil list was loaded, or -1 when nothing is selected.
        /// </summary>
        public int SoilType
        {
            get { return cmbSoilTypes.SelectedIndex; }
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            // If HeaderText matches neither header, ItemsSource is never assigned, the combo box
            // stays empty and IsReady can never become true.
            if (HeaderText.Equals(TSCL.Constants.AASHTO2007Header))
            {
                cmbSoilTypes.ItemsSource = TSCL.Constants.AASHTO2007Soils;
            }
            else if (HeaderText.Equals(TSCL.Constants.AASHTO2012Header))
            {
                cmbSoilTypes.ItemsSource = TSCL.Constants.AASHTO2012Soils;
            }
        }
    }
}
