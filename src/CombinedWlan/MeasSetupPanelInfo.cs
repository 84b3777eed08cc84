/*
 * Builds the "Meas Setup" soft panel for the combined WLAN measurement. Branch keys lead to the
 * capture, Tx power and Tx output spectrum setup panels, and a momentary green key presets the
 * measurement. The measurement arrives as the first element of constructorArgs and is stored in
 * _theMeas before InitializeMeasSetupPanel runs, so the click handlers wired there can reach it.
 * Each key is created through the factory, configured and added to the panel, and the panel's name
 * and title are set last.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedWlan
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region constructor stuff
        /// <summary>
        /// constructor
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // A direct cast: an empty array throws IndexOutOfRangeException and an object of
            // another type throws InvalidCastException. A null element is stored as null, which
            // OnMeasPresetClick tolerates.
            this._theMeas = (MeasurementBase)constructorArgs[0];
            InitializeMeasSetupPanel();
        }

        void OnMeasPresetClick(object sender, EventArgs e)
        {
            // If the measurement was passed as null, a click does nothing.
            if (this._theMeas != null)
            {
                this._theMeas.Preset();
            }
        }

        /// <summary>
        /// Unlike OnMeasPresetClick, there is no null check here. The stored measurement must be a
        /// WlanCombinedMeasurement, or the cast throws.
        /// </summary>
        void OnPresetMaskClick(object sender, EventArgs e)
        {
            ((WlanCombinedMeasurement)this._theMeas).FirePresetMask();
        }

        void InitializeMeasSetupPanel()
        {
            #region Create Softkeys

            m_captureButton = SoftKeyInfoFactory.CreateInstance(m_captureButton);
            m_txPowerButton = SoftKeyInfoFactory.CreateInstance(m_txPowerButton);
            m_txOutputButton = SoftKeyInfoFactory.CreateInstance(m_txOutputButton);
            m_modAccuracyButton = SoftKeyInfoFactory.CreateInstance(m_modAccuracyButton);
            m_measPresetButton = SoftKeyInfoFactory.CreateInstance(m_measPresetButton);
            

            #endregion Create Softkeys

            #region Configure Softkeys

            m_captureButton.ButtonStyle = BranchStyle.Plain;
            m_captureButton.HelpContext = -1;
            m_captureButton.Name = "m_captureButton";
            m_captureButton.LabelText1 = "Capture Steup";
            m_captureButton.UserEnabled = false;
            // Records the panel type this key branches to; the Tx power and Tx output keys below
            // do the same with their own panel types.
            m_captureButton.BranchContext = new SoftPanelActivationInfo(typeof(CaptureSetupPanelInfo));

            m_txPowerButton.ButtonStyle = BranchStyle.MultipleLines;
            m_txPowerButton.HelpContext = -1;
            m_txPowerButton.Name = "m_txPowerButton";
            m_txPowerButton.LabelText1 = "Tx Power";
            m_txPowerButton.LabelText2 = "Setup";
            m_txPowerButton.UserEnabled = false;
            m_txPowerButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerPanelInfo));

            m_txOutputButton.ButtonStyle = BranchStyle.MultipleLines;
            m_txOutputButton.HelpContext = -1;
            m_txOutputButton.Name = "m_txOutputButton";
            m_txOutputButton.LabelText1 = "Tx Output";
            m_txOutputButton.LabelText2 = "Spectrum Setup";
            m_txOutputButton.UserEnabled = false;
            m_txOutputButton.BranchContext = new SoftPanelActivationInfo(typeof(TxOutputSpecMaskPanelInfo));

            m_modAccuracyButton.ButtonStyle = BranchStyle.MultipleLines;
            m_modAccuracyButton.HelpContext = -1;
            m_modAccuracyButton.Name = "m_modAccuracyButton";
            m_modAccuracyButton.LabelText1 = "Mod Accuracy";
            m_modAccuracyButton.LabelText2 = "Setup";
            m_modAccuracyButton.UserEnabled = false;

            m_measPresetButton.ButtonStyle = GreenButtonStyle.Momentary;
            m_measPresetButton.HelpContext = -1;
            m_measPresetButton.KeyState = SoftKeyStates.Normal;
            m_measPresetButton.Name = "m_measPresetButton";
            m_measPresetButton.UserEnabled = false;
            m_measPresetButton.LabelText1 = "Meas Preset";
            // Subscribed once during construction and never removed in this class, so this handler
            // does not follow ConnectEvents or DisconnectEvents.
            m_measPresetButton.Click += new EventHandler(OnMeasPresetClick);

            #endregion Configure Softkeys

            // Add softkeys to panel.
            #region Add Softkeys
            this.Add(m_captureButton);
            this.Add(m_txPowerButton);
            this.Add(m_txOutputButton);
            this.Add(m_modAccuracyButton);
            this.Add(m_measPresetButton);
            #endregion Add Softkeys

            
            // Final panel initialization
            #region Final Initialization

            this.Name = "MeasSetupPanel";
            this.Title = "Meas Setup";

            #endregion Final Initialization
        }

        /// <summary>
        /// Both overrides only forward to the base class, so any handler added in ConnectEvents
        /// needs a matching removal in DisconnectEvents.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();            
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }
        #endregion constructor stuff

        #region local variables
        IBranchSoftKeyInfo m_captureButton;
        IBranchSoftKeyInfo m_txPowerButton;
        IBranchSoftKeyInfo m_txOutputButton;
        IBranchSoftKeyInfo m_modAccuracyButton;
        IGreenSoftKeyInfo m_measPresetButton;
        /// <summary>
        /// Set once in the constructor and read by both click handlers.
        /// </summary>
        MeasurementBase _theMeas;

        #endregion local variables
    }
}
