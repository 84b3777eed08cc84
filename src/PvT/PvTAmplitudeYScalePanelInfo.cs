/*
 * Supplies the Y-scale soft panel for PvT measurements: reference value, scale per division,
 * reference position and auto-scale keys, each bound to a measurement-specific parameter. The
 * constructor expects a view container and a MeasMode. For WiMAX PvT the keys are bound once to
 * the RF envelope parameters. For GSM and EDGE PvT the binding is recomputed whenever the
 * "ViewSwitch" view or the focused window changes. Each recompute runs on the view container's
 * thread and picks the parameter set and help IDs for the focused result window. It hides and
 * disables the keys when that window does not belong to the selected view.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using FrameworkInterfaces = Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.Plugin;
using Agilent.SA.Utils;
using Agilent.SA.Utils.DrawObject;
using Agilent.SA.GpsaTypes;
using Keysight.SA.Data;
using Agilent.SA.MAC;
using Agilent.SA.MAC.PvT;
using Agilent.SA.Utils.UI;

namespace Agilent.SA.Measurements.PvT
{
    public class PvTAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Supplies the current view, the focused window and the result windows that
        /// UpdateContext_GsmEdge compares against. The context update is queued onto its thread.
        /// </summary>
        private PvTViewContainer _viewContainer;
        /// <summary>
        /// Selects both the binding strategy and the help IDs. It keeps its default value when the
        /// constructor returns early.
        /// </summary>
        private MeasMode _measMode;

        public PvTAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Any argument count other than two leaves the panel with no view container and no
            // mode-specific binding.
            if (args.Length != 2)
                return;

            _viewContainer = args[0] as PvTViewContainer;

            if (_viewContainer == null)
                return;

            // Reached only when args[0] is a PvTViewContainer. The unboxing cast throws if args[1]
            // is not a MeasMode.
            _measMode = (MeasMode)args[1];

            switch (_measMode)
            {
                case MeasMode.WiMAXPvT:
                    UpdateContext_WiMAX();
                    break;
                case MeasMode.GsmPvT:
                case MeasMode.EdgePvT:
                    // For GSM and EDGE, the first binding goes through the same handler that later
                    // view and focus changes use, so it is queued rather than applied immediately.
                    UpdateContext_GsmEdge(this, EventArgs.Empty);
                    break;
            }
        }

        protected override void Initialize()
        {
            // No need to add general parameters.
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            // Creates the four keys in panel order: reference value, scale per division, reference
            // position, then auto scaling.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }


        protected override void CreateAndInitRefPos()
        {
            // A rotary key with three choices, Top, Ctr and Bot, mapped to YRefPosition values.
            // UserEnabled is false.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = ResourceCatalog.SoftpanelResources.ReferencePosition;
            _refPosition.ButtonStyle = RotaryStyle.OnOff;
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Selected;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Center);
            _refPosition.AddElement("Bot", YRefPosition.Bottom);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Only GSM and EDGE subscribe to changes. The WiMAX binding made in the constructor
            // stays fixed.
            switch (_measMode)
            {
                case MeasMode.WiMAXPvT:
                    break;
                case MeasMode.GsmPvT:
                case MeasMode.EdgePvT:
                    IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                    // A view switch change and a window focus change both rerun the same context
                    // update.
                    viewSwitch.AfterValueChanged += UpdateContext_GsmEdge;
                    _viewContainer.WindowFocusChanged += UpdateContext_GsmEdge;
                    break;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            switch (_measMode)
            {
                case MeasMode.WiMAXPvT:
                    break;
                case MeasMode.GsmPvT:
                case MeasMode.EdgePvT:
                    IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                    viewSwitch.AfterValueChanged -= UpdateContext_GsmEdge;
                    // Unsubscribes from focus changes only when the constructor stored a view
                    // container.
                    if (_viewContainer != null)
                    {
                        _viewContainer.WindowFocusChanged -= UpdateContext_GsmEdge;

                    }
                    break;
            }
        }
        //Update context when switched to WiMAX mode
        private void UpdateContext_WiMAX()
        {
            // WiMAX uses the same four parameter keys as the GSM/EDGE RF envelope window.
            SetSelectedParameters("PVT_YRefLevel_RfEnv", "YScalePerDiv", "PVT_YRefPosition_RfEnv", "PVT_YAutoScale_RfEnv");
            HelpContext = 20786;
            _refValue.HelpContext = 20704;
            _scalePerDiv.HelpContext = 20705;
            _refPosition.HelpContext = 20706;
            _autoScaling.HelpContext = 20707;
        }
        //Update parameters
        private void SetSelectedParameters(string refval_key, string scaledive_key, string refpos_key, string autoscale_key)
        {
            // Each lookup becomes the selected parameter of the matching key. Arguments run in key
            // order: reference value, scale per division, reference position, auto scale.
            IAmplitudeParameter refValue = _dataDictionary.SafeGet<IAmplitudeParameter>(refval_key);
            _refValue.SelectedDataParameter = refValue;

            IRelativeAmplitudeParameter scaleDivValue = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(scaledive_key);
            _scalePerDiv.SelectedDataParameter = scaleDivValue;

            IEnumParameter refPosValue = _dataDictionary.SafeGet<IEnumParameter>(refpos_key);
            _refPosition.SelectedEnumParameter = refPosValue;

            IBooleanParameter AutoRefValue = _dataDictionary.SafeGet<IBooleanParameter>(autoscale_key);
            _autoScaling.SelectedBooleanParameter = AutoRefValue;

        }
        //Update context when switched to EDGE or GSM mode
        private void UpdateContext_GsmEdge(object sender, EventArgs e)
        {
            // Marshals to the view container's thread because the focus and view events may come
            // from elsewhere; the rebinding and the panel refresh run later, in that order.
            _viewContainer.SafeBeginInvoke((System.Windows.Forms.MethodInvoker)(() =>
            {
                IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                if (viewSwitch != null)
                {
                    // The ViewSwitch enum value is cast to ViewSelect to choose which result
                    // windows are valid.
                    ViewSelect Viewtype = (ViewSelect)viewSwitch.Value;

                    switch (Viewtype)
                    {
                        case ViewSelect.RfEnvelope:
                            // The keys are shown only when the focused window is the RF envelope
                            // result. For example, with the RfEnvelope view selected but focus on
                            // another window, the keys are hidden.
                            if (_viewContainer.CurrentView.CurrentWindow == _viewContainer.RfEnvelopeTraceResult)
                            {
                                // The RF envelope window shares "YScalePerDiv" with WiMAX. Each
                                // other window has its own scale-per-division key.
                                SetSelectedParameters("PVT_YRefLevel_RfEnv", "YScalePerDiv", "PVT_YRefPosition_RfEnv", "PVT_YAutoScale_RfEnv");
                                switch (_measMode)
                                {
                                    case MeasMode.EdgePvT:
                                        HelpContext = 15037;
                                        _refValue.HelpContext = 15038;
                                        _scalePerDiv.HelpContext = 15046;
                                        _refPosition.HelpContext = 15048;
                                        _autoScaling.HelpContext = 15050;
                                        break;
                                    case MeasMode.GsmPvT:
                                        HelpContext = 11500;
                                        _refValue.HelpContext = 11551;
                                        _scalePerDiv.HelpContext = 11553;
                                        _refPosition.HelpContext = 11555;
                                        _autoScaling.HelpContext = 11557;
                                        break;
                                }
                                KeyVisible(true);
                            }
                            else
                            {
                                KeyVisible(false);
                            }
                            break;
                        // The rise graph view holds two windows, rise and fall. Each has its own
                        // parameter set, but both use the same help IDs.
                        case ViewSelect.RiseGraph:
                            if (_viewContainer.CurrentView.CurrentWindow == _viewContainer.RiseGraphResult)
                            {
                                SetSelectedParameters("PVT_YRefLevel_Rise", "PVT_YScalePerDiv_Rise", "PVT_YRefPosition_Rise", "PVT_YAutoScale_Rise");
                                switch(_measMode)
                                {
                                    case MeasMode.EdgePvT:
                                        HelpContext = 15037;
                                        _refValue.HelpContext = 15045;
                                        _scalePerDiv.HelpContext = 15047;
                                        _refPosition.HelpContext = 15049;
                                        _autoScaling.HelpContext = 15051;
                                        break;
                                    case MeasMode.GsmPvT:
                                        HelpContext = 11500;
                                        _refValue.HelpContext = 11552;
                                        _scalePerDiv.HelpContext = 11554;
                                        _refPosition.HelpContext = 11556;
                                        _autoScaling.HelpContext = 11558;
                                        break;
                                }
                                KeyVisible(true);
                            }
                            else if (_viewContainer.CurrentView.CurrentWindow == _viewContainer.FallGraphResult)
                            {
                                SetSelectedParameters("PVT_YRefLevel_Fall", "PVT_YScalePerDiv_Fall", "PVT_YRefPosition_Fall", "PVT_YAutoScale_Fall");
                                switch (_measMode)
                                {
                                    case MeasMode.EdgePvT:
                                        HelpContext = 15037;
                                        _refValue.HelpContext = 15045;
                                        _scalePerDiv.HelpContext = 15047;
                                        _refPosition.HelpContext = 15049;
                                        _autoScaling.HelpContext = 15051;
                                        break;
                                    case MeasMode.GsmPvT:
                                        HelpContext = 11500;
                                        _refValue.HelpContext = 11552;
                                        _scalePerDiv.HelpContext = 11554;
                                        _refPosition.HelpContext = 11556;
                                        _autoScaling.HelpContext = 11558;
                                        break;
                                }
                                KeyVisible(true);
                            }
                            else
                            {
                                KeyVisible(false);
                            }
                            break;

                        case ViewSelect.RfEnvelopeMultislot:
                            if (_viewContainer.CurrentView.CurrentWindow == _viewContainer.PvTRfMultislotGraphControl)
                            {
                                // The multislot window has its own parameter keys but reuses the
                                // RF envelope help IDs.
                                SetSelectedParameters("PVT_YRefLevel_Multi", "PVT_YScalePerDiv_Multi", "PVT_YRefPosition_Multi", "PVT_YAutoScale_Multi");
                                switch (_measMode)
                                {
                                    case MeasMode.EdgePvT:
                                        HelpContext = 15037;
                                        _refValue.HelpContext = 15038;
                                        _scalePerDiv.HelpContext = 15046;
                                        _refPosition.HelpContext = 15048;
                                        _autoScaling.HelpContext = 15050;
                                        break;
                                    case MeasMode.GsmPvT:
                                        HelpContext = 11500;
                                        _refValue.HelpContext = 11551;
                                        _scalePerDiv.HelpContext = 11553;
                                        _refPosition.HelpContext = 11555;
                                        _autoScaling.HelpContext = 11557;
                                        break;
                                }
                                KeyVisible(true);
                            }
                            else
                            {
                                KeyVisible(false);
                            }
                            break;
                        // Any other view hides and disables all four keys.
                        default:
                            KeyVisible(false);
                            break;                 
                    }
                }
                // Runs even when ViewSwitch is missing. Assigning the soft panel's active function
                // back to itself is the refresh step after rebinding; it is skipped when no soft
                // panel is attached.
                if(SoftPanel != null)
                {
                    ((Agilent.SA.AppCommon.SoftPanel)SoftPanel).CurrentActiveFunction = ((Agilent.SA.AppCommon.SoftPanel)SoftPanel).CurrentActiveFunction;
                }
            }));
        }
        /// <summary>
        /// Sets visibility and enablement together for all four keys. Reference value and scale per
        /// division are also reset to Selected, while reference position and auto scaling keep
        /// their key state.
        /// </summary>
        private void KeyVisible(bool isVisible)
        {
            _refValue.Visible = isVisible;
            _refValue.Enabled = isVisible;
            _refValue.KeyState = SoftKeyStates.Selected;
            _scalePerDiv.Visible = isVisible;
            _scalePerDiv.Enabled = isVisible;
            _scalePerDiv.KeyState = SoftKeyStates.Selected;
            _refPosition.Visible = isVisible;
            _refPosition.Enabled = isVisible;
            _autoScaling.Visible = isVisible;
            _autoScaling.Enabled = isVisible;
        }
    }
}
