/*
 * Builds the marker-properties panel that the Properties key opens. It offers a marker select key,
 * a key that picks which marker the selected one is measured relative to, and a key that picks
 * whether the marker reads the peak or the quasi-peak trace. The relative-to and trace keys are
 * bound per marker: UpdateContext points them at the selected marker's element of the ReferenceTo
 * and MarkerTraceEnum arrays. It runs once at construction and again after each SelectedMarker
 * change. The select key writes SelectedMarker itself, so choosing a marker here also triggers
 * that rebinding.
 */
using RC = Agilent.SA.Application.ResourceCatalog;//for text

using DC = Agilent.SA.Measurements.DisturbanceAnalyzer;
using Data = Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Data = Keysight.SA.Data;
    using MarkerTraceEnum = Agilent.SA.InstInterfaces.MarkerTraceEnum;
    public class MarkerPropertiesPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
		protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_relativeToBtn;
        protected Agilent.SA.Application.IAutoOneOfNSoftKeyInfo m_xAxisScaleBtn;
        protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_markerTraceBtn;

        /// <summary>
        /// One-based selected marker, used here only as the event source for rebinding.
        /// </summary>
        private Data.IIntParameter m_selectedMarker;

        public MarkerPropertiesPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            this.Name = "PropertiesPanel";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PropertiesTitle;
            this.HelpContext = 47014; // help_link_marker_properties

            // setup parameter data
            m_selectedMarker = _dataDictionary["SelectedMarker"] as Data.IIntParameter;

            m_markerSelectBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_relativeToBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_relativeToBtn);
            m_xAxisScaleBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_xAxisScaleBtn);
            m_markerTraceBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerTraceBtn);

            m_markerSelectBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker);
            m_markerSelectBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Menu;
            m_markerSelectBtn.MenuTitle = RC.SoftpanelResources.SelectMarkerTitle;
            // The select key edits SelectedMarker directly, so each choice raises the
            // AfterValueChanged event registered at the end of the constructor.
            m_markerSelectBtn.Param = data["SelectedMarker"] as Data.IIntParameter;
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

            m_relativeToBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RelativeTo);
            m_relativeToBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Menu;
            m_relativeToBtn.MenuTitle = RC.SoftpanelResources.SelectMarkerTitle;
            // The values 1 to 12 are marker numbers stored into the selected marker's ReferenceTo
            // element. No Param is set here, because UpdateContext supplies it per marker.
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
            m_relativeToBtn.HelpContext = 47015;
            m_relativeToBtn.Position = 1;

            m_markerTraceBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTrace);
            m_markerTraceBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Menu;
            m_markerTraceBtn.MenuTitle = RC.SoftpanelResources.MarkerTraceTitle;
            // Each trace choice passes the enum value, its label, null, and the same label again.
            m_markerTraceBtn.Add(MarkerTraceEnum.Peak, RC.SoftpanelResources.Peak, null, RC.SoftpanelResources.Peak);
            m_markerTraceBtn.Add(MarkerTraceEnum.QPeak, RC.SoftpanelResources.QuasiPeak, null, RC.SoftpanelResources.QuasiPeak);
            m_markerTraceBtn.HelpContext = 47016;
            m_markerTraceBtn.Position = 3;
            Add(m_markerSelectBtn);
            Add(m_relativeToBtn);
            Add(m_markerTraceBtn);

            // Runs at construction, and again whenever the selected marker changes or the panel is
            // shown, so the relative-to and trace keys follow the selected marker.
            UpdateContext(); 
            // Registered after the first UpdateContext call, so the keys already have parameters
            // before any change event can arrive.
            AddEventInfo(m_selectedMarker, (sender, e) => UpdateContext(), "AfterValueChanged", true);
        }

        #region Handler
        /// <summary>
        /// Reads SelectedMarker fresh from the dictionary and converts it to an index. For example,
        /// marker 4 gives index 3, so the relative-to key edits ReferenceTo[3] and the trace key
        /// edits MarkerTraceEnum[3].
        /// </summary>
        private void UpdateContext()
        {
            Data.IIntParameter selMarkerParam = _dataDictionary["SelectedMarker"] as Data.IIntParameter;
            // If SelectedMarker is missing, both keys keep their previous bindings.
            if (selMarkerParam != null)
            {
                int selMarker = selMarkerParam.Value - 1;

                Data.IIntParameterArray referenceParamArray = _dataDictionary["ReferenceTo"] as Data.IIntParameterArray;
                // Each array is checked on its own, so a missing array leaves only its own key on
                // its old binding.
                if (referenceParamArray != null)
                {
                    m_relativeToBtn.Param = referenceParamArray[selMarker];
                }

                Data.IEnumParameterArray tracParamArray = _dataDictionary["MarkerTraceEnum"] as Data.IEnumParameterArray;
                if (tracParamArray != null)
                {
                    m_markerTraceBtn.Param = tracParamArray[selMarker];
                }
            }
        }
        #endregion

    }
}
