// Stand-in for the host's measure-at-marker group: one immediate action that measures at the selected marker.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MaMarkerGroup {
        public MaMarkerGroup(Action measureAtMarker) {
            MeasureAtMarker = new ImmediateAction("MeasureAtMarker", measureAtMarker);
        }

        public ImmediateAction MeasureAtMarker { get; private set; }
    }
}
