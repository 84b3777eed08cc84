using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Drivers;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.Presentation.DrawEngine;
using Agilent.SA.Utils.Numerics;
using Agilent.Sa.Lib;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer
{
	// Original Source file: PferQuadView.h
	//=======================================================
	//
	// CLASS:	PferQuadView
	//
	// ABSTRACT:
	//	PferQuadView is a subview of PferView.  Allows for 4 visible result controls
	//  to display at one time by the user.
	//
	//=======================================================
	//
	//
	// CLASS:	PferQuadView
	//
	// PURPOSE:
	//	Constructor of the object.
	//
   //---------------------------------->
	/// <completionnote>Method constructor complete and conversion verified - 02/27/2013</completionnote>
	/// <testnote>Method untested - 02/27/2013</testnote>
	[DesignerCategory("")]
	public class PferQuadView : QuadResultsView
	{
		#region Public Properties
		
		public PferQuadResultControl ResultMetricsControlForQuadView
		{
			// All four controls are stored in the shared view container, not in this view, so
			// other views that use the container see the same instances.
			get { return _viewContainer.ResultMetricsControlForQuadView; }
			set { _viewContainer.ResultMetricsControlForQuadView = value; }
		}

		public PhaseErrorGraphControl PhaseErrGraphControl
		{
			get { return _viewContainer.PhaseErrGraphControl; }
			set { _viewContainer.PhaseErrGraphControl = value; }
		}

		public PhaseErrorGraphControl PhaseErrWithFreqGraphControl
		{
			get { return _viewContainer.PhaseErrWithFreqGraphControl; }
			set { _viewContainer.PhaseErrWithFreqGraphControl = value; }
		}

		public AmplitudeGraphControl AmplitudeGraphControl
		{
			get { return _viewContainer.AmplitudeGraphControl; }
			set { _viewContainer.AmplitudeGraphControl = value; }
		}

		#endregion

		//-----------------------------------<

		//=======================================================
		//
		// CLASS:	PferQuadView
		//
		// PURPOSE:
		//	Constructor of the object.
		//
      //---------------------------------->
		/// <completionnote>Method constructor complete and conversion verified - 02/27/2013</completionnote>
		/// <testnote>Method untested - 02/27/2013</testnote>
		public PferQuadView(IDataDictionary data, PferViewContainer viewContainer)
		{
			// The container and data must be set before AssignResultControls, which uses both.
			_viewContainer = viewContainer;
			m_data = data;
			InitializeComponent();
			AssignResultControls();
			this.Name = "I/Q Error";
		}

		//---------------------------------->
		//------------<

		//=======================================================
		//
		// CLASS:	PferQuadView
		//
		// PURPOSE:
		//	Releases the resources used by the view.
		//
      //---------------------------------->
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//---------------------------------->
		//------------<

		//=======================================================
		//
		// CLASS:	PferQuadView
		//
		// PURPOSE:
		//	Creates the component container.
		//
      //---------------------------------->
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		//---------------------------------->
		//------------<

		private void AssignResultControls()
		{
			// New controls replace any already held by the container, because the property setters
			// write straight into it.
			this.PhaseErrGraphControl = new PhaseErrorGraphControl("Phase Error");
			this.PhaseErrWithFreqGraphControl = new PhaseErrorGraphControl("Phase Error w/Freq");
			this.AmplitudeGraphControl = new AmplitudeGraphControl(m_data, "RF Envelope");
			this.ResultMetricsControlForQuadView = new PferQuadResultControl(m_data);
			// The panes are filled in this layout: phase error top left, phase error with
			// frequency top right, RF envelope bottom left, and the metrics panel bottom right.
			LeftTopResult = PhaseErrGraphControl;
			RightTopResult = PhaseErrWithFreqGraphControl;
			LeftBottomResult = AmplitudeGraphControl;
			RightBottomResult = this.ResultMetricsControlForQuadView;
			// The phase error graph starts as the active pane.
			CurrentWindow = (IResultControl)this.PhaseErrGraphControl;
		}

		//-------------------------------------------------------
		//
		// PREPARE_RESOURCES:	PferQuadView
		//
		// ABSTRACT: 
		// <b>INVALID FOR MA.</b>
		//
		//------------------------------------------------------
		/// <note> This method is not used in MA because the VDS
		/// PrepareResources is not supported in MA.  Kept in the
		/// code for legacy Windows code purposes.  This method is
		/// an exact duplicate of its original code in Windows, but has
		/// no calls into it from the Framework.
		///</note>
		//------------------------------------------------------------------------
		public void PrepareResources()
		{
		}

		//---------------------------------->
		//------------<

		#region Data members

		private IDataDictionary m_data;

		private IContainer components;

		private PferViewContainer _viewContainer;

		#endregion
	}
}
