/*
 * Builds the main setup soft panel for the EVM measurement. It holds the averaging keys,
 * auto-detect, a TMCC toggle, a branch to the advanced panel and a measurement preset. The
 * constructor optionally takes the measurement object from args[0], which auto-detect uses to
 * restart acquisition. On every activation, the auto-detect key is enabled or disabled according
 * to the radio standard.
 */
using System;
using System.Text;

using System.Resources;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Presentation;
using Agilent.SA.Vsa;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.UserInterface.XP;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Tmf;
using Agilent.SA.Measurement;
using Agilent.SA.Vsa.SharedSoftkeys;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Measurement setup soft panel for the ISDB-T EVM measurement.
    /// </summary>
    public class EVMMeasSetupPanelInfo : SoftPanelInfo
    {   
        #region declarations
        private IDataDictionary m_data;
        /// <summary>
        /// This stays null when no usable measurement is passed in; OnAutoDetectClick checks for
        /// that.
        /// </summary>
        private readonly MeasurementBase m_theMeasurement;

        protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected IRotarySoftKeyInfo m_AvgMode;
        protected IImmediateActionSoftKeyInfo m_AutoDetect;
        protected IGreenSoftKeyInfo m_MeasPreset;
        protected IRotarySoftKeyInfo m_TMCCDetector;
        protected IBranchSoftKeyInfo m_Advance;
        #endregion

        #region CTORS
        /// <summary>
        ///  The class constructor.
        /// </summary>
        /// <param name="data">The instance of the data dictionary to use with this object.</param>
        public EVMMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            if (args != null && args.Length != 0 && args[0] != null)
            {
                // The as cast yields null if args[0] is not a MeasurementBase, so an argument of
                // the wrong type is ignored rather than throwing.
                m_theMeasurement = args[0] as MeasurementBase;
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Create the soft panel contexts.
            HelpContext = (int)ContextIDs.Menu_EVMMeasSetup;

            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupPanelInfo));
            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
            m_AvgMode = SoftKeyInfoFactory.CreateInstance(m_AvgMode);
            m_AutoDetect = SoftKeyInfoFactory.CreateInstance(m_AutoDetect);
            m_TMCCDetector = SoftKeyInfoFactory.CreateInstance(m_TMCCDetector);
            m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
            m_MeasPreset = SoftKeyInfoFactory.CreateInstance(m_MeasPreset);

            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.BinaryLeftRight;
            m_AvgHoldNum.LabelText1 = rm.GetString("AvgHoldNumLabelText1");
            m_AvgHoldNum.BinaryLeftText = rm.GetString("AvgHoldNumBinaryLeftText");
            m_AvgHoldNum.BinaryRightText = rm.GetString("AvgHoldNumBinaryRightText");
            m_AvgHoldNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            m_AvgHoldNum.Position = 0;
            m_AvgHoldNum.HelpContext = (int)ContextIDs.Menu_AvgHoldNum;

            m_AvgMode.ButtonStyle = RotaryStyle.Toggle;
            m_AvgMode.LabelText1 = rm.GetString("AvgModeLabelText1");
            m_AvgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            m_AvgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            m_AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            m_AvgMode.Position = 1;
            m_AvgMode.HelpContext = (int)ContextIDs.Menu_AvgMode;


            m_AutoDetect.ButtonStyle = ImmediateActionStyle.Primary;
            m_AutoDetect.LabelText1 = rm.GetString("AutoDetectLabelText1");
            m_AutoDetect.UserEnabled = true;
            m_AutoDetect.Click += new EventHandler(OnAutoDetectClick);
            m_AutoDetect.Position = 2;
            m_AutoDetect.HelpContext = (int)ContextIDs.Menu_AutoDetect;

            m_TMCCDetector.ButtonStyle = RotaryStyle.Toggle;
            m_TMCCDetector.LabelText1 = rm.GetString("TMCCStateLabelText1");
            m_TMCCDetector.AddElement("On", true);
            m_TMCCDetector.AddElement("Off", false);
            m_TMCCDetector.UserEnabled = true;
            m_TMCCDetector.Enabled = true;
            m_TMCCDetector.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TMCCState");
            m_TMCCDetector.Position = 4;

            m_Advance.ButtonStyle = BranchStyle.Primary;
            m_Advance.LabelText1 = rm.GetString("AdvanceLabelText1");
            m_Advance.UserEnabled = true;
            m_Advance.Enabled = true;
            m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupAdvancePanelInfo));
            m_Advance.Position = 5;
            m_Advance.HelpContext = (int)ContextIDs.Menu_EVMMeasSetupAdvanced;

            m_MeasPreset.ButtonStyle = GreenButtonStyle.GreenButton;
            m_MeasPreset.LabelText1 = rm.GetString("MeasPresetLabelText1");
            m_MeasPreset.Click += new EventHandler(OnMeasPresetPressed);
            m_MeasPreset.Position = 6;
            m_MeasPreset.HelpContext = (int)ContextIDs.Menu_MeasPreset;
            
            // Add soft keys to the panel.

            Add(m_AvgHoldNum);
            Add(m_AvgMode);
            Add(m_AutoDetect);
            Add(m_TMCCDetector);
            Add(m_Advance);
            Add(m_MeasPreset);

            // Set the soft panel info object properties that can be set after softkey intializaton.
            Title = rm.GetString("Title");
            

            Name = nameof(EVMMeasSetupPanelInfo);
            ActiveContext = new EventHandler(OnActiveContext);
            if (m_AvgHoldNum != null && _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value)
            {
                ActiveFunction = m_AvgHoldNum;
            }
          
        }

        #endregion

        #region Private methods
        public IBranchSoftKeyInfo AdvanceButton
        {
            get
            {
                return m_Advance;
            }
        }

        public IGreenSoftKeyInfo MeasPresetButton
        {
            get
            {
                return m_MeasPreset;
            }
        }

        /// <summary>
        /// Runs on each activation, so a change to Radio Std takes effect the next time the panel
        /// is shown. Auto-detect is disabled for TMCC and enabled for every other standard.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Disable the AutoDetect Button when radio Standard is TMCC Preset
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TMCC))
            {
                m_AutoDetect.Enabled = false;
            }
            else
            {
                m_AutoDetect.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// button prepress
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnMeasPresetPressed(object sender, EventArgs e)
        {
            // The preset runs only when AppHelpProvider.State is false and an IStateManager
            // service is available. Otherwise the press does nothing.
            if (AppHelpProvider.State == false)
            {
                IStateManager state = InstrumentServiceProvider.GetService<IStateManager>();
                if (state != null)
                {
                    state.Preset(PresetType.Measurement);
                }
            }
        }

        protected void OnAutoDetectClick(object sender, EventArgs e)
        {
            // The flag is set before the restart so that the restarted measurement sees it.
            // Without a measurement, only the flag is set.
            m_data.SafeGet<IBooleanParameter>("AutoDetectFlag").Value = true;
            if (m_theMeasurement != null)
            {
                m_theMeasurement.AbortAndRestart();
            }
        }
    }
}
