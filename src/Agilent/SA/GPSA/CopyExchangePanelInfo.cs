/*
 * Builds the trace Copy/Exchange soft panel. Two branch keys pick the source and destination
 * traces through sub-panels bound to UserTraceGroup.CopyFromTrace and CopyToTrace, and two
 * immediate keys run DoCopyTrace and DoExchangeTraces. When the SpectrogramResultState parameter
 * is true, the third-screen trace is handled specially: the exchange key is disabled if either
 * endpoint is ThirdScreen, and a ThirdScreen destination is reset to SecondScreen. These rules are
 * applied when the panel becomes active, when the spectrogram state changes, when the source trace
 * changes (exchange key only) and when the destination key is clicked. The event subscriptions for
 * those changes are added in ConnectEvents and removed in DisconnectEvents.
 */
using System;
using System.Globalization;
using INST = Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System.Collections;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// The CopyExch SoftPanelInfo.
    /// </summary>
    public class CopyExchangePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The branch keys open trace-selection sub-panels, and the immediate keys run the copy or
        /// exchange; all four are created in AddKeys.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _fromTrace;
        private IImmediateActionSoftKeyInfo _copy;
        private IOneOfNBranchSoftKeyInfo _toTrace;
        private IImmediateActionSoftKeyInfo _exchange;

        // # SPECTROGRAM #
        //-------------------------
        private UserTraceGroup _traceParam;
        private IBooleanParameter _spectrogram;
        private Hashtable _paramGroup;


        /// <summary>
        /// Initializes a new instance of the <see cref="CopyExchangePanelInfo"/> class.
        /// </summary>
        public CopyExchangePanelInfo(INST.IDataDictionary data, Hashtable theParamGroup): base (data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            // The group is read from the hashtable under the "UserTraceGroup" key. AddKeys, which
            // runs next, dereferences it for both branch keys and every click handler.
            _traceParam = (UserTraceGroup)_paramGroup["UserTraceGroup"];

            // Looked up by name in the data dictionary; every spectrogram rule in this class tests
            // its Value against true.
            _spectrogram = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");


            // Must run before ActiveContext can fire, because UpdateExchangeKey writes
            // _exchange.Enabled and _exchange is created inside AddKeys.
            AddKeys();

            // Re-applies both spectrogram rules whenever the panel becomes the active context, so
            // the key state and the destination match the current values.
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                this.UpdateExchangeKey();
                this.UpdateTraceKey();
            };
        }

        // # SPECTROGRAM #
        protected override void ConnectEvents()
        {
            // Both subscriptions depend on the _traceParam null check. The spectrogram handler
            // refreshes both rules, while the CopyFromTrace handler refreshes only the exchange
            // key.
            if(_traceParam != null) {
                _spectrogram.AfterValueChanged       += this.OnSpectrogramViewChanged;
                _traceParam.CopyFromTrace.AfterValueChanged += this.OnTraceValueChanged;
            }

            base.ConnectEvents();
        }

        // # SPECTROGRAM #
        protected override void DisconnectEvents()
        {
            // Removes exactly the handlers added in ConnectEvents; each += needs a matching -=, or
            // repeated connects would run the handlers more than once.
            if(_traceParam != null) {
                _spectrogram.AfterValueChanged       -= this.OnSpectrogramViewChanged;
                _traceParam.CopyFromTrace.AfterValueChanged -= this.OnTraceValueChanged;
            }

            base.DisconnectEvents();
        }

        /// <summary>
        /// A change of source trace can only affect whether exchange is allowed, so only the
        /// exchange key is re-evaluated.
        /// </summary>
        private void OnTraceValueChanged(object sender, EventArgs e) {
            this.UpdateExchangeKey();
        }

        // # SPECTROGRAM #
        private void OnSpectrogramViewChanged(object sender, EventArgs e) {
            this.UpdateExchangeKey();
            this.UpdateTraceKey();
        }

        // # SPECTROGRAM #
        private void UpdateExchangeKey() {
            // For example, with the spectrogram on, source Trace 1 and destination ThirdScreen,
            // the exchange key is disabled. With the spectrogram off, the key is enabled whatever
            // the traces are.
            if (_spectrogram.Value == true) {
                if ((WhichTrace)_traceParam.CopyFromTrace.Value == WhichTrace.ThirdScreen ||
                    (WhichTrace)_traceParam.CopyToTrace.Value == WhichTrace.ThirdScreen) {
                        _exchange.Enabled = false;
                        return;
                    }
            }
            _exchange.Enabled = true;
        }

        // # SPECTROGRAM #
        private void UpdateTraceKey() {
            // With the spectrogram on, a ThirdScreen destination is moved to SecondScreen; the
            // source is left unchanged.
            if (_spectrogram.Value == true) {
                if ((WhichTrace)_traceParam.CopyToTrace.Value == WhichTrace.ThirdScreen) {
                        _traceParam.CopyToTrace.Value = WhichTrace.SecondScreen;
                }
            }
        }

        /// <summary>
        /// Add the keys.
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.CopyExchangeTitle;

            _fromTrace  = SoftKeyInfoFactory.CreateInstance(_fromTrace);
            _copy       = SoftKeyInfoFactory.CreateInstance(_copy);
            _toTrace    = SoftKeyInfoFactory.CreateInstance(_toTrace);
            _exchange   = SoftKeyInfoFactory.CreateInstance(_exchange);
            HelpContext = 3356;
            _fromTrace.HelpContext = 3358;
            _toTrace.HelpContext   = 3359;
            _copy.HelpContext = 3360;
            _exchange.HelpContext = 3361;

            _fromTrace.ButtonStyle = OneOfNBranchStyle.Floating;
            _fromTrace.SetMultilineLabels(SoftpanelResources.FromTrace);
            // Readback1 is preset with trace number 1 formatted through TraceFormat using the
            // current culture; the "to" key uses 2.
            _fromTrace.Readback1 = string.Format(CultureInfo.CurrentCulture, SoftpanelResources.TraceFormat, 1);
            _fromTrace.SelectedEnumParameter = _traceParam.CopyFromTrace;
            // Pressing this key opens a WhichTracePanelInfo sub-panel that edits CopyFromTrace,
            // titled with this key's first label line.
            _fromTrace.BranchContext = GetCopyFromPanelInfo(_fromTrace.LabelText1);
            Add(_fromTrace);

            _toTrace.ButtonStyle = OneOfNBranchStyle.Floating;
            _toTrace.SetMultilineLabels(SoftpanelResources.ToTrace);
            _toTrace.SelectedEnumParameter = _traceParam.CopyToTrace;
            _toTrace.Readback1 = string.Format(CultureInfo.CurrentCulture, SoftpanelResources.TraceFormat, 2);
            _toTrace.BranchContext = GetCopyToPanelInfo(_toTrace.LabelText1);

            // # SPECTROGRAM #
            _toTrace.Click = delegate(object sender, EventArgs e) {
                if (_spectrogram.Value == true) {
                    if ((WhichTrace)_traceParam.CopyToTrace.Value == WhichTrace.ThirdScreen) {
                        _traceParam.CopyToTrace.Value = WhichTrace.SecondScreen;
                    }
                }
            };

            Add(_toTrace);

            _copy.ButtonStyle = ImmediateActionStyle.Floating;
            _copy.SetMultilineLabels(SoftpanelResources.CopyNow);
            _copy.Click = delegate(object sender, EventArgs e) {
                // The copy reads the current CopyFromTrace and CopyToTrace through the trace group
                // at click time; no values are captured here.
                _traceParam.DoCopyTrace();
            };
            Add(_copy);

            // Enabled is toggled by UpdateExchangeKey, so this key can be greyed out while the
            // copy key stays available.
            _exchange.ButtonStyle = ImmediateActionStyle.Default;
            _exchange.SetMultilineLabels(SoftpanelResources.ExchangeNow);
            _exchange.Click = delegate(object sender, EventArgs e)
            {
                _traceParam.DoExchangeTraces();
            };
            Add(_exchange);
        }


        /// <summary>
        /// Gets the copy from panel info.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <returns>A SoftPanelActivationInfo.</returns>
        private SoftPanelActivationInfo GetCopyFromPanelInfo(string title)
        {
            // The arguments are the sub-panel type, the data dictionary, the title, a help-context
            // array holding this key's help ID 3358, null, and the enum parameter the sub-panel
            // edits.
            SoftPanelActivationInfo spInfo = new SoftPanelActivationInfo(typeof(WhichTracePanelInfo),
                _dataDictionary,
                title,
                new int[] {3358},
                null,
                _traceParam.CopyFromTrace);
                          
            return spInfo;
        }


        /// <summary>
        /// Gets the copy to panel info.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <returns>A SoftPanelActivationInfo.</returns>
        private SoftPanelActivationInfo GetCopyToPanelInfo(string title)
        {
            // Same as GetCopyFromPanelInfo, but it opens CopyToTracelPanelInfo with help ID 3359,
            // bound to CopyToTrace.
            SoftPanelActivationInfo spInfo = new SoftPanelActivationInfo(typeof(CopyToTracelPanelInfo),
                _dataDictionary,
                title,
                new int[] {3359},
                null,
                _traceParam.CopyToTrace);
                
            return spInfo;
        }
    }
}
