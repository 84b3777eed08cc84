/*
 * Shows mean power, peak-to-mean, maximum and minimum power as text on a graph that fills the
 * control, and shows or hides a dirty marker on it. Initialize must be called with the measurement
 * before use; it fetches the four result parameters and the DirtyMarker flag, then subscribes to
 * the flag. UpdateResults copies the current values into the graph and repaints it. A dirty-flag
 * change is marshalled onto the control's thread before the marker's visibility is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.ListPowerStep
{
    #region RF Envelope Text Result Class

    [DesignerCategory("")]
    public class RfEnvelopeTextResult : ResultControl
    {
        private System.ComponentModel.Container components = null;

        private IDataDictionary m_data = null;
        private IBooleanParameter m_IsDirty = null;

        public IQWaveformTextGraph m_RfEnvelopeTextGraph;
        private IAmplitudeParameter m_MeanPower = null;
        private IRelativeAmplitudeParameter m_PkToMean = null;

        private IAmplitudeParameter m_MaxPt = null;
        private IAmplitudeParameter m_MinPt = null;

        public RfEnvelopeTextResult()
        {
            this.InitializeComponent();
            // The text graph serves as the control's default metrics.
            base.DefaultMetrics = m_RfEnvelopeTextGraph;
        }

        public void Initialize(IMeasurement theMeas)
        {
            // The dictionary has to be set first, because InitializeDataObject reads it and
            // InitializeOthers subscribes to the flag that InitializeDataObject fetches.
            m_data = ((IDataContainer)theMeas).DataDictionary;
            this.InitializeDataObject();
            this.InitializeGraph();
            this.InitializeOthers();
        }

        #region Overridden Methods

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
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTextGraph = new IQWaveformTextGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(680, 240);
            // 
            // RfEnvelopeTextGraph
            // 
            this.m_RfEnvelopeTextGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTextGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTextGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTextGraph.MeanPower = 0;
            this.m_RfEnvelopeTextGraph.Name = "m_RfEnvelopeTextGraph";
            this.m_RfEnvelopeTextGraph.PeakToMean = 0;
            this.m_RfEnvelopeTextGraph.Size = new System.Drawing.Size(680, 240);
            this.m_RfEnvelopeTextGraph.TabIndex = 0;
            // 
            // RfEnvelopeTextResult
            // 
            this.Controls.Add(this.m_RfEnvelopeTextGraph);
            this.Name = "RfEnvelopeTextResult";
            this.Size = new System.Drawing.Size(680, 240);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTextGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Initialize Data Object
        private void InitializeDataObject()
        {
            // The as cast leaves a field null when the entry is missing or has another type, and
            // UpdateResults then fails on that field.
            m_MeanPower = m_data["LPS_MeanPwr"] as IAmplitudeParameter;
            m_PkToMean = m_data["LPS_PeakToMean"] as IRelativeAmplitudeParameter;
            m_MaxPt = m_data["LPS_MaxPwr"] as IAmplitudeParameter;
            m_MinPt = m_data["LPS_MinPwr"] as IAmplitudeParameter;

            m_IsDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }
        #endregion

        private void InitializeGraph()
        {
        }

        private void InitializeOthers()
        {
            this.EventConnectionManager.Add(m_IsDirty, new EventHandler(DirtyMarker_ValueChanged));
        }

        public void UpdateResults()
        {
            // Valid only after Initialize, since the four parameter fields are null until then.
            m_RfEnvelopeTextGraph.MeanPower = m_MeanPower.Value;
            m_RfEnvelopeTextGraph.PeakToMean = m_PkToMean.Value;
            m_RfEnvelopeTextGraph.MaxPower = m_MaxPt.Value;
            m_RfEnvelopeTextGraph.MinPower = m_MinPt.Value;
            this.m_RfEnvelopeTextGraph.Invalidate();
        }

        protected override void Activate()
        {
            // Re-reads the flag on activation so the marker matches the current state even if no
            // change event fired while the control was inactive; the handler ignores both
            // arguments.
            this.DirtyMarker_ValueChanged(this, null);
        }

        #region Control Event Handlers
        private void DirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // The delegate is queued onto the control's thread, and the flag is read when it runs,
            // not when the event fires, so the latest value wins.
            this.SafeBeginInvoke(new MethodInvoker(
                delegate
                {
                    this.SetDirtyFlag(m_IsDirty.Value);
                }
            ));
        }
        private delegate void UpdateScalerBoolDel(bool val);
        private void SetDirtyFlag(bool isDirty)
        {
            // The marker's visibility follows the flag, and the graph is invalidated in both cases
            // so the change is repainted.
            if (isDirty)
            {
                m_RfEnvelopeTextGraph.DirtyMarker.Visible = true;

            }
            else
            {
                m_RfEnvelopeTextGraph.DirtyMarker.Visible = false;

            }
            this.m_RfEnvelopeTextGraph.Invalidate();
        }
        #endregion
    }
    #endregion
}
