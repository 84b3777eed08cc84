// Stand-in for the host's ISDB-T AC (emergency warning) decoding results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTACDecodingResultsMetrics : FieldMetricsDisplay {
        public Label ACBits1to64, ACBits65to128, ACBits129to192, ACBits193to203, Alarm, AlarmIdentification, AlarmIdentificationVal, AlarmVal, AreaInfoVal, B1to3Value, B17to18Value, B19to20Value, B21to23Value, B55Value, B56Value, B57Value, B58to66Value, B67Value, B91to100Value, B101to110Value, CurrTimeVal, DetailedInfoValue, EarthquakeDepth, EarthquakeDepthVal, EarthquakeInfoID, EarthquakeInfoIDVal, EarthquakeInfoNum, EarthquakeInfoNumVal, IdentificationVal, InfoTypeVal, OccurTime, OccurTimeVal, PosVal, Position, SignalTypeVal, StartStopFlagVal, Title_label, UpdateFlagVal, b56_label, b56tob111Info, b57_label, b58to66_label, b67_label, b68to90_label, b91to100_label, b101to110_label;
        public Panel m_Border;
    }
}
