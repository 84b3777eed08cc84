/*
 * Sets up marker properties for the rho 1xEV views. The Marker Trace key opens the trace-selection
 * panel and shows the current marker's trace as readback text instead of binding an enum
 * parameter. Parameters are found by looking up names through m_MarkerStrings in the data
 * dictionary. The readback is refreshed each time the panel becomes active and whenever the
 * selected marker changes. A marker change also rebinds the Relative To key to that marker's entry
 * in the ReferenceTo array.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    class Rho1xevMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        private ResourceManager _res;

        public Rho1xevMarkerPropertiesPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // The trace key stays unbound, because OnActiveContext supplies its text as readback.
            _markerTrace.SelectedEnumParameter = null;
            // Refreshes the trace readback each time the panel becomes active.
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                OnActiveContext(sender, e);
            };
        }

        protected override void AddMarkerTraceKey()
        {
            _markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);
            // Pressing Marker Trace opens the trace panel info that the base panel holds.
            _markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo);
            _markerTrace.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MarkerTrace);
            _markerTrace.Name = ResourceCatalog.SoftpanelResources.MarkerTrace;
            _markerTrace.HelpContext = _markerTraceKeyHelpID;
            _markerTrace.SelectedEnumParameter = null;
        }

        /// <summary>
        /// Looks up the selected marker and the trace array, takes the entry at marker minus one
        /// and turns its MarkerTrace value into a readback label. For example, if marker 2's entry
        /// is EVM, the readback is EVM. A value outside the seven handled cases leaves the current
        /// readback unchanged.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            IEnumParameterArray markerTraceArray = _dataDictionary.SafeGet(m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;

            if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainPower)
            {
                // The Code Domain Power and IQ Measured Polar labels come from the local resource
                // set; the other labels come from the shared catalog.
                _markerTrace.SetMultilineReadback(_res.GetString("CodeDomainPower"));
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.EVM)
            {
                _markerTrace.SetMultilineReadback(ResourceCatalog.SoftpanelResources.EVM);
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.PhaseError)
            {
                _markerTrace.SetMultilineReadback(ResourceCatalog.SoftpanelResources.PhaseError);
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.MagError)
            {
                _markerTrace.SetMultilineReadback(ResourceCatalog.SoftpanelResources.MagError);
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.IQMeasuredPolar)
            {
                _markerTrace.SetMultilineReadback(_res.GetString("IQMeasuredPolar"));
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.IQWaveform)
            {
                _markerTrace.SetMultilineReadback(ResourceCatalog.SoftpanelResources.IQWaveform);
            }
            else if ((MarkerTrace)markerTraceArray[selectedMarker.Value - 1].Value == MarkerTrace.ChipPower)
            {
                _markerTrace.SetMultilineReadback(ResourceCatalog.SoftpanelResources.ChipPower);
            }            
        }

        /// <summary>
        /// Does nothing when the selected-marker parameter is not found. Otherwise it converts the
        /// 1-based marker number to an index, rebinds Relative To when the ReferenceTo array
        /// exists, clears the trace binding and refreshes the readback.
        /// </summary>
        protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                int index = selectedMarker.Value - 1;

                //get ReferenceTo parameter array
                IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                if (referenceTo != null)
                {
                    _relativeTo.SelectedDataParameter = referenceTo[index];
                }
                if (_markerTrace != null)
                {
                    // Keeps the trace key unbound, as in the constructor, so it shows the readback
                    // text set next.
                    _markerTrace.SelectedEnumParameter = null;
                }

                OnActiveContext(sender, e);
            }
        }
    }
}
