// Stand-in for the host's summary (SAM) table row: a result's name, its text, its enable switches and its pass/fail.
namespace Agilent.SA.Graph.SAM {
    public class MeasurementDetails {
        public MeasurementDetails(string name, string text, bool categoryEnable, bool measEnable, bool hasPassFail, bool passFail) {
            Name = name;
            Text = text;
            CategoryEnable = categoryEnable;
            MeasEnable = measEnable;
            HasPassFail = hasPassFail;
            PassFail = passFail;
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
        public bool CategoryEnable { get; private set; }
        public bool MeasEnable { get; private set; }
        public bool HasPassFail { get; private set; }
        public bool PassFail { get; private set; }
    }
}
