/*
 * Shows one measurement's results on a black panel: per-channel power rows in a list view, plus
 * single values in labels that InitializeComponent creates and places. Each string setter writes
 * straight into its label, and the exact string "NULL" is shown as the placeholder instead.
 * AddChannelPower wraps its whole update in a delegate handed to ControlsHelper.SafeBeginInvoke.
 * That update reuses existing rows, numbers them around a centre channel, colours them, and calls
 * UpdateItem only for rows whose text or colour changed. SetDisplayMode keeps a Wide/Tall choice
 * and re-runs layout when that choice changes.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Graph;
    using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
    using Agilent.SA.Utils;

    /// <summary>
    /// Custom metrics back panel for the IBS measurement application
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public partial class ResultMetrics : MetricsDisplayBase
    {
        #region class members

        /// <summary>
        /// Placeholder used whenever a setter receives "NULL"; it matches the "---" the labels
        /// start with.
        /// </summary>
        private String nullResult = "---";

        #endregion

        #region Constructor
        public ResultMetrics()
        {
            // Must run first, because every setter and AddChannelPower dereference controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        public enum DisplayModes
        {
            Wide,
            Tall
        }

        /// <summary>
        /// Starts as Tall, so calling SetDisplayMode(Tall) before any other mode does nothing.
        /// </summary>
        private DisplayModes m_displayMode = DisplayModes.Tall;
        #endregion Constructor
        /// <summary>
        /// Returns the same list view that AddChannelPower fills, so changes a caller makes to its
        /// rows are seen and overwritten by the next update.
        /// </summary>
        public FlickerFreeListView ChannelPowerView
        {
            get
            {
                return this.m_ChannelPowerView;
            }
        }
        /// <summary>
        /// Write-only. Only the exact, case-sensitive "NULL" becomes the placeholder; any other
        /// string, including an empty one, is shown as given. The other setters below follow the
        /// same rule.
        /// </summary>
        public string TxRefIndex
        {
            set
            {
                if (value == "NULL")
                {
                    this.m_displayTxRefIndex.Text = this.nullResult;
                    return;
                }
                this.m_displayTxRefIndex.Text = value;
            }
        }
        public string TxRefPower
        {
            set
            {
                if (value == "NULL")
                {
                    this.m_displayTxRefPower.Text = this.nullResult;
                    return;
                }
                this.m_displayTxRefPower.Text = value;
            }
        }
        public string Neg500kHzTxPower
        {
            set
            {
                if (value == "NULL")
                {
                    this.m_displayNeg500kHzTxPower.Text = this.nullResult;
                    return;
                }
                this.m_displayNeg500kHzTxPower.Text = value;
            }
        }
        public string Pos500kHzTxPower
        {
            set
            {
                if (value == "NULL") { this.m_displayPos500kHzTxPower.Text = this.nullResult; return; }
                this.m_displayPos500kHzTxPower.Text = value;
            }
        }

        public string Pos500kHzLimitTest
        {
            set 
            { 
                if (value == "NULL") { this.m_displayPos500kHzLimitTest.Text = this.nullResult; return; }
                this.m_displayPos500kHzLimitTest.Text = value;
            }
        }
        public string Neg500kHzLimitTest
        {
            set 
            { 
                if (value == "NULL") { this.m_displayNeg500kHzLimitTest.Text = this.nullResult; return; }
                this.m_displayNeg500kHzLimitTest.Text = value;
            }
        }
        public string NumOfExceptions
        {
            set 
            {
                if (value == "NULL") { this.m_displayNumOfExceptions.Text = this.nullResult; return; }
                this.m_displayNumOfExceptions.Text = value;
            }
        }
        public string GuardPosition
        {
            set
            {
                if (value == "NULL") { this.m_dispalyGuardPosition.Text = this.nullResult; return; }
                this.m_dispalyGuardPosition.Text = value;
            }
        }
        public string TimeOffset
        {
            set
            {
                if (value == "NULL") { this.m_displayTimeOffset.Text = this.nullResult; return; }
                this.m_displayTimeOffset.Text = value;
            }
        }
        public string MeasTime
        {
            set
            {
                if (value == "NULL") { this.m_displayMeasTime.Text = this.nullResult; return; }
                this.m_displayMeasTime.Text = value;
            }
        }
        /// <summary>
        /// pfList and limList are indexed up to cpList.Length, so each must have at least that many
        /// entries or the indexing throws inside the delegate.
        /// </summary>
        public void AddChannelPower(String[] cpList, String[] pfList, String[] limList, int selectedIndex, int cfNum)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                String[] cpListTmp = new String[cpList.Length];
                String[] pfListTmp = new String[pfList.Length];
                String[] limListTmp = new String[limList.Length];
                for (int i = 0; i < cpList.Length; i++)
                {
                    cpListTmp[i] = cpList[i];
                    pfListTmp[i] = pfList[i];
                    limListTmp[i] = limList[i];
                }
                // Rows are cleared only when there are fewer values than rows. For example, 7 rows
                // and 5 values clears the list, and the loop then adds 5 fresh rows. With equal or
                // more values, existing rows are reused and extra rows are appended.
                if (cpList.Length < m_ChannelPowerView.Items.Count)
                {
                    m_ChannelPowerView.Items.Clear();
                    m_ChannelPowerView.Update();
                }

                // Integer division already truncates, so this is cpList.Length / 2. For example, 5
                // values give 2, and with cfNum 10 the rows are numbered 8 to 12. With 4 values
                // the rows run from cfNum-2 to cfNum+1.
                int centerChannelRow = (int)Math.Floor((double)(cpList.Length / 2));
                for (int i = 0; i < cpList.Length; i++)
                {
                    // only add a row if we have to
                    if (i >= this.m_ChannelPowerView.Items.Count)
                    {
                        // A new ListViewItem already has one subitem, so after these four adds,
                        // indices 0 to 3 exist for the four columns.
                        ListViewItem lvi = new ListViewItem();
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        this.m_ChannelPowerView.Items.Add(lvi);
                    }

                    // get whether any items have changed to redraw

                    bool redrawMech = false;
                    // Each column's old text is compared before it is overwritten, so these flags
                    // record whether anything visible changed in this row.
                    bool redrawPower = false;
                    bool redrawPassFail = false;
                    bool redrawLimit = false;

                    if (m_ChannelPowerView.Items[i].SubItems[0].Text!=(cfNum+i-centerChannelRow).ToString())
                        redrawMech=true;
                    m_ChannelPowerView.Items[i].SubItems[0].Text = (cfNum + i-centerChannelRow).ToString();
                    if (m_ChannelPowerView.Items[i].SubItems[1].Text!=cpList[i])
                        redrawPower=true;
                    m_ChannelPowerView.Items[i].SubItems[1].Text = cpList[i];
                    if (m_ChannelPowerView.Items[i].SubItems[2].Text!=pfList[i])
                        redrawPassFail=true;
                    m_ChannelPowerView.Items[i].SubItems[2].Text = pfList[i];
                    if (m_ChannelPowerView.Items[i].SubItems[3].Text!=limList[i])
                        redrawLimit=true;
                    m_ChannelPowerView.Items[i].SubItems[3].Text = limList[i];

                    bool setSelected=false;
                    bool setFail = false;
                    // The selection is matched against the channel number, not the row index. For
                    // example, with cfNum 10, 5 rows and selectedIndex 11, row 3 is yellow.
                    Color textColor = (cfNum + i - centerChannelRow == selectedIndex) ? this.MetricsYellowColor : this.MetricsTextColor;
                    // Needed so the per-subitem colours set below take effect instead of the
                    // item's own style.
                    this.m_ChannelPowerView.Items[i].UseItemStyleForSubItems = false;
                    if (m_ChannelPowerView.Items[i].ForeColor != textColor)
                        setSelected=true;
                    ((ListViewItem)m_ChannelPowerView.Items[i]).ForeColor = textColor;
                    ((ListViewItem)m_ChannelPowerView.Items[i]).SubItems[0].ForeColor = textColor;
                    ((ListViewItem)m_ChannelPowerView.Items[i]).SubItems[1].ForeColor = textColor;
                    // The pass/fail column is always set to the red colour; setFail is true only
                    // when that colour differs from what the row had, such as on a new row.
                    if (m_ChannelPowerView.Items[i].SubItems[2].ForeColor!=this.MetricsRedColor)
                        setFail = true;
                    ((ListViewItem)m_ChannelPowerView.Items[i]).SubItems[2].ForeColor = this.MetricsRedColor;
                    ((ListViewItem)m_ChannelPowerView.Items[i]).SubItems[3].ForeColor = textColor;

                    // Here selectedIndex is compared with the row index i, unlike the colour test
                    // above, which uses the channel number.
                    if (i == selectedIndex)
                        m_ChannelPowerView.Items[selectedIndex].EnsureVisible();

                    // Rows with no change in text or colour skip UpdateItem.
                    if (redrawMech||redrawPower||redrawPassFail||redrawLimit||setSelected||setFail)
                        m_ChannelPowerView.UpdateItem(i);
                }

            });
        }

        #region Miscellaneous
        /// <summary>
        /// Nothing happens when the requested mode equals the current one; otherwise the mode is
        /// stored and layout is resumed without an immediate pass, then performed explicitly.
        /// </summary>
        public void SetDisplayMode(DisplayModes mode)
        {
            if (mode != this.m_displayMode)
            {
                this.m_displayMode = mode;
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
        #endregion Miscellaneous

        private void BackPanelIBS_Paint(object sender, PaintEventArgs e)
        {

        }

        private void m_labelNumOfExceptions_Click(object sender, EventArgs e)
        {

        }

        private void m_labelGuardPosition_Click(object sender, EventArgs e)
        {

        }

        private void m_labelTimeOffset_Click(object sender, EventArgs e)
        {

        }

        private void m_labelMeasTime_Click(object sender, EventArgs e)
        {

        }

        private void m_labelNeg500kHzTxPower_Click(object sender, EventArgs e)
        {

        }

        private void m_ChannelPowerView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void m_labelChannelPower_Click(object sender, EventArgs e)
        {

        }

        private void m_displayPos500kHzLimitTest_Click(object sender, EventArgs e)
        {

        }

        private void m_displayNeg500kHzLimitTest_Click(object sender, EventArgs e)
        {

        }
    }
}
