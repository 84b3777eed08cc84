// Stand-in for the host's summary (SAM) result entry: one result of a measurement, its category, its enable switches and the handlers that give its text.
using Keysight.SA.Data;

namespace Agilent.SA.Graph.SAM {
    public class MeasurementInfo {
        public delegate string TextHandler(MeasurementInfo info);
        public delegate bool PassFailHandler(MeasurementInfo info);

        public MeasurementInfo(string categoryName, string measName) {
            CategoryName = categoryName;
            MeasName = measName;
        }

        public string CategoryName { get; set; }
        public string MeasName { get; set; }
        public IBooleanParameter CategoryEnableData { get; set; }
        public IBooleanParameter MeasEnableData { get; set; }
        public IBooleanParameter PassFailEnableData { get; set; }
        /// <summary>Set once a verdict has been drawn; cleared when the measurement restarts.</summary>
        public BooleanParameter PassFailResultData { get; set; }
        public TextHandler UpdateResultHandler { get; set; }
        public TextHandler UpdateMeasNameHandler { get; set; }
        public TextHandler UpdateCategoryNameHandler { get; set; }
        public TextHandler UpdateLimitSettingHandler { get; set; }
        public PassFailHandler UpdatePassFailHandler { get; set; }
    }
}
