/*
 * Ties the power-step measurement's marker parameters to its soft panels and graphs. The full
 * constructor takes the measurement's data dictionary and looks up the marker parameter objects by
 * name. It then subscribes to the view container's Marker, Marker To and Marker Function hardkey
 * events, and to value changes of the selected-marker number and of five per-marker arrays for
 * markers 1 to 12. Hardkey handlers switch the soft panel context. Parameter changes are posted to
 * the view container's thread and all end in one sync routine, which points the active function at
 * the selected marker's X value and repaints both graphs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.PowerStep
{
	internal class MarkerPanelsContainer : System.ComponentModel.Component
	{
		/// <summary>
		/// Taken by SyncPanelsToDataObjects so that two syncs cannot run their updates at the same
		/// time.
		/// </summary>
		object m_lockValue = new object();

		IDataDictionary m_data;

		PowerStepViewContainer m_viewContainer;
		SoftPanelContainer m_softPanelContainer;

		
		PconRfEnvelopeGraph m_rfEnvelopeGraph;
		PconPhaseErrorGraph m_phaseErrorGraph;
		
		#region Marker Data Objects
        /// <summary>
        /// Per-marker arrays indexed 0 to 11; marker N lives at index N - 1.
        /// </summary>
        private ITimeParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// One-based number of the marker being edited; code subtracts 1 before indexing the
        /// arrays, so a value of 3 addresses index 2.
        /// </summary>
        private IIntParameter m_selectedMarker;


		private IBooleanParameterArray m_markerStateArray;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		private IIntParameterArray m_fakeMarkerTraceArray;
		private IIntParameterArray m_relativeToArray;
		private IBooleanParameter m_markerCoupling;
		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Registers with the container so it is disposed with it, but binds no data and wires no
		/// events; the marker handlers only exist after the full constructor.
		/// </summary>
		internal MarkerPanelsContainer(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		
		/// <summary>
		/// Collaborators must be stored before Initialize runs, because binding reads m_data and
		/// event wiring uses m_viewContainer.
		/// </summary>
		internal MarkerPanelsContainer(IMeasurement theMeas, 
									SoftPanelContainer softPanelContainer,
									PconRfEnvelopeGraph rfEnvelopeGraph,
									PconPhaseErrorGraph phaseErrorGraph, 
									MarkerParamsFacade MarkerParamsFacade, PowerStepViewContainer viewContainer)
		{
			InitializeComponent();

			m_data = ((IDataContainer)theMeas).DataDictionary;
			m_softPanelContainer = softPanelContainer;
			m_viewContainer = viewContainer;
			m_rfEnvelopeGraph = rfEnvelopeGraph;
			m_phaseErrorGraph = phaseErrorGraph;
			Initialize();
		}

		/// <summary>
		/// Like the container constructor, this leaves every data field null until Initialize is
		/// called.
		/// </summary>
		internal MarkerPanelsContainer()
		{
			InitializeComponent();
		}
		
		
		/// <summary>
		/// Binding must come first, since InitializeEvents subscribes to the parameter objects that
		/// BindData fetches.
		/// </summary>
		public void Initialize()
		{
			BindData();
			InitializeEvents();


		}

		/// <summary>
		/// Each field is fetched once by its name constant via SafeGet and then read by the
		/// handlers and the sync routine.
		/// </summary>
		private void BindData()
		{
			m_markerXArray = m_data.SafeGet<ITimeParameterArray>(NameStringMarker.MarkerXValue);
			m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXValueAbs);
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXPosition);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerYValue);
			m_selectedMarker     = m_data.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);


			m_markerStateArray  = m_data.SafeGet<IBooleanParameterArray>(NameStringMarker.MarkerState);
			m_markerTypeArray    = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerType);
			m_markerTraceArray   = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
			m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>(NameStringMarker.FakeMarkerTrace);
			m_relativeToArray    = m_data.SafeGet<IIntParameterArray>(NameStringMarker.RelativeTo);
			m_markerCoupling     = m_data.SafeGet<IBooleanParameter>(NameStringMarker.MarkerCoupleState);
		}

		private void InitializeEvents()
		{
			
			m_viewContainer.MarkerHkeyPressed += new EventHandler(MarkerHkeyPressed);
			m_viewContainer.MarkerToHkeyPressed += new EventHandler(MarkerToHkeyPressed);
			m_viewContainer.MarkerFunctionHkeyPressed += new EventHandler(MarkerFunctionHkeyPressed);

			m_viewContainer.EventConnectionManager.Add(m_selectedMarker, 
				new EventHandler(SelectedMarker_ValueChanged));

			// One delegate instance serves all 60 subscriptions (12 markers times five arrays:
			// type, trace, relative-to, absolute X and state), so any of these changes triggers
			// the same full resync.
			EventHandler markerParams_ValueChanged = new EventHandler(MarkerParams_ValueChanged);
			for (int i = 0; i < 12; i++)
			{
				m_viewContainer.EventConnectionManager.Add(m_markerTypeArray[i],
					markerParams_ValueChanged);

				m_viewContainer.EventConnectionManager.Add(m_markerTraceArray[i],
					markerParams_ValueChanged);

				m_viewContainer.EventConnectionManager.Add(m_relativeToArray[i],
					markerParams_ValueChanged);

				m_viewContainer.EventConnectionManager.Add(m_markerAbsXArray[i],
					markerParams_ValueChanged);

				m_viewContainer.EventConnectionManager.Add(m_markerStateArray[i],
					markerParams_ValueChanged);
			}
		}

		

		private void Disconnect()
		{
		
			// Removing a freshly built delegate works because delegate equality compares target
			// and method, so this detaches the handlers added in InitializeEvents.
			m_viewContainer.MarkerHkeyPressed -= new EventHandler(MarkerHkeyPressed);
			m_viewContainer.MarkerToHkeyPressed -= new EventHandler(MarkerToHkeyPressed);
			m_viewContainer.MarkerFunctionHkeyPressed -= new EventHandler(MarkerFunctionHkeyPressed);
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Runs only on the disposing path, so the view container stops calling into this
				// object once it is disposed.
				this.Disconnect();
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
		
		#region OnInstrEvents

		/// <summary>
		/// Switches the soft panels to the power-step marker panel set. The activation arguments
		/// are four integer arrays, the marker trace panel type and a true flag. The handler then
		/// makes the selected marker's X value the active function, and turns that marker on if
		/// every marker is Off.
		/// </summary>
		private void MarkerHkeyPressed(object sender, EventArgs e)
		{
			//note that whenever someone presses marker where the current
			//softpanel is not the markerpanel, the markerpanelcontainer
			//will get that event and activate the panelset

			
			m_softPanelContainer.SetContext(new SoftPanelActivationInfo(typeof(PowerStepMarkerPanelInfo), new object[] 
			{
				new int[] 
				{ 
					16087,
					16056,
					16056,
					16056,
					16062,
					16063
				},
				new int[] 
				{
					16089
				},
				new int[] 
				{
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089,
					16089
				},
				new int[] 
				{
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060,
					16060
				},
				typeof(MarkerTracePanelInfo),
				true
			}));


			// For example, with marker 1 selected this edits m_markerXArray[0].
			m_viewContainer.ActiveFunction.SelectedObject = 
				m_markerXArray[m_selectedMarker.Value - 1];



			// If any of the 12 marker types is not Off, the method returns here and leaves the
			// states alone. For example, with all markers Off and marker 2 selected,
			// m_markerStateArray[1] becomes true.
			foreach (IEnumParameter parameter in m_markerTypeArray)
			{
				if (!((Agilent.SA.Measurements.MarkerDepInfos.MarkerType)parameter.Value).Equals(MarkerDepInfos.MarkerType.Off))
				{
					return;
				}
			}

			
			m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
		}

		private void MarkerToHkeyPressed(object sender, EventArgs e)
		{
			// Activates a blank panel carrying the Marker To resource and a numeric argument.
			m_softPanelContainer.SetContext(new SoftPanelActivationInfo(
				typeof(BlankPanelInfo), new object[] 
			{ 
				Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTo,
				16085
			}));
		}

		private void MarkerFunctionHkeyPressed(object sender, EventArgs e)
		{
			// Same pattern as Marker To, with the Marker Function resource.
			m_softPanelContainer.SetContext(new SoftPanelActivationInfo(
				typeof(BlankPanelInfo), new object[] 
			{ 
				Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunction,
				16086
			}));
		}
        #endregion

		#region data object event handlers

		private void SelectedMarker_ValueChanged(object sender, EventArgs e)
		{
			// invoke because this event may be fired from another thread
			ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(delegate
			{
			// Values 1 to 12 map to indexes 0 to 11. Anything else throws inside the posted
			// delegate, on the view container's thread rather than the thread that raised the
			// event.
			int markerIndex = m_selectedMarker.Value - 1;
			if (markerIndex < 0 || markerIndex >= 12)
				throw new Exception("MarkerPanelContainer.SelectedMarker_ValueChanged: markerIndex out of range.");

			SyncPanelsToDataObjects();
			}));
		}
		
		private void MarkerParams_ValueChanged(object sender, EventArgs e)
		{
			// invoke because this event may be fired from another thread
			ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(delegate
			{
				// The posted call reads the parameters when it runs, not when the event fired, so
				// a burst of changes produces several syncs of the latest values.
				SyncPanelsToDataObjects();
			}));
		}

		#endregion
		/// <summary>
		/// Reached only through delegates posted to the view container, so it runs on that
		/// control's thread.
		/// </summary>
		private void SyncPanelsToDataObjects()
		{
			lock (m_lockValue)
			{
				// When no active function is set, this step is skipped and only the range check
				// and repaint happen.
				if(m_viewContainer.ActiveFunction!=null)
					m_viewContainer.ActiveFunction.SelectedObject =
						m_markerXArray[m_selectedMarker.Value - 1];

				int markerIndex = m_selectedMarker.Value - 1;
				if (markerIndex < 0 || markerIndex >= 12)
					throw new Exception("MarkerPanelContainer.SyncPanelsToDataObjects: markerIndex out of range.");
				// Update graph so marker will appear and disappear in trace preview area
				m_rfEnvelopeGraph.Invalidate(false);
				m_phaseErrorGraph.Invalidate(false);

			}
		}
	}
}
