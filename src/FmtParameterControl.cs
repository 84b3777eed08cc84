/*
 * A WPF user control whose code-behind hands every focus and click event to one FmtViewModel. The
 * constructor stores that view model and also sets it as the DataContext, so the XAML bindings and
 * the handlers both work on the same object. GotFocus handlers call one of the view model's
 * Activate methods to pick a panel, and button handlers call its mask-editing operations, passing
 * the RoutedEventArgs on where a call takes it.
 */
using System.Windows;
using System.Windows.Controls;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Interaction logic for FmtParameterControl.xaml
    /// </summary>
    public partial class FmtParameterControl : UserControl
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; every handler below calls through it,
        /// so it must not be null when an event fires.
        /// </summary>
        FmtViewModel m_fmtViewModel;

    /// <summary>
    /// Default constructor for the user control.
    /// </summary>

        public FmtParameterControl(FmtViewModel fmtViewModel)
        {
            m_fmtViewModel = fmtViewModel;
            // The field is assigned before InitializeComponent, so it is already set if a wired
            // handler runs while the XAML tree is built.
            InitializeComponent();

            // Set after InitializeComponent, so the bindings declared in the XAML resolve against
            // the view model passed to the constructor.
            this.DataContext = m_fmtViewModel;
        }

        private void MaskTypeComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateFmtTriggerPanel(true);
        }

        private void XOffsetTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The X and Y offset boxes share ActivateOffsetPanel, and only the flag differs: false
            // here, true for Y.
            m_fmtViewModel.ActivateOffsetPanel(false);
        }

        private void YOffsetTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateOffsetPanel(true);

        }

        private void OffsetButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ApplyOffsets();

        }

        private void TriggerCriteriaComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerCriteriaPanel();

        }

        private void TriggerMaskComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerMaskPanel();

        }
        private void TriggerDelayTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The delay text box passes true, while the delay check box and the
            // acquisitions-per-trigger box below pass false to the same method.
            m_fmtViewModel.ActivateTriggerSetupPanel(true);

        }

        private void TriggerDelayCheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerSetupPanel(false);
        }

        private void AcqsPerTriggerTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerSetupPanel(false);
        }

        private void TriggerComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerPanel();
        }

        private void TimeCriteriaComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTimeCriteriaPanel();
        }

        private void Time1TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerSetupPanelforTime1();
        }

        private void Time2TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateTriggerSetupPanelforTime2();
        }

        private void AddPointButton_Click(object sender, RoutedEventArgs e)
        {
            // The add, delete, build, import and export handlers pass the routed event arguments
            // on unchanged.
            m_fmtViewModel.AddPoint(e);
        }

        private void NewMaskButton_Click(object sender, RoutedEventArgs e)
        {
            // New, delete and delete-all all pass true as their first argument, together with the
            // event arguments.
            m_fmtViewModel.NewMask(true, e);
        }

        private void DeletePointButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.DeletePoint(e);
        }
        private void MaskPointsTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The mask points box, mask name box and both relative check boxes all activate the
            // same mask setup panel.
            m_fmtViewModel.ActivateMaskSetupPanel();
        }

        private void BuildFromTraceButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.BuildMaskFromTrace(e);
        }

        private void ImportMaskButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ImportTraceFromFile(e);
        }

        private void ExportMaskButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ExportTraceFromFile(e);
        }

        private void MaskNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateMaskSetupPanel();
        }

        private void XRelativeCheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateMaskSetupPanel();
        }

        private void YRelativeCheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.ActivateMaskSetupPanel();
        }

        private void DeleteMaskButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.DeleteMask(true, e);
        }

        private void DeleteAllMaskButton_Click(object sender, RoutedEventArgs e)
        {
            m_fmtViewModel.DeleteAllMasks(true, e);
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // The only handler that ends the editor; it takes no arguments.
            m_fmtViewModel.ExitEditor();
        }

    }

}
