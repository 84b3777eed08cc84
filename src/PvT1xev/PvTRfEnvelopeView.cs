/*
 * Builds a docked two-pane view for a PvT measurement: the top pane holds an RF envelope graph and
 * the bottom pane holds numeric results, both created from the same measurement in the
 * constructor. Callers refresh the view through UpdateResults and UpdateMarkers, which forward to
 * the child controls. Dispose tears down both controls once, and a disposed flag makes
 * ReleaseResources return early and UpdateResults throw.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Security;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// View showing the RF envelope graph above the numeric results.
    /// </summary>
    [DesignerCategory("")]
    public class PvTRfEnvelopeView : DualHorzResultView
    {
        private System.ComponentModel.Container components = null;
        
        private bool m_isDisposed = false;
               
        private PvTRfEnvelopeGraphControl m_RfEnvelopeTraceResult;        
        private PvTNumericResultControl m_RfEnvelopeTextResult;
        
        public event EventHandler WindowFocusChanged;
        
        public PvTRfEnvelopeView(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
        {            
            InitializeComponent();

            // The as cast yields null when theMeas is not a PvTMeasurement, and that null is
            // passed to both child controls.
            PvTMeasurement MyMeas = theMeas as PvTMeasurement;

            this.m_RfEnvelopeTraceResult = new PvTRfEnvelopeGraphControl(MyMeas);
            this.m_RfEnvelopeTextResult = new PvTNumericResultControl(eventConnectionMgr);            
            // The numeric control gets the event manager at construction and the measurement only
            // through this later Initialize call.
            this.m_RfEnvelopeTextResult.Initialize(MyMeas);

            base.TopResult = this.m_RfEnvelopeTraceResult;
            base.BottomResult = this.m_RfEnvelopeTextResult;

            // Keyboard focus starts on the graph pane.
            base.CurrentWindow = this.m_RfEnvelopeTraceResult;
        }

        protected override void Dispose( bool disposing )
        {
            // Repeated Dispose calls become no-ops once the flag is set.
            if (this.m_isDisposed)
            {
                return;
            }

            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }

                this.m_RfEnvelopeTraceResult.Dispose();
                this.m_RfEnvelopeTextResult.Dispose();
            }

            // The fields are cleared on both dispose paths, so PvTNumericResultWindow returns null
            // afterwards.
            this.m_RfEnvelopeTraceResult = null;
            this.m_RfEnvelopeTextResult = null;
            
            base.Dispose( disposing );
            
            this.m_isDisposed = true;
        }

        /// <summary>
        /// ReleaseResources
        /// </summary>
        public void ReleaseResources()
        {
            if (this.m_isDisposed)
            {
                return;
            }

            // Only the graph control releases resources here; the numeric control is left as is.
            this.m_RfEnvelopeTraceResult.ReleaseResources();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(PvTRfEnvelopeView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.SetEnableDocking(this._topView, true);
            this._topView.Name = "_topView";
            this._topView.Size = new System.Drawing.Size(854, 401);
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Name = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(854, 191);
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._topView, "_topView");
            this._dockingManager.SetDockIcon(this._topView, -1);
            this._dockingManager.SetFloatOnly(this._topView, false);
            this._dockingManager.SetAutoHideOnLoad(this._topView, false);
            this._dockingManager.SetHiddenOnLoad(this._topView, false);
            this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
            this._dockingManager.SetDockIcon(this._bottomView, -1);
            this._dockingManager.SetFloatOnly(this._bottomView, false);
            this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
            this._dockingManager.SetHiddenOnLoad(this._bottomView, false);
            this.Name = "PvTRfEnvelopeView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        #endregion

        /// <summary>
        /// Call to update the graph and numeric results of this view.
        /// </summary>
        public void UpdateResults()
        {            
            // After disposal this throws, unlike ReleaseResources, which returns quietly.
            if (this.m_isDisposed)
            {
                throw new ObjectDisposedException("PvTMultiSlotView");
            }                            

            this.m_RfEnvelopeTraceResult.UpdateResults();
            this.m_RfEnvelopeTextResult.UpdateResults();
        }

        public void UpdateMarkers()
        {
            this.m_RfEnvelopeTraceResult.UpdateMarkers();
        }

        protected override void DoNextWindow()
        {
            base.DoNextWindow();            
            // The delegate is null when nothing has subscribed.
            if (this.WindowFocusChanged != null)
            {
                this.WindowFocusChanged(this, EventArgs.Empty );
            }            
        }

        public PvT1xevNumericResultDisplay PvTNumericResultWindow
        {
            get
            {
                return (this.m_RfEnvelopeTextResult != null) ? this.m_RfEnvelopeTextResult.PvTNumericResultWindow : null;
            }
        }
    }
}
