/*
 * Builds the amplitude soft-key panel for the active trace. InitializePanel configures and adds
 * the keys in a fixed order. The range or BBIQ range key goes near the top, and the microwave path
 * key is added only when the measurement enables it. OnActiveTraceChanged rebinds every per-trace
 * key to the parameter of the current active trace and refreshes the readback text. ConnectEvents
 * and DisconnectEvents pair subscriptions to the input port and BBIQ I/Q range parameters.
 * Input-port changes decide which range key is visible, and range changes, plus panel activation,
 * rewrite the BBIQ key's bracketed range text.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Types;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements;

namespace Agilent.SA.UI.VSA.Common
{
    using MeasUtil = Agilent.SA.Measurements.VSA.MeasUtil;
    using YUnitType = Agilent.SA.Measurements.VSA.YUnitType;
    /// <summary>
    /// Amplitude panel
    /// </summary>
    internal class AmptdPanel : TraceDependentPanel
    {
        // Panel items:


        IImmediateActionSoftKeyInfo _autoScale;
        /// <summary>
        /// _range and _bbiqRange share position 1 and are swapped by visibility. At most one of
        /// them is visible at a time.
        /// </summary>
        IActiveFunctionSoftKeyInfo _range;
        /// <summary>
        /// Configured and added only when the measurement enables microwave path control, so
        /// OnInputSignalChanged null-checks it before use.
        /// </summary>
        IOneOfNMenuSoftKeyInfo _uWPathCtrl;
        IBranchSoftKeyInfo _bbiqRange;
        /// <summary>
        /// _trace and _trace1 both branch to the same trace-select panel and receive the same
        /// readback, so the active trace can be changed from either page.
        /// </summary>
        IOneOfNBranchSoftKeyInfo _trace;
        IRotarySoftKeyInfo _couple;
        IActiveFunctionSoftKeyInfo _refValue;
        IActiveFunctionSoftKeyInfo _perDiv;
        IRotarySoftKeyInfo _refPos;
        IRotarySoftKeyInfo _refLine;
        IOneOfNBranchSoftKeyInfo _trace1;
        IOneOfNMenuSoftKeyInfo _unitPref;
        IActiveFunctionSoftKeyInfo _logRatio;
        IActiveFunctionSoftKeyInfo _vectCtr;
        IBranchSoftKeyInfo _copyScale;

        public AmptdPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 25884;

            // Auto Scale
            _autoScale.ButtonStyle = ImmediateActionStyle.Style3;
            _autoScale.Click = OnAutoScaleClick;
            _autoScale.HelpContext = 25762;
            Add(_autoScale);

            // Range
            _range.ButtonStyle = ActiveFunctionStyle.Style0;
            // Range is bound to one measurement-wide parameter, unlike the per-trace keys, so
            // OnActiveTraceChanged never rebinds it.
            _range.SelectedDataParameter = _dataDictionary[NameStringNewMeas.RangeInDbm] as IParameter;
            _range.HelpContext = 25757;

            // BBIQ Range
            _bbiqRange.ButtonStyle = BranchStyle.Style4;
            _bbiqRange.HelpContext = 29880;
            _bbiqRange.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.BbiqRangePanelInfo));

            // Runs after both range keys are configured, because it decides which of them is added
            // first and which is visible.
            AddRangeKey();

            // Microwave path key
            if (Measurement.UWPathControlEnabled == true)
            {
                _uWPathCtrl.ButtonStyle = OneOfNBranchStyle.Style3;
                _uWPathCtrl.Param = _dataDictionary["Microwave Path Control"] as IEnumParameter;
                // An unavailable path is passed as an empty string but keeps its slot. The four
                // names therefore stay aligned with the four numbers passed alongside them.
                string mpbPath = MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary) ? "Mpb" : "";
                string lnpPath = uWPathStateFactory.GetVxaLnpPathEnabled(_dataDictionary) ? "Lnp" : "";
                string fullPath = uWPathStateFactory.GetVxaFullPathEnabled(_dataDictionary) ? "Full" : "";
                AddOneOfNMembers(typeof(MicrowavePathEnum), new string[] { "Std", lnpPath, mpbPath, fullPath },
                                  new int[] { 4028, 4029, 4030, -1}, _uWPathCtrl, rm);
                // The key is shown only if at least one optional path is available. With only Std
                // the key stays hidden; for example, enabling only LNP gives names
                // {"Std","Lnp","",""} and a visible key.
                _uWPathCtrl.Visible = MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary) ||
                        uWPathStateFactory.GetVxaLnpPathEnabled(_dataDictionary) ||
                        uWPathStateFactory.GetVxaFullPathEnabled(_dataDictionary);
                // The initial enabled state follows the parameter. Later, OnInputSignalChanged
                // sets it directly from the input port.
                _uWPathCtrl.Enabled = _uWPathCtrl.Param.Enabled;
                _uWPathCtrl.HelpContext = 4027;
                Add(_uWPathCtrl);
            }

            AddPageBreak();

            // Trace select
            _trace.ButtonStyle = OneOfNBranchStyle.Style0;
            _trace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
            Add(_trace);

            // Couple
            _couple.ButtonStyle = RotaryStyle.Style2;
            // A two-state rotary key; its boolean parameter is attached per trace in
            // OnActiveTraceChanged.
            _couple.AddElement(ResString(rm, "_couple_LeftLabel"), ResString(rm, "_couple_RightLabel"));
            _couple.HelpContext = 25760;
            // Uses the same hardware test as the range key. Without front-end gain, RF input power
            // ranging or attenuation, there is nothing to couple, so the key is hidden.
            if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable && !IoUtils.AttenIsAvailable)
            {
                _couple.Visible = false;
            }
            Add(_couple);

            // Ref value
            _refValue.ButtonStyle = ActiveFunctionStyle.Style0;
            _refValue.HelpContext = 25758;
            Add(_refValue);

            // YPer Div
            _perDiv.ButtonStyle = ActiveFunctionStyle.Style0;
            _perDiv.HelpContext = 25759;
            Add(_perDiv);

            // Ref Position
            _refPos.ButtonStyle = RotaryStyle.Style1;
            // The three labels map in order to the Bottom, Middle and Top reference positions of
            // the per-trace enum parameter.
            _refPos.AddElement(ResString(rm, "_refPos_LeftLabel"), YReferencePos.Bottom);
            _refPos.AddElement(ResString(rm, "_refPos_CtrLabel"), YReferencePos.Middle);
            _refPos.AddElement(ResString(rm, "_refPos_RightLabel"), YReferencePos.Top);
            _refPos.HelpContext = 25761;
            Add(_refPos);


            // Ref Line
            _refLine.ButtonStyle = RotaryStyle.Style0;
            _refLine.AddElement(ResString(rm, "_refLine_LeftLabel"), ResString(rm, "_refLine_RightLabel"));
            _refLine.HelpContext = 25767;
            Add(_refLine);

            // Trace select
            _trace1.ButtonStyle = OneOfNBranchStyle.Style0;
            _trace1.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
            Add(_trace1);

            // Unit
            _unitPref.ButtonStyle = OneOfNBranchStyle.Style1;
            // The branch panel receives this key and the resource manager as its arguments.
            _unitPref.BranchContext = new SoftPanelActivationInfo(typeof(YUnitOneOfNMenuPanelInfo), _unitPref, rm);
            // Exposes five y-unit choices; the enum parameter is supplied per trace later.
            AddOneOfNMembers(typeof(YUnitType), new string[] { "Auto", "Peak", "Rms", "Power", "MilliRms" }, _unitPref, rm );
            Add(_unitPref);

            // Log Ratio
            _logRatio.ButtonStyle = ActiveFunctionStyle.Style0;
            _logRatio.HelpContext = 25765;
            Add(_logRatio);

            // VectCtr
            _vectCtr.ButtonStyle = ActiveFunctionStyle.Style1;
            _vectCtr.HelpContext = 25766;
            Add(_vectCtr);

            // Copy Scale
            _copyScale.ButtonStyle = BranchStyle.Style0;
            // Opens the panel that copies this trace's Y scale to another trace.
            _copyScale.BranchContext = new SoftPanelActivationInfo(typeof(CopyYScalePanel));
            _copyScale.HelpContext = 25886;
            Add(_copyScale);
        }

        /// <summary>
        /// Because the per-trace parameters are looked up afresh here, switching the active trace
        /// retargets all per-trace keys without rebuilding the panel.
        /// </summary>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            // The active trace index is read once and used both for the formatted labels and for
            // every parameter lookup below.
            int xact = ActiveTrcInx;
            ResourceManager rm = ResourceMgr;

            // The resource string is a format template; the active trace index fills its
            // placeholder.
            _autoScale.SupplementalText = string.Format(ResString(rm, "_autoScale_SupplementalText"), xact);
            _trace.Readback1 = string.Format(ResString(rm, "_trace_ReadBack1"), xact);
            _trace1.Readback1 = string.Format(ResString(rm, "_trace_ReadBack1"), xact);


            // Each `as` cast yields null if the looked-up parameter is not of the expected type,
            // leaving that key unbound.
            _couple.SelectedBooleanParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YRefTrackRange, xact) as IBooleanParameter;
            _refValue.SelectedDataParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YRefLevel, xact) as IDoubleParameter;
            _perDiv.SelectedDataParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YPerDiv, xact) as IDoubleParameter;
            _refPos.SelectedEnumParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YRefPosEnum, xact) as IEnumParameter;
            _refLine.SelectedBooleanParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YRefVisible, xact) as IBooleanParameter;
            _unitPref.Param = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YUnit, xact) as IEnumParameter;
            _logRatio.SelectedDataParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YLogRatio, xact) as IDoubleParameter;
            _vectCtr.SelectedDataParameter = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.VectXCtr, xact) as IDoubleParameter;

            // make sure that the right key is the active function
            ResetActiveFunction();
        }

        /// <summary>
        /// Subscriptions here must stay in step with DisconnectEvents, which removes the same
        /// handlers from the same parameters.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The input port drives which range key is shown; see OnInputSignalChanged.
            IEnumParameter inputPort = _dataDictionary["Input Port"] as IEnumParameter;
            inputPort.AfterValueChanged += OnInputSignalChanged;

            // Connect to BBIQ I/Q range changes
            IEnumParameter pBbiqIRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
            IEnumParameter pBbiqQRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;
            pBbiqIRange.AfterValueChanged += OnBbiqRangeChanged;
            pBbiqQRange.AfterValueChanged += OnBbiqRangeChanged;
        }

        /// <summary>
        /// Mirrors ConnectEvents with the same method groups, so the removed delegates match the
        /// ones added.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter inputPort = _dataDictionary["Input Port"] as IEnumParameter;
            inputPort.AfterValueChanged -= OnInputSignalChanged;

            // Disconnect from BBIQ I/Q range changes
            IEnumParameter pBbiqIRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
            IEnumParameter pBbiqQRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;
            pBbiqIRange.AfterValueChanged -= OnBbiqRangeChanged;
            pBbiqQRange.AfterValueChanged -= OnBbiqRangeChanged;
        }

        /// <summary>
        /// Initial choice of range key from the current input. With the Digitizer input, BBIQ range
        /// is added first and shown. Otherwise, if RF level hardware exists, Range is added first,
        /// shown and made the active function. If neither applies, both keys are hidden and neither
        /// is added.
        /// </summary>
        private void AddRangeKey()
        {
            IEnumParameter inputPort = _dataDictionary["Input Port"] as IEnumParameter;
            // Both keys are given position 1 before adding, so whichever is visible occupies that
            // slot.
            _bbiqRange.Position = 1;
            _range.Position = 1;
            if (inputPort != null && (SignalInput)inputPort.Value == SignalInput.Digitizer ) // BBIQ
            {
                Add(_bbiqRange);
                Add(_range);
                _range.Visible = false;
                _bbiqRange.Visible = true;
            }
            else if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable || IoUtils.AttenIsAvailable)
            {
                Add(_range);
                Add(_bbiqRange);
                _bbiqRange.Visible = false;
                _range.Visible = true;
                ActiveFunction = _range;
            }
            else
            {
                _bbiqRange.Visible = false;
                _range.Visible = false;
            }
        }

        /// <summary>
        /// Recomputes visibility on each input-port change. Digitizer shows BBIQ range.
        /// DigDownconverter hides both range keys. Other inputs show Range only when RF level
        /// hardware exists. The microwave path key is enabled only in the Range-visible case.
        /// </summary>
        private void OnInputSignalChanged(object sender, EventArgs e)
        {
            // The sender is expected to be the input port parameter. If it is not, the cast gives
            // null and the code falls through to the hardware test.
            IEnumParameter inputPort = sender as IEnumParameter;

            // if we changed Input Port, determine whether we should be showing Range, BBIQ Range, or neither
            if (inputPort != null && (SignalInput)inputPort.Value == SignalInput.Digitizer)
            {
                _range.Visible = false;
                _bbiqRange.Visible = true;
                if (_uWPathCtrl != null)
                {
                    _uWPathCtrl.Enabled = false;
                } 
            }
            else if (inputPort != null && (SignalInput)inputPort.Value == SignalInput.DigDownconverter)
            {
                _range.Visible = false;
                _bbiqRange.Visible = false;
                if (_uWPathCtrl != null)
                {
                    _uWPathCtrl.Enabled = false;
                }
            }
            else if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable || IoUtils.AttenIsAvailable)
            {
                _bbiqRange.Visible = false;
                _range.Visible = true;
                if (_uWPathCtrl != null)
                {
                    _uWPathCtrl.Enabled = true;
                }
            }
            else
            {
                _bbiqRange.Visible = false;
                _range.Visible = false;
                if (_uWPathCtrl != null)
                {
                    _uWPathCtrl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Refreshes the BBIQ text whenever the panel becomes the active context, not only when a
        /// range change event arrives.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            OnBbiqRangeChanged(sender, e);
        }

        private void OnBbiqRangeChanged(object sender, EventArgs e)
        {
            IEnumParameter pBbiqRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
            IEnumParameter pBbiqNonIqRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;

            if (pBbiqRange != null && pBbiqNonIqRange != null)
            {
                // The comparison is made on the enum values, not on the formatted strings.
                if ((BbiqGainRange)pBbiqRange.Value == (BbiqGainRange)pBbiqNonIqRange.Value)
                {
                    _bbiqRange.SupplementalText = string.Format("[{0}]", pBbiqRange.FormattedValue);
                    _bbiqRange.SupplementalText2 = "";
                }
                else
                {
                    _bbiqRange.SupplementalText = string.Format("[{0},", pBbiqRange.FormattedValue);
                    _bbiqRange.SupplementalText2 = string.Format("{0}]", pBbiqNonIqRange.FormattedValue);
                }
            }
            else
            {
                _bbiqRange.SupplementalText = "";
                _bbiqRange.SupplementalText2 = "";
            }
        }

        /// <summary>
        /// The auto-scale action of the active trace is looked up at click time, so it always acts
        /// on the trace that is active when the key is pressed.
        /// </summary>
        private void OnAutoScaleClick(object sender, EventArgs e)
        {
            IActionState vAutoScale = MeasUtil.StateActionIndex1(_dataDictionary, NameStringTrace.YAutoScale, ActiveTrcInx);
            vAutoScale.DoCallback();
        }
    }
}
