/*
 * Drives the amplitude Y-scale soft keys of the QPSK EVM measurement. The same four keys
 * (reference value, scale per division, reference position and auto scaling) are pointed at
 * different data-dictionary parameters depending on what is on screen. The ViewSwitch parameter
 * supplies the view, and the view container from the constructor args supplies the current window.
 * ConnectEvents hooks both sources to UpdateContext, which queues UpdateContextProc on the soft
 * panel, and BindPanel also runs UpdateContextProc directly before the base binding.
 * UpdateContextProc rebinds and shows the keys for a magnitude-error, phase-error or EVM window,
 * and hides them in every other case.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.DataFormat;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.QpskEvm {
    /// <summary>
    /// The four key fields this class rebinds and shows or hides (_refValue, _scalePerDiv,
    /// _refPosition, _autoScaling) are not declared here but inherited from the base class.
    /// </summary>
    public class AmplitudeYScalePanels : AmplitudeYScalePanelInfo {

        /// <summary>
        /// Source of the current window. It is null when the panel is built without args, and then
        /// the Graph view hides every key.
        /// </summary>
        QpskEvmViewContainer _viewContainer;

        /// <summary>
        /// The private one-argument form passes null for args, so an instance built this way never
        /// has a view container.
        /// </summary>
        AmplitudeYScalePanels(IDataDictionary dic)
            : this(dic, null) {
        }

        public AmplitudeYScalePanels(IDataDictionary dic, object[] args)
            : base(dic, args) {
            // With no args the view container stays null, so the view and window events are never
            // hooked. UpdateContextProc then hides the keys in Graph view.
            if (args == null || args.Length == 0) {
                return;
            }
            // The as-cast leaves the field null when the first arg is of another type, which has
            // the same effect as passing no args.
            _viewContainer = args[0] as QpskEvmViewContainer;
        }

        protected override void Initialize() {
            HelpContext = 17570;
            Attenuation.HelpContext = 17572;
            InternalPreamp.HelpContext = 17574;
        }

        /// <summary>
        /// UpdateContextProc and KeyVisible read and write all four key fields, so each of these
        /// four keys must be built before those methods run.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo() {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// The reference position key offers three positions, in the order top, center, bottom.
        /// </summary>
        protected override void CreateAndInitRefPos() {
            CreateAndInitRefPos(WcdmaEnums.YRefPosition.Top, WcdmaEnums.YRefPosition.Center, WcdmaEnums.YRefPosition.Bottom);
        }

        protected override void ConnectEvents() {
            base.ConnectEvents();

            // The parameter is looked up by name. If the dictionary has no ViewSwitch, no handler
            // is attached and UpdateContextProc also does nothing.
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null) {
                viewSwitch.AfterValueChanged += UpdateContext;
            }

            if (_viewContainer != null) {
                _viewContainer.WindowChanged += UpdateContext;
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler. The same lookups must succeed here for each
        /// -= to remove what the matching += added.
        /// </summary>
        protected override void DisconnectEvents() {
            base.DisconnectEvents();

            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null) {
                viewSwitch.AfterValueChanged -= UpdateContext;
            }

            if (_viewContainer != null) {
                _viewContainer.WindowChanged -= UpdateContext;
            }
        }

        public override void BindPanel(CommonSoftPanel sp, int page) {
            // Runs synchronously before the base binding, so the keys already point at the right
            // parameters and have the right visibility when the panel is bound.
            UpdateContextProc();

            base.BindPanel(sp, page);
        }

        /// <summary>
        /// A failed lookup leaves that key on its previous parameter rather than clearing it. A
        /// missing name therefore keeps the binding from the last window.
        /// </summary>
        void SetSelectedParameters(string refval_key, string scaledive_key, string refpos_key, string autoscale_key) {

            // Reference value
            IDoubleParameter refval_para = _dataDictionary.SafeGet<IDoubleParameter>(refval_key);
            if (refval_para != null) {
                _refValue.SelectedDataParameter = refval_para;
            }

            IDoubleParameter scaledive_para = _dataDictionary.SafeGet<IDoubleParameter>(scaledive_key);
            if (scaledive_para != null) {
                _scalePerDiv.SelectedDataParameter = scaledive_para;
            }

            IEnumParameter refpos_para = _dataDictionary.SafeGet<IEnumParameter>(refpos_key);
            if (refpos_para != null) {
                _refPosition.SelectedEnumParameter = refpos_para;
            }

            IBooleanParameter auto_para = _dataDictionary.SafeGet<IBooleanParameter>(autoscale_key);
            if (auto_para != null) {
                _autoScaling.SelectedBooleanParameter = auto_para;
            }
        }

        /// <summary>
        /// The view and window events may be raised on any thread. The work is queued with
        /// BeginInvoke on the soft panel so key properties change on the panel's thread, and the
        /// handler returns without waiting.
        /// </summary>
        void UpdateContext(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateContextProc));

        }

        /// <summary>
        /// Example: in Graph view with a PhaseErrorResultControl as the current window, the keys
        /// are bound to YScaleRefPhase, YScaleDivPhase, YScaleRefPosPhase and YScaleAutoPhase and
        /// then shown. A Spectrogram view, any other view, or a window of any other type hides
        /// them.
        /// </summary>
        void UpdateContextProc() {
            IEnumParameter viewParam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewParam != null) {
                ViewSelect view = (ViewSelect)viewParam.Value;
                switch (view) {
                    case ViewSelect.Spectrogram:
                        KeyVisible(false);
                        break;
                    case ViewSelect.Graph:
                        if (_viewContainer == null) {
                            KeyVisible(false);
                        }
                        else if (_viewContainer.CurrentView.CurrentWindow is MagErrorResultControl) {
                            SetSelectedParameters("YScaleRefMag", "YScaleDivMag", "YScaleRefPosMag", "YScaleAutoMag");
                            _refValue.HelpContext = 17512;
                            _scalePerDiv.HelpContext = 17515;
                            _refPosition.HelpContext = 17518;
                            _autoScaling.HelpContext = 17519;
                            KeyVisible(true);
                        }
                        else if (_viewContainer.CurrentView.CurrentWindow is PhaseErrorResultControl) {
                            SetSelectedParameters("YScaleRefPhase", "YScaleDivPhase", "YScaleRefPosPhase", "YScaleAutoPhase");
                            _refValue.HelpContext = 17513;
                            _scalePerDiv.HelpContext = 17516;
                            _refPosition.HelpContext = 17518;
                            _autoScaling.HelpContext = 17519;
                            KeyVisible(true);
                        }
                        else if (_viewContainer.CurrentView.CurrentWindow is EvmResultControl) {
                            SetSelectedParameters("YScaleRefEvm", "YScaleDivEvm", "YScaleRefPosEvm", "YScaleAutoEvm");
                            _refValue.HelpContext = 17514;
                            _scalePerDiv.HelpContext = 17517;
                            _refPosition.HelpContext = 17518;
                            _autoScaling.HelpContext = 17519;
                            KeyVisible(true);
                        }
                        else {
                            KeyVisible(false);
                        }
                        break;
                    default:
                        KeyVisible(false);
                        break;
                }
                // The active function is assigned back to itself after the keys have been rebound
                // and shown or hidden. This is skipped while no soft panel is set.
                if (SoftPanel != null) {
                    SoftPanel.CurrentActiveFunction = SoftPanel.CurrentActiveFunction;
                }
            }
        }

        /// <summary>
        /// Visible and Enabled always change together. Only the reference value and
        /// scale-per-division keys also have their key state reset to Normal.
        /// </summary>
        void KeyVisible(bool isVisible) {
            _refValue.Visible = isVisible;
            _refValue.Enabled = isVisible;
            _refValue.KeyState = SoftKeyStates.Normal;

            _scalePerDiv.Visible = isVisible;
            _scalePerDiv.Enabled = isVisible;
            _scalePerDiv.KeyState = SoftKeyStates.Normal;

            _refPosition.Visible = isVisible;
            _refPosition.Enabled = isVisible;

            _autoScaling.Visible = isVisible;
            _autoScaling.Enabled = isVisible;
        }

    }
}
