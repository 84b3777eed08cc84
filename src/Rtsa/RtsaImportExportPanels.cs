/*
 * Defines real-time variants of the export and import data panels. Each panel reads its selected
 * trace from an integer parameter, "RtsaSaveTrace" for export and "RtsaRecallTrace" for import,
 * and routes the trace key to an Rtsa trace panel. Each also relabels the trace key and the
 * parent's selected-button text as a spectrum trace or a PVT trace, with an All label on the trace
 * key for any other index. Both register the trace parameter's change handler with an
 * EventConnectionManager, connect it in the constructor, and disconnect and clear it on dispose.
 * OnSelectedTraceChanged is overridden with an empty body, so labels follow only the trace
 * parameter's own change event.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaExportDataPanel : GPSAExportDataPanel
    {
        /// <summary>
        /// Groups the handler registrations so that ConnectEvents, DisconnectEvents and Dispose act
        /// on them together.
        /// </summary>
        protected EventConnectionManager EventConnector { get; private set; } //manages data parameter event connection/disconnection
        private IIntParameter _traceSave;

        //multi trace case, for Spectrum and PVT 
        private int _numOfTraces;
        
        public RtsaExportDataPanel(IDataDictionary data, IApplication app)
            : base(data, app)
        {
            // The measurement-result key shows "Density" as supplemental text, and both help
            // contexts replace the base values.
            m_measResultBtn.SupplementalText = "Density";
            m_traceBtn.HelpContext = 52034;
            m_measResHelpContext = 52086;
            // Order matters here. The manager must exist before InitializeEvents adds to it, and
            // the trace parameter must be fetched before ConnectEvents calls TraceSaveChanged,
            // which reads SelectedTrace. These are virtual calls from the constructor, so an
            // override runs before a derived class's own constructor body.
            EventConnector = new EventConnectionManager();
            InitializeEvents();
            ConnectEvents();
        }
        
        protected virtual void InitializeEvents()
        {
            _numOfTraces = (int)m_data["NUM_TRACES"];
            _traceSave = m_data.SafeGet<IIntParameter>("RtsaSaveTrace");
            EventConnector.Add(_traceSave, TraceSaveChanged);
        }

        protected virtual void ConnectEvents()
        {
            EventConnector.ConnectEvents();
            // Running the handler once right after connecting sets the labels for the current
            // trace instead of waiting for the first change.
            TraceSaveChanged(this, new EventArgs());
        }

        protected virtual void DisconnectEvents()
        {
            EventConnector.DisconnectEvents();
        }       

        protected override void InitializeTracePanel()
        {
            m_traceBtn.BranchContextInfo = new SoftPanelActivationInfo(typeof(RtsaExportTracePanelInfo));
        }

        protected override int SelectedTrace
        {
            // The parameter holds a 1-based trace number; the label methods subtract one to get a
            // 0-based index.
            get { return _traceSave.Value; }
        }


        protected override void UpdateSelectedButtonText()
        {
            // When the enabled trace key is the selected key, the text comes from
            // UpdateParentTraceText; any other selected key falls back to the base text.
            if (this.m_traceBtn.Enabled == true && this.m_selectedButton == this.m_traceBtn)
            {
                UpdateParentTraceText();
                return;
            }
            else
            {
                base.UpdateSelectedButtonText();
            }
        }

        protected override void OnSelectedTraceChanged(object sender, EventArgs e)
        {
         
        }
        private void TraceSaveChanged(object sender, EventArgs e)
        {
            UpdateParentTraceText();
            UpdateTraceKeyText();
        }

        protected virtual void UpdateParentTraceText()
        {
            // Both guards return early and leave m_selectedButtonText unchanged unless the trace
            // key is enabled and currently selected.
            if (!m_traceBtn.Enabled)
                return;

            if (this.m_selectedButton != this.m_traceBtn)
                return;

            // The spectrum-trace count comes from "NUM_SPECTRUM_TRACES" when that key is present,
            // and from "NUM_TRACES" otherwise.
            int numOfSpecTraces = (m_data != null && m_data.Contains("NUM_SPECTRUM_TRACES"))
                ? (int)m_data["NUM_SPECTRUM_TRACES"] : (int)m_data["NUM_TRACES"];
            int selectedTIdx = SelectedTrace - 1; // Trace index is 0 based

            // Worked example with 3 spectrum traces: trace 2 has index 1 and reads Spectrum Trace
            // 2. Trace 5 has index 4 and, if IsPvtTrace(4) holds, reads PVT Trace 2 (5 - 3). An
            // index that is neither gives All Trace.
            if (selectedTIdx < numOfSpecTraces)
            {
                m_selectedButtonText = string.Format("{0} {1} {2}", SoftpanelResources.Spectrum,
                        SoftpanelResources.Trace, this.SelectedTrace);
            }
            else if (RtsaCommon.IsPvtTrace(selectedTIdx) )
            {
                m_selectedButtonText = string.Format("{0} {1} {2}", SoftpanelResources.PVT,
                       SoftpanelResources.Trace, this.SelectedTrace - numOfSpecTraces);
            }
            else
            {
                m_selectedButtonText = string.Format("{0} {1}", SoftpanelResources.All, SoftpanelResources.Trace);
            }
        }

        /// <summary>
        /// Uses the same classification as UpdateParentTraceText but writes to the trace key
        /// itself, with no enabled or selected guard. LabelText1 is always the Trace resource; only
        /// the supplemental text varies.
        /// </summary>
        protected virtual void UpdateTraceKeyText()
        {
            int numOfSpecTraces = (m_data != null && m_data.Contains("NUM_SPECTRUM_TRACES"))
                ? (int)m_data["NUM_SPECTRUM_TRACES"] : (int)m_data["NUM_TRACES"];
            int selectedTIdx = SelectedTrace - 1;       // Trace index is 0 based
            m_traceBtn.LabelText1 = SoftpanelResources.Trace;

            if (selectedTIdx < numOfSpecTraces)
            {
                m_traceBtn.SupplementalText = string.Format("{0} {1} {2}",
                    SoftpanelResources.Spectrum, SoftpanelResources.Trace, selectedTIdx + 1);
            }
            else if (RtsaCommon.IsPvtTrace(selectedTIdx) )
            {
                // selectedTIdx - numOfSpecTraces + 1 equals SelectedTrace - numOfSpecTraces, so
                // the key and the parent text number PVT traces the same way.
                m_traceBtn.SupplementalText = string.Format("{0} {1} {2}",
                    SoftpanelResources.PVT, SoftpanelResources.Trace, selectedTIdx - numOfSpecTraces + 1);
            }
            else
            {
                m_traceBtn.LabelText1 = SoftpanelResources.Trace;
                m_traceBtn.SupplementalText = SoftpanelResources.All;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are disconnected and cleared only on explicit disposal, before the base
                // panel is torn down.
                EventConnector.DisconnectClearEvents();
            }
            base.Dispose(disposing);
        }
    }

    public class RtsaImportDataPanel : GPSAImportDataPanel
    {
        private IIntParameter _traceRecall;

        //multi trace case, for Spectrum and PVT 
        private int _numOfTraces;

        protected EventConnectionManager EventConnector { get; private set; } //manages data parameter event connection/disconnection

        public RtsaImportDataPanel(IDataDictionary data, IApplication app, IMeasurement meas)
            : base(data, app, meas)
        {
            // Enables the trace, open and limit keys and shows the format key, replacing whatever
            // state the base constructor left.
            m_traceBtn.Enabled = true;
            m_traceBtn.HelpContext = 50236;
            m_open.Enabled = true;
            m_limitBtn.Enabled = true;
            m_fmtBtn.Visible = true;

            // The trace parameter is fetched before the virtual InitializeEvents registers it.
            // UpdateTraceKeyText sets the key label before events connect, but ConnectEvents here
            // does not call the handler, so the parent text is only set by a later change or by
            // UpdateSelectedButtonText.
            _traceRecall = data.SafeGet<IIntParameter>("RtsaRecallTrace");
            _numOfTraces = (int)data["NUM_TRACES"];
            EventConnector = new EventConnectionManager();
            InitializeEvents();
            UpdateTraceKeyText();
            ConnectEvents();
        }

        protected virtual void InitializeEvents()
        {
            EventConnector.Add(_traceRecall, TraceRecallChanged);
        }

        protected virtual void ConnectEvents()
        {
            EventConnector.ConnectEvents();
        }

        protected virtual void DisconnectEvents()
        {
            EventConnector.DisconnectEvents();
        }

        protected override void InitializeTracePanel()
        {
            m_traceBtn.BranchContextInfo = new SoftPanelActivationInfo(typeof(RtsaImportTracePanelInfo));
        }

        protected override void OnTraceButtonClicked()
        {
            // A first click on the trace key only selects it; a second click while it is selected
            // opens RtsaImportTracePanelInfo in the parent container.
            if (this.m_selectedButton != this.m_traceBtn)
            {
                this.m_selectedButton = this.m_traceBtn;
                return; //activate the button first
            }

            this.m_selectedButton = this.m_traceBtn;
            SoftPanelContainer panelContainer = this.ParentControl as SoftPanelContainer;
            // If the panel is not hosted in a SoftPanelContainer, the click does nothing beyond
            // keeping the key selected.
            if (panelContainer == null)
            {
                return;
            }
            panelContainer.SetContext(typeof(RtsaImportTracePanelInfo));

        }

        #region implemented abstract functions

        protected override int SelectedTrace
        {
            get { return _traceRecall.Value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EventConnector.DisconnectClearEvents();
            }
            base.Dispose(disposing);
        }

        protected virtual void UpdateParentTraceText()
        {
            if (m_traceBtn.Enabled == false)
                return;

            if (this.m_selectedButton != this.m_traceBtn)
                return;

            int numOfSpecTraces = (m_data != null && m_data.Contains("NUM_SPECTRUM_TRACES"))
                ? (int)m_data["NUM_SPECTRUM_TRACES"] : (int)m_data["NUM_TRACES"];
            int selectedTIdx = SelectedTrace - 1; // Trace index is 0 based

            // Unlike the export version, there is no fallback branch: for an index that is neither
            // spectrum nor PVT, m_selectedButtonText keeps its previous value.
            if (selectedTIdx < numOfSpecTraces)
            {
                m_selectedButtonText = string.Format("{0} {1} {2}", SoftpanelResources.Spectrum,
                        SoftpanelResources.Trace, this.SelectedTrace);
            }
            else if (RtsaCommon.IsPvtTrace(selectedTIdx) )
            {
                m_selectedButtonText = string.Format("{0} {1} {2}", SoftpanelResources.PVT,
                       SoftpanelResources.Trace, this.SelectedTrace - numOfSpecTraces);
            }
        }

        protected override void UpdateSelectedButtonText()
        {
            // With no trace key, the file type is set to VSAData and the base text update still
            // runs afterwards.
            if (m_traceBtn == null)
            {
                //this is for recall limit file, there is only Vsa FMT limit line is supported
                m_dataFileType = DataFileType.VSAData;
            }
            else if (m_traceBtn.Enabled && m_selectedButton == m_traceBtn)
            {
                UpdateParentTraceText();
                return;
            }

            base.UpdateSelectedButtonText();
        }

        protected override void OnSelectedTraceChanged(object sender, EventArgs e)
        {
         
        }

        private void UpdateTraceKeyText()
        {
            int numOfSpecTraces = (m_data != null && m_data.Contains("NUM_SPECTRUM_TRACES"))
                ? (int)m_data["NUM_SPECTRUM_TRACES"] : (int)m_data["NUM_TRACES"];
            int selectedTIdx = SelectedTrace - 1;       // Trace index is 0 based
            m_traceBtn.LabelText1 = SoftpanelResources.Trace;

            if (selectedTIdx < numOfSpecTraces)
            {
                m_traceBtn.SupplementalText = string.Format("{0} {1} {2}",
                    SoftpanelResources.Spectrum, SoftpanelResources.Trace, selectedTIdx + 1);
            }
            else if (RtsaCommon.IsPvtTrace(selectedTIdx) )
            {
                m_traceBtn.SupplementalText = string.Format("{0} {1} {2}",
                    SoftpanelResources.PVT, SoftpanelResources.Trace, selectedTIdx - numOfSpecTraces + 1);
            }
            else
            {
                // Only the supplemental text becomes All; the label was already set to Trace
                // above.
                m_traceBtn.SupplementalText = SoftpanelResources.All;
            }
        }

        /// <summary>
        /// Parent text is refreshed before the key text, matching the order used by the export
        /// panel.
        /// </summary>
        private void TraceRecallChanged(object sender, EventArgs e)
        {
            UpdateParentTraceText();
            UpdateTraceKeyText();
        }

        #endregion
    }
}
