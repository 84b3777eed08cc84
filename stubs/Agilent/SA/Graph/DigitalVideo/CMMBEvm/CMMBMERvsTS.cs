// Stand-in for the host's CMMB MER per time slot display: each slot's logical channel and MER fields, laid out by FieldMetricsDisplay
// in named lines (two time slots a line).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DigitalVideo.CMMBEvm {
    [System.ComponentModel.DesignerCategory("")]
    public class CMMBMERvsTS : FieldMetricsDisplay {
        public Label PLCH0, PLCH1, PLCH2, PLCH3, PLCH4, PLCH5, PLCH6, PLCH7, PLCH8, PLCH9, PLCH10, PLCH11, PLCH12, PLCH13, PLCH14, PLCH15, PLCH16, PLCH17, PLCH18, PLCH19, PLCH20, PLCH21, PLCH22, PLCH23, PLCH24, PLCH25, PLCH26, PLCH27, PLCH28, PLCH29, PLCH30, PLCH31, PLCH32, PLCH33, PLCH34, PLCH35, PLCH36, PLCH37, PLCH38, PLCH39, MER0, MER1, MER2, MER3, MER4, MER5, MER6, MER7, MER8, MER9, MER10, MER11, MER12, MER13, MER14, MER15, MER16, MER17, MER18, MER19, MER20, MER21, MER22, MER23, MER24, MER25, MER26, MER27, MER28, MER29, MER30, MER31, MER32, MER33, MER34, MER35, MER36, MER37, MER38, MER39;
        public Panel m_Border;

        public CMMBMERvsTS() {
            Row("", Heads("PLCH", "MER (dB)", "", "PLCH", "MER (dB)"));
            for (int i = 0; i < 20; i++)
                Row("Time Slot " + i, Slot(i).Concat(Heads("Time Slot " + (i + 20))).Concat(Slot(i + 20)).ToArray());
        }

        // A slot's logical channel and MER fields.
        private Control[] Slot(int i) => new[] { "PLCH", "MER" }.Select(f => (Control)GetType().GetField(f + i).GetValue(this)).ToArray();

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
