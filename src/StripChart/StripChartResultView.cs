using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Presentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Vsa;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Summary description for ResultView.
    /// </summary>
    [DesignerCategory("")]
    public class StripChartResultView : ResultsView
    {
        // Attribute
        private StripChartMeasurement m_schMeas;
        private StripChartResultControl m_schResultControl;
        private IDataDictionary m_data;

        /// <summary>
        /// Constructor
        /// </summary>
        public StripChartResultView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Construcotr
        /// </summary>
        /// <param name="theMeas">StripChart measurement object</param>
        /// <param name="manager">Event connection manager object</param>
        public StripChartResultView(IMeasurement theMeas, EventConnectionManager manager)
        {
            // Both constructors must call InitializeComponent first so the docking manager and
            // size are set before any child control is added.
            InitializeComponent();

            ViewName = "StripChartResultView";
            // The cast throws InvalidCastException unless theMeas is a StripChartMeasurement, and
            // the data dictionary is read from that same object.
            m_schMeas = (StripChartMeasurement)theMeas;
            m_data = ((IDataContainer)m_schMeas).DataDictionary;

            //create view control
            m_schResultControl = new StripChartResultControl(m_data, m_schMeas);
            Controls.Add(m_schResultControl);
            // Fill docking makes the result control take up the whole view, so the view's size
            // decides the chart area.
            m_schResultControl.Dock = DockStyle.Fill;
            // The control must be registered with AddWindow before it is made CurrentWindow.
            AddWindow(m_schResultControl);
            // CurrentWindow retains the focus of the ResultsView, and governs which 
            // aspects of the GUI get updated / controlled.
            CurrentWindow = m_schResultControl;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StripChartResultView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // StripChartResultView
            // 
            this.Name = "StripChartResultView";
            this.Size = new System.Drawing.Size(680, 392);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #region "Other methods used by StripChart"
        /// <summary>
        /// This function is used to notify the result view to update plot and annotation.
        /// </summary>
        public void UpdateResults()
        {
            // The update that runs inside the lock reads measurement data while no other holder of
            // SyncRoot can change it.
            lock (m_schMeas.SyncRoot)
            {
                //update the plot window
                StripChartResultControl.UpdateResults();
            }
        }

        public void ReleaseResources()
        {
            StripChartResultControl.ReleaseResources();
        }

        public void PrepareResources()
        {
            StripChartResultControl.PrepareResources();
        }

        #endregion


        #region "Properties"
        public StripChartResultControl StripChartResultControl
        {
            get { return m_schResultControl; }
        }

        public StripChartGraph StripChartGraph
        {
            // This returns the graph owned by the result control, so it is null until the
            // two-argument constructor has run.
            get { return m_schResultControl.m_schGraph; }
        }

        /// <summary>
        /// Screen annotation visible.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            // The value is only passed on to the result control, and the property has no getter.
            set { m_schResultControl.ScreenAnnotationVisible = value; }
        }
        #endregion
    }
}
