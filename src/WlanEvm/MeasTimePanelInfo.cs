/*
 * Builds the WLAN EVM "Meas Time" soft panel: five active-function keys bound to timing parameters
 * from the data dictionary, plus a "From SIG Syms" on/off key whose visibility tracks the radio
 * standard. InitializeSoftkeys creates and adds the keys, and first sets the SIG key's visibility
 * from license flags. InitDataObjects then fetches the WLANRadioStd parameter. OnRadioStdChanged
 * re-decides the SIG key's visibility from that standard. It runs whenever ActiveContext fires
 * and, once ConnectEvents has run, on every change of the standard's value.
 */
namespace Agilent.SA.Measurements.WlanEvm
{
	using System;

	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	
	using Keysight.SA.Data;
	using Agilent.SA.InstInterfaces;
	
	/// <summary>
	/// Provides panel info for WlanEvm Meas Time panel.
	/// </summary>
	internal class MeasTimePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Key handles are filled by InitializeSoftkeys and stay non-null afterwards;
		/// OnRadioStdChanged reads m_FromHTSigBtn.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_SearchLengthBtn = null;
		protected IActiveFunctionSoftKeyInfo m_MeasIntervalBtn = null;
		protected IActiveFunctionSoftKeyInfo m_MeasOffsetBtn = null;
		protected IActiveFunctionSoftKeyInfo m_ResultLengthBtn = null;
		protected IActiveFunctionSoftKeyInfo m_MaxResultLengthBtn = null;
		protected IRotarySoftKeyInfo m_FromHTSigBtn = null;
		/// <summary>
		/// Radio-standard parameter read by OnRadioStdChanged; it stays null if the data dictionary
		/// yields none, and the event hookups then skip it.
		/// </summary>
		private IEnumParameter m_RadioStd = null;

		/// <summary>
		/// This is the class constructor.
		/// </summary>
		/// <param name="dd">The data dictionary.</param>
		public MeasTimePanelInfo(IDataDictionary dd) : base(dd)
		{
			// Set the name for this soft panel info instance.
			this.Name = "MeasTimePanelInfo";

			// Set the tab title for this panel info instance.
			this.Title = "Meas Time";

			this.HelpContext = -1;

			// Initialize the soft keys
			this.InitializeSoftkeys();
			// Must run before any OnRadioStdChanged call, since that handler reads m_RadioStd.
			InitDataObjects();
			// Placed after both init calls because the handler dereferences m_FromHTSigBtn and
			// m_RadioStd.
			this.ActiveContext += this.OnRadioStdChanged;

			this.HelpContext = 46343;
		}
		

		/// <summary>
		/// Creates each key, fills its style, label, help context and bound parameter, then adds
		/// the keys to the panel in display order.
		/// </summary>
		private void InitializeSoftkeys()
		{
			// Initialize the Search Length
			this.m_SearchLengthBtn = SoftKeyInfoFactory.CreateInstance(this.m_SearchLengthBtn);
			this.m_SearchLengthBtn.ButtonStyle = ActiveFunctionStyle.SingleLine;
			this.m_SearchLengthBtn.Enabled = true;
			this.m_SearchLengthBtn.HelpContext = 46344;
			this.m_SearchLengthBtn.LabelText1 = "Search Length";
			this.m_SearchLengthBtn.Name = "m_SearchLengthBtn";
			this.m_SearchLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SearchLength);
			this.m_SearchLengthBtn.UserEnabled = true;
			this.m_SearchLengthBtn.Visible = true;
			// Initialize the Meas Interval
			this.m_MeasIntervalBtn = SoftKeyInfoFactory.CreateInstance(this.m_MeasIntervalBtn);
			this.m_MeasIntervalBtn.ButtonStyle = ActiveFunctionStyle.SingleLine;
			this.m_MeasIntervalBtn.Enabled = true;
			this.m_MeasIntervalBtn.HelpContext = 46345;
			this.m_MeasIntervalBtn.LabelText1 = "Meas Interval";
			this.m_MeasIntervalBtn.Name = "m_MeasIntervalBtn";
			this.m_MeasIntervalBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MeasInterval);
			this.m_MeasIntervalBtn.UserEnabled = true;
			this.m_MeasIntervalBtn.Visible = true;
			// Initialize the Meas Offset
			this.m_MeasOffsetBtn = SoftKeyInfoFactory.CreateInstance(this.m_MeasOffsetBtn);
			this.m_MeasOffsetBtn.ButtonStyle = ActiveFunctionStyle.SingleLine;
			this.m_MeasOffsetBtn.Enabled = true;
			this.m_MeasOffsetBtn.HelpContext = 46346;
			this.m_MeasOffsetBtn.LabelText1 = "Meas Offset";
			this.m_MeasOffsetBtn.Name = "m_MeasOffsetBtn";
			this.m_MeasOffsetBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MeasOffset);
			this.m_MeasOffsetBtn.UserEnabled = true;
			this.m_MeasOffsetBtn.Visible = true;
			// Initialize the Result length
			this.m_ResultLengthBtn = SoftKeyInfoFactory.CreateInstance(this.m_ResultLengthBtn);
			// DualLine with Auto/Man texts pairs the integer result-length value with its boolean
			// auto flag, bound on the two lines below.
			this.m_ResultLengthBtn.ButtonStyle = ActiveFunctionStyle.DualLine;
			this.m_ResultLengthBtn.Enabled = true;
			this.m_ResultLengthBtn.HelpContext = 46347;
			this.m_ResultLengthBtn.Name = "m_ResultLengthBtn";
			this.m_ResultLengthBtn.LabelText1 = "Result Length";
			this.m_ResultLengthBtn.BinaryLeftText = "Auto";
			this.m_ResultLengthBtn.BinaryRightText = "Man";
			this.m_ResultLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.ResultLengthIn);
			this.m_ResultLengthBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ResultLengthInAuto);
			this.m_ResultLengthBtn.UserEnabled = true;
			this.m_ResultLengthBtn.Visible = true;
			// Initialize the Max Result Length 
			this.m_MaxResultLengthBtn = SoftKeyInfoFactory.CreateInstance(this.m_MaxResultLengthBtn);
			// Dual1X2L spreads the label over LabelText1 and LabelText2.
			this.m_MaxResultLengthBtn.ButtonStyle = ActiveFunctionStyle.Dual1X2L;
			this.m_MaxResultLengthBtn.Enabled = true;
			this.m_MaxResultLengthBtn.HelpContext = 46348;
			this.m_MaxResultLengthBtn.LabelText1 = "Max Result";
			this.m_MaxResultLengthBtn.LabelText2 = "Length";
			this.m_MaxResultLengthBtn.Name = "m_MaxResultLengthBtn";
			this.m_MaxResultLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MaxResultLength);
			this.m_MaxResultLengthBtn.UserEnabled = true;
			this.m_MaxResultLengthBtn.Visible = true;
			// Initialize the From SIG Syms
			this.m_FromHTSigBtn = SoftKeyInfoFactory.CreateInstance(this.m_FromHTSigBtn);
			this.m_FromHTSigBtn.ButtonStyle = RotaryStyle.SingleLine;
			this.m_FromHTSigBtn.Enabled = true;
			this.m_FromHTSigBtn.LabelText1 = "From SIG Syms";
			// Maps the rotary's "On" element to true and "Off" to false on the bound FromHtSig
			// boolean.
			this.m_FromHTSigBtn.AddElement("On", true);
			this.m_FromHTSigBtn.AddElement("Off", false);
			this.m_FromHTSigBtn.Name = "m_FromHTSigBtn";
			this.m_FromHTSigBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FromHtSig);
			this.m_FromHTSigBtn.UserEnabled = true;
			this.m_FromHTSigBtn.Enabled = true;
			this.m_FromHTSigBtn.Visible = false;
			this.m_FromHTSigBtn.HelpContext = 46349;

			// Add the softkeys to this panel.
			this.Add(this.m_SearchLengthBtn);
			this.Add(this.m_MeasIntervalBtn);
			this.Add(this.m_MeasOffsetBtn);
			this.Add(this.m_ResultLengthBtn);
			this.Add(this.m_MaxResultLengthBtn);
			this.Add(this.m_FromHTSigBtn);

			// Each of the three license keys must be present and hold a bool, because the casts
			// below unbox the values directly.
			System.Collections.Hashtable licenseHashTable = _dataDictionary.SafeGet<System.Collections.Hashtable>(@"PlatformDatabase");
			// Non-short-circuit OR: the key is visible if any one license is true.
			// OnRadioStdChanged later replaces this value based on the radio standard alone.
			this.m_FromHTSigBtn.Visible = (bool)licenseHashTable["WLAN11nLicense"] | (bool)licenseHashTable["WLAN11ahLicense"] | (bool)licenseHashTable["WLAN11afLicense"];
		}
		
		private void InitDataObjects()
		{
			m_RadioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			if (this.m_RadioStd != null)
			{
				// Keeps the SIG key's visibility in step with the standard while the panel's
				// events are connected.
				this.m_RadioStd.AfterValueChanged += new EventHandler(OnRadioStdChanged);
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if (null != m_RadioStd)
			{
				// A new delegate over the same target and method compares equal, so this removes
				// the handler added in ConnectEvents.
				this.m_RadioStd.AfterValueChanged -= new EventHandler(OnRadioStdChanged);
			}
		}

		protected void OnRadioStdChanged(object sender, EventArgs e)
		{
			// For example, an 802.11ac standard shows the key, while any standard not in this list
			// of five hides it.
			if (Utilities.Is11n(m_RadioStd) ||
				Utilities.Is11ac(m_RadioStd) ||
				Utilities.Is11ah(m_RadioStd) ||
				Utilities.Is11af(m_RadioStd)||
				Utilities.Is11ax(m_RadioStd))
			{
				this.m_FromHTSigBtn.Visible = true;
			}
			else
			{
				this.m_FromHTSigBtn.Visible = false;
			}
		}
	}
}
