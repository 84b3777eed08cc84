/*
 * Shows the scalar modulation accuracy results for the analysed timeslot in the bottom-right pane
 * of TdEvmQuadView. The constructor reads the scalar results list, the timeslot, the dirty marker
 * flag and the screen annotation flag from the measurement's data dictionary. It registers
 * ValueChanged handlers for the two flags and subscribes to the view's TraceUpdateEvent. Each
 * handler queues its work with ControlsHelper.SafeBeginInvoke, and the queued result update hands
 * the scalar list and timeslot text to TdEvmResultMetricsUtility.DoUpdateResultMetrics to fill the
 * display. Dispose undoes each subscription before disposing the display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DataModels.Generic;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Measurements.TdEvm;
using Agilent.SA.Utils;
using Agilent.Sa.System;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;

namespace Agilent.SA.Measurements.TdEvm
{
    [DesignerCategory("")]
    public class TdEvmResultMetrics2 : ResultControl
    {
        private System.ComponentModel.IContainer components = null;
        private TdEvmResultDisplay2 m_tdEvmResultDisplay;

        private IEvmMeasurement m_parentMeas;
        private TdEvmQuadView m_parentView = null;
        private IEvmViewContainer m_parentDisplay;
        private IDataDictionary m_data;

        private IBooleanParameter m_dirtyMarkerFlag = null;
        private SAListParameter<double> m_scalarResults = null;
        private IEnumParameter m_timeSlot = null;
        private IBooleanParameter m_screenAnnoOn = null;
        public TdEvmResultMetrics2(IEvmMeasurement parent, IEvmViewContainer display, TdEvmQuadView view) : base()
        {
            // InitializeComponent creates m_tdEvmResultDisplay, so it must run before
            // DefaultMetrics is assigned at the end of the constructor.
            InitializeComponent();
            m_parentView = view;
            m_parentMeas = parent;
            m_parentDisplay = display;

            // m_data must be set before the lookups that follow, since every parameter here is
            // fetched from it by name.
            m_data = m_parentMeas.DataDictionary;
            m_scalarResults = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);

            // The view passed in is still inside its own constructor here; subscribing now means
            // every later DrawResults call reaches OnResultsUpdated.
            m_parentView.TraceUpdateEvent += OnResultsUpdated;

            DefaultMetrics = m_tdEvmResultDisplay;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the three subscriptions made in the constructor before the display itself
                // is disposed.
                m_parentView.TraceUpdateEvent -= OnResultsUpdated;

                if (m_parentDisplay != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlagValueChanged), "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, new EventHandler(OnScreenAnnoUpdated), "ValueChanged");
                }
                
                // dispose result display object to remove its event listener
                m_tdEvmResultDisplay.Dispose();
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every metric is seeded with negative infinity until the first result update writes real
        /// values.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tdEvmResultDisplay = new Agilent.SA.Measurements.TdEvm.TdEvmResultDisplay2();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_tdEvmResultDisplay
            // 
            this.m_tdEvmResultDisplay.AnnotationOn = true;
            this.m_tdEvmResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_tdEvmResultDisplay.CausesValidation = false;
            this.m_tdEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tdEvmResultDisplay.Rho = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.RmsEvm = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.PeakEvm= ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.PeakCde = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.PeakActCde= ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.RmsMagError = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.RmsPhaseError = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.FreqError = ((double)(Double.NegativeInfinity));
            this.m_tdEvmResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_tdEvmResultDisplay.Name = "Modulation Accuracy Result Metrics";
            this.m_tdEvmResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_tdEvmResultDisplay.TabIndex = 1;
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdEvmResultDisplay);
            this.Name = "TdEvmResultMetrics2";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_tdEvmResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This function updates the displayed result values for the given 
        /// timeslot if they are enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // The update is queued through SafeBeginInvoke rather than run inline, so the event
            // raiser does not wait for the display to refresh.
            ControlsHelper.SafeBeginInvoke(this,
                        new MethodInvoker(delegate()
                        {
                            OnResultsUpdated();
                        })
                        );

        }
        #region Function delegate definitions
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        #endregion

        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                        new MethodInvoker(delegate()
                        {
                            // Marker visibility follows the flag; Invalidate(false) repaints the
                            // display without invalidating its child controls.
                            m_tdEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                            m_tdEvmResultDisplay.Invalidate(false);
                        })
                        );
                        
        }

        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                        new MethodInvoker(delegate()
                        {
                            // Annotation visibility tracks the screen annotation parameter each
                            // time it changes.
                            m_tdEvmResultDisplay.AnnotationOn = m_screenAnnoOn.Value;
                        })
                        );
        }
        private void OnResultsUpdated()
        {
            // Runs inside the queued delegate; it passes the whole scalar results list with the
            // timeslot as text, leaving the mapping onto display fields to the utility.
            TdEvmResultMetricsUtility.DoUpdateResultMetrics(m_tdEvmResultDisplay, m_scalarResults.Value, m_timeSlot.ToString());
        }
    }
}
