/*
 * Hosts a GPSADisplay graph as a result control. It forwards drawing, event connection, zone-span
 * and resource calls to a SweptMeasResultData built from the same measurement, view type and
 * display. The event-connection flag makes InitializeEvents and UnInitializeEvents run only on a
 * real state change. Both hold DataObject.SyncRoot while connecting or disconnecting the base
 * handlers and the data-object handlers together.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrawEngine = Agilent.SAPhysics.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Presentation;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
	#region SweptMeasResultControl Class

	[System.ComponentModel.DesignerCategory( "" )]
	public class SweptMeasResultControl : ResultControl, Agilent.SA.GPSA.ICommonResultsControl
	{
		#region Data Members
		protected GPSADisplay m_gpsaDisplay;
		protected IDataDictionary m_data;
		protected SweptMeasResultData m_sweptMeasResultData;
		protected IMeasurement m_theMeas;
		private GpsaViewType m_adapterType;
		/// <summary>
		/// True while handlers are connected. It stops a second connect or disconnect from running.
		/// </summary>
		private bool m_eventConnectionFlag = false;
		private System.ComponentModel.Container components;
		#endregion

		#region Public Properties

		public GPSADisplay GpsaDisplayRef
		{
			get
			{
				return m_gpsaDisplay;
			}
			set
			{
				m_gpsaDisplay = value;
			}
		}
		/// <summary>
		/// This is a direct cast, so it throws InvalidCastException if the display does not
		/// implement the interface.
		/// </summary>
		public ISynchronizedSADisplay SynchSADisplayRef
		{
			get
			{
				return (ISynchronizedSADisplay)m_gpsaDisplay;
			}
		}

		/// <summary>
		/// The setter updates this control's flag and the data object's flag, but it does not
		/// connect or disconnect any handlers.
		/// </summary>
		public bool EventConnectionFlag
		{
			get
			{
				return m_eventConnectionFlag;
			}

			set
			{
				m_eventConnectionFlag = value;
				m_sweptMeasResultData.EventConnectionFlag = value;
			}
		}
		#endregion

		#region Constructor, destructor
		public SweptMeasResultControl( IMeasurement theMeas )	: this(theMeas, GpsaViewType.Other)
		{  }

		public SweptMeasResultControl( IMeasurement theMeas, GpsaViewType viewType )
		{
			// can't initialize with zero number of traces - set to zero if measurement is null (like for the demo)
			int ntraces = ( ( theMeas != null ) && ( theMeas.DataDictionary != null ) ) ? (int) theMeas.DataDictionary["NUM_TRACES"] : 0;
			Initialize(theMeas, viewType, new GPSADisplay(ntraces));
		}

		/// <summary>
		/// Lets a derived class supply its own display instead of a new GPSADisplay.
		/// </summary>
		protected SweptMeasResultControl( IMeasurement theMeas, GpsaViewType viewType, GPSADisplay display )
		{
			Initialize(theMeas, viewType, display);
		}

		private void Initialize(IMeasurement theMeas, GpsaViewType viewType, GPSADisplay display)
		{
			m_theMeas = theMeas;
			m_data = ( theMeas == null ) ? null : theMeas.DataDictionary;
			m_gpsaDisplay = display;
			m_adapterType = viewType;
			// The display must be assigned before InitializeComponent, which adds m_gpsaDisplay as
			// the child control.
			m_sweptMeasResultData = new SweptMeasResultData( theMeas, viewType, m_gpsaDisplay );

			InitializeComponent();


			DefaultGraph = m_gpsaDisplay;
		}
		#endregion

		#region Calibration/DrawResult methods
		public virtual void DrawResults()
		{
			m_sweptMeasResultData.DrawResults();
		}
		#endregion

		#region Event Methods
		protected override void InitializeEvents()
		{
			if( !m_eventConnectionFlag )
			{
				// The flag is set before the lock is taken. The base handlers and the data-object
				// handlers are then connected together under SyncRoot.
				m_eventConnectionFlag = true;

				lock( DataObject.SyncRoot)
				{
					base.InitializeEvents();
					m_sweptMeasResultData.InitializeEvents();
				}
			}
		}

		protected override void UnInitializeEvents()
		{
			if( m_eventConnectionFlag )
			{
				m_eventConnectionFlag = false;

				lock( DataObject.SyncRoot)
				{
					base.UnInitializeEvents();
					m_sweptMeasResultData.UnInitializeEvents();
				}
			}
		}
		#endregion

		#region ZoneSpan Methods
		public void ZoneSpanConnectEvents()
		{
			m_sweptMeasResultData.ZoneSpanConnectEvents();
			// Setting the flag here means a later InitializeEvents is skipped.
			// ZoneSpanDisconnectEvents does not clear the flag, so UnInitializeEvents would still
			// run afterwards.
			m_eventConnectionFlag = true;
		}

		public void ZoneSpanDisconnectEvents()
		{
			m_sweptMeasResultData.ZoneSpanDisconnectEvents();
		}

		public void ZoneSpanDisconnectAllEvents()
		{
			// UnInitializeEvents takes the same lock again, which C# lock allows on the same
			// thread.
			lock( DataObject.SyncRoot)
			{
				UnInitializeEvents();
			}
		}

		public void ZoneSpanForceUpdate()
		{
			m_sweptMeasResultData.ZoneSpanForceUpdate();
		}
		#endregion

		#region Minor Public Methods
		public void ReleaseResources()
		{
			m_sweptMeasResultData.ReleaseResources();
		}
		#endregion

		#region Properties
		public GPSADisplay Display
		{
			get
			{
				return m_gpsaDisplay;
			}
		}

		public System.Collections.Generic.List<int> TraceList
		{
			get
			{
				return m_gpsaDisplay.TraceList;
			}
			set
			{
				m_gpsaDisplay.TraceList = value;
			}
		}

		public string Title
		{
			get
			{
				return m_gpsaDisplay.Title;
			}
			set
			{
				m_gpsaDisplay.Title = value;
			}
		}

		public bool TitleVisible
		{
			get
			{
				return m_gpsaDisplay.TitleVisible;
			}
			set
			{
				m_gpsaDisplay.TitleVisible = value;
			}
		}
		#endregion Properties

		#region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Adds the graph as this control's only child.
		/// </summary>
		private void InitializeComponent()
		{
			this.Controls.Add(m_gpsaDisplay);
			this.Name = "SweptMeasResultControl";
		}
		#endregion

	}
	#endregion SweptMeasResultControl Class

}
