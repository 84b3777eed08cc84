using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary>A panel for the soft panel information of sweepControl</summary>
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>Measurment for monitor Spectrum </summary>
        private MonitorSpectrumMeasurement m_meas;

        /// <summary>ImmediateAction for clearing signal list </summary>
        protected IImmediateActionSoftKeyInfo m_clrList;

        /// <summary>
        /// Constructor to create a SoftPanelInfo connect to the dataDictionary
        /// </summary>
        /// <param name="data">dataDictionary</param>
        /// <param name="args">the object args, contain the measurement</param>
        public SweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            HelpContext = 47621;
            if ((args != null) && (args.Length >= 1))
            {
                m_meas = ((MonitorSpectrumMeasurement)args[0]);
            }

            InitializePanel();
        }

        /// <summary>
        /// private method to initialize the panel
        /// </summary>
        private void InitializePanel()
        {
            m_clrList = SoftKeyInfoFactory.CreateInstance(m_clrList);

            m_clrList.ButtonStyle = ImmediateActionStyle.Light;
            m_clrList.SetMultilineLabels(SoftpanelResources.ClearListAndRestart);
            // Assignment, not +=, so this is the only click handler on the key.
            m_clrList.Click = new EventHandler(OnClrListClick);
            m_clrList.Position = 3;
            m_clrList.HelpContext = 47622;

            Add(m_clrList);
            Title = SoftpanelResources.SweepControl;
            Name = "SweepControlPanel";
        }

        /// <summary>
        /// Method to handle the event for the m_clrList click
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnClrListClick(Object sender, EventArgs e)
        {
            string title = "Clear List And Restart";
            string message = "This will delete all data from the signal list before restart.\n\nAre you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to abort.";
            System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            // When the list is empty, no confirmation is shown and the restart goes ahead at once.
            IIntParameter numberOfSignal = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // The short-circuit means the dialog is shown only when there are signals to lose;
            // only Cancel stops the clear.
            if ((numberOfSignal.Value > 0) &&
                (System.Windows.Forms.MessageBox.Show(message, title, buttons, System.Windows.Forms.MessageBoxIcon.Warning) ==
                System.Windows.Forms.DialogResult.Cancel))
            {
                return;
            }

            // Uses m_meas, which stays null when args are missing.
            m_meas.ClearListAndRestart();
        }
    }
}
