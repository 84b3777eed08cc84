// Stand-in for the host's WLAN OFDM demodulated bits table: a title, the signal field bits and the data bits, as texts the presentation fills.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanDemodBitsTable : FieldMetricsDisplay {
        public Label LabelTitle, DirtyMarkerLabel, MeanPowerBand;
        public FlickerFreeRichTextBox SingalBits, DataBits;
    }
}
