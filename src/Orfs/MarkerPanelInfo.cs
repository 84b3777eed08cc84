/*
 * Builds the two-page Marker soft panel and keeps its Normal, Delta and Off keys in step with the
 * per-marker type array held in the data dictionary. The constructor looks up the shared marker
 * parameters, builds both pages, binds the three type keys to a panel-local enum parameter and
 * sets help contexts for the measurement mode. Each time the panel becomes active, OnActiveContext
 * copies the selected marker's type into that local parameter. OnMarkerTypeValueChanged copies
 * user changes back into the array slot of the selected marker. Marker selection is 1-based, so
 * every array access here uses SelectedMarker - 1.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.GpsaFrameworkInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Sa.Plugin.Measurement;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.MAC.Orfs;


namespace Agilent.SA.Measurements.Orfs
{
    public class MarkerPanelInfo : SoftPanelInfo
    {
        // Private member variables //
        private IDataDictionary m_dataDictionary;
        /// <summary>
        /// Supplies MeasMode, the active function and the marker data handler. It stays null when
        /// constructorArgs or its first element is null, or when that element is not an
        /// OrfsViewContainer.
        /// </summary>
        private OrfsViewContainer m_viewContainer;

        /// <summary>
        /// 1-based index of the selected marker, shared through the "SelectedMarker" key with the
        /// index selection panel that Select Marker opens.
        /// </summary>
        private IIntParameter m_selectedMarkerIndex;
        /// <summary>
        /// One marker type per marker, indexed from 0.
        /// </summary>
        private IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Per-marker X positions; the selected marker's element becomes the active function's
        /// selected object when that marker is not Off.
        /// </summary>
        private ITimeFreqParameterArray m_markerXArrayTimeFreq;
        private IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Panel-local mirror of the selected marker's type, bound to the Normal/Delta/Off keys; it
        /// is not taken from the data dictionary.
        /// </summary>
        private IEnumParameter m_markerType;
        private IEnumParameter m_measMethod;
        /// <summary>
        /// Set while OnActiveContext loads m_markerType from the array, so the change event this
        /// raises does not write the same value back.
        /// </summary>
        private bool m_markerTypeValueChangedSuppressed;

        // SoftKeys //
        //// Panel 1 ////
        private IBranchSoftKeyInfo m_selectMarkerButton;
        private IOneOfNSelectionSoftKeyInfo m_normalButton;
        private IOneOfNSelectionSoftKeyInfo m_deltaButton;
        private IOneOfNSelectionSoftKeyInfo m_offButton;
        private IBranchSoftKeyInfo m_propertiesButton;
        //// Panel 2 ////
        private IRotarySoftKeyInfo m_coupleMarkersButton;
        private IImmediateActionSoftKeyInfo m_allMarkersOffButton;

        public MarkerPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
			this.m_dataDictionary = dic;

			if (constructorArgs != null)
			{
				if (constructorArgs[0] != null)
				{
					this.m_viewContainer = constructorArgs[0] as OrfsViewContainer;
				}
			}

            m_selectedMarkerIndex = m_dataDictionary["SelectedMarker"] as IIntParameter;
            m_markerTypeArray = m_dataDictionary["MarkerTypeEnum"] as IEnumParameterArray;
            m_markerXArrayTimeFreq = m_dataDictionary["MarkerXTimeFreq"] as ITimeFreqParameterArray;
            m_markerXArray = m_dataDictionary["MarkerXValue"] as IDoubleParameterArray;
            m_measMethod = m_dataDictionary["MeasMethod"] as IEnumParameter;
            // Created and set to Off before the handler is attached, so this initial value is
            // never written into any array slot.
            m_markerType = new EnumParameter<MarkerType>(false);
            m_markerType.Value = MarkerType.Off;
            m_markerType.AfterValueChanged += OnMarkerTypeValueChanged;

            // Panel 1 is built after m_viewContainer is assigned because the Properties key's
            // branch context captures the container.
            InitializePanel1();          
            // Keys added after the page break go on the second page.
            AddPageBreak();
            InitializePanel2();

			// Groups the three type keys as a one-of-N set bound to m_markerType; each key's
			// ButtonData holds the MarkerType it stands for.
			OneOfNInfoList list = new OneOfNInfoList(
                                        m_normalButton,
								        m_deltaButton,
								        m_offButton
                                        );
			list.BindParameter = m_markerType;
			this.OneOfNInfoListCollection.Add(list);

			// Modes other than Pout and Ptr keep the default help contexts. Normal, Delta and Off
			// share one help topic.
			switch (m_viewContainer.MeasMode)
			{
				case MeasMode.Pout:
					HelpContext = 14056;
					m_selectMarkerButton.HelpContext = 14020;
					m_normalButton.HelpContext = 14057;
					m_deltaButton.HelpContext = 14057;
					m_offButton.HelpContext = 14057;
					m_coupleMarkersButton.HelpContext = 14064;
					m_allMarkersOffButton.HelpContext = 14065;
					break;
				case MeasMode.Ptr:
					HelpContext = 11054;
					m_selectMarkerButton.HelpContext = 11020;
					m_normalButton.HelpContext = 11057;
					m_deltaButton.HelpContext = 11057;
					m_offButton.HelpContext = 11057;
					m_coupleMarkersButton.HelpContext = 11064;
					m_allMarkersOffButton.HelpContext = 11065;
					break;
            }
            // Built after the switch so the HelpContext passed along is the mode-specific one. The
            // selector lists 12 entries named with the "Marker " prefix and writes the
            // "SelectedMarker" parameter.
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
            this.Name = "MarkerPanel";
            this.Title = "Marker";
            // Registers OnActiveContext as the panel's activation handler, which refreshes the
            // keys from the shared parameters.
            this.ActiveContext = OnActiveContext;
        }
        /// <summary>
        /// First page, in add order: Select Marker, Normal, Delta, Off, a blank slot, then
        /// Properties.
        /// </summary>
        private void InitializePanel1()
        {
            m_selectMarkerButton = SoftKeyInfoFactory.CreateInstance(m_selectMarkerButton);
            m_normalButton = SoftKeyInfoFactory.CreateInstance(m_normalButton);
            m_deltaButton = SoftKeyInfoFactory.CreateInstance(m_deltaButton);
            m_offButton = SoftKeyInfoFactory.CreateInstance(m_offButton);
            m_propertiesButton = SoftKeyInfoFactory.CreateInstance(m_propertiesButton);

            m_selectMarkerButton.ButtonStyle = BranchStyle.Drill;
            m_selectMarkerButton.KeyState = SoftKeyStates.Uncoupled;
            m_selectMarkerButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker;
            // Placeholder until OnActiveContext writes the real selected index.
            m_selectMarkerButton.SupplementalText = "1";
            m_selectMarkerButton.Name = "m_selectMarkerButton";
            m_selectMarkerButton.SelectedKeyState = false;
            m_selectMarkerButton.UserEnabled = false;
            m_selectMarkerButton.Visible = true;

            m_normalButton.ButtonStyle = ImmediateActionStyle.Momentary;
            m_normalButton.Enabled = true;
            m_normalButton.KeyState = SoftKeyStates.Uncoupled;
            m_normalButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Normal;
            m_normalButton.Name = "m_normalButton";
            m_normalButton.UserEnabled = false;
            m_normalButton.Visible = true;
            // Associates this key with the MarkerType value that the bound one-of-N list applies
            // to m_markerType.
            m_normalButton.ButtonData = MarkerType.Normal;
            // All three type keys share one click handler, which reads the stored type rather than
            // which key fired.
            m_normalButton.Click = OnMarkerTypeButtonClicked;

            m_deltaButton.ButtonStyle = ImmediateActionStyle.Momentary;
            m_deltaButton.Enabled = true;
            m_deltaButton.KeyState = SoftKeyStates.Uncoupled;
            m_deltaButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Delta;
            m_deltaButton.Name = "m_deltaButton";
            m_deltaButton.UserEnabled = false;
            m_deltaButton.Visible = true;
            m_deltaButton.ButtonData = MarkerType.Delta;
            m_deltaButton.Click = OnMarkerTypeButtonClicked;

            m_offButton.ButtonStyle = ImmediateActionStyle.Momentary;
            m_offButton.Enabled = true;
            m_offButton.KeyState = SoftKeyStates.Uncoupled;
            m_offButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off;
            m_offButton.Name = "m_offButton";
            m_offButton.UserEnabled = false;
            m_offButton.Visible = true;
            m_offButton.ButtonData = MarkerType.Off;
            m_offButton.Click = OnMarkerTypeButtonClicked;

            m_propertiesButton.ButtonStyle = BranchStyle.Immediate;
            m_propertiesButton.KeyState = SoftKeyStates.Uncoupled;
            m_propertiesButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Properties;
            m_propertiesButton.Name = "m_propertiesButton";
            m_propertiesButton.SelectedKeyState = false;
            m_propertiesButton.UserEnabled = false;
            m_propertiesButton.Visible = true;
            // Opens the properties panel with the same view container, which that panel reads from
            // its first constructor argument.
            m_propertiesButton.BranchContext = new SoftPanelActivationInfo(
                typeof(MarkerPropertiesPanelInfo), new object[] { m_viewContainer });

            // Add SoftKeys to the softpanel //
            Add(m_selectMarkerButton);
            Add(m_normalButton);
            Add(m_deltaButton);
            Add(m_offButton);
            AddBlankKey();
            Add(m_propertiesButton);
        }
        /// <summary>
        /// Second page: two blanks, Couple Markers, two blanks, All Markers Off, so these two keys
        /// land in the third and sixth slots.
        /// </summary>
        private void InitializePanel2()
        {
            m_coupleMarkersButton = SoftKeyInfoFactory.CreateInstance(m_coupleMarkersButton);
            m_allMarkersOffButton = SoftKeyInfoFactory.CreateInstance(m_allMarkersOffButton);

            m_coupleMarkersButton.ButtonStyle = RotaryStyle.BoolL;
            m_coupleMarkersButton.Enabled = true;
            m_coupleMarkersButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Couple;
            m_coupleMarkersButton.LabelText2 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Markers;
            m_coupleMarkersButton.Name = "m_coupleMarkersButton";
            m_coupleMarkersButton.UserEnabled = false;
            m_coupleMarkersButton.Visible = true;
            // On maps to true and Off to false on the "CoupleMarkers" boolean parameter.
            m_coupleMarkersButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), true);
            m_coupleMarkersButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off), false);
            m_coupleMarkersButton.SelectedBooleanParameter = m_dataDictionary["CoupleMarkers"] as IBooleanParameter;

            m_allMarkersOffButton.ButtonStyle = ImmediateActionStyle.Momentary;
            m_allMarkersOffButton.Enabled = true;
            m_allMarkersOffButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AllMarkersOff;
            m_allMarkersOffButton.Name = "m_allMarkersOffButton";
            m_allMarkersOffButton.UserEnabled = false;
            m_allMarkersOffButton.Visible = true;
            m_allMarkersOffButton.Click = OnAllMarkerOffButtonClicked;

            // Add SoftKeys to the softpanel //
            AddBlankKey();
            AddBlankKey();
            Add(m_coupleMarkersButton);
            AddBlankKey();
            AddBlankKey();
            Add(m_allMarkersOffButton);
        }
        /// <summary>
        /// Example: with SelectedMarker = 3, the key shows "3" and m_markerType takes element 2 of
        /// the type array.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            m_selectMarkerButton.SupplementalText = m_selectedMarkerIndex.Value.ToString();
            // The flag brackets the assignment so OnMarkerTypeValueChanged skips its write-back.
            m_markerTypeValueChangedSuppressed = true;
            m_markerType.Value = m_markerTypeArray[m_selectedMarkerIndex.Value - 1].Value;
            m_markerTypeValueChangedSuppressed = false;
            // The marker X becomes the active function's target only when MeasMethod is not
            // ModulationVectorError and the marker is not Off; otherwise the selected object is
            // left as it was.
            if ((MeasMethod)m_measMethod.Value != MeasMethod.ModulationVectorError
                && (MarkerType)m_markerType.Value != MarkerType.Off)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArrayTimeFreq[m_selectedMarkerIndex.Value - 1];
            }
        }

        private void OnAllMarkerOffButtonClicked(object sender, EventArgs e)
        {
            // Turning every marker off is left to the container's marker data handler.
            m_viewContainer.MarkerDataHandler.MarkerAllOff();
        }

        /// <summary>
        /// Picks the active function's target from the selected marker's array entry. Unlike
        /// OnActiveContext, it does not check MeasMethod, and it clears the target when the marker
        /// is Off.
        /// </summary>
        private void OnMarkerTypeButtonClicked(object sender, EventArgs e)
        {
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
        /// Write-back path: a user change to m_markerType goes to the selected marker's slot, e.g.
        /// marker 1 writes element 0.
        /// </summary>
        private void OnMarkerTypeValueChanged(object sender, EventArgs e)
        {
            if (!m_markerTypeValueChangedSuppressed)
            {
                m_markerTypeArray[m_selectedMarkerIndex.Value - 1].Value = m_markerType.Value;
            }
        }
    }
}
