/*
 * Builds the two-page demodulation setup soft-key panel of the T2 EVM measurement. The constructor
 * fills page one with guard interval, FFT size, carrier mode, pilot pattern, L1-post modulation
 * and data symbol keys, inserts a page break, and then adds the PAPR and PLP keys on page two; the
 * order of these three calls decides which keys land on each page. Two handlers keep the settings
 * consistent. A carrier mode click raises an FFT size whose integer value is below 8192 to 8k in
 * Normal mode, and panel activation disables the FFT size key when the transmission mode is GI
 * with a size128 guard interval.
 */
using System;
using System.Windows.Forms;
using Agilent.Sa.System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Data.Remote;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System.Resources;
using Agilent.SA.Measurements.T2EVMMeasurement ;

namespace Agilent.SA.Measurements.T2EVMMeasurement 
{
	internal class EVMMeasSetupDemodPanelInfo : SoftPanelInfo
	{
		protected IOneOfNBranchSoftKeyInfo m_GuardInterval;
		protected IOneOfNBranchSoftKeyInfo m_FFTSize;
		protected IRotarySoftKeyInfo m_CarrierMode;
		protected IOneOfNBranchSoftKeyInfo m_PilotPattern;
		protected IOneOfNBranchSoftKeyInfo m_L1PostMod;		
		protected IActiveFunctionSoftKeyInfo m_DataSymbols;
		protected IOneOfNBranchSoftKeyInfo m_PAPR;
		protected IBranchSoftKeyInfo m_PLPSettings;

		public EVMMeasSetupDemodPanelInfo(IDataDictionary data):base(data)
		{			
			
			// The positions in InitializePanelInfo2 restart at 0 because those keys sit on the
			// page after the break; moving AddPageBreak changes which keys share a page.
			InitializePanelInfo1();
			AddPageBreak();
			InitializePanelInfo2 ();
		}
		#region SoftPanelInfo LTE TM
		private void InitializePanelInfo1 ()
		{
			// Use this resource manager for all localizable strings.  DO NOT reference the resource
			// file directly, or runtime localization will not work.
			ResourceManager m_ResMgr = new ResourceManager(typeof(Agilent.SA.Measurements.T2EVMMeasurement.EVMMeasSetupDemodPanelInfo));
			// Bind the help context string for this info panel.
			HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo;

			// Each field is still null here; the factory returns a new key of the field's declared
			// interface. PAPR and PLP keys are created later, in InitializePanelInfo2.
			m_GuardInterval = SoftKeyInfoFactory.CreateInstance(m_GuardInterval);
			m_FFTSize = SoftKeyInfoFactory.CreateInstance(m_FFTSize);
			m_CarrierMode = SoftKeyInfoFactory.CreateInstance(m_CarrierMode);
			m_PilotPattern = SoftKeyInfoFactory.CreateInstance(m_PilotPattern);
			m_L1PostMod = SoftKeyInfoFactory.CreateInstance(m_L1PostMod);
			m_DataSymbols = SoftKeyInfoFactory.CreateInstance(m_DataSymbols);

			m_GuardInterval.ButtonStyle = OneOfNBranchStyle.Normal;
			m_GuardInterval.LabelText1 = m_ResMgr.GetString("GuardIntervalLabelText1");			
			m_GuardInterval.BranchContext = new SoftPanelActivationInfo(typeof (GIPanelInfo));
			// The GI enum bound here is also read by OnActiveContext to decide whether the FFT
			// size key can be used.
			m_GuardInterval.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("GI");
			m_GuardInterval.Position = 0;			
		   // bind its helpcontext
			m_GuardInterval.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_1; 				

		   m_FFTSize.ButtonStyle = OneOfNBranchStyle.Normal;
			// The FFT size label comes from the resource key ModeLabelText1.
			m_FFTSize.LabelText1 = m_ResMgr.GetString("ModeLabelText1");
			m_FFTSize.UserEnabled = true;
			m_FFTSize.BranchContext = new SoftPanelActivationInfo(typeof (FFTSizePanelInfo));
			// The FFTSize parameter bound here can also be rewritten by OnCarrModeClick.
			m_FFTSize.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("FFTSize");
			m_FFTSize.Position = 1;			
			// bind its helpcontext
			m_FFTSize.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_2; 				

			m_CarrierMode.ButtonStyle = RotaryStyle.Text;
			m_CarrierMode.LabelText1 = m_ResMgr.GetString("CarrierModeLabelText1");
			m_CarrierMode.AddElement("Extend", enumCarrierMode.Extended);
			m_CarrierMode.AddElement("Normal", enumCarrierMode.Normal);
			m_CarrierMode.Enabled = true;
			m_CarrierMode.UserEnabled = true;
			m_CarrierMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Carrier Mode"); 
			// OnCarrModeClick runs on each click of this rotary and may change FFT size as a side
			// effect.
			m_CarrierMode.Click = OnCarrModeClick;
			m_CarrierMode.Position = 2;			
			// bind its help string.
			m_CarrierMode.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_3;

			m_PilotPattern.ButtonStyle = OneOfNBranchStyle.Normal;
			m_PilotPattern.LabelText1 = m_ResMgr.GetString("PilotPatternLabelText1");
			m_PilotPattern.UserEnabled = true;
			m_PilotPattern.BranchContext = new SoftPanelActivationInfo(typeof (T2PilotPatternPanelInfo));
			m_PilotPattern.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("Pilot Pattern");
			m_PilotPattern.Position = 3;			
			// bind its help string.
			m_PilotPattern.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_4;
			
			m_L1PostMod.ButtonStyle = OneOfNBranchStyle.TwoLine;
			m_L1PostMod.LabelText1 = m_ResMgr.GetString("L1PostModLabelText1");
			m_L1PostMod.LabelText2 = m_ResMgr.GetString("L1PostModLabelText2");
			m_L1PostMod.UserEnabled = true;
			m_L1PostMod.BranchContext = new SoftPanelActivationInfo(typeof (T2L1PostModPanelInfo));
			m_L1PostMod.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("L1Post Mod");
			m_L1PostMod.Position = 4;
			// bind its help string.
            m_L1PostMod.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_5;	
			
			m_DataSymbols.ButtonStyle = ActiveFunctionStyle.Normal;
			m_DataSymbols.UserEnabled = true;
			m_DataSymbols.LabelText1 = m_ResMgr.GetString("DataSymbolLabelText1");
			// Data Symbols is an integer parameter entered as an active function value.
			m_DataSymbols.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("Data Symbols"); 
			m_DataSymbols.Position = 5;			
			// bind its help string.
            m_DataSymbols.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_6;

			Add(m_GuardInterval);
			Add(m_FFTSize);
			Add(m_CarrierMode);
			Add(m_PilotPattern);
			Add(m_L1PostMod);
			Add(m_DataSymbols);
			
			// Title and Name are set after the first-page keys are added; the panel is named
			// "Demod".
			Title = m_ResMgr.GetString("Title");
			Name = "Demod";

            //Automatically update the FFTsize state when the GI and TransMode is changed
            ActiveContext = OnActiveContext;
		}

		private void InitializePanelInfo2()
		{
			// Use this resource manager for all localizable strings.  DO NOT reference the resource file directly, or runtime 
			// localization will not work.  
			ResourceManager m_ResMgr = new ResourceManager(typeof(Agilent.SA.Measurements.T2EVMMeasurement.EVMMeasSetupDemodPanelInfo));
			m_PAPR = SoftKeyInfoFactory.CreateInstance(m_PAPR);
			m_PLPSettings = SoftKeyInfoFactory.CreateInstance(m_PLPSettings);

			m_PAPR.ButtonStyle = OneOfNBranchStyle.Normal;
			m_PAPR.LabelText1 = m_ResMgr.GetString("PAPRLabelText1");
			m_PAPR.UserEnabled = true;
			m_PAPR.BranchContext = new SoftPanelActivationInfo(typeof (T2PAPRTypePanelInfo));
			m_PAPR.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PAPR");
			m_PAPR.Position = 0;			
			// bind its help string.
            m_PAPR.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_7;
		
			// The PLP key has no bound parameter; it only opens T2PLPPanelInfo.
			m_PLPSettings.ButtonStyle = BranchStyle.Normal;
			m_PLPSettings.LabelText1 = m_ResMgr.GetString("PLPLabelText1");
			m_PLPSettings.UserEnabled = true;
			m_PLPSettings.BranchContext = new SoftPanelActivationInfo(typeof (T2PLPPanelInfo));
			m_PLPSettings.Position = 1;			
			// bind its help string.
            m_PLPSettings.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupDemodPanelInfo_Control_8;

			Add(m_PAPR);		
			Add(m_PLPSettings);
		}

		/// <summary>
		/// Example: with Carrier Mode Normal and an FFT size whose enum integer is below 8192,
		/// FFTSize becomes FFT8k. Extended mode, or a value of 8192 or more, leaves it unchanged.
		/// The test uses the enum's integer value, so renumbering enumFFTSize changes which sizes
		/// are raised.
		/// </summary>
		private void OnCarrModeClick(object sender, EventArgs e)
		{
			IEnumParameter carrierModeParam = _dataDictionary.SafeGet<IEnumParameter>("Carrier Mode");
			IEnumParameter fftSizeParam = _dataDictionary.SafeGet<IEnumParameter>("FFTSize");
			if (carrierModeParam.Value.Equals(enumCarrierMode.Normal) &&
				(int)fftSizeParam.Value < 8192)
			{
				fftSizeParam.Value = enumFFTSize.FFT8k;
			}
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// The FFT size key is disabled only when both tests hold: Transmission Mode is GI and
			// GI is size128. Any other combination enables it again, so an earlier disable is
			// undone on the next activation.
			if(_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.GI) &&
				_dataDictionary.SafeGet<IEnumParameter>("GI").Value.Equals(enumGaurdInterval.size128))
			{
				m_FFTSize.Enabled = false;
			}
			else
			{
				m_FFTSize.Enabled = true;
			}
		}

        #endregion
	}
}
