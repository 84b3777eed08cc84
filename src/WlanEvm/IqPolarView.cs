/*
 * Shows WLAN I/Q polar results as a numeric panel on the left and a polar graph on the right, with
 * the radio standard from the parent measurement's data dictionary choosing which of two numeric
 * controls fills the left pane. All three result controls are built once at construction. Activate
 * activates them, subscribes to radio standard changes and applies the current standard at once,
 * and InActivate undoes both steps. DrawResults redraws the graph and only the numeric control
 * that matches the current standard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for IqPolarView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IqPolarView : DualVerticalResultsView, IGraphContainer
    {
        private System.ComponentModel.IContainer components = null;

        private IqPolarNumericResult m_iqPolarNumericResult;
        private IqPolarNumericResultDSSS m_iqPolarNumericResultDsss;

        private IqPolarGraphResult m_iqPolarGraphResult;

        private IMeasurement m_parentMeas = null;
        private IDataDictionary m_data = null;

        private IEnumParameter m_radioStd = null;

        public IqPolarView(IMeasurement parent)
        {
            m_parentMeas = parent;
            // The parent must implement IDataContainer or this cast throws; the radio standard
            // parameter read next drives which numeric control is shown.
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");

            InitializeComponent();
            AssignResultControls();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method
        /// in the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqPolarView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this._dockingManager.SetEnableDocking(this._leftView, true);
			this._leftView.Name = "_leftView";
			this._leftView.Size = new System.Drawing.Size(264, 686);
			this._dockingManager.SetEnableDocking(this._rightView, true);
			this._rightView.Name = "_rightView";
			this._rightView.Size = new System.Drawing.Size(568, 686);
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
			this.Name = "IqMeasuredPolarView";
			this.Size = new System.Drawing.Size(888, 688);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        private void AssignResultControls()
        {
            m_iqPolarNumericResult = new IqPolarNumericResult(m_parentMeas);
            m_iqPolarNumericResultDsss = new IqPolarNumericResultDSSS(m_parentMeas);
            // The DSSS numeric control is created here but not placed in a pane; only
            // RadioStdValueChanged puts it on the left.
            m_iqPolarGraphResult = new IqPolarGraphResult(m_parentMeas, this, "IQPolarV", "I/Q Measured Polar Graph", false);

            this.LeftResult  = m_iqPolarNumericResult;
            this.RightResult = m_iqPolarGraphResult;

            m_iqPolarNumericResult.BackColor = System.Drawing.SystemColors.ControlText;
            m_iqPolarNumericResultDsss.BackColor = System.Drawing.SystemColors.ControlText;
            m_iqPolarGraphResult.BackColor = System.Drawing.Color.White;

            // Only the default numeric control is given Fill here; the DSSS control gets Fill when
            // it is swapped in.
            this.m_iqPolarNumericResult.Dock = System.Windows.Forms.DockStyle.Fill;

            // The graph starts as the current window whichever numeric control ends up on the
            // left.
            this.CurrentWindow = (IResultControl)m_iqPolarGraphResult;
        }
        
        protected override void Activate()
        {
            base.Activate();

            m_iqPolarGraphResult.ControlActivate();
            m_iqPolarNumericResult.ControlActivate();
            m_iqPolarNumericResultDsss.ControlActivate();

            // The handler is also called directly with null arguments, so the pane and scale match
            // the current standard before any change event fires.
            EventConnectionManager.Add(m_radioStd, new System.EventHandler(RadioStdValueChanged));
            RadioStdValueChanged(null, null);
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_iqPolarGraphResult.ControlInactivate();
            m_iqPolarNumericResult.ControlInactivate();
            m_iqPolarNumericResultDsss.ControlInactivate();

            // Dropping the subscription on deactivation means an inactive view ignores standard
            // changes until Activate resubscribes and resyncs.
            EventConnectionManager.Remove(m_radioStd);
        }

        public void DrawResults()
        {
            m_iqPolarGraphResult.DrawResults();

            // Both numeric controls stay active, but only the one matching the standard is
            // redrawn, mirroring the pane choice made in RadioStdValueChanged.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dsss)
                m_iqPolarNumericResultDsss.DrawResults();
            else
                m_iqPolarNumericResult.DrawResults();
        }

        void RadioStdValueChanged(object sender, EventArgs e)
        {
            // The pane swap and scale change are posted through SafeBeginInvoke to run on this
            // control's UI thread, since the parameter event may be raised from another thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    if (m_radioStd == null)
                        return;

                    // DSSS shows its own numeric control and sets the graph's Y scale to dBm per
                    // MHz; every other standard restores the default control and a dBm scale.
                    if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dsss)
                    {
                        this.LeftResult = m_iqPolarNumericResultDsss;
                        this.m_iqPolarNumericResultDsss.Dock = System.Windows.Forms.DockStyle.Fill;
                        ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_iqPolarGraphResult.PolarGraph).CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.dBmPerMHz;
                    }
                    else
                    {
                        this.LeftResult = m_iqPolarNumericResult;
                        ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_iqPolarGraphResult.PolarGraph).CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.dBm;
                    }

                }));
        }

        #region IGraphContainer members

        /// <summary>
        /// A new empty list is built on every read, so this view reports no graphs through
        /// IGraphContainer.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList graphs = new ArrayList();
                return graphs;
            }
        }

        #endregion

        #region internal properties

        public IqPolarGraphResult PolarGraphResultControl
        {
            get { return m_iqPolarGraphResult; }
        }

        public IqPolarNumericResult PolarNumericResultControl
        {
            get { return m_iqPolarNumericResult; }
        }
        #endregion
    }
}
