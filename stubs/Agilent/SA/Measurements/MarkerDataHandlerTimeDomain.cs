// Stand-in for the host's time domain marker data handler: markers on result traces sampled in
// time (the first sample at XStart, each next XStep later); a marker's y is the value of its
// trace ("MarkerTraceEnum", 1-based) at the sample nearest its x, written to "MarkerYValue".
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandlerTimeDomain : MarkerDataHandlerBase {
        /// <summary>The result traces the markers can sit on, trace 1 first.</summary>
        protected SAListParameter[] m_resultTraceArray = new SAListParameter[0];

        public MarkerDataHandlerTimeDomain(int markerCount, IDataDictionary data) : base(markerCount, data) {
            XStep = 1;
        }

        public double XStart { get; set; }
        public double XStep { get; set; }

        public SAListParameter[] ResultTraces {
            get { return m_resultTraceArray; }
            set { m_resultTraceArray = value ?? new SAListParameter[0]; }
        }

        public IEnumParameterArray MarkerTraceDataArray { get { return m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum"); } }

        /// <summary>The x of sample xIndex of the marker's trace.</summary>
        public double MarkerAbsXFromXIndex(int markerIndex, int xIndex) {
            return XStart + xIndex * XStep;
        }

        public override double GetMarkerAbsYPosition(int index) {
            int trace = Convert.ToInt32(MarkerTraceDataArray[index].Value) - 1;
            if (trace < 0 || trace >= m_resultTraceArray.Length || m_resultTraceArray[trace].Length == 0 || XStep == 0)
                return base.GetMarkerAbsYPosition(index);
            var values = m_resultTraceArray[trace].Value;
            int i = (int)Math.Round((GetMarkerAbsXPosition(index) - XStart) / XStep);
            i = Math.Max(0, Math.Min(values.Length - 1, i));
            MarkerYDataArray[index].Value = values[i];
            return values[i];
        }
    }
}
