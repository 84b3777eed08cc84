/*
 * Hosts a two-pane view with the multi-slot graph on top and the text result below. Both controls
 * are stored in the shared PvTViewContainer rather than in this view's own fields. Cycling windows
 * raises WindowFocusChanged after the base class has moved focus.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.InstInterfaces;
using Keysight.SA.InstInterfaces.Optimization;
using Keysight.SA.MeasInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.GraphCommon;
using Keysight.SA.Utils.Infrastructure;

namespace Agilent.SA.Measurements.PvT
{
    [DesignerCategory("")]
    public class PvTMultiSlotView : DualHorzResultView
    {
        private Container components;
        private bool m_isDisposed;
        private PvTMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private PvTViewContainer _viewContainer;

        public event EventHandler WindowFocusChanged;

        public PvTMultiSlotView(IMeasurement theMeas, PvTViewContainer viewContainer) :
            base()
        {
            // Assigned before anything else because the result properties used below read through
            // the container.
            _viewContainer = viewContainer;
            InitializeComponent();

            // m_parentMeas is null when the measurement is not a PvTMeasurement.
            m_parentMeas = theMeas as PvTMeasurement;
            IDataContainer localDataContainer = theMeas;
            m_data = localDataContainer.DataDictionary;

            TopResult = PvTRfMultislotGraphControl;
            BottomResult = PvTGsmMultiSlotTextResult;

            // The graph starts as the current window.
            CurrentWindow = PvTRfMultislotGraphControl;
        }

        /// <summary>
        /// Both getter and setter go to the container, so the value lives there and not in this
        /// view.
        /// </summary>
        public PvTMultiSlotResultControl PvTGsmMultiSlotTextResult
        {
            get { return _viewContainer.PvTGsmMultiSlotTextResult; }
            set { _viewContainer.PvTGsmMultiSlotTextResult = value; }
        }

        public PvTMultiSlotGraphControl PvTRfMultislotGraphControl
        {
            get { return _viewContainer.PvTRfMultislotGraphControl; }
            set { _viewContainer.PvTRfMultislotGraphControl = value; }
        }

        /// <summary>
        /// Repeat calls are no-ops. Only components is disposed here; the graph and text controls
        /// held in the container are not.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed) return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            m_parentMeas = null;
            m_data = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PvTMultiSlotView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.SetEnableDocking(this._topView, true);
            this._topView.Name = "_topView";
            this._topView.Size = new System.Drawing.Size(854, 450);
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Name = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(854, 142);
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
            this.Name = "PvTMultiSlotView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        protected override void DoNextWindow()
        {
            base.DoNextWindow();

            // Copying the handler to a local keeps an unsubscription between the null check and
            // the call from causing a null call.
            var handler = WindowFocusChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
