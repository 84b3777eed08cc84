/*
 * Edits the settings of one carrier at a time. The Select Carrier value, counted from 1, picks an
 * element from each per-carrier parameter array, and the Measure and Carrier Offset keys are
 * pointed at that carrier's elements. The Radio Format key branches to another panel and shows, as
 * indirect text, the carrier's radio format and, for formats with parameter sets, the set number.
 * This text is refreshed on the parent control's thread through SafeBeginInvoke when the panel is
 * activated, when the carrier's format or parameter set changes, and when the carrier index
 * changes. On an index change, handlers move from the old carrier's parameters to the new ones
 * before the keys are rebound.
 */
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.HelpContextHelper;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Resources;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Msr;
using System;
using Agilent.SA.GraphCommon;
using Agilent.SA.Msr;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    public class MsrConfigCarriersPanelInfo : SoftPanelInfo
    {
        #region Private Properties

        private readonly IActiveFunctionSoftKeyInfo _selectCarrierKey;
        private readonly IRotarySoftKeyInfo _measureCarrierKey;
        private readonly IActiveFunctionSoftKeyInfo _carrierOffsetKey;
        private readonly IBranchSoftKeyInfo _radioFormatKey;

        // Common
        private IIntParameter _selectCarrier;
        /// <summary>
        /// Each array holds one element per carrier, indexed from 0. The panel only ever reads the
        /// element at Select Carrier minus 1.
        /// </summary>
        private IBooleanParameterArray _measureCarrierArray;
        private IFrequencyParameterArray _carrierFreqOffsetArray;
        private IEnumParameterArray _carrierRadioFormatArray;
        // modulation
        private IEnumParameterArray _lteFddParamSetArray;
        private IEnumParameterArray _wcdmaParamSetArray;
        private IEnumParameterArray _gsmParamSetArray;
        private IEnumParameterArray _cdma2kParamSetArray;
        private IEnumParameterArray _evdoParamSetArray;
        private IEnumParameterArray _lteTddParamSetArray;
        private IEnumParameterArray _tdscdmaParamSetArray;

        // 1 selected carrier
        private IEnumParameter _carrierRadioFormat;
        private IEnumParameter _lteFddParamSet;
        private IEnumParameter _wcdmaParamSet;
        private IEnumParameter _gsmParamSet;
        private IEnumParameter _cdma2kParamSet;
        private IEnumParameter _evdoParamSet;
        private IEnumParameter _lteTddParamSet;
        private IEnumParameter _tdscdmaParamSet;

        #endregion

        #region Construstors

        public MsrConfigCarriersPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MsrConfigCarriersPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            HelpContext = 45010;
            Title = @"Config Carriers";

            // Without a dictionary the constructor stops after setting the title and help context.
            // Every key, parameter and the user callback are left unset.
            if (dic == null)
                return;

            // Data must be bound before the keys are configured, because the Select Carrier key
            // and SelectDataObjects read the bound parameters.
            BindData();

            _selectCarrierKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_selectCarrierKey);
            _measureCarrierKey = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_measureCarrierKey);
            _carrierOffsetKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_carrierOffsetKey);
            _radioFormatKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_radioFormatKey);

            _selectCarrierKey.SelectedDataParameter = _selectCarrier;
            _selectCarrierKey.ButtonStyle = ActiveFunctionStyle.Default;
            _selectCarrierKey.LabelText1 = @"Select Carrier";
            _selectCarrierKey.Position = 0;
            _selectCarrierKey.HelpContext = 45011;
            Add(_selectCarrierKey);

            // SelectDataObjects needs the measure and offset keys to exist, because it writes
            // their selected parameters for the current carrier. The property settings that follow
            // do not touch those parameters.
            SelectDataObjects();

            _measureCarrierKey.ButtonStyle = RotaryStyle.OnOff;
            _measureCarrierKey.LabelText1 = @"Measure";
            _measureCarrierKey.LabelText2 = @"Carrier";
            _measureCarrierKey.RotaryTexts = new List<string>() { "On", "Off" };
            _measureCarrierKey.Position = 1;
            _measureCarrierKey.HelpContext = 45012;
            Add(_measureCarrierKey);

            _carrierOffsetKey.ButtonStyle = ActiveFunctionStyle.Default;
            _carrierOffsetKey.LabelText1 = @"Carrier Offset";
            _carrierOffsetKey.Position = 2;
            _carrierOffsetKey.HelpContext = 45013;
            Add(_carrierOffsetKey);

            _radioFormatKey.ButtonStyle = BranchStyle.MeasSetupLarge;
            _radioFormatKey.LabelText1 = @"Radio Format";
            _radioFormatKey.Position = 3;
            _radioFormatKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioFormatAndPSetPanelInfo));
            _radioFormatKey.HelpContext = 45014;
            Add(_radioFormatKey);


            // Activation only refreshes the radio format text. A change of Select Carrier triggers
            // the full rebind in OnCarrierIndexChanged.
            ActiveContext = OnActiveContext;
            AddEventInfo(_selectCarrier, OnCarrierIndexChanged, "AfterValueChanged");

            // invoke user callback
            InvokeUserCallback(constructorArgs);
        }

        #endregion


        #region Connection with Panel

        protected override void ConnectEvents()
        {
            // Base events are connected first, then the handlers on the selected carrier's format
            // and parameter set elements.
            base.ConnectEvents();
            ConnectCarrierEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            DisconnectCarrierEvents();
        }

        private void ConnectCarrierEvents()
        {
            // Each handler is removed before it is added, so repeated connects leave at most one
            // subscription per parameter. Removing a handler that is not attached has no effect.
            EventHandler handler = OnRadioFormatChanged;
            _carrierRadioFormat.AfterValueChanged -= handler;
            _carrierRadioFormat.AfterValueChanged += handler;
            _lteFddParamSet.AfterValueChanged -= handler;
            _lteFddParamSet.AfterValueChanged += handler;
            _wcdmaParamSet.AfterValueChanged -= handler;
            _wcdmaParamSet.AfterValueChanged += handler;
            _gsmParamSet.AfterValueChanged -= handler;
            _gsmParamSet.AfterValueChanged += handler;
            _cdma2kParamSet.AfterValueChanged -= handler;
            _cdma2kParamSet.AfterValueChanged += handler;
            _evdoParamSet.AfterValueChanged -= handler;
            _evdoParamSet.AfterValueChanged += handler;
            _lteTddParamSet.AfterValueChanged -= handler;
            _lteTddParamSet.AfterValueChanged += handler;
            _tdscdmaParamSet.AfterValueChanged -= handler;
            _tdscdmaParamSet.AfterValueChanged += handler;
        }

        private void DisconnectCarrierEvents()
        {
            // This must run while the fields still refer to the old carrier's elements. Run after
            // BindCarrierData, it would detach from the new carrier and leave the old one still
            // notifying the panel.
            EventHandler handler = OnRadioFormatChanged;
            _carrierRadioFormat.AfterValueChanged -= handler;
            _lteFddParamSet.AfterValueChanged -= handler;
            _wcdmaParamSet.AfterValueChanged -= handler;
            _gsmParamSet.AfterValueChanged -= handler;
            _cdma2kParamSet.AfterValueChanged -= handler;
            _evdoParamSet.AfterValueChanged -= handler;
            _lteTddParamSet.AfterValueChanged -= handler;
            _tdscdmaParamSet.AfterValueChanged -= handler;
        }

        /// <summary>
        /// Treats the first constructor argument, when it is an EventHandler, as a callback run
        /// once at the end of construction with this panel as sender. A missing argument or one of
        /// another type is ignored.
        /// </summary>
        private void InvokeUserCallback(object[] args)
        {
            if (args != null && args.Length > 0 && args[0] != null)
            {
                EventHandler handler = args[0] as EventHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Event Handlers

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Refreshes the radio format text asynchronously on the parent control's thread, not
            // inline in the activation call.
            MethodInvoker method = new MethodInvoker(SetRadioFromatKeyRB);
            ControlsHelper.SafeBeginInvoke(ParentControl, method);
        }

        // ------------- Radion Format Change ---------------
        private void OnRadioFormatChanged(object sender, EventArgs e)
        {
            // A format or parameter set change on the selected carrier only rebuilds the indirect
            // text.
            MethodInvoker method = new MethodInvoker(() =>
            {
                SetRadioFromatKeyRB();

            }
            );
            ControlsHelper.SafeBeginInvoke(ParentControl, method);
        }

        // ------------- On Carrier Index Changed ---------------
        private void OnCarrierIndexChanged(object sender, EventArgs e)
        {
            // All steps run together on the parent control's thread in this order: detach from the
            // old carrier, bind the new carrier's elements, attach to them, point the keys at the
            // new data, then rebuild the radio format text.
            MethodInvoker method = new MethodInvoker(() =>
            {
                // disconnect from current carrier radio format
                DisconnectCarrierEvents();

                // rebind to the newly selected carrier
                BindCarrierData();

                // connect to new carrier
                ConnectCarrierEvents();

                // reselect soft keys with new data
                SelectDataObjects();

                SetRadioFromatKeyRB();
            }
            );
            ControlsHelper.SafeBeginInvoke(ParentControl, method);
        }
        #endregion


        #region Data Initialization

        private void BindData()
        {
            // Only Select Carrier and the whole arrays are looked up by name. The per-carrier
            // elements are derived from them in BindCarrierData.
            _selectCarrier = _dataDictionary.SafeGet<IIntParameter>("SelectCarrier");
            _measureCarrierArray = _dataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            _carrierFreqOffsetArray = _dataDictionary.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            _carrierRadioFormatArray = _dataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            _lteFddParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("LteFddFormatParamSet");
            _wcdmaParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("WcdmaFormatParamSet");
            _gsmParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("GsmFormatParamSet");
            _cdma2kParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("Cdma2kFormatParamSet");
            _evdoParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("EvdoFormatParamSet");
            _lteTddParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("LteTddFormatParamSet");
            _tdscdmaParamSetArray = _dataDictionary.SafeGet<IEnumParameterArray>("TdscdmaFormatParamSet");
            BindCarrierData();
        }

        private void BindCarrierData()
        {
            // Select Carrier counts from 1, so selecting carrier 3 reads element 2 of each array.
            var carrier = _selectCarrier.Value - 1; // 1 to 1st element
            _carrierRadioFormat = _carrierRadioFormatArray[carrier];
            _lteFddParamSet = _lteFddParamSetArray[carrier];
            _wcdmaParamSet = _wcdmaParamSetArray[carrier];
            _gsmParamSet = _gsmParamSetArray[carrier];
            _cdma2kParamSet = _cdma2kParamSetArray[carrier];
            _evdoParamSet = _evdoParamSetArray[carrier];
            _lteTddParamSet = _lteTddParamSetArray[carrier];
            _tdscdmaParamSet = _tdscdmaParamSetArray[carrier];
        }
        #endregion

        #region UI Helpers

        private void InitializePanel()
        {
        }

        private void SelectDataObjects()
        {
            var carrierIndex = _selectCarrier.Value - 1; // 1 to index 0

            // measure carrier 
            _measureCarrierKey.RotaryTexts = new List<string>() { "On", "Off" };    // force refresh of key
            _measureCarrierKey.SelectedBooleanParameter = _measureCarrierArray[carrierIndex];
            // carrier freq
            _carrierOffsetKey.SelectedDataParameter = _carrierFreqOffsetArray[carrierIndex];
        }

        /// <summary>
        /// Builds the Radio Format key's indirect text from values read directly from the arrays,
        /// not from the cached per-carrier elements. For example, a Wcdma carrier on Pset2 gives
        /// its GUI name followed by ", 2", all in square brackets. A Custom carrier, or a parameter
        /// set other than Pset1 to Pset3, gives only the bracketed name.
        /// </summary>
        private void SetRadioFromatKeyRB()
        {
            var carrierIndex = _selectCarrier.Value - 1; // 1 to index 0

            MsrRadioFormat format = (MsrRadioFormat)_carrierRadioFormatArray[carrierIndex].Value;
            string radioFormat = EnumUtils.GetGuiName(format);
            string strIndirectRB = radioFormat;

            if (format != MsrRadioFormat.Custom)  // no children format with CUSTOM
            {
                IEnumParameterArray paramSetArray = null;   // array

                switch (format)
                {
                    // The Lte format takes its parameter set from the FDD array, while LteTdd has
                    // its own array.
                    case MsrRadioFormat.Lte:
                        paramSetArray = _lteFddParamSetArray;
                        break;
                    case MsrRadioFormat.Wcdma:
                        paramSetArray = _wcdmaParamSetArray;
                        break;
                    case MsrRadioFormat.Gsm:
                        paramSetArray = _gsmParamSetArray;
                        break;
                    case MsrRadioFormat.Cdma2k:
                        paramSetArray = _cdma2kParamSetArray;
                        break;
                    case MsrRadioFormat.Evdo:
                        paramSetArray = _evdoParamSetArray;
                        break;
                    case MsrRadioFormat.LteTdd:
                        paramSetArray = _lteTddParamSetArray;
                        break;
                    case MsrRadioFormat.TdScdma:
                        paramSetArray = _tdscdmaParamSetArray;
                        break;
                    // A format without a case leaves paramSetArray null, so no set number is
                    // appended.
                    default:
                        break;
                }

                if (paramSetArray != null)
                {
                    var paramSet = (MsrFormatParamSet)paramSetArray[carrierIndex].Value;
                    switch (paramSet)
                    {
                        case MsrFormatParamSet.Pset1:
                            strIndirectRB += ", 1";
                            break;
                        case MsrFormatParamSet.Pset2:
                            strIndirectRB += ", 2";
                            break;
                        case MsrFormatParamSet.Pset3:
                            strIndirectRB += ", 3";
                            break;
                    }
                }
            }
            
            strIndirectRB = "[" + strIndirectRB + "]";
            // The key is null when the constructor returned early because there was no dictionary.
            if (_radioFormatKey != null)
                _radioFormatKey.IndirectText = strIndirectRB;
        }
        #endregion
    }
}
