/*
 * Builds the soft panel of properties for one strip chart marker, with menus to select the marker,
 * pick the marker it is relative to and pick the trace it sits on. The select menu is bound once
 * to SelectedMarker. The other two menus are bound again by UpdateContext each time SelectedMarker
 * changes, using that marker's element of the ReferenceTo and MarkerTraceEnum arrays. The
 * constructor creates and fills every key first, then adds them, binds them once and subscribes to
 * changes, so the keys have parameters from the start.
 */
using System.Windows.Forms;

using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa.GeneralPurpose.GpsaEngine.Data;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Implements properties panel of a marker.
    /// </summary>
    public class MarkerPropertiesPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Active marker button in the panel.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;

        /// <summary>
        /// Relative reference soft key of a marker.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_relativeToBtn;

        /// <summary>
        /// It is used to inherit from base class. But not to display X Axix key.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_xAxisScaleBtn;

        /// <summary>
        /// Marker trace button of a marker in the panel.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_markerTraceBtn;

        /// <summary>
        /// Selected marker 
        /// </summary>
        private IIntParameter m_selectedMarker;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Instrument data dictionary</param>
        public MarkerPropertiesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "PropertiesPanel";
            Title = SoftpanelResources.PropertiesTitle;
            HelpContext = 32414;

            // Like the marker panel, this panel follows SelectedMarker: UpdateContext binds again
            // whenever it changes or the panel is shown.
            m_selectedMarker = _dataDictionary["SelectedMarker"] as IIntParameter;
            // Each key must exist before its labels, menu entries, help context and position are
            // set below.
            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_relativeToBtn = SoftKeyInfoFactory.CreateInstance(m_relativeToBtn);
            m_xAxisScaleBtn = SoftKeyInfoFactory.CreateInstance(m_xAxisScaleBtn);
            m_markerTraceBtn = SoftKeyInfoFactory.CreateInstance(m_markerTraceBtn);

            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.Menu;
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            // Entry values run from 1 to 12, so SelectedMarker holds a one-based marker number;
            // UpdateContext subtracts one to index the per-marker arrays.
            m_markerSelectBtn.Param = data["SelectedMarker"] as IIntParameter;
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
            m_markerSelectBtn.HelpContext = 32415;
            m_markerSelectBtn.Position = 0;

            m_relativeToBtn.SetMultilineLabels(SoftpanelResources.RelativeTo);
            m_relativeToBtn.ButtonStyle = OneOfNBranchStyle.Menu;
            m_relativeToBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            // Relative-to entries also use the values 1 to 12, so ReferenceTo stores one-based
            // marker numbers. Its Param is not set here, because it depends on which marker is
            // selected and is assigned in UpdateContext.
            m_relativeToBtn.Add(1, "Marker 1");
            m_relativeToBtn.Add(2, "Marker 2");
            m_relativeToBtn.Add(3, "Marker 3");
            m_relativeToBtn.Add(4, "Marker 4");
            m_relativeToBtn.Add(5, "Marker 5");
            m_relativeToBtn.Add(6, "Marker 6");
            m_relativeToBtn.Add(7, "Marker 7");
            m_relativeToBtn.Add(8, "Marker 8");
            m_relativeToBtn.Add(9, "Marker 9");
            m_relativeToBtn.Add(10, "Marker 10");
            m_relativeToBtn.Add(11, "Marker 11");
            m_relativeToBtn.Add(12, "Marker 12");
            m_relativeToBtn.HelpContext = 32416;
            m_relativeToBtn.Position = 1;

            m_markerTraceBtn.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            m_markerTraceBtn.ButtonStyle = OneOfNBranchStyle.Menu;
            m_markerTraceBtn.MenuTitle = SoftpanelResources.MarkerTraceTitle;
            // The three entries map the MarkerTraceEnum values General, General2 and General3 to
            // the labels Trace 1, Trace 2 and Trace 3. The parameter they write is chosen per
            // marker in UpdateContext.
            m_markerTraceBtn.Add(MarkerTraceEnum.General, SoftpanelResources.Trace + " 1", null, SoftpanelResources.Trace + " 1");
            m_markerTraceBtn.Add(MarkerTraceEnum.General2, SoftpanelResources.Trace + " 2", null, SoftpanelResources.Trace + " 2");
            m_markerTraceBtn.Add(MarkerTraceEnum.General3, SoftpanelResources.Trace + " 3", null, SoftpanelResources.Trace + " 3");
            m_markerTraceBtn.HelpContext = 32417;
            m_markerTraceBtn.Position = 3;

            // Positions 0, 1 and 3 were set above, so slot 2 of this panel stays empty.
            Add(m_markerSelectBtn);
            Add(m_relativeToBtn);
            Add(m_markerTraceBtn);

            // Binding runs once before subscribing, so both per-marker menus already point at the
            // current marker's elements when the panel is first shown.
            UpdateContext();
            AddEventInfo(m_selectedMarker, (sender, e) => UpdateContext(), "AfterValueChanged", true);
        }

        /// <summary>
        /// Update page context
        /// </summary>
        private void UpdateContext()
        {
            // SelectedMarker is looked up again rather than read from m_selectedMarker. If the
            // lookup returns null, nothing is rebound and both menus keep their previous
            // parameters.
            IIntParameter selMarker = _dataDictionary["SelectedMarker"] as IIntParameter;

            if (selMarker != null)
            {
                // Converts the one-based marker number to an array index, so marker 3 reads
                // element 2 of both ReferenceTo and MarkerTraceEnum.
                int marker = selMarker.Value - 1;
                IIntParameterArray refToMarkers = _dataDictionary["ReferenceTo"] as IIntParameterArray;
                // Each array is checked separately, so if one is missing only its menu keeps the
                // old binding and the other menu is still updated.
                if (refToMarkers != null)
                {
                    m_relativeToBtn.Param = (IParameter)refToMarkers[marker];
                }
                IEnumParameterArray markerTraces = _dataDictionary["MarkerTraceEnum"] as IEnumParameterArray;
                if (markerTraces != null)
                {
                    m_markerTraceBtn.Param = (IParameter)markerTraces[marker];
                }
            }
        }
    }
}
