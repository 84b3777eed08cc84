/*
 * Builds the soft-key panel for OFDM limit settings, where each key edits one limit parameter
 * taken from the data dictionary. The constructor sets the panel's identity and reads three
 * boolean flags from ConstructorArgs. InitializeSoftkeys then creates and configures every key and
 * adds a flag-dependent subset to the panel. ExtractArgs must run before InitializeSoftkeys,
 * because the Add calls at the end read the flags.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm {
	/// <summary>
	/// Panel description built on SoftPanelInfo; the base constructor receives the data dictionary
	/// and arguments, and this class then reads them through _dataDictionary and ConstructorArgs.
	/// </summary>
	class LimitsOfdmPanelInfo : SoftPanelInfo {

		/// <summary>
		/// One key per limit; all fifteen are created and configured in InitializeSoftkeys, but
		/// only those passed to Add at the end are placed on the panel.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo		m_BPSKR1B2RepRmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_BPSKR1B2RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_BPSKR3B4RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_QPSKR1B2RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_QPSKR3B4RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam16R1B2RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam16R3B4RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam64R2B3RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam64R3B4RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam64R5B6RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam256R3B4RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_Qam256R5B6RmsEvm;
		protected IActiveFunctionSoftKeyInfo		m_LimitFreqError;
		protected IActiveFunctionSoftKeyInfo		m_LimitSymbClockError;
		protected IActiveFunctionSoftKeyInfo		m_LimitIQOffset;


        /// <summary>
        /// Set from ConstructorArgs[0]; when true, both 256QAM keys are added. It stays false when
        /// the arguments are missing or too short.
        /// </summary>
        private bool m_Qam256Exist;
        /// <summary>
        /// Set from ConstructorArgs[1]; when true, the BPSK-1/2 rep2 key is added ahead of all
        /// other keys.
        /// </summary>
        private bool m_BPSKRepExist;
        /// <summary>
        /// Set from ConstructorArgs[2]; when true, it adds the BPSK-3/4 key and leaves out the
        /// 64QAM-5/6 key, so the number of EVM keys from this flag alone is unchanged.
        /// </summary>
        private bool m_jpLimit;


        public LimitsOfdmPanelInfo(IDataDictionary dd, object[] args) : base(dd, args) {
			Name = "LimitsOfdmPanelInfo";
			Title = "Limits";
			HelpContext = 46375;

            // The order is required: the flags must hold their argument values before
            // InitializeSoftkeys decides which keys to add.
            ExtractArgs();
            InitializeSoftkeys();
		}

        private void ExtractArgs()
        {
            // With a null array or fewer than three elements, all three flags keep their default
            // of false, and any elements past the third are ignored. Each cast unboxes, so an
            // element that is not a boxed bool throws InvalidCastException, and a null element
            // throws NullReferenceException.
            if (ConstructorArgs != null && ConstructorArgs.Length >= 3)
            {
                m_Qam256Exist = (bool)ConstructorArgs[0];
                m_BPSKRepExist = (bool)ConstructorArgs[1];
                m_jpLimit = (bool)ConstructorArgs[2];
            }
        }

        private void InitializeSoftkeys() {
			// Each key comes from SoftKeyInfoFactory.CreateInstance, which is passed the field's
			// current value. Creation order does not set panel order; for example, 64QAM-3/4 is
			// created before 64QAM-2/3 but added after it.
			m_BPSKR1B2RepRmsEvm = SoftKeyInfoFactory.CreateInstance(m_BPSKR1B2RepRmsEvm);
			m_BPSKR1B2RmsEvm = SoftKeyInfoFactory.CreateInstance(m_BPSKR1B2RmsEvm);
			m_BPSKR3B4RmsEvm = SoftKeyInfoFactory.CreateInstance(m_BPSKR3B4RmsEvm);
			m_QPSKR1B2RmsEvm = SoftKeyInfoFactory.CreateInstance(m_QPSKR1B2RmsEvm);
			m_QPSKR3B4RmsEvm = SoftKeyInfoFactory.CreateInstance(m_QPSKR3B4RmsEvm);
			m_Qam16R1B2RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam16R1B2RmsEvm);
			m_Qam16R3B4RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam16R3B4RmsEvm);
			m_Qam64R3B4RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam64R3B4RmsEvm);
			m_Qam64R2B3RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam64R2B3RmsEvm);
			m_Qam64R5B6RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam64R5B6RmsEvm);
			m_Qam256R3B4RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam256R3B4RmsEvm);
			m_Qam256R5B6RmsEvm = SoftKeyInfoFactory.CreateInstance(m_Qam256R5B6RmsEvm);
			m_LimitFreqError = SoftKeyInfoFactory.CreateInstance(m_LimitFreqError);
			m_LimitSymbClockError = SoftKeyInfoFactory.CreateInstance(m_LimitSymbClockError);
			m_LimitIQOffset = SoftKeyInfoFactory.CreateInstance(m_LimitIQOffset);

			// 
			// m_BPSKR1B2RepRmsEvm
			// 
			m_BPSKR1B2RepRmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_BPSKR1B2RepRmsEvm.Enabled = true;
			m_BPSKR1B2RepRmsEvm.HelpContext = 46457;
			m_BPSKR1B2RepRmsEvm.LabelText1 = "BPSK-1/2 rep2";
			m_BPSKR1B2RepRmsEvm.LabelText2 = "RMS EVM";
			m_BPSKR1B2RepRmsEvm.Name = "m_BPSKR1B2RepRmsEvm";
			m_BPSKR1B2RepRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitBpskR1B2RepRmsEvm);
			m_BPSKR1B2RepRmsEvm.UserEnabled = true;
			m_BPSKR1B2RepRmsEvm.Visible = true;
			// 
			// m_BPSKR1B2RmsEvm
			// 
			m_BPSKR1B2RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_BPSKR1B2RmsEvm.Enabled = true;
			// The help context here is 46387, the same value used by the BPSK-3/4 key below, so
			// both keys open the same help topic.
			m_BPSKR1B2RmsEvm.HelpContext = 46387;
			m_BPSKR1B2RmsEvm.LabelText1 = "BPSK-1/2";
			m_BPSKR1B2RmsEvm.LabelText2 = "RMS EVM";
			m_BPSKR1B2RmsEvm.Name = "m_BPSKR1B2RmsEvm";
			m_BPSKR1B2RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitBpskR1B2RmsEvm);
			m_BPSKR1B2RmsEvm.UserEnabled = true;
			m_BPSKR1B2RmsEvm.Visible = true;
			// 
			// m_BPSKR3B4RmsEvm
			// 
			m_BPSKR3B4RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_BPSKR3B4RmsEvm.Enabled = true;
			m_BPSKR3B4RmsEvm.HelpContext = 46387;
			m_BPSKR3B4RmsEvm.LabelText1 = "BPSK-3/4";
			m_BPSKR3B4RmsEvm.LabelText2 = "RMS EVM";
			m_BPSKR3B4RmsEvm.Name = "m_BPSKR3B4RmsEvm";
			m_BPSKR3B4RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitBpskR3B4RmsEvm);
			m_BPSKR3B4RmsEvm.UserEnabled = true;
			m_BPSKR3B4RmsEvm.Visible = true;
			// 
			// m_QPSKR1B2RmsEvm
			// 
			m_QPSKR1B2RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_QPSKR1B2RmsEvm.Enabled = true;
			m_QPSKR1B2RmsEvm.HelpContext = 46388;
			m_QPSKR1B2RmsEvm.LabelText1 = "QPSK-1/2";
			m_QPSKR1B2RmsEvm.LabelText2 = "RMS EVM";
			m_QPSKR1B2RmsEvm.Name = "m_QPSKR1B2RmsEvm";
			m_QPSKR1B2RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitQpskR1B2RmsEvm);
			m_QPSKR1B2RmsEvm.UserEnabled = true;
			m_QPSKR1B2RmsEvm.Visible = true;
			// 
			// m_QPSKR3B4RmsEvm
			// 
			m_QPSKR3B4RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_QPSKR3B4RmsEvm.Enabled = true;
			m_QPSKR3B4RmsEvm.HelpContext = 46389;
			m_QPSKR3B4RmsEvm.LabelText1 = "QPSK-3/4";
			m_QPSKR3B4RmsEvm.LabelText2 = "RMS EVM";
			m_QPSKR3B4RmsEvm.Name = "m_QPSKR3B4RmsEvm";
			m_QPSKR3B4RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitQpskR3B4RmsEvm);
			m_QPSKR3B4RmsEvm.UserEnabled = true;
			m_QPSKR3B4RmsEvm.Visible = true;
			// 
			// m_Qam16R1B2RmsEvm
			// 
			m_Qam16R1B2RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam16R1B2RmsEvm.Enabled = true;
			m_Qam16R1B2RmsEvm.HelpContext = 46390;
			m_Qam16R1B2RmsEvm.LabelText1 = "16QAM-1/2";
			m_Qam16R1B2RmsEvm.LabelText2 = "RMS EVM";
			m_Qam16R1B2RmsEvm.Name = "m_Qam16R1B2RmsEvm";
			m_Qam16R1B2RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit16QamR1B2RmsEvm);
			m_Qam16R1B2RmsEvm.UserEnabled = true;
			m_Qam16R1B2RmsEvm.Visible = true;
			// 
			// m_Qam16R3B4RmsEvm
			// 
			m_Qam16R3B4RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam16R3B4RmsEvm.Enabled = true;
			m_Qam16R3B4RmsEvm.HelpContext = 46391;
			m_Qam16R3B4RmsEvm.LabelText1 = "16QAM-3/4";
			m_Qam16R3B4RmsEvm.LabelText2 = "RMS EVM";
			m_Qam16R3B4RmsEvm.Name = "m_Qam16R3B4RmsEvm";
			m_Qam16R3B4RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit16QamR3B4RmsEvm);
			m_Qam16R3B4RmsEvm.UserEnabled = true;
			m_Qam16R3B4RmsEvm.Visible = true;
			// 
			// m_Qam64R2B3RmsEvm
			// 
			m_Qam64R2B3RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam64R2B3RmsEvm.Enabled = true;
			m_Qam64R2B3RmsEvm.HelpContext = 46392;
			m_Qam64R2B3RmsEvm.LabelText1 = "64QAM-2/3";
			m_Qam64R2B3RmsEvm.LabelText2 = "RMS EVM";
			m_Qam64R2B3RmsEvm.Name = "m_Qam64R2B3RmsEvm";
			m_Qam64R2B3RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit64QamR2B3RmsEvm);
			m_Qam64R2B3RmsEvm.UserEnabled = true;
			m_Qam64R2B3RmsEvm.Visible = true;
			// 
			// m_Qam64R3B4RmsEvm
			// 
			m_Qam64R3B4RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam64R3B4RmsEvm.Enabled = true;
			m_Qam64R3B4RmsEvm.HelpContext = 46393;
			m_Qam64R3B4RmsEvm.LabelText1 = "64QAM-3/4";
			m_Qam64R3B4RmsEvm.LabelText2 = "RMS EVM";
			m_Qam64R3B4RmsEvm.Name = "m_Qam64R3B4RmsEvm";
			m_Qam64R3B4RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit64QamR3B4RmsEvm);
			m_Qam64R3B4RmsEvm.UserEnabled = true;
			m_Qam64R3B4RmsEvm.Visible = true;
			// 
			// m_Qam64R5B6RmsEvm
			// 
			m_Qam64R5B6RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam64R5B6RmsEvm.Enabled = true;
			m_Qam64R5B6RmsEvm.HelpContext = 46394;
			m_Qam64R5B6RmsEvm.LabelText1 = "64QAM-5/6";
			m_Qam64R5B6RmsEvm.LabelText2 = "RMS EVM";
			m_Qam64R5B6RmsEvm.Name = "m_Qam64R5B6RmsEvm";
			m_Qam64R5B6RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit64QamR5B6RmsEvm);
			m_Qam64R5B6RmsEvm.UserEnabled = true;
			m_Qam64R5B6RmsEvm.Visible = true;
			// 
			// m_Qam256R3B4RmsEvm
			// 
			m_Qam256R3B4RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam256R3B4RmsEvm.Enabled = true;
			m_Qam256R3B4RmsEvm.HelpContext = 46436;
			m_Qam256R3B4RmsEvm.LabelText1 = "256QAM-3/4";
			m_Qam256R3B4RmsEvm.LabelText2 = "RMS EVM";
			m_Qam256R3B4RmsEvm.Name = "m_Qam256RmsEvm";
			m_Qam256R3B4RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit256QamR3B4RmsEvm);
			m_Qam256R3B4RmsEvm.UserEnabled = true;
			m_Qam256R3B4RmsEvm.Visible = true;
			// 
			// m_Qam256R5B6RmsEvm
			// 
			m_Qam256R5B6RmsEvm.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_Qam256R5B6RmsEvm.Enabled = true;
			m_Qam256R5B6RmsEvm.HelpContext = 46437;
			m_Qam256R5B6RmsEvm.LabelText1 = "256QAM-5/6";
			m_Qam256R5B6RmsEvm.LabelText2 = "RMS EVM";
			m_Qam256R5B6RmsEvm.Name = "m_Qam256RmsEvm";
			m_Qam256R5B6RmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Limit256QamR5B6RmsEvm);
			m_Qam256R5B6RmsEvm.UserEnabled = true;
			m_Qam256R5B6RmsEvm.Visible = true;
			// 
			// m_LimitFreqError
			// 
			m_LimitFreqError.ButtonStyle = ActiveFunctionStyle.Function;
			m_LimitFreqError.Enabled = true;
			m_LimitFreqError.HelpContext = 46384;
			m_LimitFreqError.LabelText1 = "Freq Error";
			m_LimitFreqError.Name = "m_LimitFreqError";
			m_LimitFreqError.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitFreqError);
			m_LimitFreqError.UserEnabled = true;
			m_LimitFreqError.Visible = true;
			// 
			// m_LimitSymbClockError
			// 
			m_LimitSymbClockError.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_LimitSymbClockError.Enabled = true;
			m_LimitSymbClockError.HelpContext = 46385;
			m_LimitSymbClockError.LabelText1 = "Symbol Clock";
			m_LimitSymbClockError.LabelText2 = "Error";
			m_LimitSymbClockError.Name = "m_LimitSymbClockError";
			// The field name says symbol clock error, and it is bound to the LimitClockError
			// parameter.
			m_LimitSymbClockError.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitClockError);
			m_LimitSymbClockError.UserEnabled = true;
			m_LimitSymbClockError.Visible = true;
			// 
			// m_LimitIQOffset
			// 
			m_LimitIQOffset.ButtonStyle = ActiveFunctionStyle.DoubleBox;
			m_LimitIQOffset.Enabled = true;
			m_LimitIQOffset.HelpContext = 46386;
			// The label reads Center Freq Leakage, while the field and its parameter are named IQ
			// offset; search by parameter name, not by label, when tracing this key.
			m_LimitIQOffset.LabelText1 = "Center Freq";
			m_LimitIQOffset.LabelText2 = "Leakage";
			m_LimitIQOffset.Name = "m_LimitIQOffset";
			m_LimitIQOffset.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitIQOffset);
			m_LimitIQOffset.UserEnabled = true;
			m_LimitIQOffset.Visible = true;

            // The order of the Add calls sets the key order on the panel. With all three flags
            // true the EVM group has 11 keys: rep2, BPSK-1/2, BPSK-3/4, two QPSK, two 16QAM,
            // 64QAM-2/3, 64QAM-3/4, and two 256QAM. With all flags false it has 8: BPSK-1/2, two
            // QPSK, two 16QAM, and three 64QAM.
            if (m_BPSKRepExist)
            {
                this.Add(m_BPSKR1B2RepRmsEvm);
            }
			this.Add(m_BPSKR1B2RmsEvm);
            // BPSK-3/4 is placed directly after BPSK-1/2 when m_jpLimit is set, so it stays beside
            // the other BPSK keys.
            if (m_jpLimit)
            {
                this.Add(m_BPSKR3B4RmsEvm);
            }
            this.Add(m_QPSKR1B2RmsEvm);
			this.Add(m_QPSKR3B4RmsEvm);
			this.Add(m_Qam16R1B2RmsEvm);
			this.Add(m_Qam16R3B4RmsEvm);
			this.Add(m_Qam64R2B3RmsEvm);
			this.Add(m_Qam64R3B4RmsEvm);
            // This is the other half of the m_jpLimit switch: 64QAM-5/6 appears only when the flag
            // is false.
            if (!m_jpLimit)
            {
                this.Add(m_Qam64R5B6RmsEvm);
            }

            // Both 256QAM keys are added together or not at all, and they always follow the 64QAM
            // keys.
            if (m_Qam256Exist)
            {
                this.Add(m_Qam256R3B4RmsEvm);
                this.Add(m_Qam256R5B6RmsEvm);
            }
            // A blank key separates the variable-length EVM group from the three fixed limits.
            // Freq Error, Symbol Clock Error and Center Freq Leakage are always added last and in
            // this order, whatever the flags are.
            this.AddBlankKey();
			this.Add(m_LimitFreqError);
			this.Add(m_LimitSymbClockError);
			this.Add(m_LimitIQOffset);
		}
    }
}
