/*
 * Holds two cooperating types: TdCdpNumericResultView, a docking results view with a single pane,
 * and TdCdpResultMetrics4, the metrics control shown in that pane. TdCdpResultMetrics4 is built in
 * two steps. Its parameterless constructor creates only the display panel. Initialize then binds
 * it to the measurement's data dictionary and subscribes to the dirty-marker and screen-annotation
 * parameters and to the view's TraceUpdateEvent. After that, the view's DrawResults makes the
 * control queue a refresh that passes the current parameter values to
 * TdCdpResultMetricsUtility.DoUpdateResultMetrics. Because Initialize may never run, Dispose
 * checks the bound references for null before unsubscribing.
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
    [DesignerCategory("")]
    public class TdCdpNumericResultView : ResultsView, ITdscdmaCdpResultUpdateView
    {
        /// <summary>
        /// Created in InitializeComponent, so every constructor has it.
        /// </summary>
        private TdCdpResultMetrics4 m_tdCdpResultMetrics4;
        private System.ComponentModel.Container components;
        readonly ICdpMeasurement m_parentMeas;
        readonly ICdpViewContainer m_parentDisplay;

        /// <summary>
        /// Builds only the layout and never calls Initialize, so the metrics control stays unbound:
        /// it has no parameters and no subscriptions.
        /// </summary>
        public TdCdpNumericResultView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The parent fields are set first and InitializeComponent must precede Initialize, because
        /// InitializeComponent creates the control that Initialize binds to this view.
        /// </summary>
        public TdCdpNumericResultView(ICdpMeasurement parent, ICdpViewContainer display)
        {
            m_parentMeas = parent;
            m_parentDisplay = display;

            InitializeComponent();

            m_tdCdpResultMetrics4.Initialize(m_parentMeas, m_parentDisplay, this);
            m_tdCdpResultMetrics4.NextWindowOrder = 1;
            AddWindow(m_tdCdpResultMetrics4);
            CurrentWindow = m_tdCdpResultMetrics4;
            Name = "Numeric Results View";
        }

        /// <summary>
        /// The null check on the metrics control is defensive; InitializeComponent assigns it in
        /// both constructors.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_tdCdpResultMetrics4 != null)
                {
                    m_tdCdpResultMetrics4.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With no subscribers, for example after the parameterless constructor, this does nothing.
        /// </summary>
        public void DrawResults()
        {
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// TraceUpdateEvent, notify all children to update trace
        /// </summary>
        public event EventHandler TraceUpdateEvent;

        #region Component Designer generated code
        /// <summary>
        /// The dock layout is loaded from the "_dockingManager.DockLayoutStream" resource and cast
        /// to MemoryStream. The docking manager's setup sits between BeginInit and EndInit so the
        /// layout and the pane settings are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TdCdpNumericResultView));
            this.m_tdCdpResultMetrics4 = new TdCdpResultMetrics4();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_tdCdpResultMetrics4, "TdCdpResultMetrics1");
            this.m_tdCdpResultMetrics4.BackColor = System.Drawing.Color.Black;
            this.m_tdCdpResultMetrics4.Caption = "";
            this.m_tdCdpResultMetrics4.CausesValidation = false;
            this.m_tdCdpResultMetrics4.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_tdCdpResultMetrics4, true);
            this.m_tdCdpResultMetrics4.Location = new System.Drawing.Point(1, 21);
            this.m_tdCdpResultMetrics4.Name = "m_tdCdpResultMetrics4";
            this.m_tdCdpResultMetrics4.ResultName = "m_TdCdpResultMetrics";
            this.m_tdCdpResultMetrics4.Size = new System.Drawing.Size(758, 514);
            this.m_tdCdpResultMetrics4.TabIndex = 0;
            // 
            // TdCdpNumericResultView
            // 
            this.Name = "TdCdpNumericResultView";
            this.Size = new System.Drawing.Size(760, 536);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        /// <summary>
        /// Both resource methods are empty for this view; the hosted control is not asked to
        /// prepare or release anything.
        /// </summary>
        public void PrepareResources()
        {
            
        }

        public void ReleaseResources()
        {
        }
    }
    #region class TdCdpResultMetrics4
    [DesignerCategory("")]
    public class TdCdpResultMetrics4 : Agilent.SA.Application.Controls.ResultControl
    {
        #region Private members
        private TdCdpResultDisplay4 m_tdCdpResultDisplay;
        private System.ComponentModel.Container components;
        /// <summary>
        /// The fields from here down are not readonly because Initialize, not the constructor,
        /// assigns them.
        /// </summary>
        ICdpMeasurement m_parentMeas;
        ICdpViewContainer m_parentDisplay;
        private IDataDictionary m_data;
        private ITdscdmaCdpResultUpdateView m_view;
        IBooleanParameter m_dirtyMarkerFlag;
        private SAListParameter<double> m_scalarResult;
        private IEnumParameter m_timeSlot;
        private IIntParameter m_codeNo;
        private IIntParameter m_spreadCodeLen;
        private IBooleanParameter m_activeFlag;
        /// <summary>
        /// Drives the panel's AnnotationOn flag through OnScreenAnnoUpdated.
        /// </summary>
        protected IBooleanParameter m_ScreenAnnoOn;
        #endregion

        /// <summary>
        /// DefaultMetrics is set here, so the panel is registered even if Initialize is never
        /// called.
        /// </summary>
        public TdCdpResultMetrics4()
        {
            InitializeComponent();
            DefaultMetrics = m_tdCdpResultDisplay;
        }

        /// <summary>
        /// m_view and m_parentDisplay stay null when Initialize was never called, so each
        /// unsubscribe is guarded. The panel always exists, so it is disposed unconditionally.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_view != null)
                {
                    m_view.TraceUpdateEvent -= new EventHandler(OnResultsUpdated);
                }

                if (m_parentDisplay != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_ScreenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
                }

                m_tdCdpResultDisplay.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region public method
        /// <summary>
        /// Call this once after construction; calling it again registers every handler a second
        /// time. The view must raise TraceUpdateEvent only after this has run, or no refresh
        /// happens.
        /// </summary>
        public void Initialize(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view) 
        {
            m_parentMeas = parent;
            m_parentDisplay = display;
            m_data = m_parentMeas.DataDictionary;
            m_view = view;

            // Lookup strings must match the dictionary entries exactly as written.
            m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_codeNo = m_data.SafeGet<IIntParameter>("Cdp Code Channel");
            m_spreadCodeLen = m_data.SafeGet<IIntParameter>("Cdp Spread Code Len");
            m_activeFlag = m_data.SafeGet<IBooleanParameter>("Actural Flag");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

            m_ScreenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_parentDisplay.EventConnectionManager.Add(m_ScreenAnnoOn, OnScreenAnnoUpdated);            

            // A fresh delegate over the same method compares equal, so the -= in Dispose removes
            // this subscription.
            m_view.TraceUpdateEvent += new EventHandler(OnResultsUpdated);            
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Unlike TdCdpResultMetrics2, this creates the components container here, so the null
        /// check in Dispose normally finds it set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tdCdpResultDisplay = new TdCdpResultDisplay4();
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
            this.m_tdCdpResultDisplay.Name = "m_tdCdpResultDisplay";
            this.m_tdCdpResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_tdCdpResultDisplay.TabIndex = 1;
            // 
            // TdCdpResultMetrics1
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdCdpResultDisplay);
            this.Name = "TdCdpResultMetrics1";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_tdCdpResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #region private/protected methods
        /// <summary>
        /// Called by view change event
        /// </summary>        
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // Queues the refresh on the control's thread, so the raiser of TraceUpdateEvent does
            // not wait for it.
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    OnResultsUpdated();
                });
        }

        /// <summary>
        /// The flag's current Value is read when the queued delegate runs; Invalidate(false)
        /// repaints only the panel itself.
        /// </summary>
        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_tdCdpResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_tdCdpResultDisplay.Invalidate(false);
            });
        }

        /// <summary>
        /// Copies the annotation parameter's value onto the panel on the control's thread.
        /// </summary>
        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_tdCdpResultDisplay.AnnotationOn = m_ScreenAnnoOn.Value;
            });
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);
        
        /// <summary>
        /// Reads every bound parameter's current value at run time and hands them to the shared
        /// utility, which fills the panel. This assumes Initialize has bound the parameters.
        /// </summary>
        private void OnResultsUpdated()
        {
            TdCdpResultMetricsUtility.DoUpdateResultMetrics(m_tdCdpResultDisplay,
                m_scalarResult.Value, m_timeSlot.ToString(), m_codeNo.Value, m_spreadCodeLen.Value, m_activeFlag.Value);
        } 
        #endregion
    }
    #endregion
}
