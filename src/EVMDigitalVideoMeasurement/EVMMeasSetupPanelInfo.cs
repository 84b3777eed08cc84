/*
 * Builds the measurement setup softkey panel for the EVM measurement. The keys cover the averaging
 * count and on/off toggle, the averaging mode, an auto-tune action, branches to the demodulation,
 * decode, advanced and log sub-panels, and a measurement preset. The constructor keeps the data
 * dictionary and the measurement object from its first argument before building the keys. Both
 * click handlers depend on this shared state: auto-tune writes a flag to the dictionary and
 * restarts the measurement, and preset goes through the instrument state manager.
 */
using System;
using System.Text;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using DataCore = Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    public class EVMMeasSetupPanelInfo : SoftPanelInfo
    {
        #region Member Variables

        private IDataDictionary m_data;
        
        #endregion


        #region Constructor

        public EVMMeasSetupPanelInfo(IDataDictionary data, object[] args)
            :
            base(data, args)
        {
            m_data = data;

            // Get a reference to the measurement
            if ((args != null) && (args.Length > 0) && (args[0] != null))
            {
                // The measurement is captured before InitializeComponent runs because the Log
                // branch passes it on to its sub-panel. If the first argument is not a
                // MeasurementBase, the field stays null.
                m_theMeasurement = args[0] as MeasurementBase;
            }

            InitializeComponent();
        }

        #endregion


        #region Measurement Specific Initialization

        /// <summary>
        /// Positions count within a page. The six keys added before AddPageBreak take positions 0
        /// to 5 on page one, and Log (3) and Meas Preset (5) sit on page two. The averaging key
        /// becomes the active function only when Average State is already true.
        /// </summary>
        private void InitializeComponent()
        {
            this.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetup;
            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            // Create the softkey instances using the SoftKeyInfoFactory, and not using new.
            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
            m_AvgMode = SoftKeyInfoFactory.CreateInstance(m_AvgMode);
            m_AutoTune = SoftKeyInfoFactory.CreateInstance(m_AutoTune);
            m_Demod = SoftKeyInfoFactory.CreateInstance(m_Demod);
            m_Decode = SoftKeyInfoFactory.CreateInstance(m_Decode);
            m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
            m_Log = SoftKeyInfoFactory.CreateInstance(m_Log);
            m_MeasPreset = SoftKeyInfoFactory.CreateInstance(m_MeasPreset);

            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.ToggleFunctionWithValueAndUnitsAboveUnderline;
            m_AvgHoldNum.LabelText1 = rm.GetString("AvgHoldNumLabelText1");
            m_AvgHoldNum.BinaryLeftText = rm.GetString("AvgHoldNumBinaryLeftText");
            m_AvgHoldNum.BinaryRightText = rm.GetString("AvgHoldNumBinaryRightText");
            m_AvgHoldNum.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("Average Number");
            m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            m_AvgHoldNum.Position = 0;
            m_AvgHoldNum.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupAverageNumber;

            m_AvgMode.ButtonStyle = RotaryStyle.RotaryButtonsInGroup;
            m_AvgMode.LabelText1 = rm.GetString("AvgModeLabelText1");
            m_AvgMode.AddElement("Exp", DataCore.ExpRepeatParameter.ExpRepeat.Exp);
            m_AvgMode.AddElement("Repeat", DataCore.ExpRepeatParameter.ExpRepeat.Repeat);
            m_AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            m_AvgMode.Position = 1;
            m_AvgMode.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupAvergeMode;

            m_AutoTune.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_AutoTune.LabelText1 = rm.GetString("AutoTuneLabelText1");
            m_AutoTune.Click = new EventHandler(OnAutoTuneClick);
            m_AutoTune.Position = 2;
            m_AutoTune.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupAutoTune;

            m_Demod.ButtonStyle = BranchStyle.NoArrow;
            m_Demod.LabelText1 = rm.GetString("DemodLabelText1");
            m_Demod.Enabled = true;
            m_Demod.UserEnabled = false;
            m_Demod.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupDemodPanelInfo));
            m_Demod.Position = 3;
            m_Demod.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupDemodulation;

            m_Decode.ButtonStyle = BranchStyle.NoArrow;
            m_Decode.LabelText1 = rm.GetString("DecodeLabelText1");
            m_Decode.Enabled = true;
            m_Decode.UserEnabled = false;
            m_Decode.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupDecodePanelInfo));
            m_Decode.Position = 4;
            m_Decode.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupDecode;

            m_Advance.ButtonStyle = BranchStyle.NoArrow;
            m_Advance.LabelText1 = rm.GetString("AdvanceLabelText1");
            m_Advance.UserEnabled = true;
            m_Advance.Enabled = true;
            m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupAdvancePanelInfo));
            m_Advance.Position = 5;
            m_Advance.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupAdvanced;

            m_Log.ButtonStyle = BranchStyle.NoArrow;
            m_Log.LabelText1 = rm.GetString("LogLabelText1");
            m_Log.UserEnabled = true;
            m_Log.Enabled = true;
            m_Log.Visible = true;
            m_Log.UserEnabled = false;
            m_Log.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupLogPanelInfo), new object[] { m_theMeasurement });
            m_Log.Position = 3;
            m_Log.HelpContext = (int)EnumAppHelpUrlMap.EVMMeasurementSetupEVMLogarithmic;

            m_MeasPreset.ButtonStyle = GreenButtonStyle.NoArrow;
            m_MeasPreset.LabelText1 = rm.GetString("MeasPresetLabelText1");
            m_MeasPreset.Click = new EventHandler(OnMeasPresetPressed);
            m_MeasPreset.Position = 5;
            m_MeasPreset.HelpContext = (int)EnumAppHelpUrlMap.MeasurementPreset;

            //Add the controls to the panel
            Add(m_AvgHoldNum);
            Add(m_AvgMode);
            Add(m_AutoTune);
            Add(m_Demod);
            Add(m_Decode);
            Add(m_Advance);

            AddPageBreak();

            Add(m_Log);
            Add(m_MeasPreset);

            // Set the panel title
            Title = rm.GetString("Title");
            Name = "EVMMeasSetupPanelInfo";

            if (m_AvgHoldNum != null)
            {
                if (_dataDictionary.SafeGet<IBooleanParameter>("Average State").Value)
                {
                    ActiveFunction = m_AvgHoldNum;
                }
            }
            
        }


        #endregion


        #region Measurement Specific Softkeys

        public IBranchSoftKeyInfo AdvanceButton { get { return m_Advance; } }
        public IGreenSoftKeyInfo MeasPresetButton { get { return m_MeasPreset; } }

        // event handler for the soft key.
        private void OnMeasPresetPressed(object sender, EventArgs e)
        {
            // The preset is skipped while AppHelpProvider.State is true, so the press then changes
            // nothing.
            if (!AppHelpProvider.State)
            {
                // If no state manager service is registered, the press does nothing.
                Agilent.SA.InstInterfaces.IStateManager sm = InstrumentServiceProvider.GetService<IStateManager>();
                if (sm != null)
                    ((Agilent.SA.Serialize.ISaveRecall)sm).Preset(PresetType.Measurement);
            }
        }

        protected void OnAutoTuneClick(object sender, EventArgs e)
        {
            // The flag is set before the restart, so it is already true when the measurement runs
            // again.
            m_data.SafeGet<IBooleanParameter>("AutoTuneFlag").Value = true;
            m_theMeasurement.AbortAndRestart();
        }

        #endregion


        #region Measurement Specific Data Room

        /// <summary>
        /// Readonly and assigned only in the constructor.
        /// </summary>
        private readonly MeasurementBase m_theMeasurement;

        #endregion


        #region Member Variables

        private IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        private IRotarySoftKeyInfo m_AvgMode;
        private IImmediateActionSoftKeyInfo m_AutoTune;
        private IBranchSoftKeyInfo m_Demod;
        private IBranchSoftKeyInfo m_Decode;
        private IBranchSoftKeyInfo m_Advance;
        private IBranchSoftKeyInfo m_Log;
        private IGreenSoftKeyInfo m_MeasPreset;

        #endregion

    }
}
