/*
 * Builds the advanced setup soft panel for the EVM measurement. Each softkey is bound to a
 * parameter in the data dictionary. Six keys fill the first page, then a page break puts the FFT
 * start position and phase noise branches on a second page. The IF gain and phase noise readbacks
 * are refreshed each time the panel becomes active. While events are connected, they are also
 * refreshed whenever their parameters change. The readback handlers dereference softkeys created
 * in InitializeComponent, so they are wired only after it runs.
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

using Agilent.SA.InstInterfaces;
using Agilent.SA.Tmf;
using Agilent.SA.Measurement;
using Agilent.SA.Vsa.SharedSoftkeys;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Advanced measurement setup soft panel for the ISDB-T EVM measurement.
    /// </summary>
    public class EVMMeasSetupAdvancePanelInfo : SoftPanelInfo
    {
        #region declarations

        private IDataDictionary m_data;
        private Keysight.SA.Data.IIntParameter m_phNoiseOpt;
        protected IRotarySoftKeyInfo m_MirrorSpecFlag;
        protected IActiveFunctionSoftKeyInfo m_ClockRate;
        protected IActiveFunctionSoftKeyInfo m_NumDemodSymbols;
        protected IRotarySoftKeyInfo m_OutofBandFilteringFlag;
        protected IRotarySoftKeyInfo m_EqualizationFlag;
        protected IAutoOneOfNSoftKeyInfo m_IFGain;
        protected IOneOfNBranchSoftKeyInfo m_FFTStartPos;
        protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;

        #endregion

        #region CTORS

        /// <summary>
        ///  The class constructor.
        /// </summary>
        /// <param name="data">The instance of the data dictionary to use with this object.</param>
        public EVMMeasSetupAdvancePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            // This reference is cached before InitializeComponent so that ConnectEvents and
            // DisconnectEvents can subscribe to and unsubscribe from the same parameter object.
            m_phNoiseOpt = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Phase Noise Opt");
            InitializeComponent();
            // Both handlers write to softkeys that InitializeComponent creates, so they are
            // registered after it. Running them on activation updates readbacks that may have
            // changed while the panel was hidden.
            ActiveContext += new EventHandler(UpdatePhaseReadback);
            ActiveContext += new EventHandler(UpdateIFGainReadback);
        }

        private void InitializeComponent()
        {
            // Create the soft panel contexts.
            HelpContext = (int)ContextIDs.Menu_EVMMeasSetupAdvanced;

            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));
            m_MirrorSpecFlag = SoftKeyInfoFactory.CreateInstance(m_MirrorSpecFlag);
            m_ClockRate = SoftKeyInfoFactory.CreateInstance(m_ClockRate);
            m_NumDemodSymbols = SoftKeyInfoFactory.CreateInstance(m_NumDemodSymbols);
            m_OutofBandFilteringFlag = SoftKeyInfoFactory.CreateInstance(m_OutofBandFilteringFlag);
            m_EqualizationFlag = SoftKeyInfoFactory.CreateInstance(m_EqualizationFlag);
            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
            m_FFTStartPos = SoftKeyInfoFactory.CreateInstance(m_FFTStartPos);


            m_MirrorSpecFlag.ButtonStyle = RotaryStyle.Toggle;
            m_MirrorSpecFlag.LabelText1 = rm.GetString("MirrorSpecFlagLabelText1");
            m_MirrorSpecFlag.AddElement("Normal", SpectrumEnum.Normal);
            m_MirrorSpecFlag.AddElement("Invert", SpectrumEnum.Invert);
            m_MirrorSpecFlag.UserEnabled = true;
            m_MirrorSpecFlag.Enabled = true;
            m_MirrorSpecFlag.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MirrorSpectrum");
            m_MirrorSpecFlag.Position = 0;
            m_MirrorSpecFlag.HelpContext = (int)ContextIDs.Menu_MirrorSpecFlag;

            m_ClockRate.ButtonStyle = ActiveFunctionStyle.BinaryLeftRightAutoMan;
            m_ClockRate.LabelText1 = rm.GetString("ClockRateLabelText1");
            m_ClockRate.BinaryLeftText = rm.GetString("ClockRateBinaryLeftText");
            m_ClockRate.BinaryRightText = rm.GetString("ClockRateBinaryRightText");
            m_ClockRate.Enabled = true;
            m_ClockRate.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("ClockRate");
            m_ClockRate.SelectedBooleanParameter =_dataDictionary.SafeGet<IBooleanParameter>("ClockRateeState");
            m_ClockRate.Position = 1;
            m_ClockRate.HelpContext = (int)ContextIDs.Menu_ClockRate;

            m_NumDemodSymbols.ButtonStyle = ActiveFunctionStyle.Simple;
            m_NumDemodSymbols.LabelText1 = rm.GetString("NumDemodSymbolsLabelText1");
            m_NumDemodSymbols.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("NumDemodSymbols");
            m_NumDemodSymbols.Position = 2;
            m_NumDemodSymbols.HelpContext = (int)ContextIDs.Menu_NumDemodSymbols;

            m_OutofBandFilteringFlag.ButtonStyle = RotaryStyle.TwoInternalKeys;
            m_OutofBandFilteringFlag.LabelText1 = rm.GetString("OutofBandFilteringFlagLabelText1");
            m_OutofBandFilteringFlag.LabelText2 = rm.GetString("OutofBandFilteringFlagLabelText2");
            m_OutofBandFilteringFlag.AddElement("On", true);
            m_OutofBandFilteringFlag.AddElement("Off", false);
            m_OutofBandFilteringFlag.UserEnabled = true;
            m_OutofBandFilteringFlag.Enabled = true;
            m_OutofBandFilteringFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
            m_OutofBandFilteringFlag.Position = 3;
            m_OutofBandFilteringFlag.HelpContext = (int)ContextIDs.Menu_OutofBandFilteringFlag;

            m_EqualizationFlag.ButtonStyle = RotaryStyle.Toggle;
            m_EqualizationFlag.LabelText1 = rm.GetString("EqualizationFlagLabelText1");
            m_EqualizationFlag.AddElement("On", true);
            m_EqualizationFlag.AddElement("Off", false);
            m_EqualizationFlag.UserEnabled = true;
            m_EqualizationFlag.Enabled = true;
            m_EqualizationFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
            m_EqualizationFlag.Position = 4;
            m_EqualizationFlag.HelpContext = (int)ContextIDs.Menu_EqualizationFlag;

            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
            m_IFGain.ButtonStyle = BranchStyle.Auto;
            m_IFGain.LabelText1 = rm.GetString("IFGainLabelText1");
            m_IFGain.Readback1 = GetReadbackText("IFGain");
            m_IFGain.Visible = true;
            m_IFGain.Enabled = true;
            m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainPanel_Activated));
            m_IFGain.Position = 5;
            m_IFGain.HelpContext = (int)ContextIDs.Menu_IFGain;

            m_FFTStartPos.ButtonStyle = OneOfNBranchStyle.TwoChoices;
            m_FFTStartPos.LabelText1 = rm.GetString("FFTStartPosLabelText1");
            m_FFTStartPos.LabelText2 = rm.GetString("FFTStartPosLabelText2");
            m_FFTStartPos.UserEnabled = true;
            m_FFTStartPos.BranchContext = new SoftPanelActivationInfo(typeof(FFTStartPosPanelInfo));
            m_FFTStartPos.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("FFTStartPos");
            m_FFTStartPos.Position = 1;
            m_FFTStartPos.HelpContext = (int)ContextIDs.Menu_FFTStartPos;

            // PhNoiseOpt softkey and dependencies
            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Primary;
            m_PhNoiseOptButton.HelpContext = (int)ContextIDs.Menu_PhNoiseOptSetting;
            m_PhNoiseOptButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = nameof(m_PhNoiseOptButton);
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                (int)ContextIDs.Menu_PhNoiseOptSetting,
                (int)ContextIDs.Menu_PhNoiseOptSetting,
                (int)ContextIDs.Menu_PhNoiseOptSetting,
                (int)ContextIDs.Menu_PhNoiseOptSetting,
                (int)ContextIDs.Menu_PhNoiseOptSetting);
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Position = 2;
            m_PhNoiseOptButton.Enabled = true;
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;

            Add(m_MirrorSpecFlag);
            Add(m_ClockRate);
            Add(m_NumDemodSymbols);
            Add(m_OutofBandFilteringFlag);
            Add(m_EqualizationFlag);
            Add(m_IFGain);
            AddPageBreak();
            Add(m_FFTStartPos);
            Add(m_PhNoiseOptButton);

            // Set the soft panel info object properties that can be set after softkey intializaton.
            Title = rm.GetString("Title");
            Name = nameof(EVMMeasSetupAdvancePanelInfo);
            if (m_ClockRate != null)
            {
                ActiveFunction = m_ClockRate;
            }
        }

        #endregion

        protected override void ConnectEvents() {
            base.ConnectEvents();
            // Subscribing here keeps the readbacks current while the panel is connected.
            // DisconnectEvents removes the handlers with new delegates, which works because C#
            // delegate removal matches by target and method.
            m_phNoiseOpt.AfterValueChanged += new EventHandler(UpdatePhaseReadback);
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged += new EventHandler(UpdateIFGainReadback);
        }

        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            m_phNoiseOpt.AfterValueChanged -= new EventHandler(UpdatePhaseReadback);
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged -= new EventHandler(UpdateIFGainReadback);
        }

        /// <summary>
        /// Sets the help contexts on the IF gain branch panel when it activates. A sender that is
        /// not an IfGainPanelInfo makes the cast yield null, and nothing is changed.
        /// </summary>
        private void OnIfGainPanel_Activated(object sender, EventArgs ea)
        {
            IfGainPanelInfo panel = sender as IfGainPanelInfo;
            if (panel != null) {
                panel.HelpContext = (int)ContextIDs.Menu_IFGain;
                panel.IfGainAuto.HelpContext = (int)ContextIDs.Menu_IfGainAuto;
                panel.HighGain.HelpContext = (int)ContextIDs.Menu_IfGainHi;
                panel.LowGain.HelpContext = (int)ContextIDs.Menu_IfGainHi;
            }
        }

        /// <summary>
        /// Reads the boolean parameter named by the argument and maps true to "High Gain" and false
        /// to "Low Gain". For example, if "IFGain" is true, Readback1 shows "High Gain".
        /// </summary>
        private string GetReadbackText(string IFGain)
        {
            string returnText;
            if (_dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value)
                returnText = "High Gain";
            else
                returnText = "Low Gain";
            return returnText;
        }

        private void UpdateIFGainReadback(object sender, EventArgs args)
        {
            m_IFGain.Readback1 = GetReadbackText("IFGain");
        }

        /// <summary>
        /// Maps the integer option to a localized readback: 1 gives close-in, 2 gives wide offset,
        /// and 3 gives fast tuning. Any other value keeps the close-in text set before the switch.
        /// </summary>
        private void UpdatePhaseReadback(object sender, EventArgs args) {
            var data = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Phase Noise Opt");
            var radioText = SA.Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_CloseIn;
            switch (data.Value) {
                case 1://Close-in
                    radioText = SA.Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case 2://WideOffset
                    radioText = SA.Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case 3://FastTuning
                    radioText = SA.Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
            }			
            m_PhNoiseOptButton.Readback1 = radioText;
        } 
    }
}
