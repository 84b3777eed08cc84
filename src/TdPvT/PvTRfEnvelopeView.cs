/*
 * Builds a two-pane results view for the power-versus-time measurement, with an RF envelope graph
 * in the upper pane and a numeric results table in the lower pane. The measurement constructor
 * first runs designer setup, which creates both pane hosts and restores their docking layout from
 * resources. It then creates the two child controls, docks them into the hosts, registers the
 * hosts as windows and hands the measurement to each child. After that, the public methods pass
 * result updates, marker updates and resource release on to the children, and two properties
 * expose the display objects they hold.
 */
namespace Agilent.SA.Measurements.TdPvT
{
   using Agilent.SA.Application;
   using Agilent.SA.Application.Controls;
   using Agilent.SA.Graph;
   using System.ComponentModel;
   using System.Diagnostics.CodeAnalysis;
   using System.Drawing;
   using System.Resources;
   using System.Windows.Forms;
   
   /// <summary>
   /// Summary description for the View object
   /// </summary>
   [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
       "SA1402:FileMayOnlyContainASingleClass",
       Justification = "This file has to know about the associated .Designer.cs file.")]

   [DesignerCategory("")]
   public class PvTRfEnvelopeView : ResultsView
   {
      [SuppressMessage("Microsoft.Performance", "CA1804", Justification = "A dispose method")]
      private Container components;

      /// <summary>
      /// Result Control For TopWindow
      /// </summary>
      private ResultControl _topView;

      /// <summary>
      /// Result Control For BottomWindow
      /// </summary>
      private ResultControl _bottomView;

      private System.Windows.Forms.Control _topResult;
      private System.Windows.Forms.Control _bottomResult;
      private PvTRfEnvelopeGraphControl m_rfEnvelopeTraceResult;        
      private PvTNumericResultControl   m_rfEnvelopeTextResult;  
      private TdscdmaPvTMeasurement     m_parentMeas;
        
      /// <summary>
      /// Initializes a new instance of the <see cref="PvTRfEnvelopeView" /> class
      /// </summary>
      public PvTRfEnvelopeView()
      {
          // This constructor only runs designer setup, so the child controls and window
          // registration exist only after the measurement constructor runs.
          InitializeComponent();
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PvTRfEnvelopeView" /> class for a measurement.
      /// </summary>
      /// <param name="theMeas">Details</param>
      /// <param name="eventConnectionMgr">Details</param>
      public PvTRfEnvelopeView(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
      {
         _viewName = "PVT_RfEnvelopeView";
         // The cast yields null when the measurement is of another type, and that null is passed
         // on to both child controls.
         m_parentMeas = theMeas as TdscdmaPvTMeasurement;

         // Designer setup must come first because AddControls fills _topView and _bottomView,
         // which are created there.
         InitializeComponent();
         AddControls(eventConnectionMgr);

         // Add the two windows for the view
         AddWindow(_topView);
         AddWindow(_bottomView);
         // The graph pane starts as the current window.
         CurrentWindow = _topView;
         // This runs after AddControls because the child controls are only created there.
         m_rfEnvelopeTraceResult.Initialize(m_parentMeas);
         m_rfEnvelopeTextResult.Initialize(m_parentMeas);
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">dispose or not</param>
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
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.Resources.ResourceManager resources =
             new System.Resources.ResourceManager(typeof(PvTRfEnvelopeView));
         
         this._topView = new ResultControl();
         this._bottomView = new ResultControl();

         System.ComponentModel.ISupportInitialize iSupportInitialize =
             (System.ComponentModel.ISupportInitialize)_dockingManager;

         iSupportInitialize.BeginInit();

         this._dockingManager.DockLayoutStream
             = (System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream"));

         this._dockingManager.SetDockLabel(this._topView, "_topView");
         this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");

         this._topView.Caption = string.Empty;
         this._topView.DefaultGraph = null;
         this._topView.DefaultMetrics = null;
         this._topView.DesiredSize = new System.Drawing.Size(120, 232);
         this._dockingManager.SetEnableDocking(_topView, true);
         this._topView.Location = new System.Drawing.Point(1, 21);
         this._topView.Name = "_topView";
         this._topView.NextWindowOrder = 1;
         this._topView.ResultName = "_topView";
         this._topView.Size = new System.Drawing.Size(894, 373);
         this._topView.TabIndex = 0;

         this._bottomView.Caption = string.Empty;
         this._bottomView.DefaultGraph = null;
         this._bottomView.DefaultMetrics = null;
         this._bottomView.DesiredSize = new System.Drawing.Size(120, 232);
         this._dockingManager.SetEnableDocking(_bottomView, true);
         this._bottomView.Location = new System.Drawing.Point(1, 21);
         this._bottomView.Name = "_bottomView";
         this._bottomView.NextWindowOrder = 2;
         this._bottomView.ResultName = "_bottomView";
         this._bottomView.Size = new System.Drawing.Size(894, 211);
         this._bottomView.TabIndex = 1;

         this.Name = "PvTRfEnvelopeView";
         this.Size = new Size(896, 632);
         
         iSupportInitialize.EndInit();
      }
      #endregion
      
      /// <summary>
      /// Add child controls
      /// </summary>
      /// <param name="eventConnectionMgr">Details</param>
      private void AddControls(EventConnectionManager eventConnectionMgr)
      {
         m_rfEnvelopeTraceResult = new PvTRfEnvelopeGraphControl(m_parentMeas, eventConnectionMgr);
         m_rfEnvelopeTextResult  = new PvTNumericResultControl(eventConnectionMgr);
         
         // Layout is suspended while the host is cleared and filled, so it lays itself out once at
         // ResumeLayout rather than after each change.
         SuspendLayout();
         _topResult = m_rfEnvelopeTraceResult;
         _topView.Clear();
         _topResult.Dock = DockStyle.Fill;
         _topView.Controls.Add(_topResult);
         ResumeLayout();
         // The host takes a default graph only when the docked child is itself a ResultControl;
         // otherwise it keeps the null set in designer setup.
         var hostedControl = _topResult as ResultControl;
         if (hostedControl != null)
         {
            _topView.DefaultGraph = hostedControl.DefaultGraph;
         }
         
         SuspendLayout();
         _bottomResult = m_rfEnvelopeTextResult;
         _bottomView.Clear();
         _bottomResult.Dock = DockStyle.Fill;
         _bottomView.Controls.Add(_bottomResult);
         ResumeLayout();
         hostedControl = _bottomResult as ResultControl;
         if (hostedControl != null)
         {
          // Same pattern as the top pane, but here the host takes the child's default metrics
          // instead of a graph.
          _bottomView.DefaultMetrics = hostedControl.DefaultMetrics;
         }
      }

      public void UpdateResults()
      {
         // Both panes are refreshed with new results, while UpdateMarkers below touches only the
         // graph, since markers live on the trace.
         m_rfEnvelopeTraceResult.UpdateResults();
         m_rfEnvelopeTextResult.UpdateResults();
      }

      public void UpdateMarkers()
      {
         m_rfEnvelopeTraceResult.UpdateMarkers();
      }

      public void ReleaseResources()
      {
         m_rfEnvelopeTraceResult.ReleaseResources();
      }

      public PvTRFEnvelopeGraphTDSCDMA RfEnvelopeGraph
      {
         get
         {
            return m_rfEnvelopeTraceResult.RfEnvelopeTraceGraph;
         }
      }

      public PvTNumericResultDisplayTDSCDMA PvTNumericResultWindow
      {
         get
         {
            return m_rfEnvelopeTextResult.PvTNumericResultWindow;
         }
      }
   }   
}
