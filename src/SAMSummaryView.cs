using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Annotations;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utilities;
using Agilent.SA.Data;
using Agilent.SA.Data.Trace;
using Agilent.SA.FrameworkCore;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

///////////////////////////////////////////////////////////////
// Class for MeasPresentation project
// The SAM Summary View is the main view for displaying the SAMSummaryResultControl
namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Displays the ResultControl that contains the SAMSummaryGraph
	/// </summary>
	[DesignerCategory("")]	// so that Form.Design doesn't create a default designer for us
	public class SAMSummaryView : ResultsView
	{
		#region Designer generated code

		/// <summary>
		///   Creates the view and its summary result control.
		/// </summary>
		public SAMSummaryView(IDataDictionary data, SAMManager manager)
		{
			// Builds the single summary result control and makes it both the registered window and
			// the current one.
			InitializeComponent();

			// create a ResultControl object
			m_samSummaryResultControl = new SAMSummaryResultControl(data, manager);

			// add to collection
			this.Controls.Add(m_samSummaryResultControl);
			m_samSummaryResultControl.Dock = DockStyle.Fill;
			// Registers the control with the base view, which is expected to drive it; the view
			// itself only exposes it through ResultControl.
			AddWindow(m_samSummaryResultControl);
			CurrentWindow = m_samSummaryResultControl;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components	  = new System.ComponentModel.Container();
		}
		#endregion Designer generated code
		
		private SAMSummaryResultControl m_samSummaryResultControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Callers reach DrawValues and the scroll methods through this property.
		/// </summary>
		public SAMSummaryResultControl ResultControl
		{
			get { return m_samSummaryResultControl; }
		}

	}

}
