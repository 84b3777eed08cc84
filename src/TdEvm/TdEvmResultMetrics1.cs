/*
 * Shows the modulation accuracy metrics table for the polar view. The constructor looks up named
 * parameters in the measurement's data dictionary. It then registers handlers for the dirty-marker
 * and screen-annotation flags and subscribes to the parent view's TraceUpdateEvent. Each handler
 * posts its work through ControlsHelper.SafeBeginInvoke so that the display is changed on the
 * control's thread. On a results update, the pass/fail vector is copied into a reused array and
 * passed, with the scalar results and the time slot text, to TdEvmResultMetricsUtility. Dispose
 * removes the same subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdEvm
{
    [DesignerCategory("")]
    public class TdEvmResultMetrics1 : ResultControl
    {
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private System.ComponentModel.IContainer components;
        private TdEvmResultDisplay m_tdEvmResultDisplay;

        private TdEvmPolarView m_parentView;
        private IEvmMeasurement m_parentMeas;
        private IEvmViewContainer m_parentDisplay;

        // Related data keys
        private IDataDictionary m_data;
        private SAListParameter<double> m_scalarResult;
        private IEnumParameter m_timeSlot;
        private SAListParameter<double> m_passFailVector;
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Buffer kept between updates and passed by ref to CopyToArray, which may reallocate it.
        /// </summary>
        private double[] m_passFailArray;
        private IBooleanParameter m_screenAnnoOn;

        public TdEvmResultMetrics1(IEvmMeasurement parent, IEvmViewContainer display, TdEvmPolarView view)
        {
            this.InitializeComponent();

            m_parentView = view;
            m_parentMeas = parent;
            m_parentDisplay = display;

            m_data = m_parentMeas.DataDictionary;
            // This must run before the EventConnectionManager registrations, which use the
            // parameters it fills in.
            BindingDataValues();

            // Handle events from changes to any of the synthetic data.
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);

            m_parentView.TraceUpdateEvent += OnResultsUpdated;

            DefaultMetrics = m_tdEvmResultDisplay;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching here stops later DrawResults calls on the parent view from reaching
                // this control after it is disposed.
                m_parentView.TraceUpdateEvent -= OnResultsUpdated;
                if (m_parentDisplay != null)
                {
                    // The handlers were added without an event name, but they are removed by the
                    // "ValueChanged" event name.
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlagValueChanged), "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, new EventHandler(OnScreenAnnoUpdated), "ValueChanged");
                }
              
                m_tdEvmResultDisplay.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_tdEvmResultDisplay = new Agilent.SA.Measurements.TdEvm.TdEvmResultDisplay();
            this.SuspendLayout();
            // 
            // m_border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);

            // 
            // m_tdEvmResultDisplay
            // 
            m_tdEvmResultDisplay.AnnotationOn = true;
            m_tdEvmResultDisplay.BackColor = System.Drawing.Color.Black;
            m_tdEvmResultDisplay.CausesValidation = false;
            m_tdEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            m_tdEvmResultDisplay.Rho = Double.NegativeInfinity;
            m_tdEvmResultDisplay.RmsEvm = Double.NegativeInfinity;
            m_tdEvmResultDisplay.PeakEvm = Double.NegativeInfinity;
            m_tdEvmResultDisplay.PeakCde = Double.NegativeInfinity;
            m_tdEvmResultDisplay.PeakActCde = Double.NegativeInfinity;
            m_tdEvmResultDisplay.RmsMagError = Double.NegativeInfinity;
            m_tdEvmResultDisplay.RmsPhaseError = Double.NegativeInfinity;
            m_tdEvmResultDisplay.FreqError = Double.NegativeInfinity;
            m_tdEvmResultDisplay.IqOffset = Double.NegativeInfinity;
            m_tdEvmResultDisplay.TimeOffset = Double.NegativeInfinity;
            m_tdEvmResultDisplay.Location = new System.Drawing.Point(0, 0);
            m_tdEvmResultDisplay.Name = "Modulation Accuracy Result Metrics";
            m_tdEvmResultDisplay.Size = new System.Drawing.Size(840, 616);
            m_tdEvmResultDisplay.TabIndex = 1;
            // 
            // TdEvmResultMetrics1
            //
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdEvmResultDisplay);
            this.Name = "TdEvmResultMetrics1";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_tdEvmResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }

        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // The event can be raised from any caller, so the update is queued onto the control's
            // thread and does not run inline.
            ControlsHelper.SafeBeginInvoke(this, delegate{
                OnResultsUpdated();
            });
        }

        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_tdEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Invalidate(false) repaints only the display itself, not its child controls.
                m_tdEvmResultDisplay.Invalidate(false);
            });
        }

        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The annotation flag is read when the queued delegate runs, not when the event
                // fires.
                m_tdEvmResultDisplay.AnnotationOn = m_screenAnnoOn.Value;
            });
        }
        private void OnResultsUpdated()
        {
            WcdmaCommonUtil.CopyToArray(m_passFailVector.Value, ref m_passFailArray);
            // The time slot goes to the utility as the parameter's ToString text, not as a numeric
            // index.
            TdEvmResultMetricsUtility.DoUpdateResultMetrics(m_tdEvmResultDisplay, m_scalarResult.Value, m_passFailArray, m_timeSlot.ToString());
        }

        private void BindingDataValues()
        {
            m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_passFailVector = m_data.SafeGet<SAListParameter<double>>("Pass/Fail Vector");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
        }
    }
}
