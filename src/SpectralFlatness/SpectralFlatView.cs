/*
 * Stacks the spectral flatness trace graph above the metrics text view in a two-pane horizontal
 * layout. The measurement constructor builds both children, assigns them to the top and bottom
 * panes, and hands the measurement to each child's Initialize. UpdateResults refreshes both panes,
 * and OfdmGraph exposes the graph that the trace control owns.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    [
        DesignerCategory("")
    ]
    public class SpectralFlatView : DualHorzResultView
    {
        private System.ComponentModel.Container components;
        private SpectralFlatResultControl m_SpectralFlatResultControl;
        private SpectralFlatTextView m_SpectralFlatTextView;
        private SpectralFlatnessMeasurement m_parentMeas;
        private IDataDictionary m_data;

        /// <summary>
        /// Only builds the child controls; neither child is initialized with a measurement here.
        /// </summary>
        public SpectralFlatView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// InitializeComponent has to come before the pane assignments and the Initialize calls,
        /// because it creates both child controls.
        /// </summary>
        public SpectralFlatView(IMeasurement theMeas)
        {
            this.ViewName = NameStringDisplay.ViewName;
            m_parentMeas = theMeas as SpectralFlatnessMeasurement;
            InitializeComponent();

            BottomResult = m_SpectralFlatTextView;
            TopResult = this.m_SpectralFlatResultControl;
            CurrentWindow = m_SpectralFlatResultControl;
            // Pane settings for the text view below the graph; the graph is also made the current
            // window.
            BottomHeight = 500;
            BottomVisible = true;

            m_SpectralFlatResultControl.Initialize(m_parentMeas);
            m_SpectralFlatTextView.Initialize(m_parentMeas);
            InitializeDataObjects();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            m_SpectralFlatResultControl = new SpectralFlatResultControl();
            m_SpectralFlatTextView = new SpectralFlatTextView();
            this.m_SpectralFlatResultControl.Caption = "SpectralFlatness";
            this.m_SpectralFlatResultControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_SpectralFlatResultControl.Location = new System.Drawing.Point(0, 0);
            this.m_SpectralFlatResultControl.Name = NameStringDisplay.AbsTraceView;
            this.m_SpectralFlatResultControl.NextWindowOrder = 1;
            this.m_SpectralFlatResultControl.ResultName = NameStringDisplay.AbsTraceView;
            this.m_SpectralFlatResultControl.Size = new System.Drawing.Size(750, 150);
            this.m_SpectralFlatResultControl.TabIndex = 0;
            // 
            // m_SpectralFlatTextView
            // 
            this.m_SpectralFlatTextView.Caption = "MetricText";
            this.m_SpectralFlatTextView.DesiredSize = new System.Drawing.Size(120, 250);
            this.m_SpectralFlatTextView.Location = new System.Drawing.Point(0, 0);
            this.m_SpectralFlatTextView.Name = NameStringDisplay.TextView;
            this.m_SpectralFlatTextView.NextWindowOrder = 2;
            this.m_SpectralFlatTextView.ResultName = NameStringDisplay.TextView;
            this.m_SpectralFlatTextView.Size = new System.Drawing.Size(750, 302);
            this.m_SpectralFlatTextView.TabIndex = 2;
            // 
            // SpectralFlatView
            // 
            this.Name = NameStringDisplay.ViewName;
        }
        #endregion

        private void InitializeDataObjects()
        {
            var meas = m_parentMeas as IDataContainer;
            m_data = meas.DataDictionary;
        }

        /// <summary>
        /// Refreshes the graph first, then the metrics text.
        /// </summary>
        public void UpdateResults()
        {
            m_SpectralFlatResultControl.UpdateResults();
            m_SpectralFlatTextView.UpdateResults();
        }

        public Agilent.SA.Graph.IqErrorVsSymbolGraph OfdmGraph
        {
            get { return m_SpectralFlatResultControl.OFDMGraph; }
        }
    }
}
