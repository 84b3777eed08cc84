/*
 * Builds a two-page marker soft panel for the frequency scan. Page one picks one of twelve
 * markers, sets its type to Normal, Delta or Off, and branches to the marker properties panel;
 * page two couples markers and turns all markers off. The three type keys form one one-of-N list
 * bound to the selected marker's element of the "MarkerTypeEnum" array. That binding is redone
 * whenever SelectedMarker or any of twelve MarkerState elements changes, and on ActiveContext.
 * Each rebind also points the view container's active function at the selected marker's X value
 * while that marker is on, and at nothing otherwise.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MarkerPanelInfo : SoftPanelInfo
    {
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected IOneOfNSelectionSoftKeyInfo m_normal;
        protected IOneOfNSelectionSoftKeyInfo m_delta;
        protected IOneOfNSelectionSoftKeyInfo m_off;
        protected IBranchSoftKeyInfo m_properties;
        /// <summary>
        /// Group of the Normal, Delta and Off keys. Its BindParameter follows the selected marker,
        /// so the same three keys edit whichever marker is selected.
        /// </summary>
        private OneOfNInfoList m_typeSelections;
        private Keysight.SA.Data.IEnumParameterArray m_markerTypesArray;
        /// <summary>
        /// A 1-based marker number; its value minus one indexes the per-marker arrays.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;
        protected IRotarySoftKeyInfo m_coupleMarkers;
        protected IImmediateActionSoftKeyInfo m_allMarkerOff;
        FreqScanMeasurement m_meas;
        FreqScanViewContainer m_vc;
        public MarkerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data,
                                   object[] args)
            : base(data, args)
        {
            Name = "MarkerPanel";
            Title = SoftpanelResources.Marker;
            HelpContext = 32216;
            m_selectedMarker = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedMarker");
            
            m_markerTypesArray = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTypeEnum");
            // args must hold at least two elements, with the measurement first and the view
            // container second. A different type in either slot makes the cast throw
            // InvalidCastException.
            m_meas = (FreqScanMeasurement)(args[0]);
            m_vc = (FreqScanViewContainer)(args[1]);

            // Page one must be built before the event registrations below, because the handler
            // they call rebinds m_typeSelections, which page one creates.
            CreateMarkerPanelPage1();
            AddPageBreak();
            CreateMarkerPanelPage2();

            Keysight.SA.Data.IBooleanParameterArray selectedMarkerState = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MarkerState");
            AddEventInfo(_dataDictionary["SelectedMarker"], OnActiveContext, "AfterValueChanged", true);
            // Twelve matches the twelve entries in the select-marker menu, so MarkerState must
            // have at least twelve elements. Turning any marker on or off reruns OnActiveContext,
            // so the active function follows the selected marker's state.
            for (int i = 0; i < 12; i++)
            {
            AddEventInfo(selectedMarkerState[i], OnActiveContext, "AfterValueChanged", true);
            }

        }       
        
        private void CreateMarkerPanelPage1()
        {
            //=== add content for page 1

            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.Unlatched;
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            m_markerSelectBtn.HelpContext = 32219;
            m_markerSelectBtn.Param = _dataDictionary["SelectedMarker"] as Keysight.SA.Data.IIntParameter;
            // Entry values 1 to 12 are the marker numbers SelectedMarker takes through this menu;
            // the remaining arguments are left null or -1.
            m_markerSelectBtn.Add(1, "Marker 1", null, null, -1, null);
            m_markerSelectBtn.Add(2, "Marker 2", null, null, -1, null);
            m_markerSelectBtn.Add(3, "Marker 3", null, null, -1, null);
            m_markerSelectBtn.Add(4, "Marker 4", null, null, -1, null);
            m_markerSelectBtn.Add(5, "Marker 5", null, null, -1, null);
            m_markerSelectBtn.Add(6, "Marker 6", null, null, -1, null);
            m_markerSelectBtn.Add(7, "Marker 7", null, null, -1, null);
            m_markerSelectBtn.Add(8, "Marker 8", null, null, -1, null);
            m_markerSelectBtn.Add(9, "Marker 9", null, null, -1, null);
            m_markerSelectBtn.Add(10, "Marker 10", null, null, -1, null);
            m_markerSelectBtn.Add(11, "Marker 11", null, null, -1, null);
            m_markerSelectBtn.Add(12, "Marker 12", null, null, -1, null);
            m_markerSelectBtn.Position = 0;
            Add(m_markerSelectBtn);

            m_normal = AddOneOfnSelectionKey(ImmediateActionStyle.Unlatched,
                SoftpanelResources.Normal);
            // ButtonData holds the MarkerType this key stands for within m_typeSelections.
            m_normal.ButtonData = MarkerType.Normal;
            m_normal.HelpContext = 32220;
            m_normal.Position = 1;

            m_delta = AddOneOfnSelectionKey(ImmediateActionStyle.Unlatched,
                SoftpanelResources.Delta);
            m_delta.ButtonData = MarkerType.Delta;
            m_delta.HelpContext = 32221;
            m_delta.Position = 2;

            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.Unlatched,
                SoftpanelResources.Off);
            m_off.ButtonData = MarkerType.Off;
            m_off.HelpContext = 32222;
            m_off.Position = 3;

            // The list must exist before BindSelectedMarker runs just below, because that method
            // sets the list's BindParameter.
            m_typeSelections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_normal, m_delta, m_off });
            this.OneOfNInfoListCollection.Add(m_typeSelections);

            // bind to currently selected marker index.
            BindSelectedMarker();

            m_properties = AddBranchKey(BranchStyle.Unlatched,
               SoftpanelResources.Properties, null, null);
            // Pressing Properties opens MarkerPropertiesPanelInfo, whose menus edit the selected
            // marker's relative-to marker and trace.
            m_properties.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPropertiesPanelInfo));
            m_properties.HelpContext = 32223;
            m_properties.Position = 5;

            // Hooking ActiveContext adds a third trigger for the same rebind, besides the
            // parameter events registered in the constructor.
            ActiveContext += new EventHandler(OnActiveContext);
        }

        private void CreateMarkerPanelPage2()
        {
            //=== add content for page 2

            m_coupleMarkers = AddRotaryKey(RotaryStyle.OnOff,
                SoftpanelResources.CoupleMarkers);
            m_coupleMarkers.AddElement("On", "Off");
            m_coupleMarkers.HelpContext = 32233;
            m_coupleMarkers.Position = 2;
            
            // The rotary key reads and writes the shared CoupleMarkers boolean directly.
            m_coupleMarkers.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("CoupleMarkers");

            m_allMarkerOff = AddImmediateActionKey(ImmediateActionStyle.Unlatched,
                SoftpanelResources.AllMarkersOff);
            m_allMarkerOff.HelpContext = 32234;
            m_allMarkerOff.Position = 5;
            m_allMarkerOff.Click = new EventHandler(OnAllMarkerOffClick);
        }

        private void BindSelectedMarker()
        {
            // For example, with marker 4 selected the index is 3, so the type keys edit
            // MarkerTypeEnum[3].
            int markerIndex = m_selectedMarker.Value - 1;
            m_typeSelections.BindParameter = m_markerTypesArray[markerIndex];
        }

        private void UpdateActiveFunction()
        {
            // Both arrays are fetched with as, so a missing or differently typed entry yields
            // null. The method does nothing when markerXValue is null.
            Keysight.SA.Data.IDoubleParameterArray markerXValue = _dataDictionary["MarkerXValue"] as Keysight.SA.Data.IDoubleParameterArray;
            Keysight.SA.Data.IBooleanParameterArray markerState = _dataDictionary["MarkerState"] as Keysight.SA.Data.IBooleanParameterArray;
            if (markerXValue != null)
            {
                // The marker number here comes from the measurement's marker data handler and is
                // 1-based like SelectedMarker. For example, marker 5 reads markerState[4] and, if
                // that marker is on, points the active function at markerXValue[4].
                if (markerState[((MarkerDataHandlerBase)m_meas.MarkerDataHandler).GetSelectedMarker() - 1].Value == true)
                {
                    m_vc.ActiveFunction.SelectedObject = markerXValue[((MarkerDataHandlerBase)m_meas.MarkerDataHandler).GetSelectedMarker() - 1];
                }
                else
                    m_vc.ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// Shared handler for SelectedMarker changes, marker state changes and ActiveContext.
        /// Binding comes first, so the type keys match the marker whose active function is set
        /// next.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            BindSelectedMarker();
            UpdateActiveFunction();
        }
        /// <summary>
        /// Delegates to the measurement's marker data handler; the panel itself changes no
        /// parameter here.
        /// </summary>
        private void OnAllMarkerOffClick(object sender, EventArgs e)
        {
            ((MarkerDataHandlerBase)m_meas.MarkerDataHandler).MarkerAllOff();
        }
    }
}
