/*
 * Builds the marker properties soft panel, which has a select-marker key, a relative-to key and,
 * when a trace panel type is supplied, a marker trace key. The constructor extracts its arguments,
 * creates the keys, lays them out and sets the panel help, in that order, because key creation
 * reads the help arrays. While connected, the panel follows the selected marker parameter. It
 * rebinds the relative-to and marker trace keys to that marker's elements of the reference and
 * trace arrays.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Soft panel holding the marker property keys.
	/// </summary>
	public class MarkerPropertiesPanelInfo : SoftPanelInfo
	{

		#region members
		protected IOneOfNBranchSoftKeyInfo _selectedMarker;
		protected IOneOfNBranchSoftKeyInfo _relativeTo;
		protected IOneOfNBranchSoftKeyInfo _markerTrace;

		private int[] _propertiesPanelHelpIDs = null;
		private int[] _selectMarkerPanelHelpIDs = null;
		private int[] _relativeToPanelHelpIDs = null;		
		/// <summary>
		/// Stays -1 unless a trace panel type is given and an int argument follows position 3.
		/// </summary>
		protected int _markerTraceKeyHelpID = -1;
		protected Type _markerTracePanelInfo = null;
        /// <summary>
        /// Name map received from the marker panel; every parameter lookup in this class goes
        /// through it.
        /// </summary>
        protected Dictionary<string, string> m_MarkerStrings = null;

		#endregion
		#region constructors

		/// <summary>
		/// The constructor for the MarkerPropertiesPanelInfo class
		/// </summary>
		/// <param name="dictionary"></param>
		/// <param name="args"></param>
		public MarkerPropertiesPanelInfo( IDataDictionary dictionary, object[] args ) : base( dictionary, args )
		{
			ExtractArgs();
			//create the softkeys and initialize the panel with them
			CreateSoftKeys();
			InitializePanel();
			AssignHelpID();
		}

		/// <summary>
		/// Extracts all the arguments passed in and assigns them to the appropriate variables
		/// </summary>
		protected virtual void ExtractArgs()
		{

			// Positions 0 to 2 are the help arrays and 3 the trace panel type. Every later
			// argument is matched by its type, so the name map and trace help ID may come in
			// either order, and if several ints follow, the last one wins. With the marker panel's
			// six arguments, position 4 is the int and 5 the map.
			if (ConstructorArgs != null && ConstructorArgs.Length >= 3)
			{
				_propertiesPanelHelpIDs = (int[]) ConstructorArgs[0];
				_selectMarkerPanelHelpIDs = (int[]) ConstructorArgs[1];
				_relativeToPanelHelpIDs = (int[]) ConstructorArgs[2];

				// add select trace panel for version 6.0 and up
				if( ConstructorArgs.Length > 3 )
				{
					_markerTracePanelInfo = ConstructorArgs[3] as Type;
				}

				if( ConstructorArgs.Length > 4 )
				{
					for( int i = 4; i < ConstructorArgs.Length; i++ )
					{
						object item = ConstructorArgs[i];
						if( item is Dictionary<string, string> )
						{
							m_MarkerStrings = item as Dictionary<string, string>;
						}
						// The int is ignored without a trace panel type, since no trace key will
						// be made.
						if( item is int && _markerTracePanelInfo != null )
						{
							_markerTraceKeyHelpID = Convert.ToInt32( item, CultureInfo.InvariantCulture );
						}
					
					}
				}

				AssertUtil.DebugAssert("SelectMarkerPanelInfoBase", m_MarkerStrings != null, "MarkerStrings cannot be null");
			}
		}
		#endregion

		#region createSoftkeys 

		/// <summary>
		/// Creates the softkeys at page 0
		/// </summary>
		private void CreateSoftKeys()
		{
			_selectedMarker = SoftKeyInfoFactory.CreateInstance(_selectedMarker);
			// Receives the same two arguments the marker panel's own select key passes, so both
			// keys open the same kind of select panel.
			_selectedMarker.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), new object[2]{_selectMarkerPanelHelpIDs, m_MarkerStrings});
			_selectedMarker.ButtonStyle = OneOfNBranchStyle.CurrentValueLabel;
			_selectedMarker.SetMultilineLabels(SoftpanelResources.SelectMarker); 
			_selectedMarker.Name = "_selectedMarker";
			_selectedMarker.HelpContext = _selectMarkerPanelHelpIDs[0];
			
			_relativeTo = SoftKeyInfoFactory.CreateInstance(_relativeTo);
			// Opens RelativeToPanelInfo with the relative-to help array and the name map.
			_relativeTo.BranchContext = new SoftPanelActivationInfo(typeof(RelativeToPanelInfo),new object[2]{_relativeToPanelHelpIDs, m_MarkerStrings});
			_relativeTo.ButtonStyle = OneOfNBranchStyle.CurrentValueLabel;
			_relativeTo.SetMultilineLabels(SoftpanelResources.RelativeTo);
			_relativeTo.Name = "_relativeTo";
			_relativeTo.HelpContext = _relativeToPanelHelpIDs[0];

			// add the marker trace key for version 6.0 and up
			if( _markerTracePanelInfo != null )
			{
				AddMarkerTraceKey();
			}
		}

		/// <summary>
		/// Adds the Marker Trace key for Version 6.0 and up
		/// </summary>
		protected virtual void AddMarkerTraceKey()
		{
			_markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);
			// The trace panel is opened from the supplied type with no arguments, and the key
			// shows a list selection.
			_markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo);
			_markerTrace.ButtonStyle = OneOfNBranchStyle.ListSelection;
			_markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace); 
			_markerTrace.Name = "_markerTrace";
			_markerTrace.HelpContext = _markerTraceKeyHelpID;
		}


		#endregion
		#region InitializePanel

		/// <summary>
		/// Initializes the panel with the created softkeys
		/// </summary>
		protected virtual void InitializePanel()
		{
			Add(_selectedMarker);
			Add(_relativeTo);
			// The blank takes the third slot, so the trace key, when present, lands in the fourth.
			AddBlankKey();

			//V6.0 add marker trace
			if( _markerTrace != null )
			{
				Add( _markerTrace );
			}

			Name = "MarkerPropertiesPanel";
			Title = SoftpanelResources.PropertiesTitle;
		}

		#endregion

		/// <summary>
		/// Assignes the help ID 
		/// </summary>
		private void AssignHelpID()
		{
			// Guards against a missing or empty properties help array; in that case no panel help
			// is set here.
			if (_propertiesPanelHelpIDs != null && _propertiesPanelHelpIDs.Length >= 1)
			{
				HelpContext = _propertiesPanelHelpIDs[0];
			}
		}

		#region Event Connection
		protected override void ConnectEvents()
		{
			base.ConnectEvents ();
			IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;

			// Assigned even when the parameter is missing, which leaves the key unbound.
			_selectedMarker.SelectedDataParameter = selectedMarker;
			if (selectedMarker != null)
				selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;

			// Runs once right away, with null event args, so the dependent keys bind to the
			// current marker.
			OnSelectedMarkerChanged(this, null);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents ();

			IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
			if (selectedMarker != null)
				selectedMarker.AfterValueChanged -= OnSelectedMarkerChanged;

			// All three keys are cleared because each may hold a data parameter from the
			// dictionary.
			_selectedMarker.SelectedDataParameter = null;
			_relativeTo.SelectedDataParameter = null;
			if( _markerTrace != null )
				_markerTrace.SelectedDataParameter = null;
		}

		/// <summary>
		/// Virtual so a derived panel can rebind more keys per marker. The 1-based marker value
		/// selects index value minus 1; for example, marker 1 uses element 0 of each array.
		/// </summary>
		protected virtual void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			IIntParameter selMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;

			if (selMarker != null)
			{
				int markerInd = selMarker.Value - 1;

				IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
				if (referenceTo != null)
				{
					_relativeTo.SelectedDataParameter = referenceTo[markerInd];
				}
				if( _markerTrace != null )
				{
					// Looked up only when the trace key exists, since otherwise there is nothing
					// to bind.
					IEnumParameterArray markerTrace = _dataDictionary.SafeGet(m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;
					if( markerTrace != null )
					{
						_markerTrace.SelectedEnumParameter = markerTrace[markerInd];
					}
				}
			}

		}
		#endregion
	}
}
