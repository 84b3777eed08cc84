// Stand-in for the host's ISDB-T MER by segment table: its result fields, laid out by FieldMetricsDisplay in named lines
// (each segment's layer, MER and super segment, two segments a line).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTMERvsSegment : FieldMetricsDisplay {
        public Label Layer0, Layer1, Layer2, Layer3, Layer4, Layer5, Layer6, Layer7, Layer8, Layer9, Layer10, Layer11, Layer12, Layer13, Layer14, Layer15, Layer16, Layer17, Layer18, Layer19, Layer20, Layer21, Layer22, Layer23, Layer24, Layer25, Layer26, Layer27, Layer28, Layer29, Layer30, Layer31, Layer32, MER0, MER1, MER2, MER3, MER4, MER5, MER6, MER7, MER8, MER9, MER10, MER11, MER12, MER13, MER14, MER15, MER16, MER17, MER18, MER19, MER20, MER21, MER22, MER23, MER24, MER25, MER26, MER27, MER28, MER29, MER30, MER31, MER32, SuperSeg0, SuperSeg1, SuperSeg2, SuperSeg3, SuperSeg4, SuperSeg5, SuperSeg6, SuperSeg7, SuperSeg8, SuperSeg9, SuperSeg10, SuperSeg11, SuperSeg12, SuperSeg13, SuperSeg14, SuperSeg15, SuperSeg16, SuperSeg17, SuperSeg18, SuperSeg19, SuperSeg20, SuperSeg21, SuperSeg22, SuperSeg23, SuperSeg24, SuperSeg25, SuperSeg26, SuperSeg27, SuperSeg28, SuperSeg29, SuperSeg30, SuperSeg31, SuperSeg32;
        public Panel m_Border;

        public ISDBTMERvsSegment() {
            Line("", Heads("Layer", "MER (dB)", "Super Seg", "", "Layer", "MER (dB)", "Super Seg"));
            for (int i = 0; i < 17; i++)
                Line("Segment " + i, Slot(i).Concat(Heads(i + 17 < 33 ? "Segment " + (i + 17) : "")).Concat(i + 17 < 33 ? Slot(i + 17) : new Control[0]).ToArray());
        }

        // A line in narrower columns, so that two segments fit.
        private void Line(string name, Control[] cells) {
            Row(name, cells);
            foreach (Control cell in cells)
                cell.Width = 85;
        }

        // A segment's layer, MER and super segment fields.
        private Control[] Slot(int i) => new[] { "Layer", "MER", "SuperSeg" }.Select(f => (Control)GetType().GetField(f + i).GetValue(this)).ToArray();

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
