/*
 * Builds a one-of-N panel that chooses which trace, RF envelope or RF spectrum, the selected
 * marker uses. The panel is bound to the selected marker's entry in the MarkerTraceEnum array, and
 * it is rebound whenever SelectedMarker changes.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	public class SelectTracePanel : OneOfNSelectPanelInfo
	{
		private IIntParameter m_selectedMarker;

		private IEnumParameterArray m_markerTraceArray;

		public SelectTracePanel(IDataDictionary data)
			: this(data, null)
		{
		}

		/// <summary>
		/// The order of the label array sets the key order: index 0 is the envelope key and index 1
		/// the spectrum key. The ButtonData assigned below follows that same order.
		/// </summary>
		public SelectTracePanel(IDataDictionary dd, object[] args)
			: base(dd, SoftpanelResources.MarkerTraceTitle, new string[2] { "RF Envelope", "RF Spectrum" }, 59010)
		{
			m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			_keyList[0].ButtonData = MarkerTrace.RfEnvelope;
			ISoftKeyInfo softKeyInfo = _keyList[0] as ISoftKeyInfo;
			// The envelope key is marked user-enabled but left disabled.
			softKeyInfo.UserEnabled = true;
			softKeyInfo.Enabled = false;
			_keyList[1].ButtonData = MarkerTrace.RfSpectrum;
			// SelectedMarker is 1-based, so marker 2 binds array element 1.
			base.BindParameter((IParameter)m_markerTraceArray[((IParameter<int>)m_selectedMarker).Value - 1]);
			// Rebinding on every change keeps the panel tied to the current marker's own trace
			// setting.
			AddEventInfo(m_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
		}

		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			base.BindParameter((IParameter)m_markerTraceArray[((IParameter<int>)m_selectedMarker).Value - 1]);
		}
	}
}
