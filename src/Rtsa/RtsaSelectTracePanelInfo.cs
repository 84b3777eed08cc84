/*
 * Runs the RTSA trace-selection soft panel, whose one-of-N keys pick a trace in either the
 * spectrum window or the PVT window. A change of the active window name, or the panel becoming the
 * active context, queues one UI update. That update rebinds the key list to the matching
 * selected-trace parameter, relabels every key and hides all but the first key in histogram view.
 * ConnectEvents subscribes to the window name and then forces one refresh, so the keys match the
 * current window right away.
 */
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System.Windows.Forms;
using System;

namespace Agilent.SA.Measurements.Rtsa
{  
    public class RtsaSelectTracePanelInfo : SelectTracePanelInfo
    {
        /// <summary>
        /// Selected-trace parameters for the spectrum and PVT windows; the key list is bound to
        /// only one of them at a time, chosen from the active window.
        /// </summary>
        private IIntParameter m_selectedTraceSpectrum;
        private IIntParameter m_selectedTracePvt;
       
        /// <summary>
        /// Watched while the panel is connected so the keys can be rebound when the user switches
        /// windows.
        /// </summary>
        private IStringParameter m_activeWindowName;

        public RtsaSelectTracePanelInfo(IDataDictionary data, Hashtable theParamGroup) : base (data, theParamGroup)
        { 
            HelpContext = 52034;

            m_activeWindowName = data.SafeGet<IStringParameter>("ActiveWindowName");
            m_selectedTraceSpectrum = data.SafeGet<IIntParameter>("SelectedTraceRTS");
            m_selectedTracePvt = data.SafeGet<IIntParameter>("SelectedTracePVT");

            // Disabled-click handlers are attached once here, for the panel's lifetime, rather
            // than in ConnectEvents; null entries are skipped.
            if (_keyList != null)
            {
                foreach (IOneOfNSelectionSoftKeyInfo softkey in _keyList)
                {
                    if (softkey != null)
                    {
                        softkey.DisabledClick += OnTraceKeyDisabledClick;
                    }
                }
            }

            // The panel refreshes on becoming the active context too, not only when the window
            // name changes.
            ActiveContext += (sender, e) => OnActiveWindow_AfterValueChanged(sender, e);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            foreach (Object obj in _keyList)
            {
                IOneOfNSelectionSoftKeyInfo traceSelectKeyInfo = obj as IOneOfNSelectionSoftKeyInfo;
                if (traceSelectKeyInfo != null)
                {
                    traceSelectKeyInfo.UserEnabled = true;
                }
            }
        }

        protected override void ConnectEvents()
        {
            m_activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;

            // Forces one refresh right away, so bindings and labels match the current window even
            // if the name never changes while connected.
            OnActiveWindow_AfterValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            m_activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        private void OnTraceKeyDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            //if rtsa error: -221, Spectrogram trace selection can't change while Density on.
            if (RtsaCommon.IsDensityResultOn(_dataDictionary))
            {
                // The error is posted only while density is on; a disabled click in any other
                // state posts nothing.
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.SpectrogramTraceCantChange);
            }
        }

        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker action = new MethodInvoker(() =>
            {
                bool isPVTWindow = RtsaCommon.IsPvtWindow(_dataDictionary);
                IIntParameter selectedTrace = isPVTWindow ? m_selectedTracePvt : m_selectedTraceSpectrum;

                // Rebinding first means the selection state set next, and any later key press,
                // uses the parameter of the window now active.
                _keyList.BindParameter = selectedTrace;

                OnSelectedTraceChanged(selectedTrace.Value);

                //update selection keys' label text
                for (int i = 0; i < _keyList.Count; i++)
                {
                    IOneOfNSelectionSoftKeyInfo traceSelectKeyInfo = _keyList[i] as IOneOfNSelectionSoftKeyInfo;
                    if (traceSelectKeyInfo != null)
                    {
                        // Keys are numbered from 1, so the key at index 2 reads as trace 3 in
                        // either the PVT or the spectrum format.
                        string labelText = isPVTWindow ?
                            string.Format(SoftpanelResources.PvtTraceFormat, i + 1) :
                            string.Format(SoftpanelResources.SpectrumTraceFormat, i + 1);
                        traceSelectKeyInfo.SetMultilineLabels(labelText);
                    }
                }

                bool isHistogram = RtsaCommon.IsHistogramView(_dataDictionary);
                // Starts at index 1, so the first key stays visible in histogram view while every
                // later key is hidden; they show again once the view is no longer histogram.
                for (int i = 1; i < _keyList.Count; i++)
                {
                    IOneOfNSelectionSoftKeyInfo traceSelectKeyInfo = _keyList[i] as IOneOfNSelectionSoftKeyInfo;
                    if (traceSelectKeyInfo != null)
                    {
                        traceSelectKeyInfo.Visible = !isHistogram;
                    }
                }
            });

            // All of the key changes above are queued through the parent control's SafeBeginInvoke
            // instead of being applied inside the event handler.
            ParentControl.SafeBeginInvoke(action);
        }

        private void ToggleKeysEnable(bool isEnabled, bool trace1Enable)
        {
            foreach (IOneOfNSelectionSoftKeyInfo traceSelectKeyInfo in _keyList)
            {
                if (traceSelectKeyInfo == _trace1)
                {
                    traceSelectKeyInfo.Enabled = trace1Enable;
                    continue;
                }

                traceSelectKeyInfo.Enabled = isEnabled;
            }
        }
    }

}
