/*
 * Builds the two-page softkey panel for the measurement's markers. Page one picks one of 12
 * markers, sets its type to normal, delta or off, and branches to the properties panel. Page two
 * holds a couple-markers toggle and an all-markers-off action. The three type keys form one
 * one-of-N list whose parameter is rebound to the selected marker's entry in MarkerTypeEnum;
 * OnActiveContext redoes this whenever SelectedMarker or any of the 12 MarkerState entries
 * changes. It then points the view's active function at the selected marker's X value, clamped for
 * normal markers, or clears it when that marker is off.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using PI = Agilent.SA.Application;
using RC = Agilent.SA.Application.ResourceCatalog;//for text
using DC = Agilent.SA.Measurements.DisturbanceAnalyzer;
using MDI = Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.Ts.BlockMemoryManager;
using _SA = Agilent.SA;
using _SAI = Agilent.SA.InstInterfaces;
using Data = Keysight.SA.Data;

// for SoftpanelResources
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Data = Keysight.SA.Data;
    public class MarkerPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_normal;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_delta;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_off;
        protected Agilent.SA.Application.IBranchSoftKeyInfo m_properties;
        /// <summary>
        /// Groups the normal, delta and off keys so one shows as chosen; because its BindParameter
        /// is swapped per marker, the same three keys edit whichever marker is selected.
        /// </summary>
        private Agilent.SA.Application.OneOfNInfoList m_typeSelections;
        /// <summary>
        /// Per-marker type parameters, indexed from zero, so marker n is element n - 1.
        /// </summary>
        private Data.IEnumParameterArray m_markerTypesArray;
        /// <summary>
        /// One-based marker number, since the select menu writes the values 1 to 12.
        /// </summary>
        private Data.IIntParameter m_selectedMarker;

        protected Agilent.SA.Application.IRotarySoftKeyInfo m_coupleMarkers;
        protected Agilent.SA.Application.IImmediateActionSoftKeyInfo m_allMarkerOff;

        private ResourceManager res = new ResourceManager(typeof(MarkerPanelInfo)); // for local Res

        private DanMeasurement m_meas;
        private DanViewContainer m_vc;

        #region Constructor
        public MarkerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "MarkerPanel";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Marker;
            this.HelpContext = 47008; // help_link
            // setup parameter data
            m_selectedMarker = _dataDictionary.SafeGet<Data.IIntParameter>("SelectedMarker");
            m_markerTypesArray = _dataDictionary.SafeGet<Data.IEnumParameterArray>("MarkerTypeEnum");

            // The args array must hold the measurement first and the view container second; any
            // other type here throws InvalidCastException.
            m_meas = (DanMeasurement)args[0];
            m_vc = (DanViewContainer)args[1];

            CreateMarkerPanelPage1();
            // Keys created after this break make up the second page.
            this.AddPageBreak();
            CreateMarkerPanelPage2();

            // Registers OnActiveContext for SelectedMarker and for each of the first 12
            // MarkerState entries, one per selectable marker, so that switching markers or turning
            // any marker on or off rebinds the type keys and refreshes the active function.
            Data.IBooleanParameterArray mkrState = _dataDictionary.SafeGet<Data.IBooleanParameterArray>("MarkerState");
            this.AddEventInfo(_dataDictionary["SelectedMarker"], new EventHandler(OnActiveContext), "AfterValueChanged", true);

            for (int i = 0; (i < 12); i++)
            {
                this.AddEventInfo(mkrState[i], new EventHandler(OnActiveContext), "AfterValueChanged", true);
            }
        }

        private void CreateMarkerPanelPage1()
        {
            // Marker Select Button
            m_markerSelectBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_markerSelectBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Menu;
            m_markerSelectBtn.MenuTitle = RC.SoftpanelResources.SelectMarkerTitle;
            m_markerSelectBtn.Param = _dataDictionary["SelectedMarker"] as Data.IIntParameter;
            // The key value is the one-based marker number stored in SelectedMarker;
            // BindSelectedMarker and UpdateActiveFunction subtract one from it.
            m_markerSelectBtn.Add(1, "Marker 1");
            m_markerSelectBtn.Add(2, "Marker 2");
            m_markerSelectBtn.Add(3, "Marker 3");
            m_markerSelectBtn.Add(4, "Marker 4");
            m_markerSelectBtn.Add(5, "Marker 5");
            m_markerSelectBtn.Add(6, "Marker 6");
            m_markerSelectBtn.Add(7, "Marker 7");
            m_markerSelectBtn.Add(8, "Marker 8");
            m_markerSelectBtn.Add(9, "Marker 9");
            m_markerSelectBtn.Add(10, "Marker 10");
            m_markerSelectBtn.Add(11, "Marker 11");
            m_markerSelectBtn.Add(12, "Marker 12");
            m_markerSelectBtn.Position = 0;
            m_markerSelectBtn.HelpContext = 47009;

            // normal 
            m_normal = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_normal);
            m_normal.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Normal);
            m_normal.ButtonData = MDI.MarkerType.Normal;
            m_normal.HelpContext = 47010;
            m_normal.Position = 1;
            // delta
            m_delta = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_delta);
            m_delta.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Delta);
            // A delta marker is stored as MarkerType.Ref, and MarkerToPanelInfo tests for Ref in
            // the same way to decide whether delta-to-span is allowed.
            m_delta.ButtonData = MDI.MarkerType.Ref;
            m_delta.HelpContext = 47011;
            m_delta.Position = 2;
            // off
            m_off = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_off);
            m_off.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
            m_off.ButtonData = (MDI.MarkerType.Off);
            m_off.HelpContext = 47012;
            m_off.Position = 3;

            m_typeSelections = new PI.OneOfNInfoList(new PI.IOneOfNSelectionInfo[] { m_normal, m_delta, m_off });
            // The list must exist before the BindSelectedMarker call below, which sets its
            // BindParameter to the selected marker's type entry.
            this.OneOfNInfoListCollection.Add(m_typeSelections);

            //----------------------------------------------------------
            // Marker Properties
            BindSelectedMarker();

            m_properties = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_properties);
            m_properties.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Properties);
            m_properties.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NormalBranch;
            // Pressing Properties opens a MarkerPropertiesPanelInfo panel, which is named here by
            // its type.
            m_properties.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(MarkerPropertiesPanelInfo));
            m_properties.HelpContext = 47013; // help_link_marker_properties
            m_properties.Position = 5;


            Add(m_markerSelectBtn);
            Add(m_normal);
            Add(m_delta);
            Add(m_off);
            Add(m_properties);

        }

        private void CreateMarkerPanelPage2()
        {
            //couple makers
            m_coupleMarkers = this.AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.OnOff, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CoupleMarkers);
            m_coupleMarkers.AddElement("On", "Off");
            m_coupleMarkers.HelpContext = 47017;
            m_coupleMarkers.Position = 2;
            // The On/Off key reads and writes the CoupleMarkers boolean directly, and nothing else
            // in this class handles it.
            m_coupleMarkers.SelectedBooleanParameter = _dataDictionary.SafeGet<Data.IBooleanParameter>("CoupleMarkers");


            //all markers off
            m_allMarkerOff = this.AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AllMarkersOff);
            m_allMarkerOff.HelpContext = 47018;
            m_allMarkerOff.Position = 5;
            // The click goes straight to the measurement's marker handler, which turns every
            // marker off.
            m_allMarkerOff.Click = new EventHandler(OnAllMarkerOffClick);



            Add(m_coupleMarkers);
            Add(m_allMarkerOff);
        }

        #endregion end of Constructor
        #region Functions
        /// <summary>
        /// Converts the one-based selection to an array index; for example, SelectedMarker 3 binds
        /// the type keys to m_markerTypesArray[2]. It relies on the value lying in 1 to 12.
        /// </summary>
        private void BindSelectedMarker()
        {
            int selMarker = m_selectedMarker.Value - 1;
            m_typeSelections.BindParameter = m_markerTypesArray[selMarker];
        }

        /// <summary>
        /// Uses the selected marker reported by the measurement's marker handler, minus one, as the
        /// index into MarkerXValue, MarkerState and the handler's type lookup. Nothing changes if
        /// MarkerXValue is absent from the dictionary.
        /// </summary>
        private void UpdateActiveFunction()
        {
            Data.IDoubleParameterArray markerXValue = _dataDictionary["MarkerXValue"] as Data.IDoubleParameterArray;
            Data.IBooleanParameterArray markerState = _dataDictionary["MarkerState"] as Data.IBooleanParameterArray;
            Data.IDoubleParameter MaxDurationParam = _dataDictionary[NameStrings.DanMaxDuration] as Data.IDoubleParameter;
            if (markerXValue != null)
            {
                // If the selected marker is on, the active function edits its X value; if it is
                // off, the active function is cleared.
                if (markerState[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value)
                {
                    // Only normal markers are clamped into 0 to the DanMaxDuration maximum. For
                    // example, with a maximum of 10, an X of 12 becomes 10 and -1 becomes 0. Delta
                    // markers keep their value unchanged.
                    if (MDI.MarkerType.Normal.Equals(m_meas.MarkerDataHandler.GetMarkerType(m_meas.MarkerDataHandler.GetSelectedMarker() - 1)))
                    {
                        if (markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value < 0.0)
                        {
                            markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value = 0.0;
                        }
                        if (markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value > MaxDurationParam.MaxValue)
                        {
                            markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value = MaxDurationParam.MaxValue;
                        }
                    }
                    m_vc.ActiveFunction.SelectedObject = markerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1];
                }
                else
                {
                    m_vc.ActiveFunction.SelectedObject = null;
                }
            }
        }
        #endregion
        #region Handler
        /// <summary>
        /// The base connection runs first; then the active function is refreshed once, so it
        /// matches the current marker before any change event arrives.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            UpdateActiveFunction();
            _dataDictionary.SafeGet<Data.IIntParameter>("SelectedMarker").AfterValueChanged += new EventHandler(OnActiveContext);

            for (int i = 0; (i < 12); i++)
            {
                _dataDictionary.SafeGet<Data.IBooleanParameterArray>("MarkerState")[i].AfterValueChanged += new EventHandler(OnActiveContext);
            }
        }

        /// <summary>
        /// Removes the same handlers that ConnectEvents added; delegates that name the same target
        /// and method compare equal, so each -= undoes the matching +=.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _dataDictionary.SafeGet<Data.IIntParameter>("SelectedMarker").AfterValueChanged -= new EventHandler(OnActiveContext);
            for (int i = 0; (i < 12); i++)
            {
                _dataDictionary.SafeGet<Data.IBooleanParameterArray>("MarkerState")[i].AfterValueChanged -= new EventHandler(OnActiveContext);
            }

        }

        /// <summary>
        /// Rebinding must come first, so the type keys follow the new marker before the active
        /// function moves to it.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            BindSelectedMarker();
            UpdateActiveFunction();
        }

        private void OnAllMarkerOffClick(object sender, EventArgs e)
        {
            m_meas.MarkerDataHandler.MarkerAllOff();
        }

        #endregion
    }
}
