/*
 * Builds the GSM demodulation soft-key panel. The constructor creates nine keys, localizes them
 * from a resource set, binds them to data-dictionary parameters and adds them in a fixed order. It
 * then caches the parameters whose changes drive the key readbacks, and registers OnActivated so
 * every readback is rebuilt when the panel becomes active. ConnectEvents and DisconnectEvents
 * attach and detach the same handlers in matching pairs, and each handler posts its update through
 * ParentControl.SafeBeginInvoke. The Edge Evo Enable flag decides whether the carrier bandpass
 * filter and HSR pulse shape filter keys are shown, and whether the HSR modulation readback line
 * appears.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    using GsmBurstAlign = Agilent.SA.Measurements.GmskPfer.GsmBurstAlign;
    /// <summary>
    /// Information about the GSM demod panel
    /// </summary>
    public class GsmDemodPanelInfo : SoftPanelInfo
    {
        public GsmDemodPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // InitializePanel runs first so every button field exists before anything reads it.
            // The parameter fields fetched below are only used by the event handlers and update
            // methods.
            InitializePanel();

            _burstTypeParam = _dataDictionary.SafeGet<IEnumParameter>("BurstType");
            _modSchemeAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");
            _modScheme = _dataDictionary.SafeGet<IEnumParameter>("ModScheme");

            _modSchemeHsrAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
            _modSchemeHsr = _dataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");

            _carrierBpf = _dataDictionary.SafeGet<IEnumParameter>("CarrierBandpassFilter");
            _edgeEvoEnable = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");

            // Registering OnActivated as the activation callback means readbacks are recomputed
            // from current parameter values each time the panel is activated, not only when a
            // change event fires.
            ActiveContext = OnActivated;
        }

        /// <summary>
        /// All four modulation-scheme parameters share one handler because a single readback
        /// combines them. Every subscription here has a matching removal in DisconnectEvents; a
        /// handler added here without its removal there stays attached to the parameter.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _burstTypeParam.AfterValueChanged += OnBurstTypeParam_ValueChanged;
            _modSchemeAuto.AfterValueChanged += OnModSchemeParam_ValueChanged;
            _modScheme.AfterValueChanged += OnModSchemeParam_ValueChanged;
            _modSchemeHsrAuto.AfterValueChanged += OnModSchemeParam_ValueChanged;
            _modSchemeHsr.AfterValueChanged += OnModSchemeParam_ValueChanged;

            _carrierBpf.AfterValueChanged += OnCarrierBpf_ValueChanged;
            _edgeEvoEnable.AfterValueChanged += OnEdgeEvoLicense_ValueChanged;
        }

        /// <summary>
        /// Mirrors ConnectEvents one for one, detaching exactly the handlers attached there.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _burstTypeParam.AfterValueChanged -= OnBurstTypeParam_ValueChanged;
            _modSchemeAuto.AfterValueChanged -= OnModSchemeParam_ValueChanged;
            _modScheme.AfterValueChanged -= OnModSchemeParam_ValueChanged;
            _modSchemeHsrAuto.AfterValueChanged -= OnModSchemeParam_ValueChanged;
            _modSchemeHsr.AfterValueChanged -= OnModSchemeParam_ValueChanged;

            _carrierBpf.AfterValueChanged -= OnCarrierBpf_ValueChanged;
            _edgeEvoEnable.AfterValueChanged -= OnEdgeEvoLicense_ValueChanged;
        }

        #region SoftkeyInfo initialization
        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IActiveFunctionSoftKeyInfo _timeSlotButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IBranchSoftKeyInfo _burstTypeButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IActiveFunctionSoftKeyInfo _tscButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IBranchSoftKeyInfo _modSchemeButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IActiveFunctionSoftKeyInfo _burstSearchThresholdButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IOneOfNBranchSoftKeyInfo _hsrPulseShapeFilterButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IOneOfNMenuSoftKeyInfo _burstAlignButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IAutoOneOfNSoftKeyInfo _carrierBPFButton;

        /// <summary>
        /// Specifies the displayed appearance of the button
        /// </summary>
        IActiveFunctionSoftKeyInfo _rfSyncDelayButton;

        /// <summary>
        /// Set InterActivesfotKeyInfo objects
        /// </summary>
        private void InitializePanel()
        {
            _morePageAuto = true;
            // The resource set is named after this panel, and the key prefixes passed to
            // SetPropertiesFromResource select each button's strings from it.
            ResourceManager res_mngr = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmDemodPanelInfo",
               System.Reflection.Assembly.GetExecutingAssembly());

            //== Create Softkeys ==
            _timeSlotButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_timeSlotButton);
            // Each field is still null when it is passed in; the factory's result replaces it.
            _burstTypeButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_burstTypeButton);
            _tscButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_tscButton);
            _modSchemeButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_modSchemeButton);
            _burstSearchThresholdButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_burstSearchThresholdButton);
            _hsrPulseShapeFilterButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_hsrPulseShapeFilterButton);
            _burstAlignButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_burstAlignButton);
            _carrierBPFButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_carrierBPFButton);
            _rfSyncDelayButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_rfSyncDelayButton);

            //== For Helpfile linkage and localization ==
            _timeSlotButton.SetPropertiesFromResource("GsmDemod.TimeSlot.", res_mngr);
            _burstTypeButton.SetPropertiesFromResource("GsmDemod.BurstType.", res_mngr);
            _tscButton.SetPropertiesFromResource("GsmDemod.Tsc.", res_mngr);
            _modSchemeButton.SetPropertiesFromResource("GsmDemod.ModScheme.", res_mngr);
            _burstSearchThresholdButton.SetPropertiesFromResource("GsmDemod.BurstSearchThreshold.", res_mngr);
            _hsrPulseShapeFilterButton.SetPropertiesFromResource("GsmDemod.Hsr.", res_mngr);
            _burstAlignButton.SetPropertiesFromResource("GsmDemod.BurstAlign.", res_mngr);
            _carrierBPFButton.SetPropertiesFromResource("GsmDemod.CarrierBPF.", res_mngr);
            _rfSyncDelayButton.SetPropertiesFromResource("GsmDemod.RFSyncDelay.", res_mngr);

            //== Set some basic properties ==
            InitializeSofkeyInfo(_timeSlotButton, 5516);
            InitializeSofkeyInfo(_burstTypeButton, 5517);
            InitializeSofkeyInfo(_tscButton, 5518);
            InitializeSofkeyInfo(_modSchemeButton, 5525);
            InitializeSofkeyInfo(_burstSearchThresholdButton, 5509);
            InitializeSofkeyInfo(_hsrPulseShapeFilterButton, 5531);
            InitializeSofkeyInfo(_burstAlignButton, 5506);
            InitializeSofkeyInfo(_carrierBPFButton, 5546);
            InitializeSofkeyInfo(_rfSyncDelayButton, 5508);

            _timeSlotButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TimeSlot");
            // The time slot key pairs a numeric value with an on/off boolean, and BinaryStyle
            // shows the On and Off texts for that boolean.
            _timeSlotButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TimeSlotStateOn");
            _timeSlotButton.BinaryLeftText = SoftpanelResources.On;
            _timeSlotButton.BinaryRightText = SoftpanelResources.Off;
            _timeSlotButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryStyle;
            // Name is copied from LabelText1, which SetPropertiesFromResource loaded above, so
            // this assignment must stay after that call.
            _timeSlotButton.Name = _timeSlotButton.LabelText1;

            // Pressing this key branches to the burst type sub-panel. Its readback text is filled
            // in by UpdateBurstTypeKeyState, not here.
            _burstTypeButton.BranchContext = new SoftPanelActivationInfo(typeof (GsmBurstTypePanelInfo));
            _burstTypeButton.Name = _burstTypeButton.LabelText1;
            _burstTypeButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OnOff;

            _tscButton.BinaryLeftText = SoftpanelResources.AutoDet;
            _tscButton.BinaryRightText = SoftpanelResources.Man;
            _tscButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryStyleWithOn;
            _tscButton.Name = _tscButton.LabelText1;
            _tscButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TSC");
            // The TSC key pairs the TSC value with an auto-detect versus manual boolean. Its
            // enabled state is later driven by the burst type.
            _tscButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TSCStateAutoDet");

            _modSchemeButton.BranchContext = new SoftPanelActivationInfo(typeof (GsmModSchemePanelInfo));
            _modSchemeButton.Name = _modSchemeButton.LabelText1;
            _modSchemeButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OnOff;

            _burstSearchThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("BurstSearchThreshold");
            _burstSearchThresholdButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NormalStyleWithOn;

            _hsrPulseShapeFilterButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OnOff;
            _hsrPulseShapeFilterButton.BranchContext = new SoftPanelActivationInfo(typeof(HsrPulseShapeFilterPanelInfo));
            // The HSR filter key branches to its own sub-panel and shows the selected enum value.
            // Its visibility follows Edge Evo Enable.
            _hsrPulseShapeFilterButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("HsrPulseShapeFilter");

            // Both alignment choices reuse the key's own help context, which InitializeSofkeyInfo
            // set just above, so this read must come after that call.
            int helpContext = _burstAlignButton.HelpContext;
            _burstAlignButton.Add(GsmBurstAlign.Middle, helpContext);
            _burstAlignButton.Add(GsmBurstAlign.SyncWord, helpContext);
            _burstAlignButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.On;
            _burstAlignButton.Param = _dataDictionary.SafeGet<IEnumParameter>("BurstAlign");

            // The carrier filter key pairs an auto boolean with a branch to its sub-panel. Its
            // readback and visibility are set in UpdateCarrierBpfReadback.
            _carrierBPFButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("CarrierBandpassFilterAuto");
            _carrierBPFButton.BranchContext = new SoftPanelActivationInfo(typeof(GsmCarrierBpfPanelInfo));

            _rfSyncDelayButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NormalStyle;
            _rfSyncDelayButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RFSyncDelay");


            //== Add Softkeys to panel (order is important!) ==
            Add(_timeSlotButton);
            Add(_burstTypeButton);
            Add(_tscButton);
            Add(_modSchemeButton);
            Add(_burstSearchThresholdButton);
            Add(_hsrPulseShapeFilterButton);
            Add(_burstAlignButton);
            Add(_carrierBPFButton);
            Add(_rfSyncDelayButton);

            // The panel's Name is taken from its localized title.
            Title = SoftpanelResources.Demod;
            Name = Title;

            HelpContext = 5522;
        }
        #endregion

        /// <summary>
        /// Puts a key into a text-only, user-enabled, enabled, visible and unselected state, and
        /// stores its help context. The update methods below later override Enabled and Visible for
        /// the TSC, carrier filter and HSR filter keys.
        /// </summary>
        private void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = SoftKeyStates.TextOnly;
            info.HelpContext = helpContext;
            info.UserEnabled = true;
            info.Enabled = true;
            info.Visible = true;
            info.SelectedKeyState = false;
        }

        /// <summary>
        /// Triggered when panel is activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void OnActivated(object sender, EventArgs ea)
        {
            // Runs all five updates directly, so the key texts and states match the current
            // parameters as soon as the panel is activated.
            UpdateBurstTypeKeyState();
            UpdateModSchemeReadBack();
            UpdateCarrierBpfReadback();
            UpdateTscKeyEnabledState();
            UpdateHsrPulseShapeFilterKeyState();
        }

        private IEnumParameter _burstTypeParam;

        /// <summary>
        /// A burst type change refreshes only the three keys whose text or state depends on the
        /// burst type.
        /// </summary>
        private void OnBurstTypeParam_ValueChanged(object sender, EventArgs e)
        {
            // All these updates depend on the burst type, and all run in the same UI-thread callback,
            // so the label, the modulation readback and the TSC enabled state change together.
            MethodInvoker mi = delegate()
            {
                UpdateBurstTypeKeyState();
                UpdateModSchemeReadBack();
                UpdateTscKeyEnabledState();
            };
            ParentControl.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// These cached references are used only for subscribing and unsubscribing.
        /// UpdateModSchemeReadBack fetches the same parameters again from the dictionary.
        /// </summary>
        private IBooleanParameter _modSchemeAuto;
        private IEnumParameter _modScheme;
        private IBooleanParameter _modSchemeHsrAuto;
        private IEnumParameter _modSchemeHsr;
        /// <summary>
        /// All four modulation-scheme parameters route here, and each change rebuilds the whole
        /// readback.
        /// </summary>
        private void OnModSchemeParam_ValueChanged(object sender, EventArgs e)
        {
            ParentControl.SafeBeginInvoke(UpdateModSchemeReadBack);
        }

        private IEnumParameter _carrierBpf;
        private void OnCarrierBpf_ValueChanged(object sender, EventArgs e)
        {
            ParentControl.SafeBeginInvoke(UpdateCarrierBpfReadback);
        }
        private  IBooleanParameter _edgeEvoEnable;
        /// <summary>
        /// Edge Evo Enable changes refresh the HSR pulse shape filter key's visibility.
        /// </summary>
        private void OnEdgeEvoLicense_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate ()
            {
                UpdateHsrPulseShapeFilterKeyState();
            };
            ParentControl.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Updates burst type key state
        /// </summary>
        private void UpdateBurstTypeKeyState()
        {
            // Burst type labels come from the burst type sub-panel's resource set, so this key
            // shows the same text as that panel's entries.
            ResourceManager res_mngr = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmBurstTypePanelInfo",
                                                           System.Reflection.Assembly.GetExecutingAssembly());

            var burstTypeParam = _dataDictionary.SafeGet<IEnumParameter>("BurstType");
            var burstType = (GsmBurstType)burstTypeParam.Value;
            string labelText, supplementalText;
            // Each known burst type loads a label and a second line. For example, Normal loads
            // GsmBurstType.Normal.LabelText1 and GsmBurstType.Normal.SupplementalText. Hsr takes
            // its second line from LabelText2 instead. An unlisted value blanks both lines.
            switch (burstType)
            {
                case GsmBurstType.Access:
                    labelText = res_mngr.GetString("GsmBurstType.Access.LabelText1");
                    supplementalText = res_mngr.GetString("GsmBurstType.Access.SupplementalText");
                    break;
                case GsmBurstType.Hsr:
                    labelText = res_mngr.GetString("GsmBurstType.Hsr.LabelText1");
                    supplementalText = res_mngr.GetString("GsmBurstType.Hsr.LabelText2");
                    break;
                case GsmBurstType.Mixed:
                    labelText = res_mngr.GetString("GsmBurstType.Mixed.LabelText1");
                    supplementalText = res_mngr.GetString("GsmBurstType.Mixed.SupplementalText");
                    break;
                case GsmBurstType.Normal:
                    labelText = res_mngr.GetString("GsmBurstType.Normal.LabelText1");
                    supplementalText = res_mngr.GetString("GsmBurstType.Normal.SupplementalText");
                    break;
                case GsmBurstType.Sync:
                    labelText = res_mngr.GetString("GsmBurstType.Sync.LabelText1");
                    supplementalText = res_mngr.GetString("GsmBurstType.Sync.SupplementalText");
                    break;
                default:
                    labelText = string.Empty;
                    supplementalText = string.Empty;
                    break;
            }
            // The label goes into SupplementalText and the second string into SupplementalText2,
            // giving two readback lines under the key's own label.
            _burstTypeButton.SupplementalText = labelText;
            _burstTypeButton.SupplementalText2 = supplementalText;
        }
        /// <summary>
        /// Builds two readback lines, one for normal bursts with the EDGENB prefix and one for HSR
        /// bursts with the EDGEHB prefix. Lines that do not apply to the current burst type or Edge
        /// Evo state are then blanked. Every parameter is read fresh from the dictionary on each
        /// call.
        /// </summary>
        private void UpdateModSchemeReadBack()
        {
            IBooleanParameter modSchemeAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");
            IEnumParameter modScheme = _dataDictionary.SafeGet<IEnumParameter>("ModScheme");
            IBooleanParameter modSchemeHsrAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
            IEnumParameter modSchemeHsr = _dataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");

            IEnumParameter burstType = _dataDictionary.SafeGet<IEnumParameter>("BurstType");


            var edgeEvoEnable = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");
            // when edge evo is off, we only need to display normal burst's modscheme.
            string readback1 = SoftpanelResources.EDGENB + ":";
            //when edge evo license is on and is not Hsr, we need to display hsr burst's modscheme
            string readback2 = SoftpanelResources.EDGEHB + ":";

            // Each line is its prefix followed by either the auto-detect text or the GUI name of
            // the manually chosen enum value.
            if (modSchemeAuto.Value)
            {
                readback1 = readback1 + SoftpanelResources.AutoDet;
            }
            else
            {
                readback1 = readback1 + EnumUtils.GetGuiName((Enum)modScheme.Value);
            }

            if (modSchemeHsrAuto.Value)
            {
                readback2 = readback2 + SoftpanelResources.AutoDet;
            }
            else
            {
                readback2 = readback2 + EnumUtils.GetGuiName((Enum)modSchemeHsr.Value);
            }

            switch ((GsmBurstType)burstType.Value)
            {
                case GsmBurstType.Normal:
                    readback2 = "";
                    break;
                case GsmBurstType.Hsr:
                    readback1 = "";
                    break;
                case GsmBurstType.Mixed:
                    break;
                default:
                    readback1 = "";
                    readback2 = "";
                    break;
            }  
         
            // This check runs after the switch, so when Edge Evo is off an Hsr burst ends up with
            // both lines empty.
            if(!edgeEvoEnable.Value)
            {
                readback2 = "";
            }

            _modSchemeButton.SupplementalText = readback1;
            _modSchemeButton.SupplementalText2 = readback2;
        }

        /// <summary>
        /// The carrier filter key is shown and enabled only while Edge Evo Enable is true, and only
        /// then is Readback1 refreshed with the filter's GUI name. When the flag is false, the key
        /// is hidden and disabled and Readback1 keeps its previous text.
        /// </summary>
        private void UpdateCarrierBpfReadback()
        {
            if (_edgeEvoEnable.Value)
            {
                _carrierBPFButton.Enabled = true;
                _carrierBPFButton.Visible = true;
                var carrierBpfParam = _dataDictionary.SafeGet<IEnumParameter>("CarrierBandpassFilter");
                _carrierBPFButton.Readback1 = EnumUtils.GetGuiName((Enum)carrierBpfParam.Value);
            }
            else
            {
                _carrierBPFButton.Enabled = false;
                _carrierBPFButton.Visible = false;
            }
        }

        /// <summary>
        /// Updates the enabled state of the TSC adjust button (disabled for access and sync bursts, since they have no TSC)
        /// </summary>
        private void UpdateTscKeyEnabledState()
        {
            // The null check skips the update entirely when BurstType was not found, leaving the
            // key's enabled state unchanged.
            if (_burstTypeParam != null)
            {
                var currentBurstTypeFromParam = (GsmBurstType)(_burstTypeParam.Value);
                // Access and Sync bursts disable the TSC key; every other burst type enables it.
                if ((currentBurstTypeFromParam == GsmBurstType.Access) || (currentBurstTypeFromParam == GsmBurstType.Sync))
                {
                    _tscButton.Enabled = false;
                }
                else
                {
                    _tscButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The HSR pulse shape filter key is enabled and visible exactly when Edge Evo Enable is
        /// true, and hidden and disabled otherwise.
        /// </summary>
        private void UpdateHsrPulseShapeFilterKeyState()
        {
            if (_edgeEvoEnable.Value)
            {
                _hsrPulseShapeFilterButton.Enabled = true;
                _hsrPulseShapeFilterButton.Visible = true;
            }
            else
            {
                _hsrPulseShapeFilterButton.Enabled = false;
                _hsrPulseShapeFilterButton.Visible = false;
            }
        }
    }
}
