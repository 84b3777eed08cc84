/*
 * Builds the Limits softkey panel for 802.11b with five active-function keys, for RMS EVM,
 * 1000-chip EVM, frequency error, chip clock error and RF carrier suppression limits. The
 * constructor names the panel and calls InitializeSoftkeys. That method creates each key with
 * SoftKeyInfoFactory, sets its style, labels, help context and the data parameter looked up by
 * NameStrings, then adds all five to the panel.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	///     Softkey panel for WLAN Limits
	/// </summary>
	internal class Limits802_11bPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The two EVM limit keys, overall RMS EVM and 1000 chips EVM, each bound to its own
		/// NameStrings parameter.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_LimitRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_LimitChipsEvm;

		/// <summary>
		/// Frequency error, chip clock error and RF carrier suppression limit keys, added to the
		/// panel after the two EVM keys.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_LimitFreqError;
		protected IActiveFunctionSoftKeyInfo m_LimitChipClockError;
		protected IActiveFunctionSoftKeyInfo m_LimitRFCarrSUppr;

		public Limits802_11bPanelInfo(IDataDictionary dd): base(dd)
		{
			Name = "Limits802_11bPanelInfo";
			Title = "Limits";
			HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim;
			
			// InitializeSoftkeys reads _dataDictionary, which this class never assigns, so it runs
			// only after base(dd).
			InitializeSoftkeys();
		}

		private void InitializeSoftkeys()
		{
			// Each field is still null when passed, and the factory's return value is what gets
			// stored. These calls must precede the property setup below, or those setters would
			// hit a null reference.
			m_LimitRmsEvm = SoftKeyInfoFactory.CreateInstance(m_LimitRmsEvm);
			m_LimitChipsEvm = SoftKeyInfoFactory.CreateInstance(m_LimitChipsEvm);
			m_LimitFreqError = SoftKeyInfoFactory.CreateInstance(m_LimitFreqError);
			m_LimitChipClockError = SoftKeyInfoFactory.CreateInstance(m_LimitChipClockError);
			m_LimitRFCarrSUppr = SoftKeyInfoFactory.CreateInstance(m_LimitRFCarrSUppr);

			//Limit RMS key
			m_LimitRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitRmsEvm.Enabled = true;
			// This help context is a literal number rather than a HelpFileIndex member, as are
			// those of the 1000 Chips and RF carrier suppression keys; the other two keys use
			// HelpFileIndex entries.
			m_LimitRmsEvm.HelpContext = 46395;
			m_LimitRmsEvm.LabelText1 = "RMS EVM";
			m_LimitRmsEvm.Name = "m_LimitRmsEvm";
			m_LimitRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitRmsEvm);
			m_LimitRmsEvm.UserEnabled = true;
			m_LimitRmsEvm.Visible = true;

			//Limit 1000 Chips EVM key
			m_LimitChipsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitChipsEvm.Enabled = true;
			m_LimitChipsEvm.HelpContext = 46396;
			m_LimitChipsEvm.LabelText1 = "1000 Chips";
			m_LimitChipsEvm.LabelText2 = "EVM";
			m_LimitChipsEvm.Name = "m_LimitChipsEvm";
			m_LimitChipsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitChipsEvm);
			m_LimitChipsEvm.UserEnabled = true;
			m_LimitChipsEvm.Visible = true;

			//FrequencyLimit key
			m_LimitFreqError.ButtonStyle = AppCommon.ActiveFunctionStyle.Normal;
			// Freq Error is the only key in this panel with ActiveFunctionStyle.Normal; the other
			// four use Label.
			m_LimitFreqError.Enabled = true;
			m_LimitFreqError.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_freq;
			m_LimitFreqError.LabelText1 = "Freq Error";
			m_LimitFreqError.Name = "m_LimitFreqError";
			m_LimitFreqError.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitFreqError);
			m_LimitFreqError.UserEnabled = true;
			m_LimitFreqError.Visible = true;

			//Limit Chip Clock key
			m_LimitChipClockError.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitChipClockError.Enabled = true;
			// The chip clock key reuses the help index and the LimitClockError parameter name that
			// the 802.11a panel gives its symbol clock key.
			m_LimitChipClockError.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_symb;
			m_LimitChipClockError.LabelText1 = "Chip Clock";
			m_LimitChipClockError.LabelText2 = "Error";
			m_LimitChipClockError.Name = "m_LimitChipClockError";
			m_LimitChipClockError.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitClockError);
			m_LimitChipClockError.UserEnabled = true;
			m_LimitChipClockError.Visible = true;

			//Limit Rf Carrier Suppression
			m_LimitRFCarrSUppr.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitRFCarrSUppr.Enabled = true;
			m_LimitRFCarrSUppr.HelpContext = 46397;
			m_LimitRFCarrSUppr.LabelText1 = "RF Carrier";
			m_LimitRFCarrSUppr.LabelText2 = "Suppression";
			m_LimitRFCarrSUppr.Name = "m_LimitRFCarrSUppr";
			m_LimitRFCarrSUppr.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitRfCarrSuppress);
			m_LimitRFCarrSUppr.UserEnabled = true;
			m_LimitRFCarrSUppr.Visible = true;

			// Keys are added only after all five are configured, in the order RMS EVM, 1000 chips
			// EVM, frequency error, chip clock error and RF carrier suppression.
			Add(m_LimitRmsEvm);
			Add(m_LimitChipsEvm);
			Add(m_LimitFreqError);
			Add(m_LimitChipClockError);
			Add(m_LimitRFCarrSUppr);
		}
	}
}
