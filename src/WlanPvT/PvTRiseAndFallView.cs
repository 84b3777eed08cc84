/*
 * Hosts a rise graph control, a fall graph control and a numeric result control in the left, right
 * and bottom panes of a dual-pane window, all built from one measurement object. Callers refresh
 * them through UpdateResults and UpdateMarkers, which forward to each child control in turn.
 * RiseGraph and FallGraph expose the graph objects inside the two graph controls. Moving to the
 * next pane raises WindowFocusChanged.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Framework.Ui.BasicWindows;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Display.Windowing;
using Agilent.TMFramework.Ui;
using Agilent.TMFramework.Ui.BasicWindows;
using Agilent.SA.Vsa.Util;


namespace Agilent.SA.Measurements.WlanPvT
{
    [DesignerCategoryAttribute("")]
    public class PvTRiseAndFallView : DualVertHorzResultView
    {
        private IContainer components = null;
        private bool m_isDisposed = false;
        private PvTRiseGraphControl m_RiseGraphResult = null;
        private PvTFallGraphControl m_FallGraphResult = null;
        private PvTNumericResultControl m_RiseAndFallTextResult = null;
        private WlanPvTMeasurement m_parentMeas = null;
        private IDataDictionary m_data = null;
        public event EventHandler WindowFocusChanged;

        public PvTRiseAndFallView(IMeasurement theMeas)
        {
            // This call is required by the designer.
            InitializeComponent();
            this.m_parentMeas = theMeas as WlanPvTMeasurement;
         
            // theMeas must implement IDataContainer, since the cast result is dereferenced without
            // a null check.
            IDataContainer dataContainer = theMeas as IDataContainer;
            this.m_data = dataContainer.DataDictionary;

            this.m_RiseGraphResult = new PvTRiseGraphControl(theMeas);
            this.m_FallGraphResult = new PvTFallGraphControl(theMeas);
            // The numeric control is built from the view's EventConnectionManager, and the
            // measurement is handed to it through Initialize.
            this.m_RiseAndFallTextResult = new PvTNumericResultControl(this.EventConnectionManager);

            this.m_RiseAndFallTextResult.Initialize(this.m_parentMeas);

            // These inherited pane properties place the controls in the panes laid out by
            // InitializeComponent.
            this.LeftResult = this.m_RiseGraphResult;
            this.RightResult = this.m_FallGraphResult;
            this.BottomResult = this.m_RiseAndFallTextResult;

            // Focus starts on the rise graph.
            this.CurrentWindow = this.m_RiseGraphResult;      
        }

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose returns at once, so the child controls are disposed at most once.
            if (this.m_isDisposed)
                return;

            // The child controls are disposed only on the disposing path; otherwise their
            // references are just dropped.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                ((IDisposable)m_RiseGraphResult).Dispose();
                ((IDisposable)m_FallGraphResult).Dispose();
                ((IDisposable)m_RiseAndFallTextResult).Dispose();
            }
            this.m_RiseGraphResult = null;
            this.m_FallGraphResult = null;
            this.m_RiseAndFallTextResult = null;
            this.m_parentMeas = null;
            this.m_data = null;
            base.Dispose(disposing);


            this.m_isDisposed = true;
        }


        public void ReleaseResources()
        {
            if (this.m_isDisposed)
                return;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PvTRiseAndFallView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            //
            // _dockingManager
            //
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Location = new System.Drawing.Point(1, 1);
            this._leftView.Size = new System.Drawing.Size(426, 429);

            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Location = new System.Drawing.Point(1, 1);
            this._rightView.Size = new System.Drawing.Size(422, 429);

            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Location = new System.Drawing.Point(1, 1);
            this._bottomView.Size = new System.Drawing.Size(854, 203);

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
            // The event is raised only after base.DoNextWindow has moved focus, and it is skipped
            // when there are no subscribers.
            if (this.WindowFocusChanged != null)
            {
                this.WindowFocusChanged(this, EventArgs.Empty);
            }
        }

        public void UpdateResults()
        {
            // After Dispose the child fields are null, so this check runs before any of them is
            // used.
            if (this.m_isDisposed)
                throw new ObjectDisposedException("PvTRiseAndFallView");

            this.m_RiseGraphResult.UpdateResults();
            this.m_FallGraphResult.UpdateResults();
            this.m_RiseAndFallTextResult.UpdateResults();
        }

        /// <summary>
        /// Updates the marker values of the rise and fall graphs.
        /// </summary>
        public void UpdateMarkers()
        {
            this.m_RiseGraphResult.UpdateMarkers();
            this.m_FallGraphResult.UpdateMarkers();
        }


        public PvTRiseGraphWlan RiseGraph
        {
            get { return this.m_RiseGraphResult.PvTRiseGraphWlan; }
        }

        public PvTFallGraphWlan FallGraph
        {
            get { return this.m_FallGraphResult.PvTFallGraphWlan; }
        }
    }
}
