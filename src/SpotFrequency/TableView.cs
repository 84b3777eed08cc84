/*
 * Shows a split results view with a table on the left and a graph on the right, both built from
 * the measurement's data dictionary. The constructor looks up the result trace, average trace,
 * table index and dirty-marker parameters, and subscribes to changes in the index and marker.
 * DrawResults copies the current trace into a 101-point buffer and hands it to the table, while
 * ReleaseResources fills that buffer with double.MinValue before handing it over. DoNextWindow
 * raises CurrentWindowChanged after the base class switches windows.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [System.ComponentModel.DesignerCategory("")]
    public class TableView : DualVerticalResultsView
    {
        private GraphicalResultControl m_graphControl;
        private ResultTableResultControl m_tableControl;
        private IListParameter m_resultTrace;
        private IListParameter m_resultTraceAvg;
        private IIntParameter m_tableIndex;
        private IBooleanParameter m_dirtyMarker;

        private System.ComponentModel.Container components;
        public event EventHandler CurrentWindowChanged;
        public TableView(Agilent.SA.Application.IMeasurement meas)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_graphControl = new GraphicalResultControl(meas.DataDictionary);
            m_tableControl = new ResultTableResultControl(meas.DataDictionary);

            // These values set the order in which next-window moves focus: table first (1), then
            // graph (2).
            m_tableControl.NextWindowOrder = 1;
            m_graphControl.NextWindowOrder = 2;

            LeftResult = m_tableControl;
            RightResult = m_graphControl;
            // The graph is the focused window when the view opens.
            CurrentWindow = m_graphControl;

            m_resultTrace = (IListParameter)meas.DataDictionary[NameStrings.ResultTrace];
            m_resultTraceAvg = (IListParameter)meas.DataDictionary[NameStrings.ResultAvgTrace];
            m_tableIndex = (IIntParameter)meas.DataDictionary[NameStrings.TableIndex];
            m_dirtyMarker = (IBooleanParameter)meas.DataDictionary["DirtyMarker"];
            // Each handler queues its work onto this control's thread through SafeBeginInvoke
            // before touching any child control.
            EventConnectionManager.Add(m_tableIndex, TableIndexValueChanged);
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion Component Designer generated code

        /// <summary>
        /// The table keeps a reference to m_trace rather than its own copy, so DrawResults and
        /// ReleaseResources overwrite these 101 slots in place, reassign the array and invalidate
        /// to repaint.
        /// </summary>
        double[] m_trace = new double[101];
        double[] m_traceAvg = new double[101];

        /// <summary>
        /// Releases the graph's resources, then fills the table's buffer with double.MinValue and
        /// repaints the table.
        /// </summary>
        public void ReleaseResources()
        {
            m_graphControl.ReleaseResources();

            // release table
            for (int i = 0; i < m_trace.Length; ++i)
                m_trace[i] = double.MinValue;
            m_tableControl.ResultTable.ResultTrace = m_trace;
            m_tableControl.ResultTable.Invalidate();
        }

        protected override void DoNextWindow()
        {
            base.DoNextWindow();
            // The null check skips raising the event when nothing has subscribed.
            if (CurrentWindowChanged != null)
                CurrentWindowChanged(this, EventArgs.Empty);
        }

        private void TableIndexValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Selects the table row matching the current index value.
                m_tableControl.ResultTable.SelectRow(m_tableIndex.Value);
            });
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_graphControl.GraphControl.DirtyMarker.Visible = m_dirtyMarker.Value;
                // ApplicationMeasureDone redraws the graph so the marker's new visibility appears.
                m_graphControl.GraphControl.Refresh(RefreshType.ApplicationMeasureDone);
            });
        }

        public void DrawResults()
        {
            ListValue lv;
            lv = m_resultTrace.Value;

            // An empty trace leaves both the graph and the table showing their previous content.
            if (lv.Length > 0)
            {
                lv.CopyTo(m_trace, 0);
                ((ListValue)m_resultTraceAvg.Value).CopyTo(m_traceAvg, 0);
                m_graphControl.DrawResults();
                m_tableControl.ResultTable.ResultTrace = m_trace;
                m_tableControl.ResultTable.Invalidate();
            }
        }
    }
}
