using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa.Common;
using Agilent.SA.Vsa.GeneralPurpose.GpsaEngine.Data;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Implements Marker panel info for the Strip Chart measurement
    /// </summary>
    public class MarkerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Marker selection soft key to select active marker.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;

        /// <summary>
        /// Marker active key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_normal;

        /// <summary>
        /// Delta mode key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_delta;

        /// <summary>
        /// Turnig off marker key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_off;

        /// <summary>
        /// Marker property menu
        /// </summary>
        protected IBranchSoftKeyInfo m_properties;

        /// <summary>
        /// Type selection key list
        /// </summary>
        private OneOfNInfoList m_typeSelections;

        /// <summary>
        /// Marker types array
        /// </summary>
        private IEnumParameterArray m_markerTypesArray;

        /// <summary>
        /// Selected marker
        /// </summary>
        private IIntParameter m_selectedMarker;

        /// <summary>
        /// Couple markers soft key
        /// </summary>
        protected IRotarySoftKeyInfo m_coupleMarkers;

        /// <summary>
        /// Turning all markers off key
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_allMarkerOff;

        /// <summary>
        /// User Measurement object
        /// </summary>
        private StripChartMeasurement m_meas;

        /// <summary>
        /// View container object
        /// </summary>
        private StripChartViewContainer m_vc;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="args">Additional Shared user Measurement and views 
        /// and other auxillary information required for constructing the Softpanel</param>
        public MarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MarkerPanel";
            Title = SoftpanelResources.Marker;
            HelpContext = 32407;

            m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypesArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // args must hold the measurement at index 0 and the view container at index 1.
            m_meas = (StripChartMeasurement)args[0];
            m_vc = (StripChartViewContainer)args[1];

            // Page 1 has to be built before the events are registered, because OnActiveContext
            // uses m_typeSelections and the view container.
            CreateMarkerPanelPage1();
            AddPageBreak();
            CreateMarkerPanelPage2();

            // Register SelectedMarker parameter to bind marker properties 
            IBooleanParameterArray markerStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
            // A change to the selected marker rebinds the type keys and the active function to the
            // new marker.
            AddEventInfo(_dataDictionary["SelectedMarker"], OnActiveContext, "AfterValueChanged", true);

            // The loop runs over 12 markers, matching the 12 select entries. Turning any marker on
            // or off updates the active function.
            for (int i = 0; i < 12; i++)
            {
                AddEventInfo(markerStateArray[i], OnActiveContext, "AfterValueChanged", true);
            }

        }

        private void CreateMarkerPanelPage1()
        {
            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.Menu;
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            m_markerSelectBtn.Param = _dataDictionary["SelectedMarker"] as IIntParameter;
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
            // Position sets the key slot within the page. Slot 4 is left empty on page 1.
            m_markerSelectBtn.Position = 0;
            m_markerSelectBtn.HelpContext = 32408;
            Add(m_markerSelectBtn);

            // marker type selections            
            m_normal = AddOneOfnSelectionKey(ImmediateActionStyle.Action, SoftpanelResources.Normal);
            m_normal.ButtonData = MarkerDepInfos.MarkerType.Normal;
            m_normal.HelpContext = 32409;
            m_normal.Position = 1;

            m_delta = AddOneOfnSelectionKey(ImmediateActionStyle.Action, SoftpanelResources.Delta);
            m_delta.ButtonData = MarkerDepInfos.MarkerType.Delta;
            m_delta.HelpContext = 32410;
            m_delta.Position = 2;

            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.Action, SoftpanelResources.Off);
            m_off.ButtonData = MarkerDepInfos.MarkerType.Off;
            m_off.HelpContext = 32411;
            m_off.Position = 3;

            // Normal, Delta and Off act as one exclusive group that is bound to the selected
            // marker's type parameter.
            m_typeSelections = new OneOfNInfoList(m_normal, m_delta, m_off);
            OneOfNInfoListCollection.Add(m_typeSelections);

            // This binds the type keys to the current marker's type parameter, which holds values
            // between 1 and 12.
            BindSelectedMarker();

            m_properties = AddBranchKey(BranchStyle.DialogPanel, SoftpanelResources.Properties);
            // Only the panel type is stored here, and the panel is built when the branch is
            // opened.
            m_properties.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPropertiesPanelInfo));
            m_properties.HelpContext = 32414;
            m_properties.Position = 5;
        }

        private void CreateMarkerPanelPage2()
        {
            // Both keys are replaced right afterwards by the Add calls, so only the Add results
            // are used.
            m_coupleMarkers = SoftKeyInfoFactory.CreateInstance(m_coupleMarkers);
            m_allMarkerOff = SoftKeyInfoFactory.CreateInstance(m_allMarkerOff);
            // Set up stored value/actual value couple markers
            m_coupleMarkers = AddRotaryKey(RotaryStyle.OnOff, SoftpanelResources.CoupleMarkers);
            m_coupleMarkers.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_coupleMarkers.HelpContext = 32418;
            m_coupleMarkers.Position = 2;
            m_coupleMarkers.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_allMarkerOff = AddImmediateActionKey(ImmediateActionStyle.Action, SoftpanelResources.AllMarkersOff);
            m_allMarkerOff.HelpContext = 32419;
            m_allMarkerOff.Position = 5;
            m_allMarkerOff.Click = new System.EventHandler(OnAllMarkerOffClick);
        }

        /// <summary>
        /// Binds selected marker parameters
        /// </summary>
        private void BindSelectedMarker()
        {
            // The marker number is converted from one-based to a zero-based index into the type
            // array.
            int selMarker = m_selectedMarker.Value - 1;
            m_typeSelections.BindParameter = (IParameter)m_markerTypesArray[selMarker];
        }

        /// <summary>
        /// Adjust the active function points to the currently selected marker.
        /// </summary>
        private void UpdateActiveFunction()
        {
            IDoubleParameterArray tempMarkerXValue;
            IBooleanParameterArray markerStateArray;
            ITimeParameter maxDur;

            tempMarkerXValue = _dataDictionary["MarkerXValue"] as IDoubleParameterArray;
            markerStateArray = _dataDictionary["MarkerState"] as IBooleanParameterArray;
            maxDur = _dataDictionary[NameStrings.SchMaxDuration] as ITimeParameter;

            // markerStateArray and maxDur are used without a null check, so only the x-value array
            // is optional.
            if (tempMarkerXValue != null)
            {
                if (markerStateArray[(m_meas.MarkerDataHandler.GetSelectedMarker() - 1)].Value)	//if marker is ON
                {
                    // Only Normal markers are clamped. A delta marker keeps its signed offset.
                    if (m_meas.MarkerDataHandler.GetMarkerType((m_meas.MarkerDataHandler.GetSelectedMarker() - 1)).Equals(MarkerDepInfos.MarkerType.Normal))
                    {
                        // Adjust the table only if this is a non-delta marker, otherwise the first marker will become a delta marker
                        if (tempMarkerXValue[(m_meas.MarkerDataHandler.GetSelectedMarker() - 1)].Value > 0)
                        {
                            tempMarkerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value = 0f;
                        }
                        // The lower limit is the negative of the largest allowed maximum duration.
                        if (tempMarkerXValue[(m_meas.MarkerDataHandler.GetSelectedMarker() - 1)].Value < -maxDur.MaxValue)
                        {
                            tempMarkerXValue[m_meas.MarkerDataHandler.GetSelectedMarker() - 1].Value = -maxDur.MaxValue;
                        }
                    }
                    // The array element is passed, not the whole parameter array, so the active
                    // function edits this marker's row.
                    m_vc.ActiveFunction.SelectedObject = tempMarkerXValue[(m_meas.MarkerDataHandler.GetSelectedMarker() - 1)];  // Don't change this to Parameter[] else  
                    //the active Function will not be set to the desired row.
                }
                else
                {
                    // When the selected marker is off, nothing is left to edit, so the active
                    // function is cleared.
                    m_vc.ActiveFunction.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// Called when Onactive context changes.
        /// </summary>
        /// <param name="sender">object who sent this event</param>
        /// <param name="e">event arguments</param>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // The rebinding is done first so the type keys already follow the new marker when the
            // active function changes.
            BindSelectedMarker();

            UpdateActiveFunction();
        }

        /// <summary>
        /// Called when all marker off button Click.
        /// </summary>
        /// <param name="sender">object who sender this event</param>
        /// <param name="e">event argument</param>
        private void OnAllMarkerOffClick(object sender, System.EventArgs e)
        {
            // The marker data handler turns every marker off, and any state events that follow
            // refresh this panel.
            m_meas.MarkerDataHandler.MarkerAllOff();
        }

    }

}
