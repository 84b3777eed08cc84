// Stand-in for the host's measure-at-marker action of the frequency scan: the meters measure at the
// selected marker's frequency, and the measurement is marked done.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class MAMarkerStateFactory {
        public MAMarkerStateFactory(IDataDictionary data, MarkerDataHandler markers, string metersFreq) {
            MeasureAtMarker = new ImmediateAction("MeasureAtMarker", new Action(() => {
                int marker = markers.GetSelectedMarker() - 1;
                if (markers.GetMarkerState(marker))
                    data.SafeGet<IFrequencyParameter>(metersFreq).Value = markers.GetMarkerAbsXPosition(marker);
                data.SafeGet<IBooleanParameter>("MAMActive").Value = false;
            }));
        }

        public ImmediateAction MeasureAtMarker { get; private set; }
    }
}
