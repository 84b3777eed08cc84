/*
 * Shows the scalar modulation-accuracy metrics in a TdCdpResultDisplay2 panel, filled from
 * parameters looked up in the parent measurement's data dictionary. The constructor seeds every
 * metric with negative infinity. It then looks up the parameters and subscribes to the
 * dirty-marker and screen-annotation parameters through the display's EventConnectionManager, and
 * to the view's TraceUpdateEvent. Each handler queues its work with
 * ControlsHelper.SafeBeginInvoke. A result update hands the current parameter values to
 * TdCdpResultMetricsUtility.DoUpdateResultMetrics, which fills the panel. Dispose undoes all three
 * subscriptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Physics;
using Agilent.SA.Platform.UiUtilities;
using Agilent.SA.Application.Controls;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Graph;
using Agilent.SA.Prsnt.TdscdmaUtils;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdCdp
{
    #region class TdCdpResultMetrics2
    [DesignerCategory("")]
    public class TdCdpResultMetrics2 : ResultControl
    {
        #region Constructor
        private IContainer components;
        private TdCdpResultDisplay2 m_tdCdpResultDisplay;
        readonly ICdpMeasurement m_parentMeas;
        readonly ICdpViewContainer m_parentDisplay;
        /// <summary>
        /// Comes from the parent measurement; every parameter below is fetched from it by exact
        /// name.
        /// </summary>
        private readonly IDataDictionary m_data;
        private readonly ITdscdmaCdpResultUpdateView m_view;
        /// <summary>
        /// Assigned only in the constructor. It is kept so Dispose can pass the same parameter to
        /// Remove.
        /// </summary>
        IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// These fields hold the parameter objects, not their values; each update reads their
        /// current Value.
        /// </summary>
        private readonly SAListParameter<double> m_scalarResults;
        private readonly IEnumParameter m_timeSlot;
        private readonly IIntParameter m_codeNo;
        private readonly IIntParameter m_spreadCodeLen;
        private readonly IBooleanParameter m_activeFlag;

        /// <summary>
        /// Drives the display's AnnotationOn flag through OnScreenAnnoUpdated.
        /// </summary>
        protected IBooleanParameter m_screenAnnoOn;    

        /// <summary>
        /// InitializeComponent has to run first because it creates m_tdCdpResultDisplay, which the
        /// following lines write to.
        /// </summary>
        public TdCdpResultMetrics2(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
        {
            InitializeComponent();

            m_parentMeas = parent;
            m_parentDisplay = display;
            m_data = m_parentMeas.DataDictionary;
            m_view = view;

            // Initial off-screen values for metric items
            m_tdCdpResultDisplay.RmsEvm = double.NegativeInfinity;
            m_tdCdpResultDisplay.PeakEvm = double.NegativeInfinity;
            m_tdCdpResultDisplay.RmsMagError = double.NegativeInfinity;
            m_tdCdpResultDisplay.PeakMagError = double.NegativeInfinity;
            m_tdCdpResultDisplay.RmsPhaseError = double.NegativeInfinity;
            m_tdCdpResultDisplay.PeakPhaseError = double.NegativeInfinity;
            m_tdCdpResultDisplay.CDP = double.NegativeInfinity;
            m_tdCdpResultDisplay.CDE = double.NegativeInfinity;


            // Lookup strings must match the dictionary entries exactly as written, including
            // "Actural Flag".
            m_scalarResults = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_codeNo = m_data.SafeGet<IIntParameter>("Cdp Code Channel");
            m_spreadCodeLen = m_data.SafeGet<IIntParameter>("Cdp Spread Code Len");
            m_activeFlag = m_data.SafeGet<IBooleanParameter>("Actural Flag");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Add and Remove here take a parameter and a handler; the Remove calls in Dispose also
            // name the "ValueChanged" event.
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);                        
        
            // A fresh delegate over the same method compares equal, so the matching -= in Dispose
            // removes this subscription.
            m_view.TraceUpdateEvent += new EventHandler(OnResultsUpdated);
            // Registers the panel as the control's default metrics display.
            DefaultMetrics = m_tdCdpResultDisplay;
        }

        /// <summary>
        /// Removes the view and parameter subscriptions with the same handler methods used to add
        /// them, then disposes the panel this control created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_view.TraceUpdateEvent -= new EventHandler(OnResultsUpdated);
                m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");    

                m_tdCdpResultDisplay.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Initialization
        /// <summary>
        /// Both the control and the panel are 840 by 616, and the panel fills the control. The two
        /// SetChildIndex calls leave _border at index 0, the front of the z-order, with the panel
        /// behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tdCdpResultDisplay = new Agilent.SA.Measurements.TdCdp.TdCdpResultDisplay2();
            this.SuspendLayout();
            // 
            // m_border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_tdCdpResultDisplay
            // 
            this.m_tdCdpResultDisplay.AnnotationOn = true;
            this.m_tdCdpResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_tdCdpResultDisplay.CausesValidation = false;
            this.m_tdCdpResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tdCdpResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_tdCdpResultDisplay.Name = "Modulation Accuracy Result Metrics";
            this.m_tdCdpResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_tdCdpResultDisplay.TabIndex = 1;
            // 
            // TdCdpResultMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdCdpResultDisplay);
            this.Name = "TdCdpResultMetrics2";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_tdCdpResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #region Update
        /// <summary>
        /// Called by view change event
        /// </summary>        
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // BeginInvoke semantics mean the refresh is queued for the control's thread, and the
            // event raiser does not wait for it.
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    OnResultsUpdated();
                });
        }

        /// <summary>
        /// The flag's Value is read when the queued delegate runs, not when the event fired.
        /// Invalidate(false) repaints the panel without forcing its child controls to repaint.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_tdCdpResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;

                m_tdCdpResultDisplay.Invalidate(false);
            });
        }

        /// <summary>
        /// Mirrors the annotation parameter onto the panel, again through the control's own thread.
        /// </summary>
        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_tdCdpResultDisplay.AnnotationOn = m_screenAnnoOn.Value;                            
            });
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Passes the whole scalar results list, the time slot as text from the enum parameter's
        /// ToString, the code channel, the spread code length and the active flag. All of them are
        /// read at the moment this runs.
        /// </summary>
        private void OnResultsUpdated()
        {                        
            TdCdpResultMetricsUtility.DoUpdateResultMetrics(m_tdCdpResultDisplay,
                m_scalarResults.Value, m_timeSlot.ToString(), m_codeNo.Value, m_spreadCodeLen.Value, m_activeFlag.Value);            
        } 
        #endregion
    }
    #endregion
}
