/*
 * Builds a three-pane result view for the LTE power-versus-time measurement: a rise graph on the
 * left, a fall graph on the right and a numeric table underneath. The constructor creates the
 * three controls from the measurement and assigns them to the base view's LeftResult, RightResult
 * and BottomResult slots, then makes the rise graph the current window. UpdateResults and
 * UpdateMarkers pass each refresh on to the child controls, and Dispose tears them down, guarded
 * by a flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.LtePvT
{
    [DesignerCategory("")]  // Prevent opening as an item in New File list. 
    public class PvTRiseAndFallView : DualVertHorzResultView
    {
        private System.ComponentModel.Container components = null;     // Required designer variable.
        bool m_isDisposed = false;  // To detect redundant calls of Dispose
        
        PvTRiseGraphControl m_RiseGraphResult;
        PvTFallGraphControl m_FallGraphResult;
        //tablular form control
        PvTNumericResultControl m_RiseAndFallTextResult;
        LtePvTMeasurement m_parentMeas;
        Agilent.SA.InstInterfaces.IDataDictionary m_data;

        public event EventHandler WindowFocusChanged;
        public PvTRiseAndFallView(Agilent.SA.Application.IMeasurement theMeas)
        {
            InitializeComponent();

            m_parentMeas = theMeas as LtePvTMeasurement;
            // Unlike the as-cast above, this direct cast throws if the measurement does not
            // implement IDataContainer.
            m_data = ((Agilent.SA.InstInterfaces.IDataContainer)(theMeas)).DataDictionary;
            //Initialize graph results.
            m_RiseGraphResult = new PvTRiseGraphControl(theMeas);
            m_FallGraphResult = new PvTFallGraphControl(theMeas);

            //set results to specify location ( Left and Right for graphs, Bottom for text)
            //here LeftResult, RightResult and BottomResult are located in DualVertHorzResultView

            m_RiseAndFallTextResult = new PvTNumericResultControl(this.EventConnectionManager);
            // The table is wired to this view's EventConnectionManager and only receives the
            // measurement through Initialize.
            m_RiseAndFallTextResult.Initialize(m_parentMeas);

            LeftResult = m_RiseGraphResult;
            RightResult = m_FallGraphResult;
            BottomResult = m_RiseAndFallTextResult;

            //by default showing TRise Graph
            this.CurrentWindow = m_RiseGraphResult;
        }

        protected override void Dispose(bool disposing)
        {
            // Later calls return at once, so the child controls are disposed only on the first
            // call.
            if (m_isDisposed) return;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Children are disposed only on the explicit path; when disposing is false the
                // references are just cleared below.
                m_RiseGraphResult.Dispose();
                m_FallGraphResult.Dispose();
                m_RiseAndFallTextResult.Dispose();
            }
            // Detach from objects we do not own so they can be GC'ed.
            // resources already disposed
            m_RiseGraphResult = null;
            m_FallGraphResult = null;
            m_RiseAndFallTextResult = null;
            // do not dispose, we don't own these, just cleanup the references
            m_parentMeas = null;
            m_data = null;
            base.Dispose(disposing);
            m_isDisposed = true;
        }

        public void ReleaseResources()
        {
            if (m_isDisposed) return;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PvTRiseAndFallView));
            
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _leftView
            // 
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Location = new System.Drawing.Point(1, 1);
            this._leftView.Size = new System.Drawing.Size(426, 429);  
            // 
            // _rightView
            // 
            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Location = new System.Drawing.Point(1, 1);
            this._rightView.Size = new System.Drawing.Size(422, 429); 
            //
            // _bottomView
            //
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Location = new System.Drawing.Point(1,1);
            this._bottomView.Size = new System.Drawing.Size(854,203);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._leftView, "_leftView");
            this._dockingManager.SetDockIcon(this._leftView, -1);
            this._dockingManager.SetFloatOnly(this._leftView, false);
            this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
            this._dockingManager.SetHiddenOnLoad(this._leftView, false);
            this._dockingManager.SetDockLabel(this._rightView, "_rightView");
            this._dockingManager.SetDockIcon(this._rightView, -1);
            this._dockingManager.SetFloatOnly(this._rightView, false);
            this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
            this._dockingManager.SetHiddenOnLoad(this._rightView, false);
            this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
            this._dockingManager.SetDockIcon(this._bottomView, -1);
            this._dockingManager.SetFloatOnly(this._bottomView, false);
            this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
            this._dockingManager.SetHiddenOnLoad(this._bottomView, false);

            // 
            // PvTRiseAndFallView
            // 
            this.Name = "PvTRiseAndFallView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void DoNextWindow()
        {
             base.DoNextWindow();

            // The event is null when nobody has subscribed, so it is raised only after
            // base.DoNextWindow has moved focus.
            if (null != WindowFocusChanged)
                WindowFocusChanged(this, EventArgs.Empty);
        }

        public void UpdateResults()
        {
            // Dispose nulls the child fields, so without this check the calls below would fail
            // with a NullReferenceException.
            if (m_isDisposed)
                throw new ObjectDisposedException("PvTRiseAndFallView");

            m_RiseGraphResult.UpdateResults();

            m_FallGraphResult.UpdateResults();

            m_RiseAndFallTextResult.UpdateResults();
        }

        /// <summary>
        /// Only the two graphs take marker updates; the numeric table is not refreshed here.
        /// </summary>
        public void UpdateMarkers()
        {
            m_RiseGraphResult.UpdateMarkers();

            m_FallGraphResult.UpdateMarkers();
        }

        #region Properties

        /// <summary>
        /// Returns the TD-LTE graph held inside the rise control.
        /// </summary>
        public PvTRiseGraphTDLTE RiseGraph
        {
            get { return m_RiseGraphResult.PvTRiseGraphTDDLTE; }
        }

        public PvTFallGraphTDLTE FallGraph
        {
            get { return m_FallGraphResult.PvTFallGraphTDDLTE; }
        }

        #endregion
    }
}
