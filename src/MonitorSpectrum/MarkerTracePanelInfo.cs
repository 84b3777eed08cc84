/*
 * A three-key one-of-N panel that picks which trace the selected marker reads from. The
 * constructor maps keys 0 to 2 to traces 1 to 3. It then binds the list to the selected marker's
 * entry in the per-marker trace array. While events are connected, each change of selected marker
 * rebinds that entry, so the keys track the current marker.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	internal class MarkerTracePanelInfo : OneOfNSelectPanelInfo
	{
    private IIntParameter m_selectedMarker;
    private IEnumParameterArray m_markerTraceArray;
    #region Constructors
    public MarkerTracePanelInfo(IDataDictionary data) : this(data, null)
    {
		}

		public MarkerTracePanelInfo(IDataDictionary data, object[] args) :
			base(data, 3, SoftpanelResources.MarkerTraceTitle,
			SoftpanelResources.Trace, 18050, null)
		{

      m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");

      m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

      _keyList[0].ButtonData = MarkerTraceEnum.TRACE_1;
      _keyList[1].ButtonData = MarkerTraceEnum.TRACE_2;
      _keyList[2].ButtonData = MarkerTraceEnum.TRACE_3;

      // SelectedMarker is 1-based and the array is 0-based, so marker 1 binds element 0. This
      // assumes the value lies between 1 and the array length.
      BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
		}
    #endregion

    protected override void ConnectEvents()
    {
      // This is paired with the removal in DisconnectEvents. Without it, picking another marker
      // would leave the keys bound to the previous marker's trace.
      m_selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;
      base.ConnectEvents();
    }

    protected override void DisconnectEvents()
    {
      m_selectedMarker.AfterValueChanged -= OnSelectedMarkerChanged;
      base.DisconnectEvents();
    }

    void OnSelectedMarkerChanged(object sender, EventArgs e)
    {
      BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
    }
  }
}
