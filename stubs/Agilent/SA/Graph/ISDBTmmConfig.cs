// Stand-in for the host's ISDB-T transmission (TMM) configuration display: its fields (laid out by FieldMetricsDisplay in named lines),
// the two segment map rows painted in a strip, and the Type B segment table.
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph.ISDBTUtilities;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTmmConfig : FieldMetricsDisplay {
        public Label CenterFreq, CenterFreq_Label, CurrSuperSegInfo_Title, GI, LAModFormat, LAModFormat_Label, LASegs, LASegs_Label, LA_Label,
            LBModFormat, LBModFormat_Label, LBSegs, LBSegs_Label, LB_Label, LCModFormat, LCModFormat_Label, LCSegs, LCSegs_Label, LC_Label,
            Mode, PartialRecep_Label, PartialReception, SegNum, SuperSegIndex, SuperSegNum, SuperSegType, TotalSegNum;
        public PictureBox SegmentMaps = new PictureBox { Width = 640, Height = 60 };
        public ListView TmmConfig_TypeBTable = new ScrollingListView { View = System.Windows.Forms.View.Details, Width = 640, Height = 200, BackColor = Color.Black, ForeColor = Color.White };

        public ISDBTmmConfig() {
            SegmentMaps.Paint += (s, e) => {
                Frame?.Draw(e.Graphics, new RectangleF(0, 0, SegmentMaps.Width, SegmentMaps.Height / 2 - 2));
                Frame_Bottom?.Draw(e.Graphics, new RectangleF(0, SegmentMaps.Height / 2, SegmentMaps.Width, SegmentMaps.Height / 2 - 2));
            };
            foreach (string column in new[] { "Seg #", "Center Sub-Channel", "Center Freq Diff", "Center Freq (MHz)", "Modulation" })
                TmmConfig_TypeBTable.Columns.Add(column, 120);
            Row("Mode", Mode);
            Row("Guard Interval", GI);
            Row("Total Segments", TotalSegNum);
            Row("Super Segments", SuperSegNum);
            Row(Named(CurrSuperSegInfo_Title, "Current Super Segment"));
            CurrSuperSegInfo_Title.Width = 300;
            Row("Index", SuperSegIndex);
            Row("Type", SuperSegType);
            Row("Segments", SegNum);
            Row(Named(CenterFreq_Label, "Center (MHz)"), CenterFreq);
            Row(Named(PartialRecep_Label, "Partial Recep"), PartialReception);
            Row(Named(LA_Label, "Layer A"), Named(LAModFormat_Label, "Modulation"), LAModFormat, Named(LASegs_Label, "Segments"), LASegs);
            Row(Named(LB_Label, "Layer B"), Named(LBModFormat_Label, "Modulation"), LBModFormat, Named(LBSegs_Label, "Segments"), LBSegs);
            Row(Named(LC_Label, "Layer C"), Named(LCModFormat_Label, "Modulation"), LCModFormat, Named(LCSegs_Label, "Segments"), LCSegs);
        }

        private static Label Named(Label label, string text) {
            label.Text = text;
            return label;
        }

        public Frame Frame { get; set; }
        public Frame Frame_Bottom { get; set; }

        /// <summary>Shows the Type B table's rows (the first holds the column headers).</summary>
        public void SetTypeBTableValue(TypeBTableMember[] rows) {
            TmmConfig_TypeBTable.BeginUpdate();
            TmmConfig_TypeBTable.Items.Clear();
            for (int i = 1; i < rows.Length; i++)
                TmmConfig_TypeBTable.Items.Add(new ListViewItem(new[] { rows[i].SegIndex, rows[i].CtrSubChan, rows[i].CFDiff, rows[i].CF, rows[i].ModFormat }));
            TmmConfig_TypeBTable.EndUpdate();
        }

        public override void Refresh() {
            base.Refresh();
            SegmentMaps.Invalidate();
        }
    }
}
