/*
 * Builds a four-pane I/Q error view for the digital CATV EVM measurement. The constructor creates
 * EVM, magnitude-error, phase-error and metrics controls, each bound to the same parent
 * measurement, and places them in the base quad layout's corner slots. Activation and inactivation
 * reach all four controls after the base class handles them, and DrawResults tells each control
 * that new results are available. The graph accessors and the Graphs list expose only the three
 * graph controls, while the metrics pane is reached only through the layout. WindowFocus converts
 * the base class's selected pane number into the window type enum.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Graph.DrawEngine;
using System.Collections;
using System.Windows.Forms;
using Agilent.Common;
using Agilent.SA.LogUtil;
using Agilent.SA.Types;
using Agilent.SA.Physics;
using Agilent.SA.Data;
using Agilent.SA.Vsa.LTE;
using Agilent.SA.Application.ObjectModel;
using Agilent.SA.Application.Presentation;
using Agilent.SA.Application.Presentation.Framework;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Framework;
using Agilent.SA.Application.Controls;
using Instr = Agilent.SA.Instrument;
using Syncfusion.Windows.Forms.Tools; 
using Syncfusion.Windows.Forms;
using Meas = Agilent.SA.Measurements.DigitalCATVEvmMeasurement;
using MeasCommon = Agilent.SA.Measurements.DigitalCATVEvmMeasurementCommon;
using Agilent.SA.Instrument.Shared;


namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class IqErrorQuadView : QuadResultsView
    {
        /// <summary>
        /// Parent measurement shared by all four result controls; the view keeps no other
        /// measurement state of its own.
        /// </summary>
        private DigitalCATVEvmMeasurement m_ParentMeas;

        /// <summary>
        /// Container created by InitializeComponent and disposed in Dispose only when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // evm result control
        private MagErrorResultControl m_MagErrorResultControl;        
        private PhaseErrorResultControl m_PhaseErrorResultControl;
        private EvmResultControl m_EvmResultControl;
        private QuadViewResultMetrics m_ResultMetricsControl;




        public IqErrorQuadView(DigitalCATVEvmMeasurement parent)
        {
            // Stored before AssignResultControls runs, because each result control is constructed
            // with this reference; reversing the order would hand them null.
            m_ParentMeas = parent;
            InitializeComponent();

            AssignResultControls();

            this.Name = "I/Q Error Quad View";
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on explicit disposal, while base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Extensibility control implementation overrides

        /// <summary>
        /// Base activation runs first, then the four controls are activated in the same order that
        /// InActivate later uses.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            
            m_EvmResultControl.ControlActivate();
            m_MagErrorResultControl.ControlActivate();
            m_PhaseErrorResultControl.ControlActivate();
            m_ResultMetricsControl.ControlActivate();

        }

        /// <summary>
        /// Mirrors Activate: base inactivation first, then the four controls in the same order.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();

            m_EvmResultControl.ControlInactivate();
            m_MagErrorResultControl.ControlInactivate();
            m_PhaseErrorResultControl.ControlInactivate();
            m_ResultMetricsControl.ControlInactivate();
        }

        #endregion Extensibility control implementation overrides

        #region component designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion component designer generated code

        private void AssignResultControls()
        {
            // view UIs

            m_EvmResultControl = new EvmResultControl(m_ParentMeas);
            m_MagErrorResultControl = new MagErrorResultControl(m_ParentMeas);
            m_PhaseErrorResultControl = new PhaseErrorResultControl(m_ParentMeas);
            m_ResultMetricsControl = new QuadViewResultMetrics(m_ParentMeas);

            LeftTopResult = m_EvmResultControl;
            RightTopResult = m_MagErrorResultControl;
            LeftBottomResult = m_PhaseErrorResultControl;
            RightBottomResult = m_ResultMetricsControl;           
   
            // Set only after all four slots are filled, so the current window is one of the placed
            // controls.
            this.CurrentWindow = m_EvmResultControl;            
        }
        /// <summary>
        /// Call this function to update all graph resuls in this view
        /// </summary>
        public void DrawResults()
        {
            // call result controls on results updated

            // evm
            m_EvmResultControl.OnResultsUpdated();
            // mag
            m_MagErrorResultControl.OnResultsUpdated();
            // phase
            m_PhaseErrorResultControl.OnResultsUpdated();
            // metrics
            m_ResultMetricsControl.OnResultsUpdated();

        }

        #region Event forwarding

        /// <summary>
        /// Raises the <see cref="E:LostFocus"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {           
            base.OnLostFocus(e);
        }        

        /// <summary>
        /// Raises the <see cref="E:GotFocus"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
        }


        #endregion Event forwarding 

        /// <summary>
        /// Builds a new list on each read, holding the default graphs in EVM, magnitude, phase
        /// order; the metrics control has no entry.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList graphs = new ArrayList();
                graphs.Add(m_EvmResultControl.DefaultGraph);
                graphs.Add(m_MagErrorResultControl.DefaultGraph);
                graphs.Add(m_PhaseErrorResultControl.DefaultGraph);
  
                return graphs;
            }
        }      

        /// <summary>
        /// Example: SelectedWindow 1 yields enum value 0 and SelectedWindow 4 yields 3; the cast
        /// does no range check, so a SelectedWindow of 0 would give -1.
        /// </summary>
        public IqErrorQuadWindowTypeEnum WindowFocus
        {
            get
            {
                // selected window is 1-based, window type is 0-based
                return (IqErrorQuadWindowTypeEnum) (SelectedWindow - 1);
            }
        }

        public MagErrorResultControl MagErrorGraphControl
        {
            get { return m_MagErrorResultControl; }
        }

        public PhaseErrorResultControl PhaseErrorGraphControl
        {
            get { return m_PhaseErrorResultControl; }
        }       

        public EvmResultControl EVMGraphControl
        {
            get { return m_EvmResultControl;  }
        }

        #region Resouce managements
        public void PrepareResources()
        {
        }
        /// <summary>
        /// Only the three graph controls are asked to release resources, in the same order as
        /// Graphs.
        /// </summary>
        public void ReleaseResources()
        {
            // release resources in sub views
            m_EvmResultControl.ReleaseResources();
            m_MagErrorResultControl.ReleaseResources();
            m_PhaseErrorResultControl.ReleaseResources();
        }
        #endregion Resouce managements
    }
}
