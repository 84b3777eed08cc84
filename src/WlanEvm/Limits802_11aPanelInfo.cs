/*
 * Builds the Limits softkey panel for 802.11a with eleven active-function keys. Eight of them are
 * RMS EVM limits for the rates 6, 9, 12, 18, 24, 36, 48 and 54 Mbits/s, and three are for
 * frequency error, symbol clock error and center frequency leakage. The constructor sets the
 * panel's name, title and help context, then calls InitializeSoftkeys. That method creates each
 * key through SoftKeyInfoFactory, fills in its style, labels, help context and the data parameter
 * looked up by NameStrings, and finally adds every key to the panel.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	///     Softkey panel for WLAN Limits
	/// </summary>
	internal class Limits802_11aPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The eight RMS EVM limit keys, one per data rate, each bound to its own NameStrings
		/// parameter and labelled with its rate in Mbits/s.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_Limit6MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit9MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit12MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit18MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit24MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit36MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit48MRmsEvm;
		protected IActiveFunctionSoftKeyInfo m_Limit54MRmsEvm;

		/// <summary>
		/// The three non-EVM limit keys; they are configured after the EVM keys and added to the
		/// panel after them, in this order.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_LimitFreqError;
		protected IActiveFunctionSoftKeyInfo m_LimitSymbClockError;
		protected IActiveFunctionSoftKeyInfo m_LimitIQOffset;

		public Limits802_11aPanelInfo(IDataDictionary dd): base(dd)
		{
			// Name is a fixed identifier equal to the class name, while Title is the shorter text
			// "Limits", the same Title the 802.11b panel uses.
			Name = "Limits802_11aPanelInfo";
			Title = "Limits";
			HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim;
			// InitializeSoftkeys reads _dataDictionary, which this class never assigns, so it is
			// called only after base(dd) has run.
			InitializeSoftkeys();
		}

		private void InitializeSoftkeys()
		{
			// Every field is still null when passed here, and the object the factory returns is
			// what gets stored. All eleven creation calls must come before any property below is
			// set, or those setters would dereference null and throw NullReferenceException.
			m_Limit6MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit6MRmsEvm);
			m_Limit9MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit9MRmsEvm);
			m_Limit12MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit12MRmsEvm);
			m_Limit18MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit18MRmsEvm);
			m_Limit24MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit24MRmsEvm);
			m_Limit36MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit36MRmsEvm);
			m_Limit48MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit48MRmsEvm);
			m_Limit54MRmsEvm = SoftKeyInfoFactory.CreateInstance(m_Limit54MRmsEvm);
			m_LimitFreqError = SoftKeyInfoFactory.CreateInstance(m_LimitFreqError);
			m_LimitSymbClockError = SoftKeyInfoFactory.CreateInstance(m_LimitSymbClockError);
			m_LimitIQOffset = SoftKeyInfoFactory.CreateInstance(m_LimitIQOffset);

			//Limit 6M EVM key
			m_Limit6MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			// Enabled, UserEnabled and Visible are set true for every key in this panel, so none
			// starts hidden or disabled.
			m_Limit6MRmsEvm.Enabled = true;
			m_Limit6MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_6;
			// The rate goes on the first label line and "RMS EVM" on the second; the keys for 9
			// through 54 Mbits/s repeat this two-line layout.
			m_Limit6MRmsEvm.LabelText1 = "6 Mbits/s";
			m_Limit6MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit6MRmsEvm.Name = "m_Limit6MRmsEvm";
			// SafeGet looks the parameter up in the data dictionary by its NameStrings key and
			// ties it to this softkey. Each rate has its own name, so adding a rate needs a
			// NameStrings entry, a field, a HelpFileIndex value and an Add call.
			m_Limit6MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit6MRmsEvm);
			m_Limit6MRmsEvm.UserEnabled = true;
			m_Limit6MRmsEvm.Visible = true;

			//Limit 9M EVM key
			m_Limit9MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit9MRmsEvm.Enabled = true;
			m_Limit9MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_9;
			m_Limit9MRmsEvm.LabelText1 = "9 Mbits/s";
			m_Limit9MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit9MRmsEvm.Name = "m_Limit9MRmsEvm";
			m_Limit9MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit9MRmsEvm);
			m_Limit9MRmsEvm.UserEnabled = true;
			m_Limit9MRmsEvm.Visible = true;

			//Limit 12M EVM key
			m_Limit12MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit12MRmsEvm.Enabled = true;
			m_Limit12MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_12;
			m_Limit12MRmsEvm.LabelText1 = "12 Mbits/s";
			m_Limit12MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit12MRmsEvm.Name = "m_Limit12MRmsEvm";
			m_Limit12MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit12MRmsEvm);
			m_Limit12MRmsEvm.UserEnabled = true;
			m_Limit12MRmsEvm.Visible = true;

			//Limit 18M EVM key
			m_Limit18MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit18MRmsEvm.Enabled = true;
			m_Limit18MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_18;
			m_Limit18MRmsEvm.LabelText1 = "18 Mbits/s";
			m_Limit18MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit18MRmsEvm.Name = "m_Limit18MRmsEvm";
			m_Limit18MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit18MRmsEvm);
			m_Limit18MRmsEvm.UserEnabled = true;
			m_Limit18MRmsEvm.Visible = true;

			//Limit 24M EVM key
			m_Limit24MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit24MRmsEvm.Enabled = true;
			m_Limit24MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_24;
			m_Limit24MRmsEvm.LabelText1 = "24 Mbits/s";
			m_Limit24MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit24MRmsEvm.Name = "m_Limit24MRmsEvm";
			m_Limit24MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit24MRmsEvm);
			m_Limit24MRmsEvm.UserEnabled = true;
			m_Limit24MRmsEvm.Visible = true;

			//Limit 36M EVM key
			m_Limit36MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit36MRmsEvm.Enabled = true;
			m_Limit36MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_36;
			m_Limit36MRmsEvm.LabelText1 = "36 Mbits/s";
			m_Limit36MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit36MRmsEvm.Name = "m_Limit36MRmsEvm";
			m_Limit36MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit36MRmsEvm);
			m_Limit36MRmsEvm.UserEnabled = true;
			m_Limit36MRmsEvm.Visible = true;

			//Limit 48M EVM key
			m_Limit48MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit48MRmsEvm.Enabled = true;
			m_Limit48MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_48;
			m_Limit48MRmsEvm.LabelText1 = "48 Mbits/s";
			m_Limit48MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit48MRmsEvm.Name = "m_Limit48MRmsEvm";
			m_Limit48MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit48MRmsEvm);
			m_Limit48MRmsEvm.UserEnabled = true;
			m_Limit48MRmsEvm.Visible = true;

			//Limit 54M EVM key
			m_Limit54MRmsEvm.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_Limit54MRmsEvm.Enabled = true;
			m_Limit54MRmsEvm.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_54;
			m_Limit54MRmsEvm.LabelText1 = "54 Mbits/s";
			m_Limit54MRmsEvm.LabelText2 = "RMS EVM";
			m_Limit54MRmsEvm.Name = "m_Limit54MRmsEvm";
			// The 54 Mbits/s key is the last EVM key; its parameter name follows the same
			// Limit<rate>MRmsEvm pattern as the seven before it.
			m_Limit54MRmsEvm.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.Limit54MRmsEvm);
			m_Limit54MRmsEvm.UserEnabled = true;
			m_Limit54MRmsEvm.Visible = true;

			//FrequencyLimit key
			m_LimitFreqError.ButtonStyle = AppCommon.ActiveFunctionStyle.Normal;
			// Freq Error uses ActiveFunctionStyle.Normal, unlike the other ten keys here, which
			// use Label, and it sets only LabelText1, so it has a single label line.
			m_LimitFreqError.Enabled = true;
			m_LimitFreqError.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_freq;
			m_LimitFreqError.LabelText1 = "Freq Error";
			m_LimitFreqError.Name = "m_LimitFreqError";
			m_LimitFreqError.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitFreqError);
			m_LimitFreqError.UserEnabled = true;
			m_LimitFreqError.Visible = true;

			//SymbClockErrorLimit key
			m_LimitSymbClockError.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitSymbClockError.Enabled = true;
			m_LimitSymbClockError.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_symb;
			m_LimitSymbClockError.LabelText1 = "Symbol Clock";
			m_LimitSymbClockError.LabelText2 = "Error";
			m_LimitSymbClockError.Name = "m_LimitSymbClockError";
			// The symbol clock key binds NameStrings.LimitClockError, the same parameter name that
			// the 802.11b panel's chip clock key binds.
			m_LimitSymbClockError.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitClockError);
			m_LimitSymbClockError.UserEnabled = true;
			m_LimitSymbClockError.Visible = true;

			//IQOffsetLimit key
			m_LimitIQOffset.ButtonStyle = AppCommon.ActiveFunctionStyle.Label;
			m_LimitIQOffset.Enabled = true;
			m_LimitIQOffset.HelpContext = HelpFileIndex.Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_iqoffs;
			// The labels read "Center Freq" and "Leakage", while the field, help index and
			// parameter name use IQOffset, so search for LimitIQOffset rather than the label text
			// when tracing this key.
			m_LimitIQOffset.LabelText1 = "Center Freq";
			m_LimitIQOffset.LabelText2 = "Leakage";
			m_LimitIQOffset.Name = "m_LimitIQOffset";
			m_LimitIQOffset.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.LimitIQOffset);
			m_LimitIQOffset.UserEnabled = true;
			m_LimitIQOffset.Visible = true;

			// Keys are registered only after all of them are configured. The Add sequence is the
			// order the panel receives them: the eight EVM rates ascending, then frequency error,
			// symbol clock error and center frequency leakage.
			Add(m_Limit6MRmsEvm);
			Add(m_Limit9MRmsEvm);
			Add(m_Limit12MRmsEvm);
			Add(m_Limit18MRmsEvm);
			Add(m_Limit24MRmsEvm);
			Add(m_Limit36MRmsEvm);
			Add(m_Limit48MRmsEvm);
			Add(m_Limit54MRmsEvm);
			Add(m_LimitFreqError);
			Add(m_LimitSymbClockError);
			Add(m_LimitIQOffset);
		}
	}
}
