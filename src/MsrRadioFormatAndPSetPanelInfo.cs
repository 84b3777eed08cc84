/*
 * Builds the soft-key panel that picks the radio format and parameter set for one carrier of a
 * multi-format measurement. The constructor resolves the selected carrier's element of a
 * per-carrier enum array and binds all eight one-of-N key groups to that single element, so every
 * page reads and writes the same value. The root group holds a None key and seven checkbox format
 * keys, and a More key splits it across pages 1 and 2. Each format key branches to a new instance
 * of this class with the format name as its title and a number from 3 to 9. Pages 3 to 9, one per
 * format in the order the constructor builds them, each hold three radio keys for parameter sets 1
 * to 3. Root keys for unlicensed formats are hidden.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Msr;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Keeps one property per soft key so the page-building methods, the group bindings and the
	/// More handling can reach the keys after construction.
	/// </summary>
	public class MsrRadioFormatAndPSetPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Shared More/Back key for the two root pages. MoreSkeyInfo hands it out only while page 1
		/// or 2 is current.
		/// </summary>
		private IMoreSoftKeyInfo _more;

		/// <summary>
		/// The selected carrier's element of the per-carrier array. All eight key groups bind to
		/// it. It is read once in the constructor, so this panel keeps the element chosen then.
		/// </summary>
		IEnumParameter RadioFormatAndPSetParam { get; set; }
		/// <summary>
		/// Per-carrier array of combined format-and-set values, indexed from zero.
		/// </summary>
		IEnumParameterArray RadioFormatAndPSetArrayParam { get; set; }
		/// <summary>
		/// One-based carrier number used to pick the element of the array above.
		/// </summary>
		IIntParameter       SelectCarrier { get; set; }

		/// <summary>
		/// Convenience overload with no constructor arguments, so the panel keeps its default
		/// title.
		/// </summary>
		public MsrRadioFormatAndPSetPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{ }
		/// <summary>
		/// Order matters here. The bound parameter must be resolved before any page is built,
		/// because every Initialize method binds its group to it and the root page reads its value
		/// for the readback. The root page must also be built first, because the later pages read
		/// NoneKey.
		/// </summary>
		public MsrRadioFormatAndPSetPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			// Every key copies this help context in its Initialize method, so it has to be set
			// before those calls.
			HelpContext = 45014;
			Title = "Radio Format";
			// A string in the first constructor argument replaces the default title. The format
			// keys' activation info passes their format name this way; for example, the cdma2000
			// key carries "cdma2000".
			if ((constructorArgs != null) &&
				(constructorArgs.Length > 0) &&
				(constructorArgs[0] is string))
			{
				Title = (string)constructorArgs[0];
			}
			// With automatic More paging off, the split of the root keys over two pages comes from
			// the explicit Add(_more) calls in InitializeRadioFormatPanel.
			_morePageAuto = false;

			SelectCarrier               = dic.SafeGet<IIntParameter>( "SelectCarrier" );
			RadioFormatAndPSetArrayParam = dic.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");
			// SelectCarrier is one-based. Carrier 1 reads element 0, and carrier 4 reads element
			// 3.
			RadioFormatAndPSetParam = RadioFormatAndPSetArrayParam[SelectCarrier.Value - 1];

			// Each AddPageBreak starts a new page. The root keys fill pages 1 and 2, and the seven
			// format pages follow as 3 through 9. This matches the numbers the format keys branch
			// with.
			InitializeRadioFormatPanel();
			AddPageBreak();
			InitializeLteFddPanel();
			AddPageBreak();
			InitializeWcdmaPanel();
			AddPageBreak();
			InitializeGsmPanel();
			AddPageBreak();
			InitializeCdma2kPanel();
			AddPageBreak();
			InitializeEvdoPanel();
			AddPageBreak();
			InitializeLteTddPanel();
			AddPageBreak();
			InitializeTdscdmaPanel();
			SkipLogging = true;
		}

		#region Root Page Declarations

		/// <summary>
		/// Root-page keys. None selects a value directly, while each of the seven format keys fans
		/// out to a page of its three parameter sets.
		/// </summary>
		IOneOfNSelectionSoftKeyInfo NoneKey { get; set; }
		IOneOfNFanoutSoftKeyInfo LteFddKey { get; set; }
		IOneOfNFanoutSoftKeyInfo WcdmaKey { get; set; }
		IOneOfNFanoutSoftKeyInfo GsmKey { get; set; }
		IOneOfNFanoutSoftKeyInfo Cdma2kKey { get; set; }
		IOneOfNFanoutSoftKeyInfo EvdoKey { get; set; }
		IOneOfNFanoutSoftKeyInfo LteTddKey { get; set; }
		IOneOfNFanoutSoftKeyInfo TdscdmaKey { get; set; }

		#endregion

		/// <summary>
		/// Builds the root group: one None key and seven format keys in a single one-of-N group
		/// bound to the carrier's parameter. The key of the currently active format also shows the
		/// active parameter set as a readback.
		/// </summary>
		private void InitializeRadioFormatPanel()
		{
			#region Radio Format

			// Create Display Options SoftKeys
			NoneKey     = SoftKeyInfoFactory.CreateInstance(NoneKey);
			LteFddKey   = SoftKeyInfoFactory.CreateInstance(LteFddKey);
			WcdmaKey    = SoftKeyInfoFactory.CreateInstance(WcdmaKey);
			GsmKey      = SoftKeyInfoFactory.CreateInstance(GsmKey);
			Cdma2kKey   = SoftKeyInfoFactory.CreateInstance(Cdma2kKey);
			EvdoKey     = SoftKeyInfoFactory.CreateInstance(EvdoKey);
			LteTddKey   = SoftKeyInfoFactory.CreateInstance(LteTddKey);
			TdscdmaKey  = SoftKeyInfoFactory.CreateInstance(TdscdmaKey);

			NoneKey.KeyState    = SoftKeyStates.None;
			NoneKey.LabelText1  = "None";
			NoneKey.Name        = NoneKey.ToString();
			NoneKey.UserEnabled = false;		// user can't change this value
			NoneKey.Visible     = true;		// default value
			// Pressing None goes back to the previous panel instead of opening a page.
			NoneKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
			NoneKey.HelpContext = this.HelpContext;

			// The stored value combines a format and a parameter set. MsrUtils splits it: the
			// format decides which key gets a readback, and the set supplies that readback's text.
			MsrRadioFormatAndPSet val = (MsrRadioFormatAndPSet)RadioFormatAndPSetParam.Value;
			MsrRadioFormat radioFormat  = MsrUtils.GetRadioFormat(val);
			MsrFormatParamSet paramSet  = MsrUtils.GetParamSet(val);

			// Every format key below follows the same pattern: label, help context, a readback
			// only when its format is the active one, and hiding when that format's license check
			// fails.
			LteFddKey.KeyState    = SoftKeyStates.None;
			LteFddKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			LteFddKey.LabelText1  = "LTE FDD";
			LteFddKey.Name        = LteFddKey.ToString();
			LteFddKey.UserEnabled = false;		// user can't change this value
			LteFddKey.HelpContext = this.HelpContext;
			// The readback is set only here, from the value read at construction. Only the key
			// whose format equals the split-out format gets one, so at most one of the seven
			// format keys shows a set.
			if (radioFormat == MsrRadioFormat.LteFdd)
				LteFddKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsLteFddLicensed)
				LteFddKey.Visible = false;

			// Same pattern as LteFddKey, with the readback driven by the W-CDMA format comparison
			// and the W-CDMA license flag.
			WcdmaKey.KeyState    = SoftKeyStates.None;
			WcdmaKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			WcdmaKey.LabelText1  = "W-CDMA";
			WcdmaKey.Name        = WcdmaKey.ToString();
			WcdmaKey.UserEnabled = false;		// user can't change this value
			WcdmaKey.HelpContext = this.HelpContext;
			if (radioFormat == MsrRadioFormat.Wcdma)
				WcdmaKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsWcdmaLicensed)
				WcdmaKey.Visible = false;

			// Same pattern, driven by the GSM format comparison and the GSM license flag.
			GsmKey.KeyState    = SoftKeyStates.None;
			GsmKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			GsmKey.LabelText1  = "GSM/EDGE";
			GsmKey.Name        = GsmKey.ToString();
			GsmKey.UserEnabled = false;			// user can't change this value
			GsmKey.HelpContext = this.HelpContext;
			if (radioFormat == MsrRadioFormat.Gsm)
				GsmKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsGsmLicensed)
				GsmKey.Visible = false;

			// Same pattern, driven by the cdma2000 format comparison and license flag.
			Cdma2kKey.KeyState    = SoftKeyStates.None;
			Cdma2kKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			Cdma2kKey.LabelText1  = "cdma2000";
			Cdma2kKey.Name        = Cdma2kKey.ToString();
			Cdma2kKey.UserEnabled = false;		// user can't change this value
			Cdma2kKey.HelpContext = this.HelpContext;
			if (radioFormat == MsrRadioFormat.Cdma2k)
				Cdma2kKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsCdma2kLicensed)
				Cdma2kKey.Visible = false;

			// Same pattern, driven by the 1xEV-DO format comparison and license flag.
			EvdoKey.KeyState    = SoftKeyStates.None;
			EvdoKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			EvdoKey.LabelText1  = "1xEV-DO";
			EvdoKey.Name        = EvdoKey.ToString();
			EvdoKey.UserEnabled = false;		// user can't change this value
			EvdoKey.HelpContext = this.HelpContext;
			if (radioFormat == MsrRadioFormat.Evdo)
				EvdoKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsEvdoLicensed)
				EvdoKey.Visible = false;

			// Same pattern, driven by the LTE TDD format comparison and license flag.
			LteTddKey.KeyState    = SoftKeyStates.None;
			LteTddKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			LteTddKey.LabelText1  = "LTE TDD";
			LteTddKey.Name        = LteTddKey.ToString();
			LteTddKey.UserEnabled = false;		// user can't change this value
			LteTddKey.HelpContext = this.HelpContext;
			if (radioFormat == MsrRadioFormat.LteTdd)
				LteTddKey.Readback1 = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsLteTddLicensed)
				LteTddKey.Visible = false;

			// Last format key. It sits on root page 2 together with LteTddKey.
			TdscdmaKey.KeyState    = SoftKeyStates.None;
			TdscdmaKey.ButtonStyle = OneOfNBranchStyle.CheckBox;
			TdscdmaKey.LabelText1  = "TD-SCDMA";
			TdscdmaKey.Name        = WcdmaKey.ToString();
			TdscdmaKey.UserEnabled = false;		// user can't change this value
			TdscdmaKey.HelpContext = this.HelpContext;
			if(radioFormat == MsrRadioFormat.Tdscdma)
				TdscdmaKey.Readback1   = GetParamSetReadback(paramSet);
			//Turning off the visibility of the Keys if we don't have the app installed.
			if(!MsrLicenseUtil.IsTdscdmaLicensed)
				TdscdmaKey.Visible = false;

			// EXPAND the MORE / BACK hard/soft key.
			_more = new MoreSoftKeyInfo();
			// Click runs OnMoreClick. InAllPages false and two pages confine the key to the two
			// root pages, which agrees with MoreSkeyInfo returning it only for pages 1 and 2.
			_more.Click = new EventHandler(OnMoreClick);
			_more.InAllPages = false;
			_more.NumberOfPages = 2;

			// None maps to one value. Each format key instead maps to an array of its three
			// parameter-set values, so one checkbox key stands for every set of its format.
			NoneKey.ButtonData    = MsrRadioFormatAndPSet.NoMeasurement;
			// For example, any of the LTE FDD set values 1, 2 or 3 in the bound parameter relates
			// to this single LTE FDD key.
			LteFddKey.ButtonData  = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.LteFddP1, MsrRadioFormatAndPSet.LteFddP2, MsrRadioFormatAndPSet.LteFddP3 };
			WcdmaKey.ButtonData   = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.WcdmaP1, MsrRadioFormatAndPSet.WcdmaP2, MsrRadioFormatAndPSet.WcdmaP3 };
			GsmKey.ButtonData     = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.GsmP1, MsrRadioFormatAndPSet.GsmP2, MsrRadioFormatAndPSet.GsmP3 };
			Cdma2kKey.ButtonData  = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.Cdma2kP1, MsrRadioFormatAndPSet.Cdma2kP2, MsrRadioFormatAndPSet.Cdma2kP3 };
			EvdoKey.ButtonData    = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.EvdoP1, MsrRadioFormatAndPSet.EvdoP2, MsrRadioFormatAndPSet.EvdoP3 };
			LteTddKey.ButtonData  = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.LteTddP1, MsrRadioFormatAndPSet.LteTddP2, MsrRadioFormatAndPSet.LteTddP3 };
			TdscdmaKey.ButtonData = new MsrRadioFormatAndPSet[] { MsrRadioFormatAndPSet.TdscdmaP1, MsrRadioFormatAndPSet.TdscdmaP2, MsrRadioFormatAndPSet.TdscdmaP3 };

			// None comes first, followed by the seven formats in the same order as their pages 3
			// to 9.
			var groupInfo = new OneOfNInfoList(
				NoneKey,
				LteFddKey, WcdmaKey, GsmKey,
				Cdma2kKey, EvdoKey, LteTddKey, TdscdmaKey);
			
			// The root group binds to the same parameter as the seven format pages, so the
			// checkbox state here and the radio selection on a format page both follow one value.
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Each format key branches to a new panel of this class. The string array fits the
			// constructor's check on constructorArgs[0] and becomes that panel's title. The number
			// follows the order of the constructor's format pages: 3 for LTE FDD through 9 for
			// TD-SCDMA.
			LteFddKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "LTE FDD" }, 3);
			WcdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "W-CDMA" }, 4);
			GsmKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "GSM/EDGE" }, 5);
			Cdma2kKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "cdma2000" }, 6);
			EvdoKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "1xEV-DO" }, 7);
			LteTddKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "LTE TDD" }, 8);
			TdscdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo), new string[] { "TD-SCDMA" }, 9);

			// Add it to our current page
			Add(NoneKey);
			// Page 1 holds None and five format keys and ends with More. Page 2 holds LTE TDD and
			// TD-SCDMA and ends with More again.
			Add(LteFddKey); Add(WcdmaKey); Add(GsmKey);
			Add(Cdma2kKey); Add(EvdoKey);
			Add(_more);
			Add(LteTddKey); Add(TdscdmaKey);
			Add(_more);

			#endregion
		}

		/// <summary>
		/// Wraps an enum value's GUI name in square brackets for a readback, so a set whose GUI
		/// name is X shows as [X]. The root page passes the set part split out by
		/// MsrUtils.GetParamSet.
		/// </summary>
		private string GetParamSetReadback(Enum enumVal)
		{
			// why isn't formatting handled at the GUI instead of in the readback every time the setting is changed?
			return "[" + enumVal.GetGuiName() + "]";
		}

		/// <summary>
		/// Returns the More key only while page 1 or 2 is current, so the format pages 3 to 9 get
		/// null and show no More key.
		/// </summary>
		public override IMoreSoftKeyInfo MoreSkeyInfo
		{
			get
			{
				if ((this._currentPage == 1) || (this._currentPage == 2))
					return this._more;
				else
					return null;
			}
		}

		#region LTE FDD Param Set Declarations

		IOneOfNSelectionSoftKeyInfo LteFdd1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo LteFdd2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo LteFdd3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 3 with three radio keys for LTE FDD sets 1 to 3. Each key is labelled with
		/// the name found in the dictionary entry that MsrKeyStrings.LteFddParamSet lists at the
		/// same position.
		/// </summary>
		private void InitializeLteFddPanel()
		{
			#region LTE FDD Page

			// Create Display Options SoftKeys
			LteFdd1Key = SoftKeyInfoFactory.CreateInstance(LteFdd1Key);
			LteFdd2Key = SoftKeyInfoFactory.CreateInstance(LteFdd2Key);
			LteFdd3Key = SoftKeyInfoFactory.CreateInstance(LteFdd3Key);

			LteFdd1Key.KeyState = SoftKeyStates.None;
			LteFdd1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteFdd1Key.LabelText1 = "Parameter Set 1";
			// Index 0 pairs with set 1, and indices 1 and 2 pair with sets 2 and 3 below. Indexing
			// [2] throws unless the list holds at least three entries.
			LteFdd1Key.SupplementalText = getParamSetName(MsrKeyStrings.LteFddParamSet[0]);
			// The second supplemental text is cleared, so the set name is the only extra text on
			// the key.
			LteFdd1Key.SupplementalText2 = string.Empty;
			LteFdd1Key.Name = NoneKey.ToString();
			LteFdd1Key.UserEnabled = false;		// user can't change this value
			LteFdd1Key.Visible = true;			// default value
			// Picking a set returns to the previous panel rather than staying on this page.
			LteFdd1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteFdd1Key.HelpContext = this.HelpContext;

			LteFdd2Key.KeyState = SoftKeyStates.None;
			LteFdd2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteFdd2Key.LabelText1 = "Parameter Set 2";
			LteFdd2Key.SupplementalText = getParamSetName(MsrKeyStrings.LteFddParamSet[1]);
			LteFdd2Key.SupplementalText2 = string.Empty;
			LteFdd2Key.Name = NoneKey.ToString();
			LteFdd2Key.UserEnabled = false;		// user can't change this value
			LteFdd2Key.Visible = true;			// default value
			LteFdd2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteFdd2Key.HelpContext = this.HelpContext;

			LteFdd3Key.KeyState = SoftKeyStates.None;
			LteFdd3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteFdd3Key.LabelText1 = "Parameter Set 3";
			LteFdd3Key.SupplementalText = getParamSetName(MsrKeyStrings.LteFddParamSet[2]);
			LteFdd3Key.SupplementalText2 = string.Empty;
			LteFdd3Key.Name = NoneKey.ToString();
			LteFdd3Key.UserEnabled = false;		// user can't change this value
			LteFdd3Key.Visible = true;			// default value
			LteFdd3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteFdd3Key.HelpContext = this.HelpContext;

			// The three keys form one group bound to the carrier parameter shared with the root
			// page. The radio whose value matches the current LTE FDD set is the checked one, and
			// a value of another format matches none of the three.
			OneOfNInfoList groupInfo = new OneOfNInfoList(LteFdd1Key, LteFdd2Key, LteFdd3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// The values must be in place before the group is added below, because adding it is
			// where the bound value is matched against these values.
			LteFdd1Key.ButtonData = MsrRadioFormatAndPSet.LteFddP1;
			LteFdd2Key.ButtonData = MsrRadioFormatAndPSet.LteFddP2;
			LteFdd3Key.ButtonData = MsrRadioFormatAndPSet.LteFddP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(LteFdd1Key);
			Add(LteFdd2Key);
			Add(LteFdd3Key);

			#endregion
		}

		#region WCDMA Param Set Declarations

		IOneOfNSelectionSoftKeyInfo Wcdma1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Wcdma2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Wcdma3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 4 in the same way as the LTE FDD page. Its three radio keys carry W-CDMA
		/// sets 1 to 3, named from MsrKeyStrings.WcdmaParamSet.
		/// </summary>
		private void InitializeWcdmaPanel()
		{
			#region WCDMA Page

			// Create Display Options SoftKeys
			Wcdma1Key = SoftKeyInfoFactory.CreateInstance(Wcdma1Key);
			Wcdma2Key = SoftKeyInfoFactory.CreateInstance(Wcdma2Key);
			Wcdma3Key = SoftKeyInfoFactory.CreateInstance(Wcdma3Key);

			Wcdma1Key.KeyState = SoftKeyStates.None;
			Wcdma1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Wcdma1Key.LabelText1 = "Parameter Set 1";
			// Positions 0, 1 and 2 of the W-CDMA name list label sets 1, 2 and 3 in turn.
			Wcdma1Key.SupplementalText = getParamSetName(MsrKeyStrings.WcdmaParamSet[0]);
			Wcdma1Key.SupplementalText2 = string.Empty;
			Wcdma1Key.Name = NoneKey.ToString();
			Wcdma1Key.UserEnabled = false;		// user can't change this value
			Wcdma1Key.Visible = true;			// default value
			Wcdma1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Wcdma1Key.HelpContext = this.HelpContext;

			Wcdma2Key.KeyState = SoftKeyStates.None;
			Wcdma2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Wcdma2Key.LabelText1 = "Parameter Set 2";
			Wcdma2Key.SupplementalText = getParamSetName(MsrKeyStrings.WcdmaParamSet[1]);
			Wcdma2Key.SupplementalText2 = string.Empty;
			Wcdma2Key.Name = NoneKey.ToString();
			Wcdma2Key.UserEnabled = false;		// user can't change this value
			Wcdma2Key.Visible = true;			// default value
			Wcdma2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Wcdma2Key.HelpContext = this.HelpContext;

			Wcdma3Key.KeyState = SoftKeyStates.None;
			Wcdma3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Wcdma3Key.LabelText1 = "Parameter Set 3";
			Wcdma3Key.SupplementalText = getParamSetName(MsrKeyStrings.WcdmaParamSet[2]);
			Wcdma3Key.SupplementalText2 = string.Empty;
			Wcdma3Key.Name = NoneKey.ToString();
			Wcdma3Key.UserEnabled = false;		// user can't change this value
			Wcdma3Key.Visible = true;			// default value
			Wcdma3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Wcdma3Key.HelpContext = this.HelpContext;

			// Bound to the same carrier parameter as the root page, so choosing a W-CDMA set here
			// also moves the root checkbox to W-CDMA.
			OneOfNInfoList groupInfo = new OneOfNInfoList(Wcdma1Key, Wcdma2Key, Wcdma3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// Set before the group is registered, for the same reason as on the LTE FDD page.
			Wcdma1Key.ButtonData = MsrRadioFormatAndPSet.WcdmaP1;
			Wcdma2Key.ButtonData = MsrRadioFormatAndPSet.WcdmaP2;
			Wcdma3Key.ButtonData = MsrRadioFormatAndPSet.WcdmaP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(Wcdma1Key);
			Add(Wcdma2Key);
			Add(Wcdma3Key);

			#endregion
		}

		#region GSM/EDGE Param Set Declarations

		IOneOfNSelectionSoftKeyInfo Gsm1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Gsm2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Gsm3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 5 with three radio keys for GSM/EDGE sets 1 to 3. The supplemental names
		/// come from the dictionary entries listed by MsrKeyStrings.GsmParamSet.
		/// </summary>
		private void InitializeGsmPanel()
		{
			#region GSM Page

			// Create Display Options SoftKeys
			Gsm1Key = SoftKeyInfoFactory.CreateInstance(Gsm1Key);
			Gsm2Key = SoftKeyInfoFactory.CreateInstance(Gsm2Key);
			Gsm3Key = SoftKeyInfoFactory.CreateInstance(Gsm3Key);

			Gsm1Key.KeyState = SoftKeyStates.None;
			Gsm1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Gsm1Key.LabelText1 = "Parameter Set 1";
			// If the listed dictionary is absent, getParamSetName yields ("") and the key shows
			// empty quotes.
			Gsm1Key.SupplementalText = getParamSetName(MsrKeyStrings.GsmParamSet[0]);
			Gsm1Key.SupplementalText2 = string.Empty;
			Gsm1Key.Name = NoneKey.ToString();
			Gsm1Key.UserEnabled = false;		// user can't change this value
			Gsm1Key.Visible = true;				// default value
			Gsm1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Gsm1Key.HelpContext = this.HelpContext;

			Gsm2Key.KeyState = SoftKeyStates.None;
			Gsm2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Gsm2Key.LabelText1 = "Parameter Set 2";
			Gsm2Key.SupplementalText = getParamSetName(MsrKeyStrings.GsmParamSet[1]);
			Gsm2Key.SupplementalText2 = string.Empty;
			Gsm2Key.Name = NoneKey.ToString();
			Gsm2Key.UserEnabled = false;		// user can't change this value
			Gsm2Key.Visible = true;				// default value
			Gsm2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Gsm2Key.HelpContext = this.HelpContext;

			Gsm3Key.KeyState = SoftKeyStates.None;
			Gsm3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Gsm3Key.LabelText1 = "Parameter Set 3";
			Gsm3Key.SupplementalText = getParamSetName(MsrKeyStrings.GsmParamSet[2]);
			Gsm3Key.SupplementalText2 = string.Empty;
			Gsm3Key.Name = NoneKey.ToString();
			Gsm3Key.UserEnabled = false;		// user can't change this value
			Gsm3Key.Visible = true;				// default value
			Gsm3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Gsm3Key.HelpContext = this.HelpContext;

			// Shares the carrier parameter with every other group, so only one value drives both
			// this page and the root page.
			OneOfNInfoList groupInfo = new OneOfNInfoList(Gsm1Key, Gsm2Key, Gsm3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// The three GSM set values map one-to-one onto the three keys, in the same order as
			// the root GsmKey's array.
			Gsm1Key.ButtonData = MsrRadioFormatAndPSet.GsmP1;
			Gsm2Key.ButtonData = MsrRadioFormatAndPSet.GsmP2;
			Gsm3Key.ButtonData = MsrRadioFormatAndPSet.GsmP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(Gsm1Key);
			Add(Gsm2Key);
			Add(Gsm3Key);

			#endregion
		}

		#region cdma2000 Param Set Declarations

		IOneOfNSelectionSoftKeyInfo Cdma2k1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Cdma2k2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Cdma2k3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 6 with three radio keys for cdma2000 sets 1 to 3, named from
		/// MsrKeyStrings.Cdma2kParamSet.
		/// </summary>
		private void InitializeCdma2kPanel()
		{
			#region cdma2000 Page

			// Create Display Options SoftKeys
			Cdma2k1Key = SoftKeyInfoFactory.CreateInstance(Cdma2k1Key);
			Cdma2k2Key = SoftKeyInfoFactory.CreateInstance(Cdma2k2Key);
			Cdma2k3Key = SoftKeyInfoFactory.CreateInstance(Cdma2k3Key);

			Cdma2k1Key.KeyState = SoftKeyStates.None;
			Cdma2k1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Cdma2k1Key.LabelText1 = "Parameter Set 1";
			// Same pairing rule as the other pages: index 0 labels set 1.
			Cdma2k1Key.SupplementalText = getParamSetName(MsrKeyStrings.Cdma2kParamSet[0]);
			Cdma2k1Key.SupplementalText2 = string.Empty;
			Cdma2k1Key.Name = NoneKey.ToString();
			Cdma2k1Key.UserEnabled = false;		// user can't change this value
			Cdma2k1Key.Visible = true;			// default value
			Cdma2k1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Cdma2k1Key.HelpContext = this.HelpContext;

			Cdma2k2Key.KeyState = SoftKeyStates.None;
			Cdma2k2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Cdma2k2Key.LabelText1 = "Parameter Set 2";
			Cdma2k2Key.SupplementalText = getParamSetName(MsrKeyStrings.Cdma2kParamSet[1]); ;
			Cdma2k2Key.SupplementalText2 = string.Empty;
			Cdma2k2Key.Name = NoneKey.ToString();
			Cdma2k2Key.UserEnabled = false;		// user can't change this value
			Cdma2k2Key.Visible = true;			// default value
			Cdma2k2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Cdma2k2Key.HelpContext = this.HelpContext;

			Cdma2k3Key.KeyState = SoftKeyStates.None;
			Cdma2k3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Cdma2k3Key.LabelText1 = "Parameter Set 3";
			Cdma2k3Key.SupplementalText = getParamSetName(MsrKeyStrings.Cdma2kParamSet[2]);
			Cdma2k3Key.SupplementalText2 = string.Empty;
			Cdma2k3Key.Name = NoneKey.ToString();
			Cdma2k3Key.UserEnabled = false;		// user can't change this value
			Cdma2k3Key.Visible = true;			// default value
			Cdma2k3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Cdma2k3Key.HelpContext = this.HelpContext;

			// The group is bound to the shared carrier parameter; the same binding rules as the
			// LTE FDD page apply.
			OneOfNInfoList groupInfo = new OneOfNInfoList(Cdma2k1Key, Cdma2k2Key, Cdma2k3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// These values match the cdma2000 array on the root Cdma2kKey, which links this page
			// to that key.
			Cdma2k1Key.ButtonData = MsrRadioFormatAndPSet.Cdma2kP1;
			Cdma2k2Key.ButtonData = MsrRadioFormatAndPSet.Cdma2kP2;
			Cdma2k3Key.ButtonData = MsrRadioFormatAndPSet.Cdma2kP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(Cdma2k1Key);
			Add(Cdma2k2Key);
			Add(Cdma2k3Key);

			#endregion
		}

		#region 1xEV-DO Param Set Declarations

		IOneOfNSelectionSoftKeyInfo Evdo1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Evdo2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Evdo3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 7 with three radio keys for 1xEV-DO sets 1 to 3, named from
		/// MsrKeyStrings.EvdoParamSet.
		/// </summary>
		private void InitializeEvdoPanel()
		{
			#region 1xEV-DO Page

			// Create Display Options SoftKeys
			Evdo1Key = SoftKeyInfoFactory.CreateInstance(Evdo1Key);
			Evdo2Key = SoftKeyInfoFactory.CreateInstance(Evdo2Key);
			Evdo3Key = SoftKeyInfoFactory.CreateInstance(Evdo3Key);

			Evdo1Key.KeyState = SoftKeyStates.None;
			Evdo1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Evdo1Key.LabelText1 = "Parameter Set 1";
			Evdo1Key.SupplementalText = getParamSetName(MsrKeyStrings.EvdoParamSet[0]);
			Evdo1Key.SupplementalText2 = string.Empty;
			Evdo1Key.Name = NoneKey.ToString();
			Evdo1Key.UserEnabled = false;		// user can't change this value
			Evdo1Key.Visible = true;			// default value
			Evdo1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Evdo1Key.HelpContext = this.HelpContext;

			Evdo2Key.KeyState = SoftKeyStates.None;
			Evdo2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Evdo2Key.LabelText1 = "Parameter Set 2";
			Evdo2Key.SupplementalText = getParamSetName(MsrKeyStrings.EvdoParamSet[1]);
			Evdo2Key.SupplementalText2 = string.Empty;
			Evdo2Key.Name = NoneKey.ToString();
			Evdo2Key.UserEnabled = false;		// user can't change this value
			Evdo2Key.Visible = true;			// default value
			Evdo2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Evdo2Key.HelpContext = this.HelpContext;

			Evdo3Key.KeyState = SoftKeyStates.None;
			Evdo3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Evdo3Key.LabelText1 = "Parameter Set 3";
			Evdo3Key.SupplementalText = getParamSetName(MsrKeyStrings.EvdoParamSet[2]);
			Evdo3Key.SupplementalText2 = string.Empty;
			Evdo3Key.Name = NoneKey.ToString();
			Evdo3Key.UserEnabled = false;		// user can't change this value
			Evdo3Key.Visible = true;			// default value
			Evdo3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Evdo3Key.HelpContext = this.HelpContext;

			// Bound to the shared carrier parameter, so a pick here replaces any format chosen on
			// another page.
			OneOfNInfoList groupInfo = new OneOfNInfoList(Evdo1Key, Evdo2Key, Evdo3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// The values must be assigned before the group is registered below.
			Evdo1Key.ButtonData = MsrRadioFormatAndPSet.EvdoP1;
			Evdo2Key.ButtonData = MsrRadioFormatAndPSet.EvdoP2;
			Evdo3Key.ButtonData = MsrRadioFormatAndPSet.EvdoP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(Evdo1Key);
			Add(Evdo2Key);
			Add(Evdo3Key);

			#endregion
		}

		#region LTE TDD Param Set Declarations

		IOneOfNSelectionSoftKeyInfo LteTdd1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo LteTdd2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo LteTdd3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 8 with three radio keys for LTE TDD sets 1 to 3, named from
		/// MsrKeyStrings.LteTddParamSet.
		/// </summary>
		private void InitializeLteTddPanel()
		{
			#region LTE TDD Page

			// Create Display Options SoftKeys
			LteTdd1Key = SoftKeyInfoFactory.CreateInstance(LteTdd1Key);
			LteTdd2Key = SoftKeyInfoFactory.CreateInstance(LteTdd2Key);
			LteTdd3Key = SoftKeyInfoFactory.CreateInstance(LteTdd3Key);

			LteTdd1Key.KeyState = SoftKeyStates.None;
			LteTdd1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteTdd1Key.LabelText1 = "Parameter Set 1";
			LteTdd1Key.SupplementalText = getParamSetName(MsrKeyStrings.LteTddParamSet[0]);
			LteTdd1Key.SupplementalText2 = string.Empty;
			LteTdd1Key.Name = NoneKey.ToString();
			LteTdd1Key.UserEnabled = false;		// user can't change this value
			LteTdd1Key.Visible = true;			// default value
			LteTdd1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteTdd1Key.HelpContext = this.HelpContext;

			LteTdd2Key.KeyState = SoftKeyStates.None;
			LteTdd2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteTdd2Key.LabelText1 = "Parameter Set 2";
			LteTdd2Key.SupplementalText = getParamSetName(MsrKeyStrings.LteTddParamSet[1]);
			LteTdd2Key.SupplementalText2 = string.Empty;
			LteTdd2Key.Name = NoneKey.ToString();
			LteTdd2Key.UserEnabled = false;		// user can't change this value
			LteTdd2Key.Visible = true;			// default value
			LteTdd2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteTdd2Key.HelpContext = this.HelpContext;

			LteTdd3Key.KeyState = SoftKeyStates.None;
			LteTdd3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			LteTdd3Key.LabelText1 = "Parameter Set 3";
			LteTdd3Key.SupplementalText = getParamSetName(MsrKeyStrings.LteTddParamSet[2]);
			LteTdd3Key.SupplementalText2 = string.Empty;
			LteTdd3Key.Name = NoneKey.ToString();
			LteTdd3Key.UserEnabled = false;		// user can't change this value
			LteTdd3Key.Visible = true;			// default value
			LteTdd3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            LteTdd3Key.HelpContext = this.HelpContext;

			// Bound to the same carrier parameter as the other seven groups.
			OneOfNInfoList groupInfo = new OneOfNInfoList(LteTdd1Key, LteTdd2Key, LteTdd3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// These are the same three values the root LteTddKey lists, in the same order.
			LteTdd1Key.ButtonData = MsrRadioFormatAndPSet.LteTddP1;
			LteTdd2Key.ButtonData = MsrRadioFormatAndPSet.LteTddP2;
			LteTdd3Key.ButtonData = MsrRadioFormatAndPSet.LteTddP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(LteTdd1Key);
			Add(LteTdd2Key);
			Add(LteTdd3Key);

			#endregion
		}

		#region TD-SCDMA Param Set Declarations

		IOneOfNSelectionSoftKeyInfo Tdscdma1Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Tdscdma2Key { get; set; }
		IOneOfNSelectionSoftKeyInfo Tdscdma3Key { get; set; }

		#endregion

		/// <summary>
		/// Builds page 9, the last one, with three radio keys for TD-SCDMA sets 1 to 3, named from
		/// MsrKeyStrings.TdscdmaParamSet.
		/// </summary>
		private void InitializeTdscdmaPanel()
		{
			#region TD-SCDMA Page

			// Create Display Options SoftKeys
			Tdscdma1Key = SoftKeyInfoFactory.CreateInstance(Tdscdma1Key);
			Tdscdma2Key = SoftKeyInfoFactory.CreateInstance(Tdscdma2Key);
			Tdscdma3Key = SoftKeyInfoFactory.CreateInstance(Tdscdma3Key);

			Tdscdma1Key.KeyState = SoftKeyStates.None;
			Tdscdma1Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Tdscdma1Key.LabelText1 = "Parameter Set 1";
			Tdscdma1Key.SupplementalText = getParamSetName(MsrKeyStrings.TdscdmaParamSet[0]);
			Tdscdma1Key.SupplementalText2 = string.Empty;
			Tdscdma1Key.Name = NoneKey.ToString();
			Tdscdma1Key.UserEnabled = false;		// user can't change this value
			Tdscdma1Key.Visible = true;				// default value
			Tdscdma1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Tdscdma1Key.HelpContext = this.HelpContext;

			Tdscdma2Key.KeyState = SoftKeyStates.None;
			Tdscdma2Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Tdscdma2Key.LabelText1 = "Parameter Set 2";
			Tdscdma2Key.SupplementalText = getParamSetName(MsrKeyStrings.TdscdmaParamSet[1]);
			Tdscdma2Key.SupplementalText2 = string.Empty;
			Tdscdma2Key.Name = NoneKey.ToString();
			Tdscdma2Key.UserEnabled = false;		// user can't change this value
			Tdscdma2Key.Visible = true;				// default value
			Tdscdma2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Tdscdma2Key.HelpContext = this.HelpContext;

			Tdscdma3Key.KeyState = SoftKeyStates.None;
			Tdscdma3Key.ButtonStyle = ImmediateActionStyle.RadioButton;
			Tdscdma3Key.LabelText1 = "Parameter Set 3";
			Tdscdma3Key.SupplementalText = getParamSetName(MsrKeyStrings.TdscdmaParamSet[2]);
			Tdscdma3Key.SupplementalText2 = string.Empty;
			Tdscdma3Key.Name = NoneKey.ToString();
			Tdscdma3Key.UserEnabled = false;		// user can't change this value
			Tdscdma3Key.Visible = true;				// default value
			Tdscdma3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Tdscdma3Key.HelpContext = this.HelpContext;

			// Bound to the shared carrier parameter like every other group. This is the eighth and
			// last group the constructor registers.
			OneOfNInfoList groupInfo = new OneOfNInfoList(Tdscdma1Key, Tdscdma2Key, Tdscdma3Key);
			groupInfo.BindParameter = RadioFormatAndPSetParam;

			// The values must be assigned before the group is registered below.
			Tdscdma1Key.ButtonData = MsrRadioFormatAndPSet.TdscdmaP1;
			Tdscdma2Key.ButtonData = MsrRadioFormatAndPSet.TdscdmaP2;
			Tdscdma3Key.ButtonData = MsrRadioFormatAndPSet.TdscdmaP3;

			// Set the ButtonData corresponding to the selection, checks buttons if appropriate
			OneOfNInfoListCollection.Add(groupInfo);

			// Add it to our current page
			Add(Tdscdma1Key);
			Add(Tdscdma2Key);
			Add(Tdscdma3Key);

			#endregion
		}

		/// <summary>
		/// Resolves the display name for one parameter set. It looks up the sub-dictionary named by
		/// paramDicName in the panel's data dictionary and reads its ParamSetName string. All seven
		/// format pages call it for each of their three keys.
		/// </summary>
		private string getParamSetName(string paramDicName)
		{
			string LteFddParamSetName = string.Empty;
			// An entry that is not a DataDictionary becomes null through the as cast. The check
			// below then skips the name lookup and leaves the name empty.
			DataDictionary dataDic = _dataDictionary.SafeGet(paramDicName) as DataDictionary;
			if (dataDic != null)
			{
				IStringParameter LteFddParamSetNameParam = dataDic.SafeGet<IStringParameter>("ParamSetName");
				// Only the ParamSetName entry of the sub-dictionary is read; nothing else in it
				// affects the key.
				LteFddParamSetName = LteFddParamSetNameParam.Value;
			}

			// The name is wrapped in quotes and parentheses. For example, a stored name Alpha
			// becomes ("Alpha"), and the empty case becomes ("").
			LteFddParamSetName = "(\"" + LteFddParamSetName + "\")";
			return LteFddParamSetName;
		}
	}
}
