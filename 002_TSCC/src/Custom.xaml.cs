/*
 * A user control that holds a title, latitude and longitude, and the text fields S, X1 to X6, T0
 * and TL, all exposed as string properties. Except for the coordinates, the host can both read and
 * write these properties. Values stay as raw text and parsing is left to the caller. Text change
 * and lost-focus events from the numeric text boxes are raised again through protected virtual
 * methods, so a subclass can intercept them before the host's handlers run. IsReady checks the
 * coordinate boxes first and then every text box in grdControls; no soil selection is involved.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TSCC
{
    /// <summary>
    /// Interaction logic for Custom.xaml
    /// </summary>
    public partial class Custom : UserControl
    {
        public delegate void OnTextBoxChangedEventHandler(object sender, TextChangedEventArgs e);
        public delegate void OnTextBoxLostFocusEventHandler(object sender, RoutedEventArgs e);
        public event OnTextBoxChangedEventHandler TextBoxChanged;
        public event OnTextBoxLostFocusEventHandler TextBoxLostFocus;

        protected virtual void OnTextBoxChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged?.Invoke(sender, e);
        }

        protected virtual void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxLostFocus?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the numeric text boxes and passes the original sender through, so one host
        /// handler can tell the fields apart.
        /// </summary>
        private void NumericTextBoxChanged(object sender, TextChangedEventArgs e)
        {
            OnTextBoxChanged(sender, e);
        }       

        private void NumericTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            OnTextBoxLostFocus(sender, e);
        }

        public bool IsReady
        {
            get
            {
                bool isReady = true;
                // The initial true is overwritten at once. The check uses IsNullOrEmpty rather
                // than IsNullOrWhiteSpace, so a latitude of "  " counts as filled here, unlike in
                // the AASHTO controls.
                isReady = !string.IsNullOrEmpty(txtLatitude.Text) && !string.IsNullOrEmpty(txtLongitude.Text);
                if (isReady)
                {
                    // Runs only when both coordinates are present and stops at the first empty box
                    // in grdControls.
                    foreach (var txtBox in grdControls.Children.OfType<TextBox>())
                    {
                        if (string.IsNullOrEmpty(txtBox.Text))
                        {
                            isReady = false;
                            break;
                        }
                    }
                }                
                return isReady;
            }
        }

        /// <summary>
        /// Reads and writes lblTitle directly; nothing else in the control depends on its value.
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public string Latitude
        {
            get { return txtLatitude.Text; }
        }

        public string Longitude
        {
            get { return txtLongitude.Text; }
        }

        /// <summary>
        /// Each of these string properties wraps the Text of one text box, so setting one replaces
        /// what the user typed in that box.
        /// </summary>
        public string S
        {
            get { return txtS.Text; }
            set { txtS.Text = value; }
        }

        public string X1
        {
            get { return txtX1.Text; }
            set { txtX1.Text = value; }
        }

        public string X2
        {
            get { return txtX2.Text; }
            set { txtX2.Text = value; }
        }

        public string X3
        {
            get { return txtX3.Text; }
            set { txtX3.Text = value; }
        }

        public string X4
        {
            get { return txtX4.Text; }
            set { txtX4.Text = value; }
        }

        public string X5
        {
            get { return txtX5.Text; }
            set { txtX5.Text = value; }
        }

        public string X6
        {
            get { return txtX6.Text; }
            set { txtX6.Text = value; }
        }

        /// <summary>
        /// Text is passed through as-is; no numeric validation or ordering between T0 and TL
        /// happens here.
        /// </summary>
        public string T0 
        {
            get { return txtT0.Text; }
            set { txtT0.Text = value; }
        }

        public string TL
        {
            get { return txtTL.Text; }
            set { txtTL.Text = value; }
        }

        public Custom()
        {
            InitializeComponent();
        }
    }
}
