/*
 * Sets up a SEM view container that uses the common digital video bar tagged "DCTV". The
 * constructor makes DVBFreqPanelInfo the default panel, and the frequency key opens that same
 * panel. DisconnectEvents also switches AmpcorTableEditorState off if it is on. Most other
 * overrides only forward to the base class, and UpdateAmpcorTrace does nothing.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.DataSource;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Components.Datasource;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DataProvider;
using Agilent.SA.Instrument.Shared.SAPhysics;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Components;
using Agilent.SA.Trace;
using Agilent.SAL.FrameworkCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
	public class DigitalCATVSemViewContainer : SemMeasurementViewContainer
	{
		#region Constructor

		public DigitalCATVSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode): base(theMeas, parentView, measMode) 
		{
            DefaultPanel = typeof(DVBFreqPanelInfo);
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{			
			base.Dispose(disposing);
		}
		#endregion 

		#region Measurement Bar

		protected override void CreateMeasurementBar()
		{
            // The tag and flags go unchanged to DigitalVideoCommonMeasBar. The bar is added to
            // Controls so it is shown, and UseCellAB is set before the bar is published as
            // MeasurementBar.
            m_measBar = new DigitalVideoCommonMeasBar(m_SemMeas, "DCTV", true, false, true, false, true, false);
			Controls.Add(m_measBar);
			m_measBar.UseCellAB = true;
			this.MeasurementBar = m_measBar;
		}
		#endregion

		#region Frequency Panel Support

		protected override void ConnectEvents()
		{
			base.ConnectEvents ();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents ();
			// Leaving the view turns the editor state off if it is on, so the table editor does
			// not stay open after this view's events are disconnected.
			IBooleanParameter ampcorEditorState  = _dataDictionary.SafeGet<IBooleanParameter>("AmpcorTableEditorState");
			if(ampcorEditorState.Value == true)
				ampcorEditorState.Value = false;
		}
		#endregion
		#region Data dictionary bind support
		protected override void BindDataObjects ()
		{
			base.BindDataObjects ();
		}
		#endregion
		
		#region Display support
		protected override void AddDisplays()
		{
			base.AddDisplays ();
		}

		#endregion
		
		#region Process key

		protected override void ProcessFrequencyKey()
		{
						// Goes straight to the frequency panel without calling the base, so any
						// base frequency key handling is replaced.
						PanelBase.SetContext( new SoftPanelActivationInfo( typeof( DVBFreqPanelInfo ) ) );
		}
		protected override void ProcessInputOutputKey()
		{
			base.ProcessInputOutputKey ();
		}
		#endregion 

		#region Draw Activities
		protected override void DrawResults()
		{
			base.DrawResults ();
		}

		/// <summary>
		/// This empty override means the base class's trace update never runs for this container.
		/// </summary>
		protected override void UpdateAmpcorTrace()
		{

		}
		 
		#endregion

		#region Help Map
		protected override void AssignHelpMapIds()
		{
			base.AssignHelpMapIds ();
		}
		#endregion
	}
}
