/*
 * Sets up a trace display on DisplayBase whose constructor only turns annotations off, sets a
 * single empty data and grid string, clears the changed flag and sizes it 405 by 311.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.EtcTiming.ResultControls
{
	[DesignerCategory("")]
	public class EtcTimingTraceGraph : Agilent.SA.Graph.DisplayBase
	{
		#region Construction

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// EtcTimingTraceGraph
			// 
			this.AnnotationOn = false;
			this.DataAsStrings = new string[] {
        ""};
			this.GridText = new string[] {
        ""};
			this.IsChanged = false;
			this.Name = "EtcTimingTraceGraph";
			this.Size = new System.Drawing.Size(405, 311);
			this.ResumeLayout(false);
		}

		//----------------------------------------------------------------------
		public EtcTimingTraceGraph()
		{
			InitializeComponent();
		}
		#endregion // Construction
	}
}
