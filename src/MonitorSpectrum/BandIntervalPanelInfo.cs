/*
 * Builds a soft-key panel of three momentary keys for a marker's band span, left edge and right
 * edge, and binds them to the entries for the currently selected marker in three frequency
 * parameter arrays. The constructor creates the keys before binding them, because binding writes
 * into the key objects that AddKeys creates. The selected-marker integer parameter is looked up
 * once. While events are connected, each change to it rebinds all three keys to the new marker's
 * array slot.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ProgressiveAdaptation;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	internal class BandIntervalPanelInfo : SoftPanelInfo
	{
		IActiveFunctionSoftKeyInfo	m_bandSpanButton;
		IActiveFunctionSoftKeyInfo	m_bandLeftButton;
		IActiveFunctionSoftKeyInfo	m_bandRightButton;

        private IIntParameter _selectedMarker;
		public BandIntervalPanelInfo(IDataDictionary data)
			: base(data)
		{
			AddKeys();
			BindParameters();
		}

		private void BindParameters()
		{
            // SelectedMarker holds a 1-based marker number, so marker 1 maps to array index 0. The
            // parameter is kept in a field so the change handler can read it again later.
            _selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");  
            BindData(_selectedMarker.Value-1);
		}

		/// <summary>
		/// Points all three keys at the same slot of the span, left and right arrays, so the index
		/// must lie inside those arrays; for example, marker 3 gives index 2 in each array.
		/// </summary>
		private void BindData(int index)
		{
			m_bandSpanButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandSpan)[index];
			m_bandLeftButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandLeft)[index];
			m_bandRightButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerBandRight)[index];
		}
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The null check skips the subscription if ConnectEvents runs while _selectedMarker
            // has not yet been assigned.
            if (_selectedMarker != null)
                _selectedMarker.AfterValueChanged += OnSelectedMarkerValueChanged;                              
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_selectedMarker != null)
                _selectedMarker.AfterValueChanged -= OnSelectedMarkerValueChanged; 

        }

        /// <summary>
        /// Rebinding on every change keeps the keys editing the marker the user has just selected,
        /// not the one that was selected when the panel was built.
        /// </summary>
        private void OnSelectedMarkerValueChanged(object sender, EventArgs e)
        {
            if (_selectedMarker != null)
                BindData(_selectedMarker.Value - 1);
        }
        
		private void AddKeys()
		{
			Title = SoftpanelResources.BandAdjustTitle;
            HelpContext = 18070;

			m_bandSpanButton = SoftKeyInfoFactory.CreateInstance(m_bandSpanButton);
            m_bandSpanButton.Name = "m_bandSpanButton";
            m_bandSpanButton.ButtonStyle = ActiveFunctionStyle.Momentary;
			m_bandSpanButton.SetMultilineLabels(SoftpanelResources.BandIntervalSpan);
            m_bandSpanButton.HelpContext = 18055;
			Add(m_bandSpanButton);

			m_bandLeftButton = SoftKeyInfoFactory.CreateInstance(m_bandLeftButton);
            m_bandLeftButton.Name = "m_bandLeftButton";
            m_bandLeftButton.ButtonStyle = ActiveFunctionStyle.Momentary;
			m_bandLeftButton.SetMultilineLabels(SoftpanelResources.BandIntervalLeft);
            m_bandLeftButton.HelpContext = 18056;
			Add(m_bandLeftButton);

			m_bandRightButton = SoftKeyInfoFactory.CreateInstance(m_bandRightButton);
            m_bandRightButton.Name = "m_bandRightButton";
            m_bandRightButton.ButtonStyle = ActiveFunctionStyle.Momentary;
			m_bandRightButton.SetMultilineLabels(SoftpanelResources.BandIntervalRight);
            m_bandRightButton.HelpContext = 18057;
			Add(m_bandRightButton);
		}
    }
}
