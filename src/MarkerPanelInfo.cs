/*
 * Builds the two-page marker soft panel and wires its keys to data dictionary parameters. Each
 * slot gets either a key or a blank, so key positions stay fixed. The constructor reads help ID
 * arrays and options from its arguments, creates the keys, then groups the Normal, Delta and Off
 * selections into one one-of-N list. ConnectEvents binds the select and couple keys and follows
 * the selected marker parameter, so each change rebinds that list to the matching element of the
 * marker type array. The help arrays, options and name map are passed on as arguments to the
 * select-marker and properties sub-panels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA;
using Agilent.SA.Graph;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	#region MarkerPanelInfo
	/// <summary>
	/// Soft panel holding the marker keys.
	/// </summary>
	public class MarkerPanelInfo : SoftPanelInfo
	{

		#region members
		protected IOneOfNBranchSoftKeyInfo _selectMarker;
		protected IOneOfNSelectionSoftKeyInfo _normal;
		protected IOneOfNSelectionSoftKeyInfo _delta;
		protected IOneOfNSelectionSoftKeyInfo _off;	
		protected IBranchSoftKeyInfo _properties;
		protected IRotarySoftKeyInfo _coupleMarkers;
		protected IImmediateActionSoftKeyInfo _allOff;
        /// <summary>
        /// Maps the fixed lookup keys used in this class to data dictionary names, and is passed
        /// unchanged to both sub-panels. An override of CreateMarkerStrings must keep all five
        /// keys, because the indexers here and in the properties panel throw on a missing key.
        /// </summary>
        protected Dictionary<string, string> m_MarkerStrings = null;

		/// <summary>
		/// Holds the three marker type keys together so they can be bound as one group to a single
		/// enum parameter in OnSelectedMarkerChanged.
		/// </summary>
		protected OneOfNInfoList _selections;

		//the help ids
		protected int[] _markerPanelHelpIDs = null;
		protected int[] _propertiesPanelHelpIDs = null;
		protected int[] _selectMarkerPanelHelpIDs = null;
		protected int[] _relativeToPanelHelpIDs = null;

		// version 6.0 help
		protected int _markerTraceKeyHelpID;
		/// <summary>
		/// Panel type handed to the properties panel for its marker trace key; left null, the
		/// properties panel makes no trace key.
		/// </summary>
		protected Type _selectTracePanelInfo = null;

		// Coupled Factory - allow creation of non coupled panels
		protected bool _isCoupleMarkersSupported = true;
		#endregion

		#region constructors
		/// <summary>
		/// ExtractArgs must run before InitializePanel, because every create method and every
		/// key-or-blank check reads the help arrays it fills.
		/// </summary>
		public MarkerPanelInfo( IDataDictionary dictionary, object[] args ) : base( dictionary, args )
		{
			ExtractArgs();
			InitializePanel();


			_selections = new OneOfNInfoList( new IOneOfNSelectionInfo[] { _normal, _delta, _off } );
			OneOfNInfoListCollection.Add( _selections );
		}

		protected virtual void ExtractArgs()
		{
			// Positions 0 to 3 are the help arrays. Positions 4 to 6 are optional, and a missing
			// or null entry keeps the field default: no trace panel type, coupling supported,
			// trace help ID 0. For example, five arguments set only the trace panel type.
			if (ConstructorArgs != null && ConstructorArgs.Length >= 4)
			{
				_markerPanelHelpIDs = (int[]) ConstructorArgs[0];
				_propertiesPanelHelpIDs = (int[]) ConstructorArgs[1];
				_selectMarkerPanelHelpIDs = (int[]) ConstructorArgs[2];
				_relativeToPanelHelpIDs = (int[]) ConstructorArgs[3];

				// add select trace panel for version 6.0 and up
				if( ConstructorArgs.Length > 4 && ConstructorArgs[4] != null )
				{
					_selectTracePanelInfo = ConstructorArgs[4] as Type;
				}

				// coupled factory - allow non coupled implementations
				if( ConstructorArgs.Length > 5 && ConstructorArgs[5] != null )
				{
					_isCoupleMarkersSupported = (bool)ConstructorArgs[5];
				}

				// Add Markers to trace key for version 6.0 and up
				if( ConstructorArgs.Length > 6 && ConstructorArgs[6] != null )
				{
					// Converted rather than cast, so any convertible number is accepted, not only
					// a boxed int.
					_markerTraceKeyHelpID = Convert.ToInt32( ConstructorArgs[6], CultureInfo.InvariantCulture );
				}

				// Built here so the map exists before InitializePanel places it in the sub-panel
				// arguments.
				CreateMarkerStrings();

                AssertUtil.DebugAssert("MarkerPanelInfo", m_MarkerStrings != null, "m_MarkerStrings cannot be null!");

			}
		}

		/// <summary>
		/// Maps each lookup key to itself; an override can point the same keys at other data
		/// dictionary names.
		/// </summary>
		protected virtual void CreateMarkerStrings()
		{
			m_MarkerStrings = new Dictionary<string, string>();
			m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
			m_MarkerStrings.Add("CoupleMarkers", "CoupleMarkers");
			m_MarkerStrings.Add("MarkerTypeEnum", "MarkerTypeEnum");
			m_MarkerStrings.Add("ReferenceTo", "ReferenceTo");
			m_MarkerStrings.Add("MarkerTraceEnum", "MarkerTraceEnum");
        }
		#endregion

		#region create key methods
		/// <summary>
		/// The select key opens SelectMarkerPanelInfo with the select help array and the name map,
		/// and its label shows the current value.
		/// </summary>
		protected virtual void CreateSelectMarker()
		{
			object[] args = new object[]{_selectMarkerPanelHelpIDs, m_MarkerStrings};

			_selectMarker = SoftKeyInfoFactory.CreateInstance(_selectMarker);
			_selectMarker.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), args);
			_selectMarker.ButtonStyle = OneOfNBranchStyle.CurrentValueLabel;
			_selectMarker.SetMultilineLabels(SoftpanelResources.SelectMarker); 
			_selectMarker.Name = "_selectMarker";
			// Index 0 of the select help array is both this key's help and, in InitializePanel,
			// the switch that decides whether the key exists.
			_selectMarker.HelpContext = _selectMarkerPanelHelpIDs[0];
		}

		protected void CreateNormal()
		{
			_normal = SoftKeyInfoFactory.CreateInstance(_normal);
			_normal.ButtonData = GetNormal();
			_normal.ButtonStyle = ImmediateActionStyle.NoIndicator; 
			_normal.SetMultilineLabels(SoftpanelResources.Normal); 
			_normal.Name = "_normal";
			// Marker help array layout: 0 panel help, 1 Normal, 2 Delta, 3 Off, 4 Couple Markers,
			// 5 All Off. A -1 at 1, 2, 3 or 5 puts a blank in place of that key.
			_normal.HelpContext = _markerPanelHelpIDs[1];
		}
		/// <summary>
		/// Value carried by the Normal selection. It is virtual so a derived panel can use its own
		/// marker type values; GetOff is also the value All Off writes to every marker.
		/// </summary>
		protected virtual object GetNormal()
		{
			return (MarkerDepInfos.MarkerType) MarkerDepInfos.MarkerType.Normal;
		}

		protected void CreateDelta()
		{
			_delta = SoftKeyInfoFactory.CreateInstance(_delta);
			_delta.ButtonData = GetDelta();
			_delta.ButtonStyle = ImmediateActionStyle.NoIndicator; 
			_delta.SetMultilineLabels(SoftpanelResources.Delta); 
			_delta.Name = "_delta";
			_delta.HelpContext = _markerPanelHelpIDs[2];
		}
		protected virtual object GetDelta()
		{
			return (MarkerDepInfos.MarkerType) MarkerDepInfos.MarkerType.Delta;
		}

		protected void CreateOff()
		{
			_off = SoftKeyInfoFactory.CreateInstance(_off);
			_off.ButtonData = GetOff();
			_off.ButtonStyle = ImmediateActionStyle.NoIndicator; 
			_off.SetMultilineLabels(SoftpanelResources.Off); 
			_off.Name = "_off";
			_off.HelpContext = _markerPanelHelpIDs[3];
		}
		protected virtual object GetOff()
		{
			return (MarkerDepInfos.MarkerType) MarkerDepInfos.MarkerType.Off;
		}

        protected virtual void CreateProperties()
        {
            // Argument order must match MarkerPropertiesPanelInfo.ExtractArgs: three help arrays,
            // the trace panel type, the trace help ID, then the name map. That panel finds the
            // last two by type from position 4 on.
            object[] args = new object[6] { _propertiesPanelHelpIDs, _selectMarkerPanelHelpIDs, _relativeToPanelHelpIDs, _selectTracePanelInfo, _markerTraceKeyHelpID, m_MarkerStrings};
            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPropertiesPanelInfo), args);
			_properties.ButtonStyle = BranchStyle.NoIndicator;
			_properties.SetMultilineLabels(SoftpanelResources.Properties); 
			_properties.Name = "_properties";
			_properties.HelpContext = _propertiesPanelHelpIDs[0];
		}

		protected void CreateCoupleMarkers()
		{
			_coupleMarkers = SoftKeyInfoFactory.CreateInstance(_coupleMarkers);
			// Two elements, On then Off, shown as a one-of-two toggle; its state comes from the
			// boolean parameter bound in ConnectEvents.
			_coupleMarkers.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_coupleMarkers.ButtonStyle = RotaryStyle.SelectOneOfTwo;
			_coupleMarkers.SetMultilineLabels(SoftpanelResources.CoupleMarkers); 
			_coupleMarkers.Name = "_coupleMarkers";
			_coupleMarkers.HelpContext = _markerPanelHelpIDs[4];
		}

		protected void CreateAllOff()
		{
			_allOff = SoftKeyInfoFactory.CreateInstance(_allOff);
			_allOff.ButtonStyle = ImmediateActionStyle.NoIndicator;
			// Clicking runs OnAllOffClicked, which switches every marker off, not only the
			// selected one.
			_allOff.Click = new EventHandler(OnAllOffClicked);
			_allOff.SetMultilineLabels(SoftpanelResources.AllMarkersOff);
			_allOff.Name = "_allOff";
			_allOff.HelpContext = _markerPanelHelpIDs[5];
		}

		#endregion

		#region InitializePanel
		/// <summary>
		/// Fills twelve slots as two pages of six: select, Normal, Delta, Off, blank, Properties,
		/// then blank, blank, Couple Markers, blank, blank, All Off. Each conditional adds a blank
		/// when its key is left out, so the other keys keep their positions.
		/// </summary>
		protected virtual void InitializePanel()
		{

			// Select Marker
			if(_selectMarkerPanelHelpIDs[0] != -1)
			{
				CreateSelectMarker();
				Add(_selectMarker);
			}
			else
				AddBlankKey();

			//Normal
			if(_markerPanelHelpIDs[1] != -1)
			{
				CreateNormal();
				Add(_normal);
			}
			else
				AddBlankKey();

			//Delta
			if(_markerPanelHelpIDs[2] != -1)
			{
				CreateDelta();
				Add(_delta);
			}
			else
				AddBlankKey();

			//Off
			if(_markerPanelHelpIDs[3] != -1)
			{
				CreateOff();
				Add(_off);
			}
			else
				AddBlankKey();

			// Fixed blank in the fifth slot of the first page.
			AddBlankKey();

			//Properties
			if(_propertiesPanelHelpIDs[0] != -1)
			{
				CreateProperties();
				Add(_properties);
			}
			else
				AddBlankKey();

			// Starts the second page of six slots.
			AddPageBreak();
			AddBlankKey();
			AddBlankKey();
			
			//Couple Markers
			if(_isCoupleMarkersSupported)
			{
				CreateCoupleMarkers();
				Add(_coupleMarkers);
			}
			else
				AddBlankKey();

			AddBlankKey();
			AddBlankKey();

			//All Off
			if (_markerPanelHelpIDs[5] != -1)
			{
				CreateAllOff();
				Add(_allOff);
			}
			else
				AddBlankKey();

			Name = "MarkerPanel";
			Title = SoftpanelResources.MarkerTitle; 
			// Index 0 of the marker help array is the panel's own help, not a key's.
			HelpContext = _markerPanelHelpIDs[0];
		}
		#endregion


		#region properties

		protected IOneOfNBranchSoftKeyInfo SelectMarkerBtn
		{
			get { return _selectMarker; }
		}

		protected IOneOfNSelectionSoftKeyInfo NormalBtn
		{
			get { return _normal; }
		}

		protected IOneOfNSelectionSoftKeyInfo DeltaBtn
		{
			get { return _delta; }
		}

		protected IOneOfNSelectionSoftKeyInfo OffBtn
		{
			get { return _off; }
		}

		protected IBranchSoftKeyInfo PropertiesBtn
		{
			get { return _properties; }
		}

		protected IRotarySoftKeyInfo CoupleMarkersBtn
		{
			get { return _coupleMarkers; }
		}

		protected IImmediateActionSoftKeyInfo AllOffBtn
		{
			get { return _allOff; }
		}

		protected int[] MarkerPanelHelpIDs
		{
			get { return _markerPanelHelpIDs; }
		}

		protected int[] PropertiesPanelHelpIDs
		{
			get { return _propertiesPanelHelpIDs; }
		}

		protected int[] SelectMarkerPanelHelpIDs
		{
			get { return _selectMarkerPanelHelpIDs; }
		}

		protected int[] RelativeToPanelHelpIDs
		{
			get { return _relativeToPanelHelpIDs; }
		}

		protected Type SelectTracePanel
		{
			get { return _selectTracePanelInfo; }
		}


		// Coupled Factory
		protected bool IsCouplingMarkersSupported
		{
			get { return _isCoupleMarkersSupported; }
		}


		#endregion
		
		#region Event Connection
		/// <summary>
		/// _coupleMarkers is created only when coupling is supported, so the same flag guards its
		/// binding here and in DisconnectEvents.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			
			// _selectMarker is only created when its help ID is not -1.
			if (_selectMarker != null)
				_selectMarker.SelectedDataParameter = (IParameter)(_dataDictionary[m_MarkerStrings["SelectedMarker"]] as IIntParameter);

			if(IsCouplingMarkersSupported)
				_coupleMarkers.SelectedBooleanParameter = _dataDictionary[m_MarkerStrings["CoupleMarkers"]] as IBooleanParameter;


			IIntParameter seledtedMarker = _dataDictionary[m_MarkerStrings["SelectedMarker"]] as IIntParameter;
			if (seledtedMarker != null)
			{
				seledtedMarker.AfterValueChanged += OnSelectedMarkerChanged;
				// Called once right away so the marker type keys bind to the current marker
				// instead of waiting for its first change.
				OnSelectedMarkerChanged(this, EventArgs.Empty);
			}

		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			// These have to be cleared becausse they are bound to data parameters
			if (_selectMarker != null)
				_selectMarker.SelectedDataParameter = (IParameter) null;

			if(IsCouplingMarkersSupported)
				_coupleMarkers.SelectedBooleanParameter = null;

			IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>(m_MarkerStrings["SelectedMarker"]);
			if (selectedMarker != null)
				selectedMarker.AfterValueChanged -= OnSelectedMarkerChanged;

		}
		#endregion

		/// <summary>
		/// Binds the marker type selections to the selected marker
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			IIntParameter selMarker = _dataDictionary[m_MarkerStrings["SelectedMarker"]] as IIntParameter;

			if (selMarker != null)
			{
				// The selected marker value is 1-based while the array is 0-based; marker 3 binds
				// element 2.
				int markerInd = selMarker.Value - 1;
				IEnumParameterArray markerTypes = _dataDictionary[m_MarkerStrings["MarkerTypeEnum"]] as IEnumParameterArray;
				if (markerTypes != null)
					_selections.BindParameter = markerTypes[markerInd];
			}

		}

		private void OnAllOffClicked(object sender, EventArgs e)
		{
			IEnumParameterArray markerTypes = _dataDictionary[m_MarkerStrings["MarkerTypeEnum"]] as IEnumParameterArray;
			if (markerTypes != null)
			{
				foreach (IEnumParameter markerType in markerTypes)
				{
					// GetOff is used so an override's Off value is written; if the marker type
					// array is missing, the click does nothing.
					markerType.Value = GetOff();
				}
			}

		}		
	}
	#endregion
}
