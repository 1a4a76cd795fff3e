/*
 * A variant of the AASHTO input control that adds damping ratio and damping period text fields,
 * which the host can both read and set, unlike the location fields. Text changes go out through
 * the protected virtual OnTextBoxChanged. Lost focus is raised directly from TextLostFocus, so a
 * subclass cannot override it. On Loaded the 2007 soil list is always assigned, whatever
 * HeaderText holds. IsReady requires every text box in grdControls to be non-blank and a soil type
 * to be selected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TSCC
{
    /// <summary>
    /// Interaction logic for AASHTOIsolated.xaml
    /// </summary>
    public partial class AASHTOIsolated : UserControl
    {
        public delegate void OnTextBoxChangedEventHandler(object sender, TextChangedEventArgs e);
        /// <summary>
        /// This is a delegate type despite its On prefix; the TextBoxLostFocus event uses it as its
        /// handler signature.
        /// </summary>
        public delegate void OnTextBoxLostFocus(object sender, RoutedEventArgs e);
        public event OnTextBoxChangedEventHandler TextBoxChanged;
        public event OnTextBoxLostFocus TextBoxLostFocus;

        protected virtual void OnTextBoxChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged?.Invoke(sender, e);
        }

        private void txtEnlem_TextChanged_2(object sender, TextChangedEventArgs e)
        {
            OnTextBoxChanged(sender, e);
        }

        private void TextLostFocus(object sender, RoutedEventArgs e)
        {
            // The event is invoked directly with a null check, so nothing happens when the host
            // has not subscribed.
            TextBoxLostFocus?.Invoke(sender, e);
        }

        public bool IsReady
        {
            get
            {
                bool isReady = true;
                foreach (var txtBox in grdControls.Children.OfType<TextBox>())
                {
                    if (string.IsNullOrWhiteSpace(txtBox.Text))
                    {
                        isReady = false;
                        break;
                    }
                }
                // -1 means no soil chosen; filled text boxes alone do not make the control ready.
                return isReady && cmbSoilTypes.SelectedIndex != -1;
            }
        }

        public AASHTOIsolated()
        {
            InitializeComponent();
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

        public int SoilType
        {
            get { return cmbSoilTypes.SelectedIndex; }
        }

        public string HeaderText 
        { 
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public string DampingRatio
        {
            get { return txtDampingRatio.Text; }
            set { txtDampingRatio.Text = value; }
        }

        /// <summary>
        /// Holds raw text; the control itself does no parsing or range checking.
        /// </summary>
        public string DampingPeriod
        {
            get { return txtDampingPeriod.Text; }
            set { txtDampingPeriod.Text = value; }
        }

        private void UserControl_Loaded_2(object sender, RoutedEventArgs e)
        {
            // HeaderText is not consulted here, so SoilType always indexes the 2007 soil list.
            cmbSoilTypes.ItemsSource = TSCL.Constants.AASHTO2007Soils;
        }
    }
}
