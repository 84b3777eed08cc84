// Stand-in for the host's DVB-T2 L1 signalling display: the L1-pre and L1-post fields the callers write, and the PLPs'
// rows handed in, in a scrolling table.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2L1Signalling : FieldMetricsDisplay {
        public Label CarrierMode, CellID, DataSymbols, GI, L1PostCRC_Label, L1PostExt, L1Post_CR, L1Post_Mod, L1PreCRC_Label, L1PreS1_P2Type, L1PreS2_FFTSize,
            L1PreS2_Preambles, L1_FEC, NetworkID, PAPR, PLPNum, PilotPattern, RFNum, S1_P2Type, S2_FFTSize, S2_Preambles, SubSliceIntvl, SubSlices, T2Frames,
            T2SysID, TxInput, Version;
        public Panel m_Border, m_Border1, m_Border2;
        public ScrollingListView L1Signalling_PLPTable = new ScrollingListView { Width = 820, Height = 200, BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White };

        public DVBT2L1Signalling() {
            foreach (string column in new[] { "ID", "Type", "Payload", "Group ID", "FEC Type", "Mod", "Rotation", "Code Rate", "FEC Blocks", "Start", "Time IL", "IL Type", "Static" })
                L1Signalling_PLPTable.Columns.Add(column, 62);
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
