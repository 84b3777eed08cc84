/*
 * Builds the marker Properties soft panel, which shows the selected marker's reference marker and
 * trace and branches to panels that change them. The constructor reads the shared marker
 * parameters from the data dictionary, builds the keys and assigns help contexts for the
 * measurement mode. On each activation, OnActivated refreshes the key texts from the selected
 * marker's array entries. It also rebuilds the Relative To branch so it edits that marker's
 * ReferenceTo slot, then points the active function at the marker X or clears it. Marker selection
 * is 1-based, so each array read uses SelectedMarker - 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.GpsaFrameworkInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.Sa.Plugin.Measurement;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    public class MarkerPropertiesPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;
        /// <summary>
        /// Taken from the first constructor argument; the Marker panel passes its own container
        /// here.
        /// </summary>
        private OrfsViewContainer m_viewContainer;

        private IIntParameter m_selectedMarkerIndex;
        private IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Per-marker trace choice, read to label the Marker Trace key.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Per-marker reference marker number, shown on the Relative To key.
        /// </summary>
        private IIntParameterArray m_markerRefArray;
        private ITimeFreqParameterArray m_markerXArrayTimeFreq;

        // SoftKeys //
        private IBranchSoftKeyInfo m_selectMarkerButton;
        private IBranchSoftKeyInfo m_relativeToButton;
        private IBranchSoftKeyInfo m_markerTraceButton;

        public MarkerPropertiesPanelInfo(
            IDataDictionary dic,
            object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            m_data = dic;
            // Must be assigned before InitializePanel, which reads MeasMode for the Marker Trace
            // branch.
            m_viewContainer = constructorArgs[0] as OrfsViewContainer;

            m_selectedMarkerIndex = m_data["SelectedMarker"] as IIntParameter;
            m_markerTypeArray = m_data["MarkerTypeEnum"] as IEnumParameterArray;
            m_markerTraceArray = m_data["MarkerTraceEnum"] as IEnumParameterArray;
            m_markerRefArray = m_data["ReferenceTo"] as IIntParameterArray;
            m_markerXArrayTimeFreq = m_data["MarkerXTimeFreq"] as ITimeFreqParameterArray;

            InitializePanel();

                // Other modes keep the default help contexts. The Relative To context set here is
                // read later, when OnActivated builds that key's branch.
                switch (m_viewContainer.MeasMode)
                {
                    case MeasMode.Pout:
                        this.HelpContext = 14061;
                        m_selectMarkerButton.HelpContext = 14020;
                        m_relativeToButton.HelpContext = 14062;
                        m_markerTraceButton.HelpContext = 14063;
                       break;
                    case MeasMode.Ptr:
                        this.HelpContext = 11061;
                        m_selectMarkerButton.HelpContext = 11020;
                        m_relativeToButton.HelpContext = 11062;
                        m_markerTraceButton.HelpContext = 11063;
                        break;
                }
            // Set after the switch so the mode-specific help context is carried into the 12-entry
            // "SelectedMarker" selector.
            m_selectMarkerButton.BranchContext = new SoftPanelActivationInfo(
                typeof(IndexSelectionPanelInfo), new object[]{
                    new IndexSelectionPanelInfoArg(
                        "Select Marker", // Title
                        m_selectMarkerButton.HelpContext, // HelpContext
                        "SelectedMarker", // Parameter
                        12, // NumElements
                        "Marker ", // PrefixForElementName
                        false, // GenerateParameterFunctionBranchContext
                        false // GenerateDataObjectSetBranchContext
                        ) });
            Name = "MarkerPropertiesPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PropertiesTitle;

            // OnActivated refreshes the panel from the selected marker each time it becomes
            // active.
            this.ActiveContext = OnActivated;
        }

        /// <summary>
        /// Keys in add order: Select Marker, Relative To, a blank slot, Marker Trace. Relative To
        /// gets its branch context in OnActivated because the target slot depends on the selected
        /// marker.
        /// </summary>
        private void InitializePanel()
        {
            m_selectMarkerButton = SoftKeyInfoFactory.CreateInstance(m_selectMarkerButton);
            m_relativeToButton = SoftKeyInfoFactory.CreateInstance(m_relativeToButton);
            m_markerTraceButton = SoftKeyInfoFactory.CreateInstance(m_markerTraceButton);

            m_selectMarkerButton.ButtonStyle = BranchStyle.Drill;
            m_selectMarkerButton.KeyState = SoftKeyStates.Uncoupled;
            m_selectMarkerButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker;
            // Placeholder; OnActivated replaces it with the selected index.
            m_selectMarkerButton.SupplementalText = "1";
            m_selectMarkerButton.Name = "m_selectMarkerButton";
            m_selectMarkerButton.SelectedKeyState = false;
            m_selectMarkerButton.UserEnabled = false;
            m_selectMarkerButton.Visible = true;

            m_relativeToButton.ButtonStyle = BranchStyle.Drill;
            m_relativeToButton.KeyState = SoftKeyStates.Uncoupled;
            m_relativeToButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RelativeTo;
            // Placeholder; OnActivated replaces it with the selected marker's ReferenceTo value.
            m_relativeToButton.SupplementalText = "1";
            m_relativeToButton.Name = "m_relativeToButton";
            m_relativeToButton.SelectedKeyState = false;
            m_relativeToButton.UserEnabled = false;
            m_relativeToButton.Visible = true;

            m_markerTraceButton.ButtonStyle = BranchStyle.DirectDrill;
            m_markerTraceButton.KeyState = SoftKeyStates.Uncoupled;
            m_markerTraceButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTrace;
            m_markerTraceButton.Name = "m_markerTraceButton";
            m_markerTraceButton.SelectedKeyState = false;
            m_markerTraceButton.UserEnabled = false;
            m_markerTraceButton.Visible = true;
            // The trace panel receives only the measurement mode, not the container.
            m_markerTraceButton.BranchContext = new SoftPanelActivationInfo(
                typeof(MarkerTracePanelInfo), new object[] { m_viewContainer.MeasMode });

            // Add SoftKeys to the softpanel //
            Add(m_selectMarkerButton);
            Add(m_relativeToButton);
            AddBlankKey();
            Add(m_markerTraceButton);
        }
        /// <summary>
        /// Both event overrides only defer to the base class.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// Example: with SelectedMarker = 2 and ReferenceTo element 1 holding 5, the keys show "2"
        /// and "5". The trace label is refreshed first, from the same index.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            SwitchMarkerTraceSoftKeyLabel();
            m_selectMarkerButton.SupplementalText = m_selectedMarkerIndex.Value.ToString();
            m_relativeToButton.SupplementalText = m_markerRefArray[m_selectedMarkerIndex.Value - 1].Value.ToString();
            // The relative-to selector writes the ReferenceTo array at index SelectedMarker - 1,
            // the marker selected when the panel is shown.
            m_relativeToButton.BranchContext = new SoftPanelActivationInfo(
                typeof(IndexSelectionPanelInfo), new object[]{
                    new IndexSelectionPanelInfoArg(
                        "Select Marker", // Title
                        m_relativeToButton.HelpContext, // HelpContext
                        "ReferenceTo", // Parameter
                        m_selectedMarkerIndex.Value - 1, // IndexValue
                        12, // NumElements
                        "Marker ", // PrefixForElementName
                        false, // GenerateParameterFunctionBranchContext
                        false // GenerateDataObjectSetBranchContext
                        ) });
            // Unlike the Marker panel's activation, this ignores MeasMethod and clears the
            // selected object when the marker is Off.
            if ((MarkerType)m_markerTypeArray[m_selectedMarkerIndex.Value - 1].Value != MarkerType.Off)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArrayTimeFreq[m_selectedMarkerIndex.Value - 1];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// Sets the two-line trace label from the selected marker's trace value; any value outside
        /// the four cases leaves the previous text in place.
        /// </summary>
        private void SwitchMarkerTraceSoftKeyLabel()
        {
            switch ((OrfsMeasurement.MarkerTrace)m_markerTraceArray[m_selectedMarkerIndex.Value - 1].Value)
            {
                case OrfsMeasurement.MarkerTrace.RFEnvelope:
                    m_markerTraceButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RfEnvelope);
                    m_markerTraceButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
                    break;
                case OrfsMeasurement.MarkerTrace.RFEnvelopeSwitching:
                    m_markerTraceButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RfEnvelope);
                    m_markerTraceButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
                    break;
                case OrfsMeasurement.MarkerTrace.SwpSpectrum:
                    m_markerTraceButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwpSpectrum);
                    m_markerTraceButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
                    break;
                case OrfsMeasurement.MarkerTrace.LimitModulation:
                    m_markerTraceButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Limit);
                    m_markerTraceButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
                    break;
            }
        }
    }
}
