/*
 * Hosts a ChpSpecMaskResultDisplay that fills a 528 by 400 control with a black background and
 * fixed text colours. The display is registered as the control's default metrics after
 * InitializeComponent creates it and is exposed read-only.
 */
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.Metrics;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;

namespace Agilent.SA.Measurements.ChannelPower 
{
   // This class defines the result display for the DTMB spectrum mask measurement.

   public class DTMBChpSpecMaskResultControl : Agilent.SA.Application.Controls.ResultControl
   {
      private Agilent.SA.Graph.ChannelPower.ChpSpecMaskResultDisplay m_DTMBChpSpecMaskResultMetrics;

      private System.ComponentModel.Container components = null;

      /// <summary>
      /// InitializeComponent must run first, because it creates the display that DefaultMetrics is
      /// set to.
      /// </summary>
      public DTMBChpSpecMaskResultControl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

          // Set the metris to the chpresult graph
          DefaultMetrics = m_DTMBChpSpecMaskResultMetrics;
      }

      protected override void Dispose( bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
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
          m_DTMBChpSpecMaskResultMetrics = new ChpSpecMaskResultDisplay();
         this.SuspendLayout();
          // 
          // m_DTMBChpSpecMaskResultMetrics
          // 
          this.m_DTMBChpSpecMaskResultMetrics.BackColor = System.Drawing.Color.Black;
          this.m_DTMBChpSpecMaskResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
          this.m_DTMBChpSpecMaskResultMetrics.Location = new System.Drawing.Point(0, 0);
          this.m_DTMBChpSpecMaskResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
          this.m_DTMBChpSpecMaskResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
          this.m_DTMBChpSpecMaskResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
          this.m_DTMBChpSpecMaskResultMetrics.MetricsTextColor = System.Drawing.Color.White;
          this.m_DTMBChpSpecMaskResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
          this.m_DTMBChpSpecMaskResultMetrics.Name = "m_ChpSpecMaskResultMetrics";
          this.m_DTMBChpSpecMaskResultMetrics.Size = new System.Drawing.Size(528, 400);
          this.m_DTMBChpSpecMaskResultMetrics.TabIndex = 0;
          // 
          // DTMBChpSpecMaskResultControl
          // 
          this.Controls.Add(this.m_DTMBChpSpecMaskResultMetrics);
          this.Name = "DTMBChpSpecMaskResultControl";
          this.Size = new System.Drawing.Size(528, 400);
          this.ResumeLayout(false);

      }
      #endregion

      /// <summary>
      /// Returns the same instance that was registered as default metrics and added as the child
      /// control.
      /// </summary>
      public ChpSpecMaskResultDisplay DTMBSpecMaskResultMetrics
      {
          get 
          {
              return this.m_DTMBChpSpecMaskResultMetrics;
          }
      }
   }
}
