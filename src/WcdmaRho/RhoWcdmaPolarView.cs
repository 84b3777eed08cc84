using System.Collections ;
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Measurements;
using Agilent.SA.GpsaTypes;
using Agilent.SA.GpsaEngine;

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Provides a UI for the polar results of a W-CDMA Rho measurement.
	/// </summary>
	[DesignerCategory("")]
	public class RhoWcdmaPolarView: Agilent.SA.Application.Controls.DualVerticalResultsView, IGraphContainer
	{
		private System.ComponentModel.IContainer components=null;
		private RhoWcdmaViewContainer _viewContainer = null;
		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="parent"></param>
		public RhoWcdmaPolarView(IEvmMeasurement parent, IEvmViewContainer display, RhoWcdmaViewContainer viewContainer)
		{
			// The properties set here store into _viewContainer, so _viewContainer must be
			// assigned before any of them.
			_viewContainer = viewContainer;
			ParentMeas = parent;
			ParentDisplay = display;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		
			// Assign Control Contents 
			AssignResultControls();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
		/// <summary>
		/// The result controls are owned by the view container, so building a new view replaces the
		/// controls any earlier view held there.
		/// </summary>
		private void AssignResultControls()
		{
			PolarResultControl = new RhoWcdmaPolarResultControl(ParentMeas, ParentDisplay);

			PolarResultMetrics = new RhoWcdmaResultMetricsDigest(ParentMeas, ParentDisplay);
			
			// Metrics go on the left and the polar graph on the right; CurrentWindow starts on the
			// graph.
			LeftResult = PolarResultMetrics;
			RightResult = PolarResultControl;

			CurrentWindow = PolarResultControl;
		}

		/// <summary>
		/// Collection of the graphs shown by this view.
		/// </summary>
		public ArrayList Graphs
		{
			get
			{
				// A new list is built on every read, so callers never share or alter a stored
				// collection.
				ArrayList graphs = new ArrayList();
				graphs.Add(DisplayUtilities.GetGraph(PolarResultControl));

				return graphs;
			}
		}
		#region Properties
		/// <summary>
		/// Graph of the polar vector plot.
		/// </summary>
		public RhoWcdmaPolarResultControl PolarResultControl
		{
			get
			{
				return _viewContainer.PolarResultControl;
			}
			set
			{
				_viewContainer.PolarResultControl = value;
			}
		}
		public RhoWcdmaResultMetricsDigest PolarResultMetrics
		{
			get
			{
				return _viewContainer.PolarResultMetrics;
			}
			set
			{
				_viewContainer.PolarResultMetrics = value;
			}
		}

		public IEvmMeasurement ParentMeas
		{
			get
			{
				return _viewContainer.ParentMeasPolarView;
			}
			set
			{
				_viewContainer.ParentMeasPolarView = value;
			}
		}
		public IEvmViewContainer ParentDisplay
		{
			get
			{
				return _viewContainer.ParentDisplay;
			}
			set
			{
				_viewContainer.ParentDisplay = value;
			}
		}

		#endregion
	}
}
