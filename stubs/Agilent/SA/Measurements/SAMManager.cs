// Stand-in for the host's summary (SAM) manager of a measurement: its results by category, its command table,
// the flags its views redraw by, and the events raised when a result's enable switches change.
using System;
using System.Collections;
using Agilent.SA.Graph.SAM;

namespace Agilent.SA.Measurements {
    public class SAMManager : ParameterSCPICommandTable {
        public SAMManager() {
            MeasurementInfoList = new ArrayList();
            ParamsUpdatedByTimer = new ArrayList();
            Column1HeaderString = "";
            Column2HeaderString = "";
        }

        public object UIUpdateSyncRoot { get; } = new object();
        public bool ResultsUpdated { get; set; }
        public bool ResultsRedraw { get; set; }
        public bool SequencedResults { get; set; }
        public bool XASequencedResults { get; set; }
        public string Column1HeaderString { get; set; }
        public string Column2HeaderString { get; set; }
        public ArrayList MeasurementInfoList { get; private set; }
        /// <summary>The parameters whose values the parameter view redraws.</summary>
        public ArrayList ParamsUpdatedByTimer { get; private set; }

        public event EventHandler ParameterTextUpdated;
        public event EnableChangedEventHandler CategoryEnableChanged;
        public event EnableChangedEventHandler MeasurementEnableChanged;
        public event EnableChangedEventHandler PassFailEnableChanged;

        /// <summary>Adds a result row of category, with its category and row switches in the dictionary ("SAM CATEGORY On",
        /// "SAM NAME On") and, with a pass/fail handler, its limit switch and verdict.</summary>
        public void Add(Agilent.SA.InstInterfaces.IDataDictionary d, string category, string name, MeasurementInfo.TextHandler result, MeasurementInfo.PassFailHandler passFail) {
            MeasurementInfo info = new MeasurementInfo(category, name);
            info.CategoryEnableData = d.SafeGet<Keysight.SA.Data.IBooleanParameter>("SAM " + category + " On") ?? GpsaParameters.Bool(d, "SAM " + category + " On", true);
            info.MeasEnableData = GpsaParameters.Bool(d, "SAM " + name + " On", true);
            info.UpdateResultHandler = result;
            if (passFail != null) {
                info.PassFailEnableData = GpsaParameters.Bool(d, "SAM " + name + " Limit On", true);
                info.PassFailResultData = new Keysight.SA.Data.BooleanParameter("SAM " + name + " Verdict", false);
                info.UpdatePassFailHandler = passFail;
            }
            Add(info);
        }

        /// <summary>A result's text: the value to two decimals and its unit.</summary>
        public static string ResultText(double value, string unit) {
            return value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + unit;
        }

        /// <summary>Adds a result as the next table row, raising the enable events with its row when its switches change.</summary>
        public void Add(MeasurementInfo info) {
            MeasurementInfoList.Add(info);
            int row = MeasurementInfoList.Count;
            if (info.CategoryEnableData != null)
                info.CategoryEnableData.AfterValueChanged += (s, e) => CategoryEnableChanged?.Invoke(s, new EnableChangedEventArgs(row));
            if (info.MeasEnableData != null)
                info.MeasEnableData.AfterValueChanged += (s, e) => MeasurementEnableChanged?.Invoke(s, new EnableChangedEventArgs(row));
            if (info.PassFailEnableData != null)
                info.PassFailEnableData.AfterValueChanged += (s, e) => PassFailEnableChanged?.Invoke(s, new EnableChangedEventArgs(row));
            ResultsRedraw = true;
        }

        /// <summary>New results: the views redraw them, and the texts the handlers give.</summary>
        public void UpdateResults() {
            lock (UIUpdateSyncRoot)
                ResultsUpdated = true;
            ParameterTextUpdated?.Invoke(this, EventArgs.Empty);
        }

        public int GetIndexInCommandTable(object parameter) {
            return ScpiCommandTable.IndexOfValue(parameter);
        }
    }
}
