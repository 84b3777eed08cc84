/*
 * Builds the marker properties panel with three menus: one selects the marker, one picks the
 * marker the selected marker is relative to, and one assigns it to trace 1, 2 or 3. The select
 * menu is bound directly to SelectedMarker. The other two menus are bound to the selected marker's
 * elements of the "ReferenceTo" and "MarkerTraceEnum" arrays. A change to SelectedMarker runs
 * UpdateContext, which moves both bindings to the new marker's elements, so the same two menus
 * edit whichever marker is selected.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.TMFramework;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MarkerPropertiesPanelInfo : SoftPanelInfo
    {
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected IOneOfNMenuSoftKeyInfo m_relativeToBtn;
        protected IOneOfNMenuSoftKeyInfo m_markerTraceBtn;
        /// <summary>
        /// Set in the constructor, but UpdateContext reads SelectedMarker from the dictionary again
        /// instead of using this field.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;

        public MarkerPropertiesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "PropertiesPanel";
            Title = SoftpanelResources.PropertiesTitle;
            HelpContext = 32223;
            m_selectedMarker = _dataDictionary["SelectedMarker"] as Keysight.SA.Data.IIntParameter;

            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_relativeToBtn = SoftKeyInfoFactory.CreateInstance(m_relativeToBtn);
            m_markerTraceBtn = SoftKeyInfoFactory.CreateInstance(m_markerTraceBtn);

            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.Unlatched;
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            // A change of SelectedMarker, whether from this menu or elsewhere, fires the
            // AfterValueChanged event registered at the end of the constructor, which rebinds the
            // other two menus.
            m_markerSelectBtn.Param = data["SelectedMarker"] as Keysight.SA.Data.IIntParameter;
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
            m_markerSelectBtn.HelpContext = 32224;
            m_markerSelectBtn.Position = 0;

            // No Param is set here. UpdateContext supplies it as the selected marker's ReferenceTo
            // element, whose value is the 1-to-12 marker number picked from this list.
            m_relativeToBtn.SetMultilineLabels(SoftpanelResources.RelativeTo);
            m_relativeToBtn.ButtonStyle = OneOfNBranchStyle.Unlatched;
            m_relativeToBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            m_relativeToBtn.Add(1, "Marker 1", null, null, -1, null);
            m_relativeToBtn.Add(2, "Marker 2", null, null, -1, null);
            m_relativeToBtn.Add(3, "Marker 3", null, null, -1, null);
            m_relativeToBtn.Add(4, "Marker 4", null, null, -1, null);
            m_relativeToBtn.Add(5, "Marker 5", null, null, -1, null);
            m_relativeToBtn.Add(6, "Marker 6", null, null, -1, null);
            m_relativeToBtn.Add(7, "Marker 7", null, null, -1, null);
            m_relativeToBtn.Add(8, "Marker 8", null, null, -1, null);
            m_relativeToBtn.Add(9, "Marker 9", null, null, -1, null);
            m_relativeToBtn.Add(10, "Marker 10", null, null, -1, null);
            m_relativeToBtn.Add(11, "Marker 11", null, null, -1, null);
            m_relativeToBtn.Add(12, "Marker 12", null, null, -1, null);
            m_relativeToBtn.HelpContext = 32225;
            m_relativeToBtn.Position = 1;

            m_markerTraceBtn.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            m_markerTraceBtn.ButtonStyle = OneOfNBranchStyle.Unlatched;
            m_markerTraceBtn.MenuTitle = SoftpanelResources.MarkerTraceTitle;
            // Entries are keyed by MarkerTraceEnum values rather than integers because the bound
            // parameter is an element of an enum array.
            m_markerTraceBtn.Add(MarkerTraceEnum.Trace1, SoftpanelResources.Trace + " 1", null, SoftpanelResources.Trace + " 1", -1, null);
            m_markerTraceBtn.Add(MarkerTraceEnum.Trace2, SoftpanelResources.Trace + " 2", null, SoftpanelResources.Trace + " 2", -1, null);
            m_markerTraceBtn.Add(MarkerTraceEnum.Trace3, SoftpanelResources.Trace + " 3", null, SoftpanelResources.Trace + " 3", -1, null);
            m_markerTraceBtn.HelpContext = 32232;
            m_markerTraceBtn.Position = 3;

            Add(m_markerSelectBtn);
            Add(m_relativeToBtn);
            Add(m_markerTraceBtn);
            
            // Registered last, after all three menus exist, because the handler uses
            // m_relativeToBtn and m_markerTraceBtn. The constructor itself sets no Param on those
            // two menus.
            AddEventInfo(_dataDictionary["SelectedMarker"], OnSelectedMarkerNumberChanged, "AfterValueChanged", true);

        }

        private void UpdateContext()
        {
            // Reads SelectedMarker afresh. The as cast yields null when the entry is missing or of
            // another type, and then nothing is rebound.
            Keysight.SA.Data.IIntParameter m_selectedMarker = _dataDictionary["SelectedMarker"] as Keysight.SA.Data.IIntParameter;
            if (m_selectedMarker != null)
            {
                // Converts the 1-based marker number to a 0-based index: marker 1 uses element 0,
                // and marker 12 uses element 11.
                int index = m_selectedMarker.Value - 1;

                Keysight.SA.Data.IIntParameterArray relativeTo = _dataDictionary["ReferenceTo"] as Keysight.SA.Data.IIntParameterArray;
                // Each array is checked separately, so a missing ReferenceTo still lets the trace
                // menu rebind, and the reverse.
                if (relativeTo != null)
                {
                    m_relativeToBtn.Param = relativeTo[index];
                }

                Keysight.SA.Data.IEnumParameterArray markerTrace = _dataDictionary["MarkerTraceEnum"] as Keysight.SA.Data.IEnumParameterArray;
                if (markerTrace != null)
                {
                    m_markerTraceBtn.Param = markerTrace[index];
                }
            }
        }

        /// <summary>
        /// Runs after SelectedMarker's value changes; the sender and arguments are unused.
        /// </summary>
        private void OnSelectedMarkerNumberChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }
    }
}
