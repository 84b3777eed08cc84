/*
 * Builds the "Radio Format" soft-key panel, which picks the radio format for the carrier named by
 * the SelectCarrier parameter. The constructor first looks up one carrier-indexed radio-format
 * array and seven param-set arrays in the data dictionary. It takes each array's element at
 * SelectCarrier minus one. It then creates eight keys and groups them as a one-of-N list bound to
 * that carrier's radio-format element. The None key returns to the previous panel, and the other
 * seven branch to ParamSetPanelInfo. AfterValueChanged on each format's param-set element queues
 * an update of the matching key's bracketed indirect text onto the ParentControl thread.
 */
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Msr;
using Agilent.Sa.System;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Application panel for one of M soft key selection RADIO FORMAT
	/// </summary>
	public class MsrRadioFormatPanelInfo : SoftPanelInfo
	{		
        /// <summary>
        /// Constructor
        /// </summary>
        public MsrRadioFormatPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public MsrRadioFormatPanelInfo(IDataDictionary dic, object[] constructorArgs)
            :base(dic, constructorArgs)
		{
			// The title is set before the null check, so a panel built without a dictionary still
			// has its title but no keys, bindings or event registrations.
			Title = "Radio Format";

			// Returning here leaves every key and parameter property null and registers no
			// handlers, so none of the update methods can be reached through events on such an
			// instance.
			if (dic == null)
				return;
    
            // BindData has to run before the keys are configured, because the branch contexts pass
            // SelectCarrier and the list binds to CarrierRadioFormatArray, and both are null until
            // it runs.
            BindData();

            // Each key property is still unset here, so the value handed to the factory is null;
            // the key returned by the factory replaces it.
            NoneKey = SoftKeyInfoFactory.CreateInstance(NoneKey);
            LteFddKey = SoftKeyInfoFactory.CreateInstance(LteFddKey);
            WcdmaKey = SoftKeyInfoFactory.CreateInstance(WcdmaKey);
            GsmKey = SoftKeyInfoFactory.CreateInstance(GsmKey);
            Cdma2kKey = SoftKeyInfoFactory.CreateInstance(Cdma2kKey);
            EvdoKey = SoftKeyInfoFactory.CreateInstance(EvdoKey);
            LteTddKey = SoftKeyInfoFactory.CreateInstance(LteTddKey);
            TdscdmaKey = SoftKeyInfoFactory.CreateInstance(TdscdmaKey);

            // None differs from the other seven keys: it is an immediate-action selection that
            // closes this panel, while the rest branch onward to choose a param set.
            NoneKey.ButtonStyle = ImmediateActionStyle.SelectionKeyPress;
            NoneKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.None);
            NoneKey.ButtonData = MsrRadioFormat.None;
            NoneKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(NoneKey);

            LteFddKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            LteFddKey.ButtonData = MsrRadioFormat.LteFDD;
            LteFddKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.LteFDD);
            // ParamSetPanelInfo reads args[0] as the format and args[1] as the carrier parameter,
            // so this order must be kept. For example, with SelectCarrier at 2, pressing LTE FDD
            // opens a panel bound to LteFddFormatParamSet[1].
            LteFddKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.LteFDD, SelectCarrier });
            Add(LteFddKey);

            WcdmaKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            WcdmaKey.ButtonData = MsrRadioFormat.WCDMA;
            WcdmaKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.WCDMA);
            // Each branch key differs only in the MsrRadioFormat value, which sets its ButtonData,
            // its label and the format argument passed to the param-set panel.
            WcdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.WCDMA, SelectCarrier });
            Add(WcdmaKey);

            GsmKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            GsmKey.ButtonData = MsrRadioFormat.GSM;
            GsmKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.GSM);
            GsmKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.GSM, SelectCarrier });
            Add(GsmKey);

            Cdma2kKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            Cdma2kKey.ButtonData = MsrRadioFormat.CDMA2000;
            Cdma2kKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.CDMA2000);
            Cdma2kKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.CDMA2000, SelectCarrier });
            Add(Cdma2kKey);

            EvdoKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            EvdoKey.ButtonData = MsrRadioFormat.EVDO;
            EvdoKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.EVDO);
            EvdoKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.EVDO, SelectCarrier });
            Add(EvdoKey);

            LteTddKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            LteTddKey.ButtonData = MsrRadioFormat.LteTDD;
            LteTddKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.LteTDD);
            LteTddKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.LteTDD, SelectCarrier });
            Add(LteTddKey);

            TdscdmaKey.ButtonStyle = BranchStyle.SelectionKeyPress;
            TdscdmaKey.ButtonData = MsrRadioFormat.TDSCDMA;
            TdscdmaKey.LabelText1 = EnumUtils.GetGuiName(MsrRadioFormat.TDSCDMA);
            TdscdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(ParamSetPanelInfo), new object[] { MsrRadioFormat.TDSCDMA, SelectCarrier });
            Add(TdscdmaKey);

            // The eight keys form one mutually exclusive group tied to a single enum element, and
            // each key's ButtonData is the MsrRadioFormat value it represents. Adding a format
            // means adding a key here as well as a matching case in ParamSetPanelInfo.
            OneOfNInfoList list = new OneOfNInfoList();
            // This reindexes the array with SelectCarrier rather than reusing CarrierRadioFormat,
            // but it uses the same zero-based index that BindCarrierData computes. For example,
            // SelectCarrier 1 gives element 0.
            list.BindParameter = CarrierRadioFormatArray[SelectCarrier.Value - 1];
            list.Add(NoneKey);
            list.Add(LteFddKey);
            list.Add(WcdmaKey);
            list.Add(GsmKey);
            list.Add(Cdma2kKey);
            list.Add(EvdoKey);
            list.Add(LteTddKey);
            list.Add(TdscdmaKey);
            // Registering the list with the panel's collection is what makes the keys behave as a
            // group; building the list alone does not attach it.
            OneOfNInfoListCollection.Add(list);

            // These handlers watch only the elements BindCarrierData picked during construction.
            // Nothing in this class rebinds them, so a later SelectCarrier change is not followed
            // by this instance. None has no param set and gets no handler.
            AddEventInfo(LteFddParamSet, OnLteFddParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(WcdmaParamSet, OnWcdmaParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(GsmParamSet, OnGsmParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(Cdma2kParamSet, OnCdma2kParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(EvdoParamSet, OnEvdoParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(LteTddParamSet, OnLteTddParamSetChanged, "AfterValueChanged", true);
            AddEventInfo(TdscdmaParamSet, OnTdscdmaParamSetChanged, "AfterValueChanged", true);    
		}

		#region Properties	
        /// <summary>
        /// None
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo NoneKey { get; set; }

        /// <summary>
        /// LTE FDD
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo LteFddKey { get; set; }
        
        /// <summary>
        /// WCDMA
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo WcdmaKey { get; set; }
        
	    /// <summary>
        /// Gsm
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo GsmKey { get; set; }

        /// <summary>
        /// Cdma2000
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo Cdma2kKey { get; set; }

        /// <summary>
        /// Evdo
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo EvdoKey { get; set; }

        /// <summary>
        /// LTE TDD
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo LteTddKey { get; set; }

        /// <summary>
        /// TD-SCDMA
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo TdscdmaKey { get; set; }

        /// <summary>
        /// Carrier Select
        /// </summary>
        private IIntParameter SelectCarrier { get; set; }
        
        /// <summary>
        /// Radio Format Parameter Array
        /// </summary>
        private IEnumParameterArray CarrierRadioFormatArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray LteFddParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray WcdmaParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray GsmParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray Cdma2kParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray EvdoParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray LteTddParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter Array
        /// </summary>
        private IEnumParameterArray TdscdmaParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Parameter
        /// </summary>
        private IEnumParameter CarrierRadioFormat { get; set; }
        
        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter LteFddParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter WcdmaParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter GsmParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter Cdma2kParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter EvdoParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter LteTddParamSet { get; set; }

        /// <summary>
        /// Radio Format Param Set Parameter
        /// </summary>
        private IEnumParameter TdscdmaParamSet { get; set; }

		#endregion // Properties

		#region do the binding of parameters to gui
        /// <summary>
        /// Every lookup key has to match the string ParamSetPanelInfo uses for the same format, so
        /// that both panels read and write the same arrays. Only the whole arrays are fetched here;
        /// narrowing to the current carrier is left to BindCarrierData.
        /// </summary>
        private void BindData()
        {
            SelectCarrier = _dataDictionary.SafeGet<IIntParameter>("SelectCarrier");
            CarrierRadioFormatArray = _dataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            LteFddParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("LteFddFormatParamSet");
            WcdmaParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("WcdmaFormatParamSet");
            GsmParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("GsmFormatParamSet");
            Cdma2kParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("Cdma2kFormatParamSet");
            EvdoParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("EvdoFormatParamSet");
            LteTddParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("LteTddFormatParamSet");
            TdscdmaParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("TdscdmaFormatParamSet");

            BindCarrierData();
        }

        /// <summary>
        /// SelectCarrier is one-based and the arrays are zero-based, so the method expects a value
        /// of at least 1. For example, carrier 3 maps to index 2 in all eight arrays at once.
        /// </summary>
        private void BindCarrierData()
        {
            int index = SelectCarrier.Value - 1;
            CarrierRadioFormat = CarrierRadioFormatArray[index];
            LteFddParamSet = LteFddParamSetArray[index];
            WcdmaParamSet = WcdmaParamSetArray[index];
            GsmParamSet = GsmParamSetArray[index];
            Cdma2kParamSet = Cdma2kParamSetArray[index];
            EvdoParamSet = EvdoParamSetArray[index];
            LteTddParamSet = LteTddParamSetArray[index];
            TdscdmaParamSet = TdscdmaParamSetArray[index];
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The value-changed event may be raised off the UI thread, so the key update is queued
        /// onto ParentControl's thread with SafeBeginInvoke. It runs asynchronously after this
        /// handler returns. The other six handlers follow the same pattern.
        /// </summary>
        private void OnLteFddParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateLteFddKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// The raw enum value is cast to MsrFormatParamSet to get its display name. For example, if
        /// the element holds Pset2, the key shows Pset2's GUI name wrapped in square brackets
        /// beneath its label.
        /// </summary>
        private void UpdateLteFddKey()
        {
            LteFddKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)LteFddParamSet.Value) + "]";
        }

        /// <summary>
        /// Queues UpdateLteTddKey onto the UI thread, for the same reason as the LTE FDD handler.
        /// </summary>
        private void OnLteTddParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateLteTddKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Reads LteTddParamSet at the moment it runs, so it shows the latest value even if several
        /// changes were queued.
        /// </summary>
        private void UpdateLteTddKey()
        {
            LteTddKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)LteTddParamSet.Value) + "]";
        }

        /// <summary>
        /// Queues the WCDMA key refresh onto ParentControl's thread.
        /// </summary>
        private void OnWcdmaParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateWcdmaKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Shows the WCDMA param set's GUI name in brackets on the WCDMA key.
        /// </summary>
        private void UpdateWcdmaKey()
        {
            WcdmaKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)WcdmaParamSet.Value) + "]";
        }

        /// <summary>
        /// Queues the TD-SCDMA key refresh onto ParentControl's thread.
        /// </summary>
        private void OnTdscdmaParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateTdscdmaKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Shows the TD-SCDMA param set's GUI name in brackets.
        /// </summary>
        private void UpdateTdscdmaKey()
        {
            TdscdmaKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)TdscdmaParamSet.Value) + "]";
        }

        /// <summary>
        /// Queues the GSM key refresh onto ParentControl's thread.
        /// </summary>
        private void OnGsmParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateGsmKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Shows the GSM param set's GUI name in brackets.
        /// </summary>
        private void UpdateGsmKey()
        {
            GsmKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)GsmParamSet.Value) + "]";
        }
        
        /// <summary>
        /// Queues the CDMA2000 key refresh onto ParentControl's thread.
        /// </summary>
        private void OnCdma2kParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateCdma2kKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Shows the CDMA2000 param set's GUI name in brackets.
        /// </summary>
        private void UpdateCdma2kKey()
        {
            Cdma2kKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)Cdma2kParamSet.Value) + "]";
        }

        /// <summary>
        /// Queues the EV-DO key refresh onto ParentControl's thread.
        /// </summary>
        private void OnEvdoParamSetChanged(object sender, System.EventArgs args)
        {
            MethodInvoker pmeth = new MethodInvoker(UpdateEvdoKey);
            ControlsHelper.SafeBeginInvoke(ParentControl, pmeth);
        }

        /// <summary>
        /// Shows the EV-DO param set's GUI name in brackets.
        /// </summary>
        private void UpdateEvdoKey()
        {
            EvdoKey.IndirectText = "[" + EnumUtils.GetGuiName((MsrFormatParamSet)EvdoParamSet.Value) + "]";
        }
        #endregion
	}
}
