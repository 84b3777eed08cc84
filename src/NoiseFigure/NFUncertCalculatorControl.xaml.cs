/*
 * Hosts the uncertainty calculator view, binds it to the supplied view model, and opens hyperlink
 * targets in an external process.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Interaction logic for NFUncertCalculatorControl.xaml
    /// </summary>
    public partial class NFUncertCalculatorControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        public NFUncertCalculatorControl(NFUncertCalculatorViewModel viewModel)
        {
            // Set before InitializeComponent so bindings created while the markup loads resolve
            // against the view model immediately.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void OnlineCalcHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starting the process on a separate task keeps the UI thread from waiting on the
            // launch.
            Task navTask = new Task(() => StartBrowserProcess(e));
            navTask.Start();
        }

        private void StartBrowserProcess(RequestNavigateEventArgs e)
        {
            // Any launch failure is swallowed, and Handled is set only when Process.Start returns
            // without throwing.
            try
            {
                Process.Start(e.Uri.ToString());
                e.Handled = true;
            }
            catch (Exception) { }

        }
    }
}
