// Stand-in for the engine's time axis helper: maps the measurement's x reference position choice to the axis edge and works out the axis ends.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class XAxisTimeDomain : XAxisUtil {
        private readonly Dictionary<int, int> _positions;

        public XAxisTimeDomain(ITimeParameter refLevel, ITimeParameter scalePerDiv, IEnumParameter refPosition, Dictionary<int, int> positions, int numDiv) {
            _positions = positions;
        }

        /// <summary>The left (max false) or right (max true) end; xRefPos is the measurement's reference position choice.</summary>
        public double CalcXMinMax(double refLevel, double scalePerDiv, int xRefPos, int numDiv, bool max = false) {
            int edge;
            if (_positions == null || !_positions.TryGetValue(xRefPos, out edge))
                edge = xRefPos;
            return CalcEnd(refLevel, scalePerDiv, (XRefPosition)edge, numDiv, max);
        }
    }
}
