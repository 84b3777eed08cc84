/*
 * Shows the parent measurement's EVM, MER, magnitude-error and phase-error results as text in a
 * hosted metrics panel, which it also sets as the control's default metrics. OnResultsUpdated
 * refreshes the colours, the EVM-reference label and each value, reading every value as a
 * formatted string from the measurement's data dictionary. ControlActivate subscribes to the
 * dictionary's DirtyMarker flag and shows its state at once; ControlInactivate removes that
 * subscription. Each activation therefore needs a matching inactivation, or the handler runs once
 * for every extra subscription. Marker updates are queued onto the control's UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class QuadViewResultMetrics : ResultControl
    {
        private System.ComponentModel.IContainer components = null;
        private DigitalCATVEvmMeasurement m_ParentMeas;
        private IDataDictionary m_Data;
        private DigitalCATVQuadViewResultMetrics m_QuadViewResultDisplay;

        /// <summary>
        /// InitializeComponent must run first because it creates the panel that is assigned to
        /// DefaultMetrics. The data dictionary is read once here and used by every later call.
        /// </summary>
        public QuadViewResultMetrics(DigitalCATVEvmMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_Data = m_ParentMeas.DataDictionary;

            DefaultMetrics = m_QuadViewResultDisplay;
        }

        /// <summary>
        /// Disposes the designer container, if there is one, before the base control.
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
            this.m_QuadViewResultDisplay = new Agilent.SA.Graph.DigitalCATVQuadViewResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_QuadViewResultDisplay
            // 
            this.m_QuadViewResultDisplay.AnnotationOn = true;
            this.m_QuadViewResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_QuadViewResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_QuadViewResultDisplay._RmsEvm.Text = "-999.0";
            this.m_QuadViewResultDisplay._RmsEvmUnit.Text = "%rms";
            this.m_QuadViewResultDisplay._PeakEvm.Text = "-999.0";
            this.m_QuadViewResultDisplay._PeakEvmPosition.Text = "-999.0";
            this.m_QuadViewResultDisplay._PeakEvmUnit.Text = "% pk at sym";
            this.m_QuadViewResultDisplay._RmsMagErr.Text = "-999.0";
            this.m_QuadViewResultDisplay._RmsMagErrUnit.Text = "%rms";
            this.m_QuadViewResultDisplay._PeakMagErr.Text = "-999.0";
            this.m_QuadViewResultDisplay._PeakMagErrPosition.Text = "";
            this.m_QuadViewResultDisplay._PeakMagErrUnit.Text = "% pk at sym";
            this.m_QuadViewResultDisplay._RmsPhaseErr.Text = "-999.0";
            this.m_QuadViewResultDisplay._RmsPhaseErrUnit.Text = "deg";
            this.m_QuadViewResultDisplay._PeakPhaseErr.Text = "-999.0";
            this.m_QuadViewResultDisplay._PeakPhaseErrPosition.Text = "";
            this.m_QuadViewResultDisplay._PeakPhaseErrUnit.Text = "deg pk at sym";
            this.m_QuadViewResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_QuadViewResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_QuadViewResultDisplay.TabIndex = 4;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_QuadViewResultDisplay);
            this.Name = "QuadViewResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_QuadViewResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region public and protected method implementations

        public void ControlActivate()
        {
            // Calling the handler directly shows the flag's current state without waiting for the
            // next change.
            var dirtyFlagObj = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyFlagObj.AfterValueChanged += OnDirtyMarkerFlag_ValueChanged;
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            var dirtyFlagObj = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removes the same delegate that ControlActivate added.
            dirtyFlagObj.AfterValueChanged -= OnDirtyMarkerFlag_ValueChanged;
        }


        public void OnResultsUpdated()
        {
            UpdateColors();

            // Any reference type other than RMS is labelled as relative to Smax.
            if (m_Data.SafeGet<IEnumParameter>("EvmReferenceType").Value.Equals(enumEVMRef.RMS))
            {
                m_QuadViewResultDisplay.SepEVMRef.Text = "(/Srms)";
            }
            else
            {
                m_QuadViewResultDisplay.SepEVMRef.Text = "(/Smax)";
            }
                    
            // A key missing from the dictionary gives an empty string, which blanks the field. The
            // S specifier has no effect, because a string argument takes no format specifier.
            m_QuadViewResultDisplay._RmsEvm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResEvmRms"));
            m_QuadViewResultDisplay._PeakEvm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResEvmPk"));
            m_QuadViewResultDisplay._PeakEvmPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResEvmPkPos"));

            m_QuadViewResultDisplay._RmsMer.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMerRms"));
            m_QuadViewResultDisplay._PeakMer.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMerPk"));
            m_QuadViewResultDisplay._PeakMerPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMerPkPos"));

            m_QuadViewResultDisplay._RmsMagErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMagErrRms"));
            m_QuadViewResultDisplay._PeakMagErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMagErrPk"));
            m_QuadViewResultDisplay._PeakMagErrPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResMagErrPkPos"));

            m_QuadViewResultDisplay._RmsPhaseErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResPhaseErrRms"));
            m_QuadViewResultDisplay._PeakPhaseErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResPhaseErrPk"));
            m_QuadViewResultDisplay._PeakPhaseErrPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_Data, "ResPhaseErrPkPos"));

            // Repaints so the new texts appear.
            Invalidate();
        }

        #endregion

        #region private methods and callbacks
        
        private static object m_lock = new object();

        // Updates any resource based colors used in this form
        private void UpdateColors()
        {
            // Colours are read from the panel on every update, so a change to them shows with the
            // next results.
            m_QuadViewResultDisplay._RmsEvm.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakEvm.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakEvmPosition.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            
            m_QuadViewResultDisplay._RmsMer.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakMer.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakMerPosition.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;

            m_QuadViewResultDisplay._RmsMagErr.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakMagErr.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakMagErrPosition.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;

            m_QuadViewResultDisplay._RmsPhaseErr.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakPhaseErr.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            m_QuadViewResultDisplay._PeakPhaseErrPosition.ForeColor = m_QuadViewResultDisplay.MetricsTextColor;
            // The control's background follows the panel's metrics background colour.
            this.BackColor = m_QuadViewResultDisplay.MetricsBackColor;
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // Queues the update to the control's UI thread, so the handler can be raised on
            // another thread. The flag is read inside the delegate, so the value shown is the one
            // current when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                var dirtyFlagObj = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_QuadViewResultDisplay.DirtyMarker.Visible = dirtyFlagObj.Value;
                // false repaints the panel without its child controls.
                m_QuadViewResultDisplay.Invalidate(false);
            });
        }
        
        #endregion // private methods
    }
}
