// Stand-in for the engine's marker function helper of the complex spectrum: keeps the markers' X values and band
// edges (a band centred on its marker) and the display copies the user edits in step with each other.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ComplexSpectrum {
    public class MarkerFunctionUtils {
        /// <summary>Copies the markers' X values and band edges into the display values.</summary>
        public void UpdateMarkerDisplayValues(IDataDictionary data) {
            for (int i = 0; i < Count(data); i++) {
                double x = Get(data, "SPEC_MarkerXValue", i), w = Get(data, "SPEC_MarkerFunctionBandWidth", i);
                Set(data, "SPEC_MarkerXValueDisplay", i, x);
                Set(data, "SPEC_MarkerFunctionBandWidthDisplay", i, w);
                SetEdges(data, i, x, w);
            }
        }

        public void UpdateMarkerXOnMarkerXDisplayValueChanged(IDataDictionary data) {
            for (int i = 0; i < Count(data); i++) {
                double x = Get(data, "SPEC_MarkerXValueDisplay", i);
                Set(data, "SPEC_MarkerXValue", i, x);
                SetEdges(data, i, x, Get(data, "SPEC_MarkerFunctionBandWidth", i));
            }
        }

        public void UpdateBandSpanOnBandSpanDisplayValueChanged(IDataDictionary data) {
            for (int i = 0; i < Count(data); i++)
                SetWidth(data, i, Get(data, "SPEC_MarkerFunctionBandWidthDisplay", i));
        }

        public void UpdateBandLeftOnBandLeftDisplayValueChanged(IDataDictionary data) {
            for (int i = 0; i < Count(data); i++)
                SetWidth(data, i, 2 * (Get(data, "SPEC_MarkerXValue", i) - Get(data, "SPEC_MarkerFunctionBandLeftDisplay", i)));
        }

        public void UpdateBandRightOnBandRightDisplayValueChanged(IDataDictionary data) {
            for (int i = 0; i < Count(data); i++)
                SetWidth(data, i, 2 * (Get(data, "SPEC_MarkerFunctionBandRightDisplay", i) - Get(data, "SPEC_MarkerXValue", i)));
        }

        private static void SetWidth(IDataDictionary data, int i, double width) {
            width = System.Math.Max(0, width);
            Set(data, "SPEC_MarkerFunctionBandWidth", i, width);
            Set(data, "SPEC_MarkerFunctionBandWidthDisplay", i, width);
            SetEdges(data, i, Get(data, "SPEC_MarkerXValue", i), width);
        }

        private static void SetEdges(IDataDictionary data, int i, double x, double width) {
            foreach (string suffix in new[] { "", "Display" }) {
                Set(data, "SPEC_MarkerFunctionBandLeft" + suffix, i, x - width / 2);
                Set(data, "SPEC_MarkerFunctionBandRight" + suffix, i, x + width / 2);
            }
        }

        private static int Count(IDataDictionary data) {
            return data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue").Size;
        }

        private static double Get(IDataDictionary data, string name, int i) {
            return data.SafeGet<ITimeFreqParameterArray>(name)[i].Value;
        }

        /// <summary>Writes only a changed value, so the display's change events do not run again.</summary>
        private static void Set(IDataDictionary data, string name, int i, double value) {
            ITimeFreqParameter p = data.SafeGet<ITimeFreqParameterArray>(name)[i];
            if (p.Value != value) p.Value = value;
        }
    }
}
