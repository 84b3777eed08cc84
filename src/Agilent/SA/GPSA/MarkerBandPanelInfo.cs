using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.Model;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.PropertyGrid;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// MarkerBandPanelInfo derives from SoftPanelInfo and provides information about the content of
    /// this panel such as the title and which SoftKeys are included on this panel. 
    /// </summary>
    public class MarkerBandPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_bandSpan;          //band span button
        private IActiveFunctionSoftKeyInfo m_bandLeft;          //band left button
        private IActiveFunctionSoftKeyInfo m_bandRight;         //band right button
        private IRotarySoftKeyInfo m_bandSpanAuto;

        // setup common model variables
        private IDataDictionary m_data;
        /// <summary>
        /// -1 means no marker index has been read yet; it is replaced in the constructor before any
        /// array is indexed.
        /// </summary>
        private int _MarkerSelectionIndex = -1;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public MarkerBandPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            Name = "Marker Band Panel";
            Title = SoftpanelResources.BandAdjustTitle;
            HelpContext = 3185;


            // SelectedMarker is 1-based while the parameter arrays are 0-based; marker 1 maps to
            // index 0. A value of 0 would give index -1.
            _MarkerSelectionIndex = ((IParameter<int>)(m_data["SelectedMarker"] as IIntParameter)).Value - 1;

            //  Band Span Soft Key
            m_bandSpan = SoftKeyInfoFactory.CreateInstance(m_bandSpan);
            m_bandSpan.ButtonStyle = ActiveFunctionStyle.Double_2LineStyle;
            m_bandSpan.SetMultilineLabels(SoftpanelResources.BandIntervalSpan);
            m_bandSpan.HelpContext = 3186;
            Add(m_bandSpan);

            // Band Left Soft Key
            m_bandLeft = SoftKeyInfoFactory.CreateInstance(m_bandLeft);
            m_bandLeft.ButtonStyle = ActiveFunctionStyle.Double_2LineStyle;
            m_bandLeft.SetMultilineLabels(SoftpanelResources.BandIntervalLeft);
            m_bandLeft.HelpContext = 3188;
            Add(m_bandLeft);

            // Band Right Soft Key
            m_bandRight = SoftKeyInfoFactory.CreateInstance(m_bandRight);
            m_bandRight.ButtonStyle = ActiveFunctionStyle.Double_2LineStyle;
            m_bandRight.SetMultilineLabels(SoftpanelResources.BandIntervalRight);
            m_bandRight.HelpContext = 3190;
            Add(m_bandRight);

            // Read before the auto key exists only to set its first visibility;
            // UpdateButtonBindings reads it again for later marker changes.
            var selectedMarkerFunction = (BandFunctionMode) ((IDataObject) (m_data["MarkerFunction"] as IEnumParameterArray)[_MarkerSelectionIndex]).Value;

            // Band Span Auto
            m_bandSpanAuto = SoftKeyInfoFactory.CreateInstance(m_bandSpanAuto);
            m_bandSpanAuto.ButtonStyle = RotaryStyle.Auto_ManStyle;
            m_bandSpanAuto.SetMultilineLabels(SoftpanelResources.BandSpan);
            m_bandSpanAuto.AddElement(SoftpanelResources.Auto, SoftpanelResources.Man);
            // HelpContext 0 here, while the other keys carry their own numbers.
            m_bandSpanAuto.HelpContext = 0;
            Add(m_bandSpanAuto);

            // set intital visibility depending on the bandfunction
            m_bandSpanAuto.Visible = selectedMarkerFunction == BandFunctionMode.Band;

            // Set first active function
            ActiveFunction = m_bandSpan;

            // the soft key and band values are directly connected to the selected marker, so we need to listen
            // for selected marker changes
            AddEventInfo(m_data["SelectedMarker"], OnSelectedMarkerChanged, "AfterValueChanged", true);

            // Called once directly so the keys are bound to the current marker's parameters, since
            // the event only fires on later changes.
            OnSelectedMarkerChanged(this, null);
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // Re-read on every change so the keys follow the newly selected marker; same 1-based
            // to 0-based shift as in the constructor.
            _MarkerSelectionIndex = ((IParameter<int>)(m_data["SelectedMarker"] as IIntParameter)).Value - 1;
            UpdateButtonBindings();
        }

        private void UpdateButtonBindings()
        {
            // Each key is bound to the element of the per-marker array at the selected index, so
            // all three arrays must hold an entry for every selectable marker.
            m_bandSpan.SelectedDataParameter = (m_data["MarkerWidth"] as ITimeFreqParameterArray)[_MarkerSelectionIndex];
            m_bandLeft.SelectedDataParameter = (m_data["BandLeft"] as ITimeFreqParameterArray)[_MarkerSelectionIndex];
            m_bandRight.SelectedDataParameter = (m_data["BandRight"] as ITimeFreqParameterArray)[_MarkerSelectionIndex];

            var selectedMarkerFunction = (BandFunctionMode)((IDataObject)(m_data["MarkerFunction"] as IEnumParameterArray)[_MarkerSelectionIndex]).Value;
            if (m_bandSpanAuto != null)
            {
                m_bandSpanAuto.Visible = selectedMarkerFunction == BandFunctionMode.Band;
                // BandSpanAuto is bound only while the key is visible; when hidden it keeps the
                // previous marker's binding.
                if (m_bandSpanAuto.Visible)
                {
                    m_bandSpanAuto.SelectedBooleanParameter = (m_data["BandSpanAuto"] as IBooleanParameterArray)[_MarkerSelectionIndex];
                }
            }
        }
    }
}
