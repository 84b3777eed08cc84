/*
 * Builds a docked results view with two result windows: a code domain power graph control and a
 * TdEvmResultMetrics5 metrics panel. The graph is ordered first and selected as the current
 * window. The parameterized constructor runs the default one, then hands the measurement and
 * display to both windows so they can bind to their data. DrawResults raises TraceUpdateEvent,
 * which the metrics panel subscribes to in order to refresh. PrepareResources and ReleaseResources
 * forward only to the graph control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.MarkersImpl;
using Agilent.SA.Graph.Drawing;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.Gtc;
using MarkerAt = Agilent.SA.GpsaTypes.MarkerAt;
using Agilent.SA.Measurements;
using Xsa.Measurements.TdEvm;

namespace Agilent.SA.Measurements.TdEvm
{
	[DesignerCategory("")]
	public class CDPView : ResultsView , IGraphContainer
	{
		/// <summary>
		/// Set only by the parameterized constructor, so these stay null when the view is built
		/// with the default constructor.
		/// </summary>
		readonly IEvmMeasurement m_parentMeas = null;
		readonly IEvmViewContainer m_parentDisplay = null;

		CDPGraphResultControl m_cdpGraphResultControl;
		TdEvmResultMetrics5 m_tdEvmResultMetrics5;

		private System.ComponentModel.Container components = null;

		public CDPView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// specify order of result windows
			m_cdpGraphResultControl.NextWindowOrder = 1;
			m_tdEvmResultMetrics5.NextWindowOrder = 2;

			//add result windows
			this.AddWindow( m_cdpGraphResultControl );
			this.AddWindow( m_tdEvmResultMetrics5 );

			// select current window 
			this.CurrentWindow = m_cdpGraphResultControl;
			
			this.Name = "CDP View";

		}

		/// <summary>
		/// Chaining to this() means both child controls already exist when Initialize is called on
		/// them. The readonly parent fields can only be assigned inside a constructor.
		/// </summary>
		public CDPView(IEvmMeasurement parent, IEvmViewContainer display)
			: this()
		{
			m_parentMeas = parent;
			m_parentDisplay = display;
			m_cdpGraphResultControl.Initialize(m_parentMeas, m_parentDisplay);
			m_tdEvmResultMetrics5.Initialize(m_parentMeas, m_parentDisplay);

		}
		/// <summary>
		/// Child windows and the designer container are disposed only on an explicit Dispose, not
		/// from a finalizer, before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( m_cdpGraphResultControl != null)
				{
					m_cdpGraphResultControl.Dispose();
				}
				if ( m_tdEvmResultMetrics5 != null)
				{
					m_tdEvmResultMetrics5.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Both controls are created before BeginInit because the docking manager labels and
		/// enables docking for them by reference. The dock layout is read from this type's
		/// resources.
		/// </summary>
		void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(CDPView));

			this.m_cdpGraphResultControl = new CDPGraphResultControl(this);
			this.m_tdEvmResultMetrics5 = new TdEvmResultMetrics5(this);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

			this._dockingManager.DockLayoutStream =
				(System.IO.MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
			this._dockingManager.SetDockLabel(this.m_cdpGraphResultControl, "CDPGraphResultControl");
			this._dockingManager.SetDockLabel(this.m_tdEvmResultMetrics5, "TdEvmResultMetrics5");

			this.m_cdpGraphResultControl.BackColor = Color.Black;
			this.m_cdpGraphResultControl.Caption = "";
			this.m_cdpGraphResultControl.DefaultMetrics = null;
			this.m_cdpGraphResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_cdpGraphResultControl, true);
			this.m_cdpGraphResultControl.Location = new System.Drawing.Point(1, 21);
			this.m_cdpGraphResultControl.Name = "m_cdpGraphResultControl";
			this.m_cdpGraphResultControl.ResultName = "CDPGraphResultControl";
			this.m_cdpGraphResultControl.Size = new System.Drawing.Size(806, 270);
			this.m_cdpGraphResultControl.TabIndex = 0;
			this.m_tdEvmResultMetrics5.BackColor = Color.Black;
			this.m_tdEvmResultMetrics5.Caption = "";
			this.m_tdEvmResultMetrics5.CausesValidation = false;
			this.m_tdEvmResultMetrics5.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_tdEvmResultMetrics5, true);
			this.m_tdEvmResultMetrics5.Location = new System.Drawing.Point(1, 21);
			this.m_tdEvmResultMetrics5.Name = "m_tdEvmResultMetrics5";
			this.m_tdEvmResultMetrics5.ResultName = "TdEvmResultMetrics5";
			this.m_tdEvmResultMetrics5.Size = new System.Drawing.Size(806, 250);
			this.m_tdEvmResultMetrics5.TabIndex = 1;
			this.Name = "CDPView";
			this.Size = new System.Drawing.Size(808, 568);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}


		#region TraceUpdateEvent
		/// <summary>
		/// For Automated update of the Trace
		/// </summary>
		public event EventHandler TraceUpdateEvent;

		/// <summary>
		/// Notifies the Event Handler which results to update
		/// </summary>
		public void DrawResults()
		{
			// With no subscribers the event field is null, so raising it would fail; the check
			// makes DrawResults do nothing in that case.
			if ( TraceUpdateEvent != null )
			{
				TraceUpdateEvent(this, EventArgs.Empty);
			}
		}


		#endregion

		#region IGraphContainer Members

		public System.Collections.ArrayList Graphs
		{
			get
			{
				// A new one-element list is built on each read. The graph is cast to the draw
				// engine adapter so its Name can be set to the CodeDomain marker trace name before
				// it is returned.
				System.Collections.ArrayList retVal = new System.Collections.ArrayList();
				((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_cdpGraphResultControl.CodeDomainGraph).
					Name = MarkerTrace.CodeDomain.ToString();
				retVal.Add(m_cdpGraphResultControl.CodeDomainGraph);
				return retVal;
			}
		}

		#endregion

		public TdEvmResultMetrics5 ResultMetrics
		{
			get
			{
				return m_tdEvmResultMetrics5;
			}
		}

		public CDPGraphResultControl CdpResultControl
		{
			get
			{
				return m_cdpGraphResultControl;
			}
		}

		/// <summary>
		/// Only the graph holds traces to prepare or release; the metrics panel has nothing to
		/// forward here.
		/// </summary>
		public void PrepareResources()
		{
			// prepare traces, graphs
			m_cdpGraphResultControl.PrepareResources();
		}

		public void ReleaseResources()
		{
			m_cdpGraphResultControl.ReleaseResources();
		}


	}

}
