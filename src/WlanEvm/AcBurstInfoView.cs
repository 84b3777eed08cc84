/*
 * Shows a two-pane result view for one measurement, with a burst-info control in the top pane and
 * a VHT L-SIG control in the bottom pane. The constructor stores the measurement, builds both
 * child controls, and then places them in the panes. Activate, InActivate and DrawResults pass the
 * call on to both children, burst info first. Graphs returns an empty list, because the view has
 * no graphs of its own.
 */
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils.UnitConverter;

using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Utils.UnitConverter.Units;
using Keysight.Ccl.Api.Ccltaskcodeservices;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class AcBurstInfoView : DualHorzResultView, IGraphContainer
	{
		#region Members
		private System.ComponentModel.IContainer components;
        private WlanBurstInfoControl m_WlanBurstInfoControl;
        private AcVHTLSigControl m_VHTLSigCOntrol;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        #endregion

		#region Constructors
        public AcBurstInfoView(IMeasurement parent)
		{
			// The parent must be stored before InitializeComponent runs, because both child
			// controls are constructed with m_ParentMeas. The cast throws if the measurement does
			// not implement IDataContainer.
			m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            InitializeComponent();

            // This runs after InitializeComponent so that both controls already exist when the
            // panes are assigned.
            AssignResultControls();
        }
		#endregion

		#region Private Methods
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(IqPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            this.m_WlanBurstInfoControl = new WlanBurstInfoControl(m_ParentMeas);
            // 
            // m_WlanBurstInfoControl
            // 
            this.m_WlanBurstInfoControl.Caption = "";
            this.m_WlanBurstInfoControl.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_WlanBurstInfoControl.Location = new System.Drawing.Point(0, 0);
            this.m_WlanBurstInfoControl.Name = "Burst Info Control";
            this.m_WlanBurstInfoControl.NextWindowOrder = 1;
            this.m_WlanBurstInfoControl.ResultName = "Burst Info Control";
            this.m_WlanBurstInfoControl.Size = new System.Drawing.Size(750, 302);
            this.m_WlanBurstInfoControl.TabIndex = 0;

            this.m_VHTLSigCOntrol = new AcVHTLSigControl(m_ParentMeas);
            // 
            // m_VHTLSigControl
            // 
            this.m_VHTLSigCOntrol.Caption = "";
            this.m_VHTLSigCOntrol.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_VHTLSigCOntrol.Location = new System.Drawing.Point(0, 0);
            this.m_VHTLSigCOntrol.Name = "VHTLSigControl";
            this.m_VHTLSigCOntrol.NextWindowOrder = 2;
            this.m_VHTLSigCOntrol.ResultName = "VHTLSigControl";
            this.m_VHTLSigCOntrol.Size = new System.Drawing.Size(750, 302);
            this.m_VHTLSigCOntrol.TabIndex = 1;
            // 
            // AcBurstInfoView
            // 
            this.Name = "AcBurstInfoView";
            this.Size = new System.Drawing.Size(882, 440);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        private void AssignResultControls()
        {
            // The top pane gets the burst info and the bottom pane gets the VHT L-SIG table. Only
            // the top control is docked to Fill, and it starts as the current window.
            this.TopResult = this.m_WlanBurstInfoControl;
            this.BottomResult = this.m_VHTLSigCOntrol;
            this.m_WlanBurstInfoControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_VHTLSigCOntrol.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_WlanBurstInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Proportion = Agilent.SA.Application.Controls.DualHorzResultView.WindowProportion.DowsForUpwsPlus1To0;
            this.CurrentWindow = this.m_WlanBurstInfoControl;
        }

        /// <summary>
        /// The base activation runs first. Each child then subscribes to its parameters and
        /// refreshes its markers at once.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            m_WlanBurstInfoControl.ControlActivate();
            m_VHTLSigCOntrol.ControlActivate();
        }

        /// <summary>
        /// Children drop their parameter subscriptions, so no handlers fire while the view is
        /// inactive.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();

            m_WlanBurstInfoControl.ControlInactivate();
            m_VHTLSigCOntrol.ControlInactivate();
        }

        public void DrawResults()
        {
            m_WlanBurstInfoControl.DrawResults();
            m_VHTLSigCOntrol.DrawResults();
        }

        /// <summary>
        /// A new empty list is built on each get, so a caller that changes the list never affects
        /// the view.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                //WLAN Burst Info View has no graphs.  Need to return this member to be compatible with other WLAN result views.  Otherwise get exception.
                ArrayList graphList = new ArrayList();
                return graphList;
            }
        }

        public WlanBurstInfoControl WlanBurstInfoControl
        {
            get
            {
                return m_WlanBurstInfoControl;
            }
        }

        public AcVHTLSigControl VHTLSigControl
        {
            get
            {
                return m_VHTLSigCOntrol;
            }
        }
        #endregion
	}
}
