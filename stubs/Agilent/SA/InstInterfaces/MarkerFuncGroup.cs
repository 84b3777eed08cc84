// Stand-in for the host's marker function group: band function (off, noise, band power, band density) and band span, left and right edges.
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MarkerFuncGroup {
        public MarkerFuncGroup(IDataDictionary data, MarkerGroup markers) {
            int n = MarkerGroup.Count;
            MarkerFuncMode = DictionaryRegistration.Add(data, new EnumParameterArray("MarkerFunction", n, typeof(BandFunctionMode), BandFunctionMode.Off));
            MarkerWidth = DictionaryRegistration.Add(data, new TimeFreqParameterArray("MarkerWidth", n, 0, 0, 1e12));
            BandLeft = DictionaryRegistration.Add(data, new TimeFreqParameterArray("BandLeft", n, 0, -1e12, 1e12));
            BandRight = DictionaryRegistration.Add(data, new TimeFreqParameterArray("BandRight", n, 0, -1e12, 1e12));
            BandSpanAuto = DictionaryRegistration.Add(data, new BooleanParameterArray("BandSpanAuto", n, true));
            data["MarkerWidthKey"] = MarkerWidth;
            // The band edges follow the marker and its band span.
            for (int i = 0; i < n; i++) {
                int k = i;
                MarkerWidth[k].AfterValueChanged += (s, e) => UpdateEdges(markers, k);
                markers.MarkerXPos[k].AfterValueChanged += (s, e) => UpdateEdges(markers, k);
            }
        }

        public EnumParameterArray MarkerFuncMode { get; private set; }
        public TimeFreqParameterArray MarkerWidth { get; private set; }
        public TimeFreqParameterArray BandLeft { get; private set; }
        public TimeFreqParameterArray BandRight { get; private set; }
        public BooleanParameterArray BandSpanAuto { get; private set; }

        private void UpdateEdges(MarkerGroup markers, int i) {
            double x = markers.AbsoluteX(i + 1);
            BandLeft[i].Value = x - MarkerWidth[i].Value / 2;
            BandRight[i].Value = x + MarkerWidth[i].Value / 2;
        }
    }
}
