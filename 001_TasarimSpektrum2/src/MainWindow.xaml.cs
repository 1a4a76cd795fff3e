/*
 * Runs the main window of a design spectrum tool. The user picks a calculation code from the
 * ribbon, which puts a lazily created input form into panelInfo, and picks a PGA database loaded
 * at startup. The Draw command checks that the code and database go together and reads coordinates
 * and parameters from the active form. It then asks Calculators for the largest PGAs and a point
 * list per return period, stored in allData, and PopulateChart binds the checked periods to
 * plotSpectrum. The fields selectedCode, yearBools and isDrawn carry state between handlers.
 * isDrawn gates every export, print and checkbox redraw, and switching code or database clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Controls.Ribbon;
using System.Threading;
using TSCL;
using TasarimSpektrum_2.ViewModels;
using TSCC;

namespace TasarimSpektrum_2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Routed commands whose Executed and CanExecute handlers are defined below; the ExportTxt
        /// and ExportPNG handlers are only enabled while isDrawn is true, and Draw depends on the
        /// active form being ready.
        /// </summary>
        public static RoutedCommand ExportTxt = new RoutedCommand();
        public static RoutedCommand ExportPNG = new RoutedCommand();
        public static RoutedCommand ExportPDF = new RoutedCommand();
        public static RoutedCommand Draw = new RoutedCommand();

        /// <summary>
        /// The three built-in databases are loaded in RootWindow_Loaded and are also the first
        /// three entries of pgaDatabases, in this order.
        /// </summary>
        private PGADatabase pga1993;
        private PGADatabase pgaDLH;
        private PGADatabase pga110G093;
        /// <summary>
        /// Backing list for the database gallery: the built-in databases first, then any custom
        /// ones found on disk, with index 0 selected at startup.
        /// </summary>
        private List<PGADatabase> pgaDatabases;

        /// <summary>
        /// One label per return period, in the same order as the checkboxes chb100 to chb2500 and
        /// as yearBools; allData[i] is labelled with seriesNames[i] in charts and in exported file
        /// names.
        /// </summary>
        private string[] seriesNames = { "100 Sene", "250 Sene", "475 Sene", "1000 Sene", "2475 Sene" };
        /// <summary>
        /// Looked up with the numeric value of selectedCode minus one when building the chart
        /// title, so this order has to match the order of the Constants.CodeName values it is used
        /// with.
        /// </summary>
        private string[] codeNames = { "AASHTO2007", "AASHTO2012", "Izolasyonlu", "DLH", "EUROCODE 8", "Özel" };
        /// <summary>
        /// Last accepted text of whichever numeric box is being edited; it is shared by every
        /// form's boxes, which is why it is reset on focus loss.
        /// </summary>
        private string previousText;
        /// <summary>
        /// One flag per entry of seriesNames, refreshed from the checkboxes before drawing and on
        /// every checkbox change; it filters allData by index.
        /// </summary>
        private bool[] yearBools;
        /// <summary>
        /// True only while plotSpectrum shows a spectrum computed for the current code and
        /// database; every path that shows blankModel or switches code sets it back to false.
        /// </summary>
        private bool isDrawn;

        /// <summary>
        /// These display names are compared against PGADatabase.DataName to decide which code and
        /// database pairs are refused and when the DLH checkbox rule applies.
        /// </summary>
        private string ODTU1993Name = "ODTÜ 1993";
        private string DLHName = "DLH 2007";
        private string _110G093Name = "110G093 2014";

        /// <summary>
        /// Result of the last successful calculation: one list of (period, value) pairs per return
        /// period, where the key is the period, as the text export's frequency option inverts it.
        /// </summary>
        private List<KeyValuePair<double, double>>[] allData;

        /// <summary>
        /// Starts as None in RootWindow_Loaded and is changed only by the code buttons; it decides
        /// which form Draw reads and which form's IsReady enables Draw.
        /// </summary>
        private Constants.CodeName selectedCode;

        /// <summary>
        /// Each form is created on first selection and kept, so entered values survive switching
        /// between codes; AASHTO 2007 and 2012 share this one instance and differ only in its
        /// header text.
        /// </summary>
        private AASHTO7_12 aashto712Form;
        private AASHTOIsolated aashtoIsolatedForm;
        private Custom customForm;
        private DLH dlhForm;

        /// <summary>
        /// Empty chart model shown whenever there is no valid spectrum, such as after a code or
        /// database change.
        /// </summary>
        private ChartWindowModel blankModel;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void CloseCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Ends the whole application, not just this window.
            System.Windows.Application.Current.Shutdown();
        }

        private void CloseCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExportTxtCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            this.ExportTxtFile();
        }

        private void ExportTxtCanExecuteEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            // Txt export is allowed only once a spectrum matching the current selection has been
            // drawn.
            e.CanExecute = this.isDrawn;
        }

        private void ExportPNGCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            this.ExportPNGFile();
        }

        private void ExportPNGCanExecuteEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.isDrawn;
        }

        private void SaveCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Placeholder action: it only shows a message box and saves nothing.
            System.Windows.MessageBox.Show("Save diagram here");
        }

        private void SaveCanExecuteEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void HelpCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            Help aboutWindow = new Help();
            // ShowDialog blocks this window until the help window is closed.
            aboutWindow.ShowDialog();
        }

        private void HelpCanExecuteEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DrawCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Any exception in parsing, lookup or calculation is caught below and shown as a
            // message; a failure before PopulateChart leaves the shown chart and allData as they
            // were, although yearBools has already been refreshed.
            try
            {
                // Get YearSelection settings from checkboxes
                this.yearBools = new bool[] { chb100.IsChecked.Value, chb250.IsChecked.Value, chb475.IsChecked.Value, chb1000.IsChecked.Value, chb2500.IsChecked.Value };

                string latitude;
                string longitude;

                // Each code branch refuses databases that lack the values its calculation needs,
                // reads its own form's inputs, parses the period range with the current culture,
                // and replaces allData with a new result.
                if (this.selectedCode == Constants.CodeName.AASHTO2007)
                {
                    if ((rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(DLHName))
                    {
                        System.Windows.MessageBox.Show("DLH veritabanı PGA bilgilerini içermediği için AASHT0 2007'ye göre spektrum çizmekte kullanılamaz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Get time period and siteclass settings
                    latitude = aashto712Form.Latitude;
                    longitude = aashto712Form.Longitude;
                    int soilType = aashto712Form.SoilType;
                    double faultDistance = aashto712Form.FaultDistance;
                    double startPoint = Convert.ToDouble(txtPeriodStart.Text);
                    double endPoint = Convert.ToDouble(txtPeriodEnd.Text);
                    double alpha = TasarimSpektrum_2.Properties.Settings.Default.Alpha2007;
                    double beta = TasarimSpektrum_2.Properties.Settings.Default.Beta2007;
                    // The same PGA lookup is shared by all codes; selectedCode is passed so the
                    // lookup can choose which values to return for this code.
                    double[] pgas = Calculators.FindLargestPGAs(latitude, longitude, rbncmbDataSource.SelectedItem as PGADatabase, this.selectedCode);
                    this.allData = Calculators.CalculateAASHTO2007(soilType, pgas, faultDistance, startPoint, endPoint, alpha, beta);
                }
                else if (this.selectedCode == Constants.CodeName.AASHTO2012)
                {
                    // AASHTO 2012 needs more than PGA, so both ODTÜ 1993 and DLH are rejected
                    // here, while AASHTO 2007 rejects only DLH.
                    if ((rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(ODTU1993Name) || (rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(DLHName))
                    {
                        System.Windows.MessageBox.Show($"{(rbncmbDataSource.SelectedItem as PGADatabase).DataName} veritabanı PGA ile birlikte uzun ve kısa periyot bilgilerini içermediği için AASHT0 2012'ye göre spektrum çizmekte kullanılamaz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // A SoilType value of 5 is refused with a message that site-specific analysis
                    // is needed, before any calculation runs.
                    if (this.aashto712Form.SoilType == 5)
                    {
                        System.Windows.MessageBox.Show("F tipi zeminler için sahaya özel geoteknik inceleme ve dinamik zemin davranış analizi yapılması gereklidir.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Get time period and siteclass settings
                    latitude = aashto712Form.Latitude;
                    longitude = aashto712Form.Longitude;
                    int soilType = aashto712Form.SoilType;
                    double faultDistance = aashto712Form.FaultDistance;
                    double startPoint = Convert.ToDouble(txtPeriodStart.Text);
                    double endPoint = Convert.ToDouble(txtPeriodEnd.Text);
                    double alpha = TasarimSpektrum_2.Properties.Settings.Default.Alpha2012;
                    double beta = TasarimSpektrum_2.Properties.Settings.Default.Beta2012;
                    double[] pgas = Calculators.FindLargestPGAs(latitude, longitude, rbncmbDataSource.SelectedItem as PGADatabase, this.selectedCode);
                    this.allData = Calculators.CalculateAASHTO2012(soilType, pgas, faultDistance, startPoint, endPoint, alpha, beta);
                }
                else if (this.selectedCode == Constants.CodeName.AASHTOIsolated)
                {
                    // The isolated code uses its own form and its own Alpha and Beta settings, and
                    // also passes the damping ratio and period as the form's raw strings.
                    if ((rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(DLHName))
                    {
                        System.Windows.MessageBox.Show("DLH veritabanı PGA bilgilerini içermediği için AASHT0 2007'ye göre spektrum çizmekte kullanılamaz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Get time period and siteclass settings
                    latitude = aashtoIsolatedForm.Latitude;
                    longitude = aashtoIsolatedForm.Longitude;
                    int soilType = aashtoIsolatedForm.SoilType;
                    double faultDistance = aashtoIsolatedForm.FaultDistance;
                    double startPoint = Convert.ToDouble(txtPeriodStart.Text);
                    double endPoint = Convert.ToDouble(txtPeriodEnd.Text);
                    double alpha = TasarimSpektrum_2.Properties.Settings.Default.AlphaIso;
                    double beta = TasarimSpektrum_2.Properties.Settings.Default.BetaIso;
                    // These two values start as "5" and "0" when the isolated form is first
                    // created in btnAASHTOIsolated_Click.
                    string dampingRatio = aashtoIsolatedForm.DampingRatio;
                    string dampingPeriod = aashtoIsolatedForm.DampingPeriod;
                    double[] pgas = Calculators.FindLargestPGAs(latitude, longitude, rbncmbDataSource.SelectedItem as PGADatabase, this.selectedCode);
                    this.allData = Calculators.CalculateAASTOIsolated(soilType, pgas, faultDistance, startPoint, endPoint, alpha, beta, dampingRatio, dampingPeriod);
                }
                else if (this.selectedCode == Constants.CodeName.DLH)
                {
                    // The soil check comes before the database check, so a type 5 soil is reported
                    // even when the database would also be refused.
                    if (this.dlhForm.SoilType == 5)
                    {
                        System.Windows.MessageBox.Show("F tipi zeminler için sahaya özel geoteknik inceleme ve dinamik zemin davranış analizi yapılması gereklidir.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else if ((rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(ODTU1993Name))
                    {
                        System.Windows.MessageBox.Show("ODTÜ 1993 veritabanı uzun ve kısa periyot bilgilerini içermediği için AASHT0 2012'ye göre spektrum çizmekte kullanılamaz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    latitude = dlhForm.Latitude;
                    longitude = dlhForm.Longitude;
                    int soilType = dlhForm.SoilType;
                    double startPoint = Convert.ToDouble(txtPeriodStart.Text);
                    double endPoint = Convert.ToDouble(txtPeriodEnd.Text);
                    double[] pgas = Calculators.FindLargestPGAs(latitude, longitude, rbncmbDataSource.SelectedItem as PGADatabase, this.selectedCode);
                    // DLH takes no fault distance and no Alpha or Beta settings, unlike the AASHTO
                    // branches.
                    this.allData = Calculators.CalculateDLH(soilType, pgas, startPoint, endPoint);
                }
                else if (this.selectedCode == Constants.CodeName.Custom)
                {
                    if ((rbncmbDataSource.SelectedItem as PGADatabase).DataName.Equals(DLHName))
                    {
                        System.Windows.MessageBox.Show("DLH veritabanı PGA bilgilerini içermediği için özel spektrum çizmekte kullanılamaz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Every custom coefficient is read as text from the form and parsed with the
                    // current culture; the defaults set in btnCustom_Click use that culture's
                    // separator so they parse as written.
                    latitude = customForm.Latitude;
                    longitude = customForm.Longitude;
                    double soilCoeff = Convert.ToDouble(customForm.S);
                    double areaCoeff1 = Convert.ToDouble(customForm.X1);
                    double areaCoeff2 = Convert.ToDouble(customForm.X2);
                    double areaCoeff3 = Convert.ToDouble(customForm.X3);
                    double areaCoeff4 = Convert.ToDouble(customForm.X4);
                    double areaCoeff5 = Convert.ToDouble(customForm.X5);
                    double areaCoeff6 = Convert.ToDouble(customForm.X6);
                    double t0 = Convert.ToDouble(customForm.T0);
                    double tl = Convert.ToDouble(customForm.TL);
                    double startPoint = Convert.ToDouble(txtPeriodStart.Text);
                    double endPoint = Convert.ToDouble(txtPeriodEnd.Text);
                    double[] pgas = Calculators.FindLargestPGAs(latitude, longitude, rbncmbDataSource.SelectedItem as PGADatabase, this.selectedCode);
                    this.allData = Calculators.CalculateCustomSpectrum(pgas, startPoint, endPoint, soilCoeff, areaCoeff1, areaCoeff2, areaCoeff3, areaCoeff4, areaCoeff5, areaCoeff6, t0, tl);
                }
                else
                {
                    // DrawCanExecuteEventHandler is false for every code not handled above, so
                    // this branch normally isn't reached; it only fills the coordinates, and
                    // allData keeps its previous contents.
                    latitude = aashto712Form.Latitude;
                    longitude = aashto712Form.Longitude;
                }

                // Reached only when a branch did not return early; it rebuilds the chart from
                // allData and sets isDrawn.
                this.PopulateChart(latitude, longitude);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(string.Format("Beklenmeyen bir hata oluştu.\nHata Kodu: {0}", ex.Message), "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DrawCanExecuteEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF requeries this as the UI changes; Draw is enabled only when a supported code is
            // selected and its form reports IsReady, and EUROCODE8, None and unknown values keep
            // it disabled.
            switch (this.selectedCode)
            {
                case Constants.CodeName.None:
                    e.CanExecute = false;
                    break;
                case Constants.CodeName.AASHTO2007:
                    e.CanExecute = this.aashto712Form.IsReady;
                    break;
                case Constants.CodeName.AASHTO2012:
                    e.CanExecute = this.aashto712Form.IsReady;
                    break;
                case Constants.CodeName.AASHTOIsolated:
                    e.CanExecute = this.aashtoIsolatedForm.IsReady;
                    break;
                case Constants.CodeName.DLH:
                    e.CanExecute = this.dlhForm.IsReady;
                    break;
                case Constants.CodeName.EUROCODE8:
                    e.CanExecute = false;
                    break;
                case Constants.CodeName.Custom:
                    e.CanExecute = this.customForm.IsReady;
                    break;
                default:
                    e.CanExecute = false;
                    break;
            }
        }

        /// <summary>
        /// Builds one series per checked return period and a title from the coordinates, the code
        /// name and the selected database name. For example, with only chb475 checked, just
        /// allData[2] is charted, labelled "475 Sene". The loop pairs allData[i] with yearBools[i]
        /// and seriesNames[i], so allData must not have more entries than the five flags.
        /// </summary>
        private void PopulateChart(string latitude, string longitude)
        {
            GraphViewModel model;
            List<GraphViewModel> models = new List<GraphViewModel>();

            for (int i = 0; i < this.allData.Length; i++)
            {
                if (yearBools[i])
                {
                    model = new GraphViewModel(seriesNames[i], allData[i]);
                    models.Add(model);
                }
            }

            // The code name comes from codeNames at the numeric value of selectedCode minus one.
            string title = string.Format("{0} - {1} Mevkii Tasarım Spektrumu ({2} / {3})", latitude, longitude, codeNames[(int)this.selectedCode - 1], (rbncmbDataSource.SelectedItem as PGADatabase).DataName);
            ChartWindowModel chartModel = new ChartWindowModel(models, title);
            this.plotSpectrum.DataContext = chartModel;
            this.isDrawn = true;
        }

        /// <summary>
        /// Same series filtering as PopulateChart, but it reuses the current chart's title, so it
        /// must only run while plotSpectrum holds a ChartWindowModel; CheckBoxes_Changed ensures
        /// this by requiring isDrawn.
        /// </summary>
        private void RePopulateChart()
        {
            GraphViewModel model;
            List<GraphViewModel> models = new List<GraphViewModel>();

            for (int i = 0; i < this.allData.Length; i++)
            {
                if (yearBools[i])
                {
                    model = new GraphViewModel(seriesNames[i], allData[i]);
                    models.Add(model);
                }
            }

            string title = (this.plotSpectrum.DataContext as ChartWindowModel).Title;
            ChartWindowModel chartModel = new ChartWindowModel(models, title);
            this.plotSpectrum.DataContext = chartModel;
            this.isDrawn = true;
        }

        /// <summary>
        /// Shared by the numeric boxes of every form. It accepts text only if it parses in the
        /// current culture as a number of 0 or more, and otherwise puts back the last accepted
        /// text. Setting Text here raises TextChanged again, and that second pass sees text that
        /// already parses, so it settles.
        /// </summary>
        private void numericTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An emptied box is allowed, and clearing previousText means a following invalid
            // keystroke reverts to empty rather than to an older value.
            if (String.IsNullOrEmpty((sender as TextBox).Text))
            {
                this.previousText = "";
                return;
            }
            Double num = 0;
            string selectedDelimiter = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool isNum = Double.TryParse((sender as TextBox).Text, out num);
            // Negative numbers are rejected along with unparsable text, so a leading minus sign is
            // undone at once.
            if (isNum && num >= 0)
            {
                // Normalises the separator to the culture's one. With a comma culture, text that
                // parses and contains '.' gets each '.' replaced by ','. With a dot culture, each
                // ',' becomes '.'.
                if (selectedDelimiter == ",")
                {
                    (sender as TextBox).Text = ((sender as TextBox).Text.Replace(".", selectedDelimiter));
                }
                else
                {
                    (sender as TextBox).Text = ((sender as TextBox).Text.Replace(",", selectedDelimiter));
                }
                (sender as TextBox).Text.Trim();
                // Remembered so the next invalid edit of this box can be undone.
                this.previousText = (sender as TextBox).Text;
            }
            else
            {
                (sender as TextBox).Text = this.previousText;
            }
            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
        }

        /// <summary>
        /// previousText is shared by all boxes, so it is cleared on focus loss to stop one box's
        /// last value from being restored into the next box edited.
        /// </summary>
        private void numericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.previousText = "";
        }

        private void CheckBoxes_Changed(object sender, RoutedEventArgs e)
        {
            // Without a drawn chart there is nothing to filter; the new checkbox state is read
            // again by the next Draw anyway.
            if (this.isDrawn == true)
            {
                this.yearBools = new bool[] { chb100.IsChecked.Value, chb250.IsChecked.Value, chb475.IsChecked.Value, chb1000.IsChecked.Value, chb2500.IsChecked.Value };
                this.RePopulateChart();
            }
        }

        /// <summary>
        /// Copies the chosen menu item's label, tooltip and image onto the split button, and blanks
        /// the chart because the new code invalidates any drawn spectrum.
        /// </summary>
        private void SetSplitButton(object sender)
        {
            this.rbnSplitButton.Label = (sender as RibbonMenuItem).Header.ToString();
            this.rbnSplitButton.ToolTip = (sender as RibbonMenuItem).ToolTip;
            this.rbnSplitButton.LargeImageSource = (sender as RibbonMenuItem).ImageSource;
            this.plotSpectrum.DataContext = this.blankModel;
        }

        private void btnAASHTO2007_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the active code again does nothing, so form contents and the current chart
            // are kept.
            if (this.selectedCode != Constants.CodeName.AASHTO2007)
            {
                // Events are subscribed only when the form is created, so repeated selection never
                // attaches the numeric handlers twice.
                if (this.aashto712Form == null)
                {
                    this.aashto712Form = new AASHTO7_12();
                    this.aashto712Form.TextBoxChanged += numericTextBox_TextChanged;
                    this.aashto712Form.TextBoxLostFocus += numericTextBox_LostFocus;
                }

                // The header is set on every selection because this form is shared with AASHTO
                // 2012.
                this.aashto712Form.HeaderText = Constants.AASHTO2007Header;
                this.panelInfo.Children.Clear();
                this.panelInfo.Children.Add(this.aashto712Form);
                this.selectedCode = Constants.CodeName.AASHTO2007;

                // rbnSplitButton_Click passes its own sender here, which need not be a
                // RibbonMenuItem, so the split button is only restyled when it is one.
                if ((sender as RibbonMenuItem) != null)
                {
                    this.SetSplitButton(sender);
                }

                // Forces a new Draw before any export, since allData still holds the previous
                // code's results.
                this.isDrawn = false;
            }
        }

        private void btnAASHTO2012_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedCode != Constants.CodeName.AASHTO2012)
            {
                // Reuses the form created for AASHTO 2007 if it exists, keeping the coordinates
                // and soil values already typed there.
                if (this.aashto712Form == null)
                {
                    this.aashto712Form = new AASHTO7_12();
                    this.aashto712Form.TextBoxChanged += numericTextBox_TextChanged;
                    this.aashto712Form.TextBoxLostFocus += numericTextBox_LostFocus;
                }

                this.aashto712Form.HeaderText = Constants.AASHTO2012Header;
                this.panelInfo.Children.Clear();
                this.panelInfo.Children.Add(this.aashto712Form);
                this.selectedCode = Constants.CodeName.AASHTO2012;
                this.SetSplitButton(sender);
                this.isDrawn = false;
            }
        }

        private void btnAASHTOIsolated_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedCode != Constants.CodeName.AASHTOIsolated)
            {
                if (this.aashtoIsolatedForm == null)
                {
                    this.aashtoIsolatedForm = new AASHTOIsolated();
                    this.aashtoIsolatedForm.TextBoxChanged += numericTextBox_TextChanged;
                    this.aashtoIsolatedForm.TextBoxLostFocus += numericTextBox_LostFocus;
                    // Defaults are set only at creation; later selections keep whatever the user
                    // entered.
                    this.aashtoIsolatedForm.DampingPeriod = "0";
                    this.aashtoIsolatedForm.DampingRatio = "5";
                    this.aashtoIsolatedForm.HeaderText = "Sismik İzolasyonlu Köprüler İçin Spektrum Hesabı";
                }

                this.panelInfo.Children.Clear();
                this.panelInfo.Children.Add(this.aashtoIsolatedForm);
                this.selectedCode = Constants.CodeName.AASHTOIsolated;
                this.SetSplitButton(sender);
                this.isDrawn = false;
            }
        }

        private void btnDLH_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedCode != Constants.CodeName.DLH)
            {
                if (this.dlhForm == null)
                {
                    this.dlhForm = new DLH();
                    this.dlhForm.TextBoxChanged += numericTextBox_TextChanged;
                    this.dlhForm.TextBoxLostFocus += numericTextBox_LostFocus;
                    // The header is set once here, unlike the shared AASHTO form, because this
                    // form serves only one code.
                    this.dlhForm.HeaderText = "DLH Tasarim Spektrum Hesabı";
                }

                this.panelInfo.Children.Clear();
                this.panelInfo.Children.Add(this.dlhForm);
                this.selectedCode = Constants.CodeName.DLH;
                this.SetSplitButton(sender);
                this.isDrawn = false;
            }
        }

        private void btnCustom_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedCode != Constants.CodeName.Custom)
            {
                if (this.customForm == null)
                {
                    this.customForm = new Custom();
                    this.customForm.TextBoxChanged += numericTextBox_TextChanged;
                    this.customForm.TextBoxLostFocus += numericTextBox_LostFocus;
                    this.customForm.Title = "Özel Spektrum Hesabı";
                    string delimiter = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    this.customForm.S = $"1{delimiter}5";
                    this.customForm.X1 = $"0{delimiter}4";
                    this.customForm.X2 = $"2{delimiter}5";
                    this.customForm.X3 = $"1{delimiter}0";
                    this.customForm.X4 = $"0{delimiter}667";
                    this.customForm.X5 = $"1{delimiter}0";
                    this.customForm.X6 = $"0{delimiter}667";
                    this.customForm.T0 = $"0{delimiter}15";
                    this.customForm.TL = $"4{delimiter}0";
                }

                this.panelInfo.Children.Clear();
                this.panelInfo.Children.Add(this.customForm);
                this.selectedCode = Constants.CodeName.Custom;
                this.SetSplitButton(sender);
                this.isDrawn = false;
            }
        }

        private void btnEurocode_Click(object sender, RoutedEventArgs e)
        {
            // Only shows a message; the selected code and the form panel stay as they were.
            System.Windows.MessageBox.Show("Bu özellik henüz eklenmemiştir.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Clicking the split button body only acts when no code is chosen yet, defaulting to
        /// AASHTO 2007; otherwise the current code stays.
        /// </summary>
        private void rbnSplitButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.selectedCode == Constants.CodeName.None)
            {
                this.btnAASHTO2007_Click(sender, e);
            }
        }

        /// <summary>
        /// Renders the bound chart model as a PNG at the size in the export width and height boxes.
        /// Each size is parsed as a double and then rounded to an int by Convert.ToInt32, so
        /// "800,6" on a comma culture becomes 801. A cancelled dialog writes nothing.
        /// </summary>
        private void ExportPNGFile()
        {
            try
            {
                if (this.isDrawn)
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.DefaultExt = ".png";
                    dlg.Filter = "PNG Dosyaları (*.png)|*.png";
                    bool? result = dlg.ShowDialog();
                    if (result == true)
                    {
                        string filename = dlg.FileName;
                        ChartWindowModel chartModel = this.plotSpectrum.DataContext as ChartWindowModel;
                        // File.Create overwrites an existing file of that name; the using block
                        // closes it even if the exporter throws.
                        using (var stream = System.IO.File.Create(filename))
                        {
                            OxyPlot.Wpf.PngExporter.Export(chartModel.PlotModel, stream, Convert.ToInt32(Convert.ToDouble(this.txtExportWidth.Text)), Convert.ToInt32(Convert.ToDouble(this.txtExportHeight.Text)), OxyPlot.OxyColors.White);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as the PNG export but with OxyPlot's PDF exporter and no background colour
        /// argument.
        /// </summary>
        private void btnExportPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.isDrawn)
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.DefaultExt = ".pdf";
                    dlg.Filter = "PDF Dosyaları (*.pdf)|*.pdf";
                    bool? result = dlg.ShowDialog();
                    if (result == true)
                    {
                        string filename = dlg.FileName;
                        ChartWindowModel chartModel = this.plotSpectrum.DataContext as ChartWindowModel;
                        using (var stream = System.IO.File.Create(filename))
                        {
                            OxyPlot.PdfExporter.Export(chartModel.PlotModel, stream, Convert.ToInt32(Convert.ToDouble(this.txtExportWidth.Text)), Convert.ToInt32(Convert.ToDouble(this.txtExportHeight.Text)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as the other exports, using OxyPlot's SVG exporter with the same width and
        /// height parsing.
        /// </summary>
        private void btnExportSVG_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.isDrawn)
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.DefaultExt = ".svg";
                    dlg.Filter = "SVG Dosyaları (*.svg)|*.svg";
                    bool? result = dlg.ShowDialog();
                    if (result == true)
                    {
                        string filename = dlg.FileName;
                        ChartWindowModel chartModel = this.plotSpectrum.DataContext as ChartWindowModel;
                        using (var stream = System.IO.File.Create(filename))
                        {
                            OxyPlot.SvgExporter.Export(chartModel.PlotModel, stream, Convert.ToInt32(Convert.ToDouble(this.txtExportWidth.Text)), Convert.ToInt32(Convert.ToDouble(this.txtExportHeight.Text)), false, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copies the chart to the clipboard as an image at the export size, without asking for a
        /// file.
        /// </summary>
        private void btnExportCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.isDrawn)
                {
                    ChartWindowModel chartModel = this.plotSpectrum.DataContext as ChartWindowModel;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        OxyPlot.Wpf.PngExporter.Export(chartModel.PlotModel, stream, Convert.ToInt32(Convert.ToDouble(this.txtExportWidth.Text)), Convert.ToInt32(Convert.ToDouble(this.txtExportHeight.Text)), OxyPlot.OxyColors.White);
                        // The PNG is written to memory first and then decoded into a WPF
                        // BitmapSource, because Clipboard.SetImage takes an ImageSource.
                        // Each reader starts from the beginning of the PNG, not where the last
                        // one stopped.
                        stream.Position = 0;
                        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
                        stream.Position = 0;
                        BitmapDecoder decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        Clipboard.SetImage(decoder.Frames[0]);
                        bitmap.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes one text file per checked return period next to the chosen path. Picking
        /// "spektrum.txt" with 100 and 475 checked writes "spektrum_100 Sene.txt" and "spektrum_475
        /// Sene.txt", and no file with the chosen name itself. Numbers use the current culture's
        /// ToString, so on a comma culture a period of 0.5 is written as "0,5".
        /// </summary>
        private void ExportTxtFile()
        {
            if (this.isDrawn)
            {
                try
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                    // Set filter for file extension and default file extension 
                    dlg.DefaultExt = ".txt";
                    dlg.Filter = "Metin Dosyaları (*.txt)|*.txt";

                    // Display SaveFileDialog by calling ShowDialog method 
                    bool? result = dlg.ShowDialog();

                    // Get the selected file name 
                    if (result == true)
                    {
                        // Get selected filename
                        string filename = dlg.FileName;

                        // Indexes allData, yearBools and seriesNames together, so the same length
                        // rule as PopulateChart applies.
                        for (int i = 0; i < this.allData.Length; i++)
                        {
                            if (this.yearBools[i])
                            {
                                List<KeyValuePair<double, double>> data = this.allData[i];

                                string path = System.IO.Path.GetDirectoryName(filename);
                                string fileGroup = System.IO.Path.GetFileNameWithoutExtension(filename);
                                // Append yearname to the end of the filename
                                string fileName = fileGroup + "_" + this.seriesNames[i] + ".txt";

                                // Combine directorty, filename and extension
                                string fullRouteName = System.IO.Path.Combine(path, fileName);

                                // Write data
                                using (System.IO.StreamWriter file = new System.IO.StreamWriter(fullRouteName))
                                {
                                    // The ribbon radio buttons choose the format: period and value
                                    // separated by ';', frequency and value separated by ';', or,
                                    // if neither is checked, period and value separated by a
                                    // space.
                                    if (this.rbnRadioPeriod.IsChecked == true)
                                    {
                                        for (int j = 0; j < data.Count; j++)
                                        {
                                            file.WriteLine(data[j].Key.ToString() + ";" + data[j].Value.ToString());
                                        }
                                    }
                                    else if (this.rbnRadioFrequency.IsChecked == true)
                                    {
                                        // Frequency is 1 / period: a first point at period 0 (the
                                        // default start period "0,00") would give infinity, so
                                        // only that point is left out of frequency files.
                                        for (int j = data.Count > 0 && data[0].Key == 0 ? 1 : 0; j < data.Count; j++)
                                        {
                                            // For example, a period of 0.5 is written as frequency
                                            // 2.
                                            file.WriteLine(Math.Pow(data[j].Key, -1).ToString() + ";" + data[j].Value);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < data.Count; j++)
                                        {
                                            file.WriteLine(data[j].Key.ToString() + " " + data[j].Value.ToString());
                                        }
                                    }
                                }
                            }
                        }

                        // Shown once after all files are written; an exception on any file skips
                        // this message and shows the error instead, and files already written stay
                        // on disk.
                        System.Windows.MessageBox.Show("Kaydedildi.", "Aktarma İşlemi", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Hata:\n" + ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Prints the chart as a 693 by 520 PNG placed 30 units from the page's top-left corner.
        /// The PNG is decoded twice: once as a System.Drawing.Bitmap only to get its pixel size for
        /// the drawing rectangle, and once as a WPF image for DrawImage.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.isDrawn)
                {
                    ChartWindowModel chartModel = this.plotSpectrum.DataContext as ChartWindowModel;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        System.Windows.Controls.PrintDialog printDlg = new System.Windows.Controls.PrintDialog();
                        bool? result = printDlg.ShowDialog();
                        if (result == true)
                        {
                            // Both orientation branches currently export at the same size.
                            if (printDlg.PrintTicket.PageOrientation == System.Printing.PageOrientation.Portrait)
                            {
                                OxyPlot.Wpf.PngExporter.Export(chartModel.PlotModel, stream, 693, 520, OxyPlot.OxyColors.White);
                            }
                            else
                            {
                                OxyPlot.Wpf.PngExporter.Export(chartModel.PlotModel, stream, 693, 520, OxyPlot.OxyColors.White);
                            }
                            // Each reader must start at the beginning of the PNG.
                            stream.Position = 0;
                            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
                            stream.Position = 0;
                            BitmapDecoder decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                            ImageSource source = decoder.Frames[0];

                            DrawingVisual drawingVisual = new DrawingVisual();
                            DrawingContext drawingContext = drawingVisual.RenderOpen();
                            drawingContext.DrawImage(source, new Rect(new System.Windows.Point(30, 30), new System.Windows.Size(bitmap.Width, bitmap.Height)));
                            // The drawing context must be closed before the visual holds the image
                            // and can be printed.
                            drawingContext.Close();
                            bitmap.Dispose();

                            printDlg.PrintVisual(drawingVisual, "TasarimSpektrum2");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Startup setup that must finish before Draw can work: it seeds yearBools, isDrawn and
        /// selectedCode, fills the period boxes with the culture's separator, and loads every
        /// database. Any failure here is shown and then shuts the application down.
        /// </summary>
        private void RootWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // On first run a change log dialog owned by this window is shown before the rest
                // of the setup.
                if (TasarimSpektrum_2.Properties.Settings.Default.IsFirstRun)
                {
                    ChangeLog changeLog = new ChangeLog();
                    changeLog.Owner = this;
                    changeLog.ShowDialog();
                }

                var culture = System.Globalization.CultureInfo.CurrentCulture;
                string delimiter = culture.NumberFormat.NumberDecimalSeparator;
                this.blankModel = new ChartWindowModel();
                this.yearBools = new bool[] { chb100.IsChecked.Value, chb250.IsChecked.Value, chb475.IsChecked.Value, chb1000.IsChecked.Value, chb2500.IsChecked.Value };
                this.isDrawn = false;

                this.txtPeriodStart.Text = $"0{delimiter}00";
                this.txtPeriodEnd.Text = $"10{delimiter}00";

                this.txtPeriodStart.ToolTipTitle = "Ondalık Karakteri";
                this.txtPeriodStart.ToolTipDescription = "Sisteminizin ondalık ayracı: '" + delimiter + "'";
                this.txtPeriodEnd.ToolTipTitle = "Ondalık Karakteri";
                this.txtPeriodEnd.ToolTipDescription = "Sisteminizin ondalık ayracı: '" + delimiter + "'";

                this.selectedCode = Constants.CodeName.None;

                this.pgaDatabases = new List<PGADatabase>();

                // Each built-in database is read from a CSV resource with its display name and a
                // number passed to FileWorks.LoadPGAData, 0 to 2 here.
                Uri uri1993 = new Uri("Resources/PGAs1993.csv", UriKind.Relative);
                this.pga1993 = FileWorks.LoadPGAData(ODTU1993Name, uri1993, 0);

                Uri uriPGADLH = new Uri("Resources/PGAsDLH.csv", UriKind.Relative);
                this.pgaDLH = FileWorks.LoadPGAData(DLHName, uriPGADLH, 1);

                Uri uri110G093 = new Uri("Resources/PGAs110G093.csv", UriKind.Relative);
                this.pga110G093 = FileWorks.LoadPGAData(_110G093Name, uri110G093, 2);

                this.pgaDatabases.Add(pga1993);
                this.pgaDatabases.Add(pgaDLH);
                this.pgaDatabases.Add(pga110G093);

                // Custom databases are read from a folder under the user's local application data,
                // named by the AppDataDirectory setting, and are appended after the built-in ones.
                string appData = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TasarimSpektrum_2.Properties.Settings.Default.AppDataDirectory);
                this.pgaDatabases.AddRange(FileWorks.LoadAllCustomPGAData(appData));

                this.databases.ItemsSource = this.pgaDatabases;

                // The first entry, ODTÜ 1993, is selected by default, so SelectedItem is set
                // before any Draw.
                this.rbncmbDataSource.SelectedItem = this.pgaDatabases[0];
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure opening the About window is only reported; the main window keeps
                // running.
                About aboutWindow = new About();
                aboutWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void btnAcceleration_Click(object sender, RoutedEventArgs e)
        {
            // Owned by this window so the settings dialog stays on top of it while open.
            PGASettings PGASettingsWindow = new PGASettings();
            PGASettingsWindow.Owner = this;
            PGASettingsWindow.ShowDialog();
        }

        /// <summary>
        /// Acts only when the name is DLH's. The 250 and 1000 year checkboxes are then checked and
        /// enabled, or unchecked and disabled, to match the value. The caller always passes DLHName
        /// and uses the value to choose between the two.
        /// </summary>
        private void SetCheckBoxes(string databaseName, bool value)
        {
            if (databaseName.Equals(this.DLHName))
            {
                chb250.IsChecked = value;
                chb1000.IsChecked = value;
                chb250.IsEnabled = value;
                chb1000.IsEnabled = value;
            }
        }

        /// <summary>
        /// SelectionChanged can bubble up from other ribbon galleries, so only events whose
        /// original source is a RibbonGallery named rbncmbDataSource are handled.
        /// </summary>
        private void rbncmbDataSource_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RibbonGallery source = e.OriginalSource as RibbonGallery;
            if (source == null)
            {
                return;
            }

            switch (source.Name)
            {
                case "rbncmbDataSource":

                    // Selecting DLH unchecks and disables the 250 and 1000 year options, and any
                    // other database enables and checks them again.
                    if ((source.SelectedItem as PGADatabase).DataName.Equals(this.DLHName))
                    {
                        this.SetCheckBoxes(this.DLHName, false);
                    }
                    else
                    {
                        this.SetCheckBoxes(this.DLHName, true);
                    }

                    // A chart drawn from the old database no longer matches the selection, so it
                    // is replaced by the blank model and exports are disabled until Draw runs
                    // again.
                    if (this.isDrawn == true)
                    {
                        this.isDrawn = false;
                        this.plotSpectrum.DataContext = this.blankModel;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
