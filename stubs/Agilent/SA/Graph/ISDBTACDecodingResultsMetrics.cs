// Stand-in for the host's ISDB-T AC (emergency warning) decoding results: its result fields, laid out by
// FieldMetricsDisplay in named lines (the AC bits, then each field's bit range, bits, name and decoded value).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTACDecodingResultsMetrics : FieldMetricsDisplay {
        public Label ACBits1to64, ACBits65to128, ACBits129to192, ACBits193to203, Alarm, AlarmIdentification, AlarmIdentificationVal, AlarmVal, AreaInfoVal, B1to3Value, B17to18Value, B19to20Value, B21to23Value, B55Value, B56Value, B57Value, B58to66Value, B67Value, B91to100Value, B101to110Value, CurrTimeVal, DetailedInfoValue, EarthquakeDepth, EarthquakeDepthVal, EarthquakeInfoID, EarthquakeInfoIDVal, EarthquakeInfoNum, EarthquakeInfoNumVal, IdentificationVal, InfoTypeVal, OccurTime, OccurTimeVal, PosVal, Position, SignalTypeVal, StartStopFlagVal, Title_label, UpdateFlagVal, b56_label, b56tob111Info, b57_label, b58to66_label, b67_label, b68to90_label, b91to100_label, b101to110_label;
        public Panel m_Border;

        public ISDBTACDecodingResultsMetrics() {
            Title_label.Text = "AC Decoding";
            Row(Title_label);
            Row("AC Bits 1-64", ACBits1to64);
            Row("AC Bits 65-128", ACBits65to128);
            Row("AC Bits 129-192", ACBits129to192);
            Row("AC Bits 193-203", ACBits193to203);
            foreach (Label bits in new[] { ACBits1to64, ACBits65to128, ACBits129to192, ACBits193to203 })
                bits.Width = 560;
            Row("B1-3", B1to3Value, Named("Signal Type"), SignalTypeVal);
            Row("B17-18", B17to18Value, Named("Start/Stop Flag"), StartStopFlagVal);
            Row("B19-20", B19to20Value, Named("Update Flag"), UpdateFlagVal);
            Row("B21-23", B21to23Value, Named("Identification"), IdentificationVal);
            Row("", new Label { Height = 18 }, Named("Current Time"), CurrTimeVal);
            Row("B55", B55Value, Named("Info Type"), InfoTypeVal);
            Row("B56-111", new Label { Height = 18 }, b56tob111Info, DetailedInfoValue, AreaInfoVal);
            DetailedInfoValue.Width = 240;
            Row(Named(b56_label, "B56"), B56Value, Named(EarthquakeInfoNum, "Quake Info No."), EarthquakeInfoNumVal);
            Row(Named(b57_label, "B57"), B57Value, Named(EarthquakeInfoID, "Quake Info ID"), EarthquakeInfoIDVal);
            Row(Named(b58to66_label, "B58-66"), B58to66Value, Named(AlarmIdentification, "Alarm ID"), AlarmIdentificationVal);
            Row(Named(b67_label, "B67"), B67Value, Named(Alarm, "Alarm"), AlarmVal);
            Row(Named(b68to90_label, "B68-90"), new Label { Height = 18 }, Named(Position, "Position"), PosVal);
            Row(Named(b91to100_label, "B91-100"), B91to100Value, Named(EarthquakeDepth, "Depth"), EarthquakeDepthVal);
            Row(Named(b101to110_label, "B101-110"), B101to110Value, Named(OccurTime, "Occur Time"), OccurTimeVal);
        }

        private Label Named(string text) => Named(new Label { ForeColor = MetricsTextColor, Height = 18 }, text);

        private static Label Named(Label label, string text) {
            label.Text = text;
            return label;
        }
    }
}
