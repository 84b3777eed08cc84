/*
 * Shows a two-pane result page with an unused-tone-error graph control in the top pane and a
 * metric-table control in the bottom pane. Both controls are built from the parent measurement's
 * data dictionary. The constructor stores the dictionary, creates both controls in
 * InitializeComponent, and only then places them into the split view in AssignResultControls.
 * Activation, deactivation and DrawResults are passed on to both child controls, graph first and
 * metric table second. WindowFocus turns the base view's one-based selected window into the
 * zero-based WindowTypeEnum.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasDataDictionary;
using Agilent.SA.Application;
using Agilent.SA.Display.SmartTrace;
using Agilent.SA.Graph;
using Agilent.SA.Vsa.UI.ObjectModel;
using Agilent.Vsa.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for AxUnusedToneErrorView.
    /// </summary>
    [DesignerCategory("")]
    public class AxUnusedToneErrorView : DualHorzResultView,
        IGraphContainer
    {

        #region Variables
        private IContainer components;
        private UnusedToneErrorGraphControl m_UnusedToneErrorGraphControl;
        private UnusedToneErrorMetricControl m_UnusedToneErrorMetricControl;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
     
        #endregion

        /// <summary>
        /// Constructor 
        /// Create a description for the result page of this 
        /// measurement
        /// </summary>
        /// <param name="parent">The parent measurement</param>
        public AxUnusedToneErrorView(IMeasurement parent)
        {
            // Custom constructor code
            m_ParentMeas = parent;
            // The parent and dictionary must be stored before InitializeComponent, because it
            // passes both to the child control constructors; the cast throws InvalidCastException
            // if the parent does not implement IDataContainer.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
        

            // Required for Win Forms Designer support
            InitializeComponent();
            //Must happen AFTER InitializeComponent
            AssignResultControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// Customer should NOT modify.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the managed path releases the designer container, while base.Dispose runs in
            // both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// NextWindowOrder 1 and 2 and TabIndex 0 and 1 put the graph ahead of the metric table;
        /// the docking manager's BeginInit and EndInit bracket all property setup.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AxUnusedToneErrorView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            // 
            // m_UnusedToneErrorGraphControl
            // 
            this.m_UnusedToneErrorGraphControl = new UnusedToneErrorGraphControl(m_data, m_ParentMeas);
            this.m_UnusedToneErrorGraphControl.Caption = "";
            this.m_UnusedToneErrorGraphControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_UnusedToneErrorGraphControl.Location = new System.Drawing.Point(1, 21);
            this.m_UnusedToneErrorGraphControl.Name = "Unused Tone Error Trace Control";
            this.m_UnusedToneErrorGraphControl.NextWindowOrder = 1;
            this.m_UnusedToneErrorGraphControl.ResultName = "Unused Tone Error Trace Control";
            this.m_UnusedToneErrorGraphControl.Size = new System.Drawing.Size(854, 189);
            this.m_UnusedToneErrorGraphControl.TabIndex = 0;


            this.m_UnusedToneErrorMetricControl = new UnusedToneErrorMetricControl(m_data, m_ParentMeas);
            this.m_UnusedToneErrorMetricControl.Caption = "";
            this.m_UnusedToneErrorMetricControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_UnusedToneErrorMetricControl.Location = new System.Drawing.Point(1, 21);
            this.m_UnusedToneErrorMetricControl.Name = "Unused ToneError Metric Control";
            this.m_UnusedToneErrorMetricControl.NextWindowOrder = 2;
            this.m_UnusedToneErrorMetricControl.ResultName = "Unused Tone Error Metric Control";
            this.m_UnusedToneErrorMetricControl.Size = new System.Drawing.Size(854, 188);
            this.m_UnusedToneErrorMetricControl.TabIndex = 1;




            // 
            // AxUnusedToneErrorView
            // 

            this.Name = "AxUnusedToneErrorView";
            this.Size = new System.Drawing.Size(882, 440);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        /// <summary>
        /// The graph goes into the top slot and the metric table into the bottom one, split half
        /// and half, and the graph starts as the current window; only the graph is docked to fill
        /// its pane.
        /// </summary>
        private void AssignResultControls()
        {
            this.TopResult = m_UnusedToneErrorGraphControl;
            this.BottomResult = m_UnusedToneErrorMetricControl ;

            // ensure that the background colors are set the same for each control
            m_UnusedToneErrorGraphControl.BackColor = System.Drawing.SystemColors.ControlText;
            m_UnusedToneErrorMetricControl.BackColor = System.Drawing.SystemColors.ControlText;

            // draw properly for splitview resizing
            m_UnusedToneErrorGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Proportion = DualHorzResultView.WindowProportion.Fifty_Half;
            this.CurrentWindow = m_UnusedToneErrorGraphControl;
        }

        /// <summary>
        /// The base view activates first; the metric control's ControlActivate then attaches its
        /// dirty-marker handler, so that handler is live only while this view is active.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_UnusedToneErrorGraphControl.ControlActivate();
            m_UnusedToneErrorMetricControl.ControlActivate();

        }

        /// <summary>
        /// Mirrors Activate, and the metric control detaches the handler that Activate attached.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_UnusedToneErrorGraphControl.ControlInactivate();
            m_UnusedToneErrorMetricControl.ControlInactivate();

        }

        /// <summary>
        /// It is time to fill the data
        /// </summary>
        public void DrawResults()
        {
            m_UnusedToneErrorGraphControl.DrawResults();
            m_UnusedToneErrorMetricControl.DrawResults();
        }

        #region IGraphContainer Implementation

        /// <summary>
        /// Expose the GUI graphs to the outside world.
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

        /// <summary>
        /// Gets the UnusedToneErrorGraphControl
        /// </summary>
        public UnusedToneErrorGraphControl UnusedToneErrorGraphControl
        {
            get { return m_UnusedToneErrorGraphControl; }
        }

        /// <summary>
        /// Gets the UnusedToneErrorMetricControl
        /// </summary>
        public UnusedToneErrorMetricControl UnusedToneErrorMetricControl
        {
            get { return m_UnusedToneErrorMetricControl; }
        }

        /// <summary>
        /// Gets the WindowFocus
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            // SelectedWindow 1 maps to Graph (0) and 2 maps to Metirc (1).
            get
            {
                // SelectedWindow is one-based so subtract one
                return (WindowTypeEnum)(this.SelectedWindow - 1);
            }
        }

        /// <summary>
        /// Values match the zero-based order of the panes, which WindowFocus relies on when it
        /// casts.
        /// </summary>
        public enum WindowTypeEnum
        {
            Graph = 0,
            Metirc = 1
        }


    }
}
