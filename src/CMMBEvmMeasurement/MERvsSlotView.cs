/*
 * Wraps result controls in docking results views: MERvsSlotView hosts one MERvsSlotResult and
 * NumericResultView hosts one SummaryResultMetrics. Each view adds its single control as a window,
 * makes it current, and forwards Activate, InActivate and DrawResults to it, so the child's
 * listeners stay attached only while the view is active. The dock layout of each view is loaded
 * from a resource stream.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Commands;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
   /// <summary>
   /// Displays MER vs Slot in a metrics box
   /// </summary>
   [DesignerCategory("")]
   public class MERvsSlotView : Agilent.SA.Application.Controls.ResultsView
   {
      private System.ComponentModel.IContainer components;
      private MERvsSlotResult m_MERvsSlotResult;
      private IMeasurement m_ParentMeas;
      private CMMBEvmViewContainer m_ParentDisplay;

      public MERvsSlotView(IMeasurement parent, CMMBEvmViewContainer display)
      {
         
         // The parent and display are stored before InitializeComponent because it passes them to
         // the MERvsSlotResult constructor; in the reverse order that constructor would receive
         // nulls.
         m_ParentMeas = parent;
         m_ParentDisplay = display;
         InitializeComponent();

         AddWindow(m_MERvsSlotResult);
         CurrentWindow = m_MERvsSlotResult;
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MERvsSlotView));
         m_MERvsSlotResult = new MERvsSlotResult(m_ParentMeas, m_ParentDisplay);
         ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
         // 
         // _dockingManager
         // 
         this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
         this._dockingManager.SetDockLabel(this.m_MERvsSlotResult, "MERvsSlotView");
         // 
         // m_MERvsSlotResult
         // 
         this.m_MERvsSlotResult.BackColor = System.Drawing.SystemColors.ControlText;
         this.m_MERvsSlotResult.Location = new System.Drawing.Point(-3, -3);
         this.m_MERvsSlotResult.Name = "m_MERvsSlotResult";
         this.m_MERvsSlotResult.TabIndex = 0;
         this.m_MERvsSlotResult.Dock = DockStyle.Fill;

         // 
         // MERvsSlotView
         // 
         this.Controls.Add(this.m_MERvsSlotResult);
         this.Name = "MERvsSlotView";
         this.Size = new System.Drawing.Size(888, 688);

         ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion

      #region activate and inactivate
      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );

      }

      /// <summary>
      /// Base activation runs first, then the result control subscribes to DirtyMarker; InActivate
      /// mirrors this, so each activation's subscription is removed again.
      /// </summary>
      protected override void Activate()
      {
         base.Activate();
         m_MERvsSlotResult.ControlActivate();
      }

      protected override void InActivate()
      {
         base.InActivate();
         m_MERvsSlotResult.ControlInactivate();
      }

      /// <summary>
      /// Redraw entry point; the whole refresh is carried out in MERvsSlotResult.DrawResults.
      /// </summary>
      public void DrawResults()
      {
         m_MERvsSlotResult.DrawResults();
      }

      #endregion
   }

   [DesignerCategory("")]
   public class NumericResultView : Agilent.SA.Application.Controls.ResultsView
   {
      private System.ComponentModel.IContainer components;
      private SummaryResultMetrics m_ResultMetricsSummary;
      private IMeasurement m_ParentMeas;
      private CMMBEvmViewContainer m_ParentDisplay;

      public NumericResultView(IMeasurement parent, CMMBEvmViewContainer display)
      {
         
         // Same ordering rule as MERvsSlotView: store the fields first, since InitializeComponent
         // constructs SummaryResultMetrics from them.
         m_ParentMeas = parent;
         m_ParentDisplay = display;
         InitializeComponent();

         AddWindow(m_ResultMetricsSummary);
         CurrentWindow = m_ResultMetricsSummary;
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NumericResultView));
         m_ResultMetricsSummary = new SummaryResultMetrics(m_ParentMeas, m_ParentDisplay);
         ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
         // 
         // _dockingManager
         // 
         this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
         this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary, "EVMResultMetricsSummary");
         // 
         // m_ResultMetricsSummary
         // 
         this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
         this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
         this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
         this.m_ResultMetricsSummary.TabIndex = 0;
         this.m_ResultMetricsSummary.Dock = DockStyle.Fill;
         // 
         // NumericResultView
         // 
         this.Controls.Add(this.m_ResultMetricsSummary);
         this.Name = "EVMResultMetricsSummaryView";
         this.Size = new System.Drawing.Size(888, 688);

         ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion

      #region activate and inactivate
      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );

      }
      protected override void Activate()
      {
         base.Activate();
         m_ResultMetricsSummary.ControlActivate();


      }

      protected override void InActivate()
      {
         base.InActivate();
         m_ResultMetricsSummary.ControlInactivate();

      }


      public void DrawResults()
      {
         m_ResultMetricsSummary.DrawResults();
      }

      #endregion
   }

}
