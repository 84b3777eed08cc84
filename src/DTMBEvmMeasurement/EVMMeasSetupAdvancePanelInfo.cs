/*
 * Builds the advanced EVM setup panel: rotary and active-function keys bound to dictionary
 * parameters, split over two pages by AddPageBreak, plus a branch key that opens the phase-noise
 * optimization panel. The constructor caches the dictionary and the "Phase Noise Opt" parameter,
 * runs InitializeComponent, then attaches UpdatePhaseReadback to ActiveContext. ConnectEvents and
 * DisconnectEvents also hook that readback to the parameter's AfterValueChanged, so it refreshes
 * both on activation and on value change. OnActiveContext and OnEqualizationClick decide when the
 * Accuracy and PN phase-change keys are enabled from Mode, EqualizationFlag and Header Type.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkUtil;
using Agilent.SA.MeasCore;
using Agilent.SA.Measurements;
using Keysight.SA.Data.Rfconn;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.DataLib;
using Agilent.SA.Serialize;
using Agilent.SA.Interop;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	public class EVMMeasSetupAdvancePanelInfo : SoftPanelInfo
	{
		#region Member Variables
		IDataDictionary m_data;
        #endregion

        #region Variable declaration
        IIntParameter m_phNoiseOpt;

        protected Agilent.SA.Application.IRotarySoftKeyInfo  m_EVMRef;
		protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo  m_MERLimit;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_EqualizationFlag;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_PNPhaseChangeFlag;
		protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo  m_SymbolRate;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_MirrorSpecFlag;
		protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo  m_NumDemodSymbols;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_SIRef;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_Accuracy;
		protected Agilent.SA.Application.IRotarySoftKeyInfo  m_OutofBandFilteringFlag;
		protected Agilent.SA.Application.IAutoOneOfNSoftKeyInfo m_IFGain;
        protected Agilent.SA.Application.IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;
		#endregion

		#region Constructor
		public EVMMeasSetupAdvancePanelInfo(IDataDictionary data)
			: base(data)
		{
			m_data = data;
			// Cached so ConnectEvents and DisconnectEvents subscribe and unsubscribe on the same
			// parameter object.
			m_phNoiseOpt = m_data.SafeGet<IIntParameter>("Phase Noise Opt");
			this.InitializeComponent();
			// Must come after InitializeComponent, because that method assigns ActiveContext with
			// "=", which would discard a handler added earlier.
			this.ActiveContext += this.UpdatePhaseReadback;
		}
		#endregion

		#region Methods
		private void InitializeComponent()
		{
			ResourceManager resourceManager = new ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));
			this.HelpContext = 30952;
			m_EVMRef = SoftKeyInfoFactory.CreateInstance( m_EVMRef ); 
			m_MERLimit = SoftKeyInfoFactory.CreateInstance( m_MERLimit ); 
			m_EqualizationFlag = SoftKeyInfoFactory.CreateInstance( m_EqualizationFlag ); 
			m_PNPhaseChangeFlag = SoftKeyInfoFactory.CreateInstance( m_PNPhaseChangeFlag ); 
			m_SymbolRate = SoftKeyInfoFactory.CreateInstance( m_SymbolRate ); 
			m_MirrorSpecFlag = SoftKeyInfoFactory.CreateInstance( m_MirrorSpecFlag ); 
			m_NumDemodSymbols = SoftKeyInfoFactory.CreateInstance( m_NumDemodSymbols ); 
			m_SIRef = SoftKeyInfoFactory.CreateInstance( m_SIRef ); 
			m_Accuracy = SoftKeyInfoFactory.CreateInstance( m_Accuracy ); 
			m_OutofBandFilteringFlag = SoftKeyInfoFactory.CreateInstance( m_OutofBandFilteringFlag ); 
            m_IFGain = SoftKeyInfoFactory.CreateInstance( m_IFGain );

			// 
			// m_EVMRef
			// 
			m_EVMRef.ButtonStyle = RotaryStyle.Enumerated;
			m_EVMRef.LabelText1 = resourceManager.GetString("EVMRefLabelText1");
			m_EVMRef.AddElement("RMS", EVMRefEnum.RMS);
			m_EVMRef.AddElement("Max", EVMRefEnum.Max);
			m_EVMRef.UserEnabled = true;
			m_EVMRef.Enabled = true;
			m_EVMRef.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("EVMRef");
			m_EVMRef.Position = 0;
			m_EVMRef.HelpContext = 30953;
			// 
			// m_MERLimit
			// 
			m_MERLimit.ButtonStyle = ActiveFunctionStyle.Percent;
			m_MERLimit.LabelText1 = resourceManager.GetString("MERLimitLabelText1");
			m_MERLimit.BinaryLeftText = resourceManager.GetString("MERLimitBinaryLeftText");
			m_MERLimit.BinaryRightText = resourceManager.GetString("MERLimitBinaryRightText");
			m_MERLimit.UserEnabled = true;
			m_MERLimit.Enabled = true;
			m_MERLimit.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("MERLimit");
			m_MERLimit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MERLimitState");
			m_MERLimit.Position = 0;
			m_MERLimit.HelpContext = 31009; 
			// 
			// m_EqualizationFlag
			// 
			m_EqualizationFlag.ButtonStyle = RotaryStyle.Enumerated;
			m_EqualizationFlag.LabelText1 = resourceManager.GetString("EqualizationFlagLabelText1");
			m_EqualizationFlag.AddElement("On", true);
			m_EqualizationFlag.AddElement("Off", false);
			m_EqualizationFlag.UserEnabled = true;
			m_EqualizationFlag.Enabled = true;
			m_EqualizationFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("EqualizationFlag");
			m_EqualizationFlag.Click = this.OnEqualizationClick;
			m_EqualizationFlag.Position = 1;
			m_EqualizationFlag.HelpContext = 30954;
			// 
			// m_PNPhaseChangeFlag
			// 
			m_PNPhaseChangeFlag.ButtonStyle = RotaryStyle.TwoLabelOnOff;
			m_PNPhaseChangeFlag.LabelText1 = resourceManager.GetString("PNPhaseChangeFlagLabelText1");
			m_PNPhaseChangeFlag.LabelText2 = resourceManager.GetString("PNPhaseChangeFlagLabelText2");
			m_PNPhaseChangeFlag.AddElement("On", true);
			m_PNPhaseChangeFlag.AddElement("Off", false);
			m_PNPhaseChangeFlag.UserEnabled = true;
			m_PNPhaseChangeFlag.Enabled = true;
			m_PNPhaseChangeFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PNPhaseChangeFlag");
			m_PNPhaseChangeFlag.Position = 2;
			m_PNPhaseChangeFlag.HelpContext = 30955;
			// 
			// m_SymbolRate
			// 
			m_SymbolRate.ButtonStyle = ActiveFunctionStyle.Percent;
			m_SymbolRate.LabelText1 = resourceManager.GetString("SymbolRateLabelText1");
			m_SymbolRate.BinaryLeftText = resourceManager.GetString("SymbolRateBinaryLeftText");
			m_SymbolRate.BinaryRightText = resourceManager.GetString("SymbolRateBinaryRightText");
			m_SymbolRate.Enabled = true;
			m_SymbolRate.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SymbolRate");
			m_SymbolRate.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SymbolRateState");
			m_SymbolRate.Position = 3;
			m_SymbolRate.HelpContext = 30956;
			// 
			// m_NumDemodSymbols
			// 
			m_NumDemodSymbols.ButtonStyle = ActiveFunctionStyle.Data;
			m_NumDemodSymbols.LabelText1 = resourceManager.GetString("NumDemodSymbolsLabelText1");
			m_NumDemodSymbols.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<IIntParameter>("NumDemodSymbols");
			m_NumDemodSymbols.Position = 4;
			m_NumDemodSymbols.HelpContext = 30958;
			// 
			// m_SIRef
			// 
			m_SIRef.ButtonStyle = RotaryStyle.Enumerated;
			m_SIRef.LabelText1 = resourceManager.GetString("SIRefLabelText1");
			m_SIRef.AddElement("RMS", EVMRefEnum.RMS);
			m_SIRef.AddElement("Max", EVMRefEnum.Max);
			m_SIRef.UserEnabled = true;
			m_SIRef.Enabled = true;
			m_SIRef.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SIRef");
			m_SIRef.Position = 5;
			m_SIRef.HelpContext = 31011;
			// 
			// m_Accuracy
			// 
			m_Accuracy.ButtonStyle = RotaryStyle.Enumerated;
			m_Accuracy.LabelText1 = resourceManager.GetString("AccuracyLabelText1");
			m_Accuracy.AddElement("Normal", AccuracyEnum.Normal);
			m_Accuracy.AddElement("High",   AccuracyEnum.High);
			m_Accuracy.UserEnabled = true;
			m_Accuracy.Enabled = true;
			m_Accuracy.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Accuracy");
			m_Accuracy.Position = 0;
			m_Accuracy.HelpContext = 30957;
			// 
			// m_OutofBandFilteringFlag
			// 
			m_OutofBandFilteringFlag.ButtonStyle = RotaryStyle.TwoLabelOnOff;
			m_OutofBandFilteringFlag.LabelText1 = resourceManager.GetString("OutofBandFilteringFlagLabelText1");
			m_OutofBandFilteringFlag.LabelText2 = resourceManager.GetString("OutofBandFilteringFlagLabelText2");
			m_OutofBandFilteringFlag.AddElement("On", true);
			m_OutofBandFilteringFlag.AddElement("Off", false);
			m_OutofBandFilteringFlag.UserEnabled = true;
			m_OutofBandFilteringFlag.Enabled = true;
			m_OutofBandFilteringFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
			m_OutofBandFilteringFlag.Position = 1;
            m_OutofBandFilteringFlag.HelpContext = 31008; 
			// 
			// m_MirrorSpecFlag
			// 
			m_MirrorSpecFlag.ButtonStyle = RotaryStyle.Enumerated;
			m_MirrorSpecFlag.LabelText1 = resourceManager.GetString("MirrorSpecFlagLabelText1");
			m_MirrorSpecFlag.AddElement("On", true);
			m_MirrorSpecFlag.AddElement("Off", false);
			m_MirrorSpecFlag.UserEnabled = true;
			m_MirrorSpecFlag.Enabled = false;
			m_MirrorSpecFlag.Visible = false;
			m_MirrorSpecFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MirrorSpecFlag");
			m_MirrorSpecFlag.Position = 6;
			// 
			// m_IFGain
			// 
			m_IFGain = SoftKeyInfoFactory.CreateInstance( m_IFGain ); 
            m_IFGain.ButtonStyle = BranchStyle.ManualAuto;
            m_IFGain.LabelText1 = resourceManager.GetString("IFGainLabelText1");
            m_IFGain.Readback1 = GetReadbackText("IFGain"); 
            m_IFGain.Visible = false;
            m_IFGain.Enabled = false;
            m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.IfGainPanelInfo), new EventHandler(this.OnIfGainPanel_Activated));
            m_IFGain.Position = 2;
            m_IFGain.HelpContext = 5006;

            // 
            // m_PhNoiseOptButton
            // 
            this.m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(this.m_PhNoiseOptButton);
            this.m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.OneOfN;
            this.m_PhNoiseOptButton.HelpContext = 40238;
            this.m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            this.m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            this.m_PhNoiseOptButton.BranchContext =
                new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                    40238, 40238, 40238, 40238, 40238);
            this.m_PhNoiseOptButton.UserEnabled = true;
            this.m_PhNoiseOptButton.Position = 3;
            this.m_PhNoiseOptButton.Enabled = true;
            this.m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;


            // 
            // EVMMeasSetupAdvancePanelInfo
            // 
            this.Add(m_MERLimit);
            this.Add(m_EqualizationFlag);
            this.Add(m_PNPhaseChangeFlag);
            this.Add(m_SymbolRate);
            this.Add(m_NumDemodSymbols);
            this.Add(m_SIRef);
            this.AddPageBreak();
            this.Add(m_Accuracy);
            this.Add(m_OutofBandFilteringFlag);
            this.Add(m_PhNoiseOptButton);
            
            this.Title = resourceManager.GetString("Title");
            this.Name = "EVMMeasSetupAdvancePanelInfo";
            this.ActiveContext = new System.EventHandler(this.OnActiveContext);
            if (m_MERLimit != null)
            {
                ActiveFunction = m_MERLimit;
            }
		}

        /// <summary>
        /// Paired with DisconnectEvents; both must change together so UpdatePhaseReadback is
        /// neither left attached nor added twice.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_phNoiseOpt.AfterValueChanged += this.UpdatePhaseReadback;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_phNoiseOpt.AfterValueChanged -= this.UpdatePhaseReadback;
        }
        
        /// <summary>
        /// Accuracy is enabled only when Mode is Multicarrier and EqualizationFlag is true. For
        /// example, Multicarrier with the flag false disables it, and any other mode disables it
        /// whatever the flag. The PN phase-change key is disabled only when Header Type equals
        /// C595.
        /// </summary>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            if(((DTMBCarrierFormat)this.m_data.SafeGet<IEnumParameter>("Mode").Value)==DTMBCarrierFormat.Multicarrier)
            {
                if (this.m_data.SafeGet<IBooleanParameter>("EqualizationFlag").Value)
                {
                    this.m_Accuracy.Enabled = true;
                }
                else
                {
                    this.m_Accuracy.Enabled = false;
                }
                
            }
            else
            {
                this.m_Accuracy.Enabled = false;
            }


            if ((this.m_data.SafeGet<IEnumParameter>("Header Type").Value).Equals(DTMBModeParamStateFactory.enumHeaderType.C595))
            {
                this.m_PNPhaseChangeFlag.Enabled = false;
            }
            else
            {
                this.m_PNPhaseChangeFlag.Enabled = true;
            }
        }

        /// <summary>
        /// Uses the opposite flag test from OnActiveContext: in Multicarrier mode a false
        /// EqualizationFlag enables Accuracy and a true one disables it. Other modes always disable
        /// it.
        /// </summary>
        private void OnEqualizationClick(object sender, System.EventArgs e)
        {
            if (((DTMBCarrierFormat)this.m_data.SafeGet<IEnumParameter>("Mode").Value) == DTMBCarrierFormat.Multicarrier)
            {
                if (!this.m_data.SafeGet<IBooleanParameter>("EqualizationFlag").Value)
                {
                    this.m_Accuracy.Enabled = true;
                }
                else
                {
                    this.m_Accuracy.Enabled = false;
                }

            }
            else
            {
                this.m_Accuracy.Enabled = false;
            }

        }

        #endregion

        #region Properties
        public Agilent.SA.Application.IActiveFunctionSoftKeyInfo SymbolRate
        {
            get
            {
                return m_SymbolRate;
            }
        }
        #endregion

        #region EventHandler
        void OnIfGainPanel_Activated(object sender, System.EventArgs ea)
        {
            IfGainPanelInfo ifGainPanel = sender as IfGainPanelInfo;                        
        }
        #endregion //EventHandler

         #region Private Methods

        /// <summary>
        /// Returns "High Gain" when the named boolean parameter is true and "Low Gain" otherwise.
        /// It is called once from InitializeComponent, so the IF gain readback is set only at
        /// construction.
        /// </summary>
        private string GetReadbackText(string IFGain)
        {
            string gainString;
            bool ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value;

            if (ifGainAuto == true)
                {
                    gainString = "High Gain";
                }
                else                
                {
                    gainString = "Low Gain";
                }
            return gainString;
        
        }

        /// <summary>
        /// Casts the integer parameter to PhNoiseOptEnum. Any value outside CloseIn, WideOffset and
        /// FastTuning falls back to the CloseIn text, so the readback is never left unset.
        /// </summary>
        void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string phNoiseOptReadback;
            PhNoiseOptEnum phNoiseOpt = (PhNoiseOptEnum)_dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt").Value;

            switch (phNoiseOpt)
            {
                case PhNoiseOptEnum.CloseIn:
                    phNoiseOptReadback = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case PhNoiseOptEnum.WideOffset:
                    phNoiseOptReadback = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case PhNoiseOptEnum.FastTuning:
                    phNoiseOptReadback = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
                default:
                    phNoiseOptReadback = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
            }

            this.m_PhNoiseOptButton.Readback1 = phNoiseOptReadback;
        }

        #endregion        
        
	}
}
