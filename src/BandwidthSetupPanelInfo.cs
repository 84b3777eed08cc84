/*
 * Builds a soft-key panel that picks the system bandwidth and shows three bandwidth values for the
 * selected carrier. The constructor reads an optional boolean from args and binds the dictionary
 * parameters. It then adds a one-of-N bandwidth key whose choices depend on license checks, and a
 * second page of three active-function keys. SelectDataObjects points all four keys at the
 * parameters for the index held in "SelectedComponentCarrier" and the array slot given by "Radio
 * Device". It runs once at the end of construction and again after every change of the selected
 * carrier.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;


using Keysight.SA.Data;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.LteAdv;
namespace Agilent.SA.Measurements {
	public class BandwidthSetupPanelInfo : SoftPanelInfo {
		/// <summary>
		/// One bandwidth enum per carrier, indexed by the selected carrier value; the chosen
		/// element becomes the bandwidth key's parameter.
		/// </summary>
		private IEnumParameterArray m_demodLteBwArray;
		private IEnumParameter m_selectedCC;
		/// <summary>
		/// Rebound from the selected carrier's power measurement dictionary each time
		/// SelectDataObjects runs.
		/// </summary>
		private IFrequencyParameter m_chpIntegBw;
		/// <summary>
		/// The ACP and SEM arrays are indexed by the radio device value, while the carrier only
		/// decides which dictionary they are taken from.
		/// </summary>
		private IFrequencyParameterArray m_acpMeasNoiseBwArray;
		private IFrequencyParameterArray m_semIntegBwArray;
		private IEnumParameter<RadioDevice> m_radioDevice;
		//Soft key Info
		private IOneOfNMenuSoftKeyInfo m_bwKey;
		private IActiveFunctionSoftKeyInfo m_acpMeasNoiseBwKey;
		private IActiveFunctionSoftKeyInfo m_chpIntegBwKey;
		private IActiveFunctionSoftKeyInfo m_semIntegBwKey;

	    public BandwidthSetupPanelInfo(IDataDictionary dic) : this(dic,null) { }
		public BandwidthSetupPanelInfo(IDataDictionary dic, object[] args) : base(dic,args) {
		    // Initialize common items
		    // Panel title and name
		    Title = LteAdvResources.BWSetupTitle;
		    Name = "BandwidthSetupPanelInfo";
		    // Panel help context
		    HelpContext = 53015;

		    // When present, the first argument must be a bool. It chooses which license family
		    // gates the 3 to 20 MHz choices and whether 200 kHz can appear; with null or empty
		    // args it stays false.
		    bool TDD = false;
		    if (args!= null && args.Length >0)
		    {
		        TDD = (bool)args[0];
		    }

			// Must run before SelectDataObjects and AddEventInfo, which both read the fields it
			// fills.
			BindData();
			// Initialize panel items
			// Add Bw key
			m_bwKey = SoftKeyInfoFactory.CreateInstance(m_bwKey);
			m_bwKey.ButtonStyle = OneOfNBranchStyle.TwoStates;
			m_bwKey.KeyState = SoftKeyStates.Normal; 
			m_bwKey.SetMultilineLabels(LteAdvResources.SysBandwidth);
			((IBranchInfo)m_bwKey).BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { m_bwKey });
			// 1.4 MHz is always offered. Example: TDD true and neither TDD license passes gives a
			// menu with only 1.4 MHz.
			m_bwKey.Add(LteBWType.Bw1_4MHz, LteAdvResources.B1M4, LteAdvResources.B1M4_Sup, LteAdvResources.B1M4_Readback, -1, null);
            // Either the plain or the Sup license of the current duplex family enables all five
            // wider bandwidths together.
            if ((TDD && (LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.TddLteAdv) || LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.TddLteAdvSup))) ||
          (!TDD && (LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.FddLteAdv) || LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.FddLteAdvSup))))
            {
                m_bwKey.Add(LteBWType.Bw3MHz, LteAdvResources.B3M, LteAdvResources.B3M_Sup, LteAdvResources.B3M_Readback, -1, null);
                m_bwKey.Add(LteBWType.Bw5MHz, LteAdvResources.B5M, LteAdvResources.B5M_Sup, LteAdvResources.B5M_Readback, -1, null);
                m_bwKey.Add(LteBWType.Bw10MHz, LteAdvResources.B10M, LteAdvResources.B10M_Sup, LteAdvResources.B10M_Readback, -1, null);
                m_bwKey.Add(LteBWType.Bw15MHz, LteAdvResources.B15M, LteAdvResources.B15M_Sup, LteAdvResources.B15M_Readback, -1, null);
                m_bwKey.Add(LteBWType.Bw20MHz, LteAdvResources.B20M, LteAdvResources.B20M_Sup, LteAdvResources.B20M_Readback, -1, null);
            }
            // 200 kHz needs both a non-TDD panel and the M2M license, so it never appears when TDD
            // is true.
            if (!TDD && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.FddLteM2M))
            {
                m_bwKey.Add(LteBWType.Bw200KHz, LteAdvResources.B200K, LteAdvResources.B200K_Sup, LteAdvResources.B200K_Readback, -1, null);
            }

		    m_bwKey.HelpContext = 53016;
			// Add this key to the panel
			Add(m_bwKey);

			// add a page break to designate the beginning of another page
			AddPageBreak();

			// These keys are created without parameters; SelectDataObjects attaches them.
			m_chpIntegBwKey = AddActiveFunctionKey(ActiveFunctionStyle.DataLabel, LteAdvResources.ChpIntegBw);
			m_chpIntegBwKey.HelpContext = 53017;
			m_acpMeasNoiseBwKey = AddActiveFunctionKey(ActiveFunctionStyle.DataOnLabel, LteAdvResources.AcpMeasNoiseBw);
			m_acpMeasNoiseBwKey.HelpContext = 53018;
			m_semIntegBwKey = AddActiveFunctionKey(ActiveFunctionStyle.DataLabel, LteAdvResources.SemIntegBw);
			m_semIntegBwKey.HelpContext = 53019;
			// Must come after all keys exist, because it assigns their parameters.
			SelectDataObjects();
			// Re-running the selection on AfterValueChanged keeps every key pointing at the newly
			// selected carrier's parameters.
			AddEventInfo(m_selectedCC, OnSelectedCcChanged, "AfterValueChanged");
		}

		private void OnSelectedCcChanged(object sender, EventArgs e) {
			SelectDataObjects();
		}

		private void BindData(){
			m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>("SelectedComponentCarrier");
			m_demodLteBwArray = _dataDictionary.SafeGet<IEnumParameterArray>( "ModeDemodLTEBW");
			m_radioDevice=  _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
		}

		private void BindPowerMeasData(int index)
		{
			// The carrier index picks a dictionary name from LteAdvPowerMeasParamSet. If that
			// lookup yields null, the three fields keep whatever the previous carrier bound.
			var dic = _dataDictionary.SafeGet<IDataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[index]);
			if (dic != null)
			{
				m_chpIntegBw = dic.SafeGet<IFrequencyParameter>("CHP Integration BW");
				m_acpMeasNoiseBwArray = dic.SafeGet<IFrequencyParameterArray>("ACP Measurement Noise BW");
				m_semIntegBwArray = dic.SafeGet<IFrequencyParameterArray>("SEM Integration BW");
			}
		}

		private void SelectDataObjects() {
			// Both enum values become integer indexes. Example: carrier 2 and device 0 bind power
			// set [2] and bandwidth element [2], and element [0] of the ACP and SEM arrays.
			int index = Convert.ToInt32(m_selectedCC.Value, CultureInfo.InvariantCulture);
		    int devIndex =  Convert.ToInt32(m_radioDevice.Value, CultureInfo.InvariantCulture);
		     // Must run before the fields below are read, so they belong to the current carrier.
		     BindPowerMeasData(index);
		    var selBw = m_demodLteBwArray[index];
			// Display Bw key
			m_bwKey.Param = selBw;
			// Display Chp Intg Bw value
			m_chpIntegBw.DisplayName = LteAdvResources.ChpIntegBw;

			// Display ACP Meas Noise Bw value
			m_acpMeasNoiseBwArray[devIndex].DisplayName = LteAdvResources.AcpMeasNoiseBwTitle;
			// Display Sem Intg Bw value
			m_semIntegBwArray[devIndex].DisplayName = LteAdvResources.SemIntegBw;
			//Display Keys
			m_chpIntegBwKey.SelectedDataParameter = m_chpIntegBw;
			m_acpMeasNoiseBwKey.SelectedDataParameter = m_acpMeasNoiseBwArray[devIndex];
			m_semIntegBwKey.SelectedDataParameter = m_semIntegBwArray[devIndex];
		}
	}
}
