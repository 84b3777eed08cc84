/*
 * Builds the measurement setup soft panel for the power step measurement and keeps its key
 * readbacks in step with the parameters behind them. The constructor looks up the parameters by
 * name. It then lays out one of three key sets, chosen from the Meas Type value read at that
 * moment, so the layout is fixed for the life of the instance. Change handlers on the capture
 * interval, method and IF gain parameters rewrite button readbacks, and the ActiveContext delegate
 * runs all three at once. Keys must exist before any handler runs, because each handler writes to
 * buttons created during layout.
 */
using Keysight.SA.Data;
using InstrumentConfiguration;
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Scpi;
using Agilent.SA.Application.QuickSave;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.MAC.PowerStep;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        protected IOneOfNBranchSoftKeyInfo m_MeasTypeBtn;
        protected IOneOfNBranchSoftKeyInfo m_MeasMethodBtn;
        protected IAutoOneOfNSoftKeyInfo m_RRCFilterBtn;
        protected IOneOfNBranchSoftKeyInfo m_CaptureIntervalBtn;
        protected IAutoOneOfNSoftKeyInfo m_IFGainBtn;
        protected IBranchSoftKeyInfo m_AdvancedBtn;
        protected IGreenSoftKeyInfo m_RestoreMeasDefaultsBtn;
        protected IActiveFunctionSoftKeyInfo m_ScrambleCodeBtn;
        /// <summary>
        /// Measurement whose Preset method the Meas Preset key calls.
        /// </summary>
        protected PowerStepMeas _theMeas;
        protected IEnumParameter _measType;
        protected IBooleanParameter _rrcFilterAuto;
        protected IBooleanParameter _rrcFilterState;
        protected IDoubleParameter _captureIntvl;
        protected IEnumParameter _measMethod;
        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAuto;
        /// <summary>
        /// View passed on to the hex entry panel that the Scramble Code key opens.
        /// </summary>
        protected MeasurementViewContainer _measView;
        /// <summary>
        /// Only the branch key matching the Meas Type read at construction is created, so the other
        /// two of these three fields stay null.
        /// </summary>
        private IBranchSoftKeyInfo m_SlotPowerMeasBtn;
        private IBranchSoftKeyInfo m_PRACHPowerMeasBtn;
        private IBranchSoftKeyInfo m_SlotPhaseMeasBtn;

        public MeasSetupPanelInfo(IDataDictionary data, PowerStepMeas meas, MeasurementViewContainer measView)
            : base(data, data, meas, measView)
        {
            _theMeas = meas;
            _measView = measView;
            _measType = data.SafeGet<IEnumParameter>("Meas Type");
            _rrcFilterAuto = data.SafeGet<IBooleanParameter>("RRC Filter Auto");
            _rrcFilterState = data.SafeGet<IBooleanParameter>("RRC Filter State");
            _captureIntvl = data.SafeGet<IDoubleParameter>("Capture Interval");
            _measMethod = data.SafeGet<IEnumParameter>("Meas Method");
            _ifGain = data.SafeGet<IBooleanParameter>("IFGain");
            _ifGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            // Layout must come before the handlers below are registered or run, since every
            // handler writes readbacks to buttons created here.
            AddKeys();

            Title = SoftpanelResources.MeasSetup;
            Name = "_measSetup";

            HelpContext = 16077;

            // Each handler is registered only when its parameter was found. The IF gain handler
            // goes on both the gain and its auto flag, so a change to either refreshes the
            // readback.
            if (_captureIntvl != null)
            {
                AddEventInfo(_captureIntvl, OnCaptureIntervalChanged, "AfterValueChanged", true);
            }
            if (_measMethod != null)
            {
                AddEventInfo(_measMethod, OnMeasMethodChanged, "AfterValueChanged", true);
            }
            if (_ifGain != null)
            {
                AddEventInfo(_ifGain, OnIfGainChanged, "AfterValueChanged", true);
            }
            if (_ifGainAuto != null)
            {
                AddEventInfo(_ifGainAuto, OnIfGainChanged, "AfterValueChanged", true);
            }

            // Runs all three handlers together so that every readback reflects current values, not
            // only those that raised an event.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                OnCaptureIntervalChanged(sender, e);
                OnMeasMethodChanged(sender, e);
                OnIfGainChanged(sender, e);
            };
        }

        private void AddKeys()
        {

            // The type is read once here. A value outside the three cases leaves the panel with no
            // keys.
            var localMeasType = (MeasTypeEnum)_measType.Value;
            switch (localMeasType)
            {
                case MeasTypeEnum.SlotPower:
                    AddKeysSlotPowers();
                    break;
                case MeasTypeEnum.PRACHPower:
                    AddKeysPRACHPowe();
                    break;
                case MeasTypeEnum.SlotPhase:
                    AddKeysSlotPhase();
                    break;

            }
        }
        /// <summary>
        /// Adds twelve keys in a fixed order shared by all three layouts: type, measurement branch,
        /// method, RRC filter, capture interval, blank, scramble code, IF gain, two blanks, preset
        /// and advanced. Only the branch key and the type readback differ between layouts. As a
        /// result, each other key sits at the same position in every layout.
        /// </summary>
        private void AddKeysSlotPowers()
        {
            AddMeasTypeKey();

            m_SlotPowerMeasBtn = SoftKeyInfoFactory.CreateInstance(m_SlotPowerMeasBtn);
            m_SlotPowerMeasBtn.Name = "m_SlotPowerMeasBtn";
            m_SlotPowerMeasBtn.ButtonStyle = BranchStyle.ShowValue;
            m_SlotPowerMeasBtn.LabelText1 = "Slot Power";
            m_SlotPowerMeasBtn.LabelText2 = "Meas";
            m_SlotPowerMeasBtn.HelpContext = 16000;
            m_SlotPowerMeasBtn.BranchContext = new SoftPanelActivationInfo(typeof(SlotPowerPanelInfo));

            Add(m_SlotPowerMeasBtn);

            AddMeasMethodKey();
            AddRrcKey();
            AddCaptureIntervalKey();
            AddBlankKey();
            AddScrambleKey();
            AddIFGainKey();
            AddBlankKey();
            AddBlankKey();
            AddMeasPresetKey();
            AddAdvancedKey();

            // Overwrites the empty readback that AddMeasTypeKey set. This text is fixed per layout
            // and no handler changes it.
            m_MeasTypeBtn.Readback1 = "Slot Power";
        }

        /// <summary>
        /// Same order as the slot power layout, except that the branch key opens the PRACH power
        /// panel.
        /// </summary>
        private void AddKeysPRACHPowe()
        {
            AddMeasTypeKey();

            m_PRACHPowerMeasBtn = SoftKeyInfoFactory.CreateInstance(m_PRACHPowerMeasBtn);
            m_PRACHPowerMeasBtn.Name = "m_PRACHPowerMeasBtn";
            m_PRACHPowerMeasBtn.ButtonStyle = BranchStyle.ShowValue;
            m_PRACHPowerMeasBtn.LabelText1 = "PRACH Power";
            m_PRACHPowerMeasBtn.LabelText2 = "Meas";
            m_PRACHPowerMeasBtn.HelpContext = 16000;
            m_PRACHPowerMeasBtn.BranchContext = new SoftPanelActivationInfo(typeof(PrachPowerPanelInfo));

            Add(m_PRACHPowerMeasBtn);

            AddMeasMethodKey();
            AddRrcKey();
            AddCaptureIntervalKey();
            AddBlankKey();
            AddScrambleKey();
            AddIFGainKey();
            AddBlankKey();
            AddBlankKey();
            AddMeasPresetKey();
            AddAdvancedKey();

            m_MeasTypeBtn.Readback1 = "PRACH Power";
        }

        private void AddKeysSlotPhase()
        {
            AddMeasTypeKey();

            m_SlotPhaseMeasBtn = SoftKeyInfoFactory.CreateInstance(m_SlotPhaseMeasBtn);
            m_SlotPhaseMeasBtn.Name = "m_SlotPhaseMeasBtn";
            m_SlotPhaseMeasBtn.ButtonStyle = BranchStyle.ShowValue;
            m_SlotPhaseMeasBtn.LabelText1 = "Slot Phase";
            m_SlotPhaseMeasBtn.LabelText2 = "Meas";
            m_SlotPhaseMeasBtn.HelpContext = 16000;
            m_SlotPhaseMeasBtn.BranchContext = new SoftPanelActivationInfo(typeof(SlotPhasePanelInfo));

            Add(m_SlotPhaseMeasBtn);

            AddMeasMethodKey();
            // The method key keeps its place but is disabled. No handler touches this flag, so it
            // stays off for this instance.
            m_MeasMethodBtn.Enabled = false;
            AddRrcKey();
            AddCaptureIntervalKey();
            AddBlankKey();
            AddScrambleKey();
            AddIFGainKey();
            AddBlankKey();
            AddBlankKey();
            AddMeasPresetKey();
            AddAdvancedKey();

            m_MeasTypeBtn.Readback1 = "Slot Phase";
        }

        /// <summary>
        /// The readback starts empty and is filled by the layout method that called this one.
        /// </summary>
        protected void AddMeasTypeKey()
        {
            m_MeasTypeBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_MeasTypeBtn);
            m_MeasTypeBtn.Name = "m_MeasTypeBtn";

            m_MeasTypeBtn.ButtonStyle = OneOfNBranchStyle.ShowValueAndFunctionName;
            m_MeasTypeBtn.LabelText1 = "Meas Type";
            m_MeasTypeBtn.Readback1 = string.Empty;
            m_MeasTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(MeasTypePanelInfo));
            m_MeasTypeBtn.HelpContext = 16023;
            Add(m_MeasTypeBtn);
        }

        /// <summary>
        /// The readback starts empty and is filled by OnMeasMethodChanged. AddMeasTypeKey must run
        /// first, because this method also sets a flag on the type button.
        /// </summary>
        protected void AddMeasMethodKey()
        {
            m_MeasMethodBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_MeasMethodBtn);
            m_MeasMethodBtn.Name = "m_MeasMethodBtn";
            m_MeasMethodBtn.ButtonStyle = OneOfNBranchStyle.ShowValueAndFunctionName;
            m_MeasMethodBtn.LabelText1 = "Meas Method";
            m_MeasMethodBtn.Readback1 = string.Empty;

            m_MeasMethodBtn.HelpContext = 16036;
            m_MeasMethodBtn.BranchContext = new SoftPanelActivationInfo(typeof(MeasMethodPanelInfo));
            m_MeasTypeBtn.UserEnabled = true;
            Add(m_MeasMethodBtn);
        }

        /// <summary>
        /// The key's boolean binding is the auto flag. Its readback text comes from
        /// OnMeasMethodChanged, which also takes the explicit filter state into account.
        /// </summary>
        protected void AddRrcKey()
        {
            m_RRCFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_RRCFilterBtn);
            m_RRCFilterBtn.Name = "m_RRCFilterBtn";
            m_RRCFilterBtn.LabelText1 = "RRC Filter";
            m_RRCFilterBtn.Readback1 = string.Empty;

            m_RRCFilterBtn.HelpContext = 16037;
            m_RRCFilterBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter Auto");
            m_RRCFilterBtn.BranchContext = new SoftPanelActivationInfo(typeof(RrcFilterPanelInfo));
            m_RRCFilterBtn.UserEnabled = true;
            Add(m_RRCFilterBtn);
        }

        /// <summary>
        /// The readback starts empty and is set by OnCaptureIntervalChanged.
        /// </summary>
        protected void AddCaptureIntervalKey()
        {
            m_CaptureIntervalBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CaptureIntervalBtn);
            m_CaptureIntervalBtn.Name = "m_CaptureIntervalBtn";
            m_CaptureIntervalBtn.ButtonStyle = OneOfNBranchStyle.ShowValueAndFunctionName;
            m_CaptureIntervalBtn.LabelText1 = "Capture Intvl";
            m_CaptureIntervalBtn.Readback1 = string.Empty;

            m_CaptureIntervalBtn.HelpContext = 16040;
            m_CaptureIntervalBtn.BranchContext = new SoftPanelActivationInfo(typeof(CaptureIntervalPanelInfo));
            Add(m_CaptureIntervalBtn);
        }

        protected void AddScrambleKey()
        {
            m_ScrambleCodeBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_ScrambleCodeBtn);
            m_ScrambleCodeBtn.Name = "m_ScrambleCodeBtn";
            m_ScrambleCodeBtn.ButtonStyle = ActiveFunctionStyle.ShowValue;
            m_ScrambleCodeBtn.LabelText1 = "Scramble Code";
            m_ScrambleCodeBtn.HelpContext = 16042;
            m_ScrambleCodeBtn.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IStringParameter>("Scramble Code Hex");
            // A click switches the parent container's context to a hex entry panel for the
            // Scramble Code Hex parameter. If the parent is not a SoftPanelContainer, the click
            // does nothing.
            m_ScrambleCodeBtn.Click = delegate(object sender, EventArgs e)
            {
                var parent = ParentControl as SoftPanelContainer;
                if (parent != null)
                {
                    parent.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), _dataDictionary, _measView, "Scramble Code Hex", "Scramble Code", -1, 6));
                }
            };
            Add(m_ScrambleCodeBtn);
        }

        protected void AddIFGainKey()
        {
            m_IFGainBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_IFGainBtn);
            m_IFGainBtn.Name = "m_IFGainBtn";
            m_IFGainBtn.LabelText1 = "IF Gain";
            m_IFGainBtn.Readback1 = string.Empty;
            m_IFGainBtn.HelpContext = 16078;
            m_IFGainBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(PsIFGainPanelInfo));
            // Visibility is fixed from IoUtils.IFGainIsAvailable when the key is built, and
            // nothing in this class changes it afterwards.
            m_IFGainBtn.Visible = IoUtils.IFGainIsAvailable;
            Add(m_IFGainBtn);
        }

        protected void AddMeasPresetKey()
        {
            m_RestoreMeasDefaultsBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_RestoreMeasDefaultsBtn);
            m_RestoreMeasDefaultsBtn.Name = "m_RestoreMeasDefaultsBtn";
            m_RestoreMeasDefaultsBtn.ButtonStyle = GreenButtonStyle.NamedAction;
            m_RestoreMeasDefaultsBtn.LabelText1 = "Meas Preset";
            m_RestoreMeasDefaultsBtn.Click = delegate(object sender, EventArgs e) { _theMeas.Preset(); };
            m_RestoreMeasDefaultsBtn.HelpContext = 16054;
            Add(m_RestoreMeasDefaultsBtn);
        }

        protected void AddAdvancedKey()
        {
            m_AdvancedBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_AdvancedBtn);
            m_AdvancedBtn.Name = "m_AdvancedBtn";
            m_AdvancedBtn.ButtonStyle = BranchStyle.ShowFunctionName;
            m_AdvancedBtn.LabelText1 = "Advanced";
            m_AdvancedBtn.HelpContext = 16080;
            m_AdvancedBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
            Add(m_AdvancedBtn);
        }

        #region Methods
        /// <summary>
        /// Maps the interval to text for the values 1, 2, 4 and 8 only, using exact comparison; for
        /// example, 4 gives "4 Frames". Any other value leaves the previous readback, which is
        /// empty right after construction.
        /// </summary>
        private void OnCaptureIntervalChanged(object sender, EventArgs e)
        {
            if (_captureIntvl.Value == 1)
            {
                m_CaptureIntervalBtn.Readback1 = "1 Frame";
            }
            else if (_captureIntvl.Value == 2)
            {
                m_CaptureIntervalBtn.Readback1 = "2 Frames";
            }
            else if (_captureIntvl.Value == 4)
            {
                m_CaptureIntervalBtn.Readback1 = "4 Frames";
            }
            else if (_captureIntvl.Value == 8)
            {
                m_CaptureIntervalBtn.Readback1 = "8 Frames";
            }
        }

        /// <summary>
        /// Derives the method readback plus the RRC filter readback and enablement. Waveform gives
        /// "Waveform", with the RRC key showing "Off". Chip Power gives "Chip Power", with RRC "On"
        /// when either the auto flag or the filter state is true; for example, auto false and state
        /// true gives "On", while both false gives "Off". Any other method empties both readbacks.
        /// </summary>
        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            bool localRRCFilterAuto = _rrcFilterAuto.Value;
            var localRRCFilterState = _rrcFilterState;
            var methodReadback = string.Empty;
            var rrcFilterReadback = string.Empty;
            var localMeasMethod = (MeasMethodEnum)_measMethod.Value;

            switch (localMeasMethod)
            {
                case MeasMethodEnum.Waveform:
                    methodReadback = "Waveform";
                    rrcFilterReadback = "Off";
                    break;

                case MeasMethodEnum.ChipPower:
                    methodReadback = "Chip Power";

                    if (localRRCFilterAuto || localRRCFilterState.Value)
                        rrcFilterReadback = "On";
                    else
                        rrcFilterReadback = "Off";
                    break;
            }

            m_MeasMethodBtn.Readback1 = methodReadback;
            m_RRCFilterBtn.Readback1 = rrcFilterReadback;

            // The RRC key is enabled only for Chip Power, so it is disabled for Waveform and for
            // any other value.
            if (((MeasMethodEnum)_measMethod.Value) == MeasMethodEnum.ChipPower)
            {
                m_RRCFilterBtn.Enabled = true;
            }
            else
            {
                m_RRCFilterBtn.Enabled = false;
            }

        }

        /// <summary>
        /// The readback depends only on the gain value: true shows "High Gain" and false shows "Low
        /// Gain". When the auto flag fires, this handler just re-reads the gain. With no gain
        /// parameter, the readback is left as it is.
        /// </summary>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            if (_ifGain != null)
            {
                m_IFGainBtn.Readback1 = _ifGain.Value ? "High Gain" : "Low Gain";
            }

        }

        #endregion
    }
}
