// Stand-in for the host's limit line functions of the swept SA state: folds a limit's X and Y offsets into its points, copies, builds and deletes limits.
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.StateFactories {
    public static class LimitUiFunctionality {
        /// <summary>Adds limit number limit's (1-based) X offset to its X points and its Y offset to its upper and lower points, then sets both offsets to 0.</summary>
        public static void UpdateOffset(IDataDictionary data, int limit) {
            int i = limit - 1;
            IDoubleParameter x = (data["LimitXOffset"] as IDoubleParameterArray)[i];
            IDoubleParameter y = (data["LimitYOffset"] as IDoubleParameterArray)[i];
            AddToRows((data["LimitX"] as IListParameterArray)[i], x.Value);
            AddToRows((data["LimitUpper"] as IListParameterArray)[i], y.Value);
            AddToRows((data["LimitLower"] as IListParameterArray)[i], y.Value);
            x.Value = 0;
            y.Value = 0;
        }

        /// <summary>Limit dest gets the points of limit source (both 1-based).</summary>
        public static void CopyLimit(IDataDictionary data, int dest, int source) {
            if (dest == source) return;
            foreach (string name in new[] { "LimitX", "LimitUpper", "LimitLower" }) {
                IListParameterArray lists = data[name] as IListParameterArray;
                ((IDataObject)lists[dest - 1]).Value = new ArrayList(lists[source - 1].Value);
            }
        }

        /// <summary>Limit limit gets one point for each point of trace number trace (both 1-based), as its upper and its lower line; nothing while the trace has no data.</summary>
        public static void BuildFromTrace(IDataDictionary data, int limit, int trace) {
            SpectrumTrace t = (data["GpsaEngine"] as GPSA.GpsaEngine).Traces[trace - 1];
            if (!t.HasData) return;
            ArrayList x = new ArrayList();
            for (int i = 0; i < t.Data.Length; i++) x.Add(t.XAt(i));
            ((IDataObject)(data["LimitX"] as IListParameterArray)[limit - 1]).Value = x;
            ((IDataObject)(data["LimitUpper"] as IListParameterArray)[limit - 1]).Value = new ArrayList(t.Data);
            ((IDataObject)(data["LimitLower"] as IListParameterArray)[limit - 1]).Value = new ArrayList(t.Data);
        }

        /// <summary>Empties limit number limit (1-based): no points, no offsets, not shown.</summary>
        public static void DeleteLimit(IDataDictionary data, int limit) {
            int i = limit - 1;
            foreach (string name in new[] { "LimitX", "LimitUpper", "LimitLower" })
                ((IDataObject)(data[name] as IListParameterArray)[i]).Value = new ArrayList();
            (data["LimitXOffset"] as IDoubleParameterArray)[i].Value = 0;
            (data["LimitYOffset"] as IDoubleParameterArray)[i].Value = 0;
            (data["LimitDisplay"] as IBooleanParameterArray)[i].Value = false;
        }

        public static void DeleteAllLimits(IDataDictionary data) {
            for (int limit = 1; limit <= (data["LimitX"] as IListParameterArray).Size; limit++)
                DeleteLimit(data, limit);
        }

        /// <summary>Adds offset to every row of list, through its value, so that its change events are raised.</summary>
        internal static void AddToRows(IListParameter list, double offset) {
            ArrayList rows = new ArrayList();
            foreach (object row in list.Value) rows.Add(Convert.ToDouble(row) + offset);
            ((IDataObject)list).Value = rows;
        }
    }
}
