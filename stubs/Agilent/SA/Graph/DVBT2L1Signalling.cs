// Stand-in for the host's DVB-T2 L1 signalling display: the P1, L1-pre and L1-post fields the callers write, laid out by
// FieldMetricsDisplay in named lines (two fields a line; a failed CRC's flag), and the PLPs' rows handed in, in a scrolling table (under the two heading rows the presentation writes).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2L1Signalling : FieldMetricsDisplay {
        public Label CarrierMode, CellID, DataSymbols, GI, L1PostCRC_Label, L1PostExt, L1Post_CR, L1Post_Mod, L1PreCRC_Label, L1PreS1_P2Type, L1PreS2_FFTSize,
            L1PreS2_Preambles, L1_FEC, NetworkID, PAPR, PLPNum, PilotPattern, RFNum, S1_P2Type, S2_FFTSize, S2_Preambles, SubSliceIntvl, SubSlices, T2Frames,
            T2SysID, TxInput, Version;
        public Panel m_Border, m_Border1, m_Border2;
        public ScrollingListView L1Signalling_PLPTable = new ScrollingListView { HeaderStyle = ColumnHeaderStyle.None, Width = 820, Height = 200, BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White, Dock = DockStyle.None };

        public DVBT2L1Signalling() {
            foreach (string column in new[] { "ID", "Type", "Payload", "Group ID", "FEC Type", "Mod", "Rotation", "Code Rate", "FEC Blocks", "Start", "Time IL", "IL Type", "Static" })
                L1Signalling_PLPTable.Columns.Add(column, 62);
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            L1PreCRC_Label.Text = "L1-Pre CRC Error";
            L1PostCRC_Label.Text = "L1-Post CRC Error";
            L1PreCRC_Label.ForeColor = L1PostCRC_Label.ForeColor = MetricsRedColor;
            Row("P1");
            Row("S1 (P2 Type):", S1_P2Type, Name("S2 Preambles:"), S2_Preambles);
            Row("S2 FFT Size:", S2_FFTSize);
            Row("L1-Pre", L1PreCRC_Label);
            Row("Tx Input:", TxInput, Name("Carrier Mode:"), CarrierMode);
            Row("S1 (P2 Type):", L1PreS1_P2Type, Name("S2 Preambles:"), L1PreS2_Preambles);
            Row("S2 FFT Size:", L1PreS2_FFTSize, Name("Guard Interval:"), GI);
            Row("PAPR:", PAPR, Name("Pilot Pattern:"), PilotPattern);
            Row("L1-Post Mod:", L1Post_Mod, Name("L1-Post CR:"), L1Post_CR);
            Row("L1 FEC:", L1_FEC, Name("Cell ID:"), CellID);
            Row("Network ID:", NetworkID, Name("T2 System ID:"), T2SysID);
            Row("T2 Frames:", T2Frames, Name("Data Symbols:"), DataSymbols);
            Row("L1-Post Ext:", L1PostExt, Name("RF Channels:"), RFNum);
            Row("T2 Version:", Version);
            Row("L1-Post", L1PostCRC_Label);
            Row("Sub-slices:", SubSlices, Name("PLPs:"), PLPNum);
            Row("Sub-slice Intvl:", SubSliceIntvl);
            S2_FFTSize.Width = 330;
        }

        public void SetPLPTableValue(DVBT2L1SignallingPLPConfigTableMember[] rows) {
            L1Signalling_PLPTable.BeginUpdate();
            L1Signalling_PLPTable.Items.Clear();
            foreach (DVBT2L1SignallingPLPConfigTableMember r in rows ?? new DVBT2L1SignallingPLPConfigTableMember[0])
                L1Signalling_PLPTable.Items.Add(new ListViewItem(new[] { r.ID, r.Type, r.PayloadType, r.GroupID, r.FEC_Type, r.ModFormat, r.ConstellationRotation,
                    r.Code_Rate, r.FEC_Block, r.Start, r.TimeILLen, r.TimeILType, r.Static }));
            L1Signalling_PLPTable.EndUpdate();
        }
    }
}
