/*
 * Shows channel power results as a WinForms panel: a four-column list of channel number, power,
 * pass/fail and limit, plus labels for the Tx reference channel and power, the lower and upper
 * adjacent channel power and limit tests, and an exception count. The write-only string properties
 * put text into those labels, turning the literal "NULL" into a placeholder. AddChannelPower
 * queues its row update through ControlsHelper.SafeBeginInvoke, then reuses, appends or clears
 * list rows and redraws only the rows whose text or color changed. SetDisplayMode stores a mode
 * and reruns layout.
 */
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    #region ResultMetrics

    [DesignerCategory("")]
    public class ResultMetrics : MetricsDisplayBase
    {
        #region Private variables

        private FlickerFreeListView m_ChannelPowerView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// Placeholder shown whenever a property receives the literal "NULL"; it matches the "---"
        /// text the designer gives the value labels at start.
        /// </summary>
        private string nullResult = "---";
        private Label m_labelChannelNum;
        private Label m_labelChannelPower;
        private Label m_labelLimitPower;
        private Label m_labelTxRefIndex;
        private Label m_displayTxRefIndex;
        private Label m_displayTxRefPower;
        private Label m_labelNeg1MHzTxPower;
        private Label m_displayNeg1MHzTxPower;
        private Label m_displayNeg1MHzLimitTest;
        private Label m_labelPos1MHzTxPower;
        private Label m_displayPos1MHzLimitTest;
        private Label m_displayPos1MHzTxPower;
        private Label m_labelNumOfExceptions;
        private Label m_displayNumOfExceptions;
        /// <summary>
        /// Starts as Tall, so calling SetDisplayMode(Tall) before any other mode does nothing.
        /// </summary>
        private DisplayModes m_displayMode = DisplayModes.Tall;
        #endregion

        #region Public properties

        public FlickerFreeListView ChannelPowerView
        {
            get
            {
                return m_ChannelPowerView;
            }
        }

        /// <summary>
        /// The setters here and below share one rule: only the exact, case-sensitive string "NULL"
        /// becomes nullResult, and any other value, including an empty string, is shown as given.
        /// </summary>
        public String TxRefIndex
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayTxRefIndex.Text = nullResult;
                    return;
                }
                m_displayTxRefIndex.Text = value;
            }
        }

        public String TxRefPower
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayTxRefPower.Text = nullResult;
                    return;
                }
                m_displayTxRefPower.Text = value;
            }
        }

        public String Neg1MHzTxPower
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNeg1MHzTxPower.Text = nullResult;
                    return;
                }
                m_displayNeg1MHzTxPower.Text = value;
            }
        }

        public String Pos1MHzTxPower
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayPos1MHzTxPower.Text = nullResult;
                    return;
                }
                m_displayPos1MHzTxPower.Text = value;
            }
        }

        /// <summary>
        /// Both limit-test labels start as a single space in red, but a "NULL" value shows "---" in
        /// that red instead of staying blank.
        /// </summary>
        public String Pos1MHzLimitTest
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayPos1MHzLimitTest.Text = nullResult;
                    return;
                }
                m_displayPos1MHzLimitTest.Text = value;
            }
        }

        public String Neg1MHzLimitTest
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNeg1MHzLimitTest.Text = nullResult;
                    return;
                }
                m_displayNeg1MHzLimitTest.Text = value;
            }
        }
        public String NumOfExceptions
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNumOfExceptions.Text = nullResult;
                    return;
                }
                m_displayNumOfExceptions.Text = value;
            }
        }

        #endregion

        /// <summary>
        /// Double buffering is set again after the designer code so drawing of the whole panel
        /// stays buffered.
        /// </summary>
        public ResultMetrics()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        private delegate void AddChannelPowerDel(string[] cpList, string[] pfList, string[] limList, int selectedIndex, int cfNum);

        /// <summary>
        /// The row work runs later inside the queued delegate, so this returns before the list
        /// changes. cpList sets the row count, and pfList and limList are read at the same indices,
        /// so they must be at least as long as cpList or the loop throws. cfNum is the channel
        /// number given to the center row.
        /// </summary>
        public void AddChannelPower(string[] cpList, string[] pfList, string[] limList, int selectedIndex, int cfNum)
        {
            ControlsHelper.SafeBeginInvoke(this,
            new MethodInvoker(delegate()
            {
                // The rows are filled from these local copies rather than from the caller's
                // arrays.
                string[] W_cpList = new string[cpList.Length];
                string[] W_pfList = new string[pfList.Length];
                string[] W_limList = new string[limList.Length];

                int i;
                for (i = 0; i < cpList.Length; i++)
                {
                    W_cpList[i] = cpList[i];
                    W_pfList[i] = pfList[i];
                    W_limList[i] = limList[i];
                }

                // if next iteration gives less items than currently in the ListView, clear the ListView
                if (cpList.Length < m_ChannelPowerView.Items.Count)
                {
                    // Fewer entries than rows means the old rows are dropped and rebuilt below;
                    // with the same or more entries, existing rows are reused and only missing
                    // ones appended, so unchanged rows need no redraw.
                    m_ChannelPowerView.Items.Clear();
                    m_ChannelPowerView.Update();
                }

                // figure the highest channel number to display, IOW count of how many lines will fit up from the center
                // later calculate index into this array from i (and selectedIndex), using same algo
                var highestChannelNumInListView = (int)Math.Floor((double)(cpList.Length / 2));

                // The center offset uses integer division, so Math.Floor has nothing to round: 5
                // entries give 2, and with cfNum 10 the rows read 8 to 12; 4 entries also give 2,
                // so the rows read 8 to 11.
                for (i = 0; i < cpList.Length; i++)
                {
                    // A new ListViewItem already holds one subitem for its text, so adding four
                    // gives five; only indices 0 to 3 are written.
                    if (i >= m_ChannelPowerView.Items.Count)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");
                        m_ChannelPowerView.Items.Add(lvi);
                    }

                    // Each flag records a text or color change in one cell; a row is redrawn only
                    // when at least one is set.
                    bool changeddata0 = false;
                    bool changeddata1 = false;
                    bool changeddata2 = false;
                    bool changeddata3 = false;
                    bool changedcolor0 = false;
                    bool changedcolor1 = false;
                    bool changedcolor2 = false;
                    bool changedcolor3 = false;

                    //For Channel Index Tx,Tx2,Adj Upper,Adj Lower
                    if (m_ChannelPowerView.Items[i].SubItems[0].Text != (cfNum + i - highestChannelNumInListView).ToString())
                    {
                        changeddata0 = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[0].Text = (cfNum + i - highestChannelNumInListView).ToString();

                    //For Adjacent Channel Power
                    if (m_ChannelPowerView.Items[i].SubItems[1].Text != W_cpList[i])
                    {
                        changeddata1 = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[1].Text = W_cpList[i];

                    //For Pass/Fail
                    if (m_ChannelPowerView.Items[i].SubItems[2].Text != W_pfList[i])
                    {
                        changeddata2 = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[2].Text = W_pfList[i];

                    //For Limit
                    if (m_ChannelPowerView.Items[i].SubItems[3].Text != W_limList[i])
                    {
                        changeddata3 = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[3].Text = W_limList[i];


                    //For Selected Channel Index color
                    Color W_itemsColor = (cfNum + i - highestChannelNumInListView == selectedIndex) ? MetricsYellowColor : MetricsTextColor;
                    // Without this, the item's own style would override the per-cell ForeColor
                    // values set below.
                    m_ChannelPowerView.Items[i].UseItemStyleForSubItems = false;
                    if (m_ChannelPowerView.Items[i].ForeColor != W_itemsColor)
                    {
                        changedcolor0 = true;
                    }
                    m_ChannelPowerView.Items[i].ForeColor = W_itemsColor;
                    m_ChannelPowerView.Items[i].SubItems[0].ForeColor = W_itemsColor;
                    m_ChannelPowerView.Items[i].SubItems[1].ForeColor = W_itemsColor;

                    //For Pass/Fail color
                    if (m_ChannelPowerView.Items[i].SubItems[2].ForeColor != MetricsRedColor)
                    {
                        changedcolor2 = true;
                    }
                    // The pass/fail column is always red, so its flag is set only the first time a
                    // row gets this color.
                    m_ChannelPowerView.Items[i].SubItems[2].ForeColor = MetricsRedColor;
                    m_ChannelPowerView.Items[i].SubItems[3].ForeColor = W_itemsColor;

                    // Here selectedIndex is used as a row position, while the color choice above
                    // compares it with the computed channel number.
                    if (i == selectedIndex)
                    {
                        m_ChannelPowerView.Items[selectedIndex].EnsureVisible();
                    }

                    if (changeddata0 || changeddata1 || changeddata2 || changeddata3 ||
                        changedcolor1 || changedcolor3 || changedcolor0 || changedcolor2)
                    {
                        // Redraws just row i instead of the whole list.
                        m_ChannelPowerView.UpdateItem(i);
                    }
                }

            }));
        }

        /// <summary>
        /// A repeated mode returns without work; a new one is stored and layout is resumed and
        /// performed again.
        /// </summary>
        public void SetDisplayMode(DisplayModes mode)
        {
            if (mode != m_displayMode)
            {
                m_displayMode = mode;
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Places the channel list on the left and the label and value pairs in columns on the
        /// right. Name, Size and BackColor are set twice near the end, and the later values win:
        /// the name "ResultMetrics" and a gray background.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ChannelPowerView = new Agilent.SA.Graph.FlickerFreeListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.m_labelChannelNum = new System.Windows.Forms.Label();
            this.m_labelChannelPower = new System.Windows.Forms.Label();
            this.m_labelLimitPower = new System.Windows.Forms.Label();
            this.m_labelTxRefIndex = new System.Windows.Forms.Label();
            this.m_displayTxRefIndex = new System.Windows.Forms.Label();
            this.m_displayTxRefPower = new System.Windows.Forms.Label();
            this.m_labelPos1MHzTxPower = new System.Windows.Forms.Label();
            this.m_displayPos1MHzTxPower = new System.Windows.Forms.Label();
            this.m_displayNeg1MHzLimitTest = new System.Windows.Forms.Label();
            this.m_displayPos1MHzLimitTest = new System.Windows.Forms.Label();
            this.m_labelNeg1MHzTxPower = new System.Windows.Forms.Label();
            this.m_displayNeg1MHzTxPower = new System.Windows.Forms.Label();
            this.m_labelNumOfExceptions = new System.Windows.Forms.Label();
            this.m_displayNumOfExceptions = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_ChannelPowerView
            // 
            this.m_ChannelPowerView.AutoArrange = false;
            this.m_ChannelPowerView.BackColor = System.Drawing.Color.Black;
            this.m_ChannelPowerView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.m_ChannelPowerView.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ChannelPowerView.ForeColor = System.Drawing.Color.White;
            this.m_ChannelPowerView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_ChannelPowerView.LabelWrap = false;
            this.m_ChannelPowerView.Location = new System.Drawing.Point(27, 75);
            this.m_ChannelPowerView.Name = "m_ChannelPowerView";
            this.m_ChannelPowerView.Size = new System.Drawing.Size(405, 172);
            this.m_ChannelPowerView.TabIndex = 0;
            this.m_ChannelPowerView.UseCompatibleStateImageBehavior = false;
            this.m_ChannelPowerView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "channel number";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "channel power";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "pass/fail";
            this.columnHeader3.Width = 50;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "limit power";
            this.columnHeader4.Width = 120;
            // 
            // m_labelChannelNum
            // 
            this.m_labelChannelNum.AutoSize = true;
            this.m_labelChannelNum.BackColor = System.Drawing.Color.Transparent;
            this.m_labelChannelNum.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelChannelNum.ForeColor = System.Drawing.Color.White;
            this.m_labelChannelNum.Location = new System.Drawing.Point(23, 51);
            this.m_labelChannelNum.Name = "m_labelChannelNum";
            this.m_labelChannelNum.Size = new System.Drawing.Size(82, 21);
            this.m_labelChannelNum.TabIndex = 0;
            this.m_labelChannelNum.Text = "Channel";
            // 
            // m_labelChannelPower
            // 
            this.m_labelChannelPower.AutoSize = true;
            this.m_labelChannelPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelChannelPower.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelChannelPower.ForeColor = System.Drawing.Color.White;
            this.m_labelChannelPower.Location = new System.Drawing.Point(156, 48);
            this.m_labelChannelPower.Name = "m_labelChannelPower";
            this.m_labelChannelPower.Size = new System.Drawing.Size(66, 21);
            this.m_labelChannelPower.TabIndex = 0;
            this.m_labelChannelPower.Text = "Power";
            // 
            // m_labelLimitPower
            // 
            this.m_labelLimitPower.AutoSize = true;
            this.m_labelLimitPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLimitPower.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelLimitPower.ForeColor = System.Drawing.Color.White;
            this.m_labelLimitPower.Location = new System.Drawing.Point(291, 48);
            this.m_labelLimitPower.Name = "m_labelLimitPower";
            this.m_labelLimitPower.Size = new System.Drawing.Size(54, 21);
            this.m_labelLimitPower.TabIndex = 0;
            this.m_labelLimitPower.Text = "Limit";
            // 
            // m_labelTxRefIndex
            // 
            this.m_labelTxRefIndex.AutoSize = true;
            this.m_labelTxRefIndex.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTxRefIndex.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelTxRefIndex.ForeColor = System.Drawing.Color.White;
            this.m_labelTxRefIndex.Location = new System.Drawing.Point(459, 51);
            this.m_labelTxRefIndex.Name = "m_labelTxRefIndex";
            this.m_labelTxRefIndex.Size = new System.Drawing.Size(82, 21);
            this.m_labelTxRefIndex.TabIndex = 0;
            this.m_labelTxRefIndex.Text = "Tx Chan";
            // 
            // m_displayTxRefIndex
            // 
            this.m_displayTxRefIndex.AutoSize = true;
            this.m_displayTxRefIndex.BackColor = System.Drawing.Color.Transparent;
            this.m_displayTxRefIndex.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayTxRefIndex.Location = new System.Drawing.Point(640, 51);
            this.m_displayTxRefIndex.Name = "m_displayTxRefIndex";
            this.m_displayTxRefIndex.Size = new System.Drawing.Size(23, 18);
            this.m_displayTxRefIndex.TabIndex = 2;
            this.m_displayTxRefIndex.Text = "---";
            // 
            // m_displayTxRefPower
            // 
            this.m_displayTxRefPower.AutoSize = true;
            this.m_displayTxRefPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayTxRefPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayTxRefPower.Location = new System.Drawing.Point(715, 51);
            this.m_displayTxRefPower.Name = "m_displayTxRefPower";
            this.m_displayTxRefPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayTxRefPower.TabIndex = 2;
            this.m_displayTxRefPower.Text = "---";
            // 
            // m_labelPos1MHzTxPower
            // 
            this.m_labelPos1MHzTxPower.AutoSize = true;
            this.m_labelPos1MHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPos1MHzTxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelPos1MHzTxPower.Location = new System.Drawing.Point(459, 112);
            this.m_labelPos1MHzTxPower.Name = "m_labelPos1MHzTxPower";
            this.m_labelPos1MHzTxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelPos1MHzTxPower.TabIndex = 2;
            this.m_labelPos1MHzTxPower.Text = "Adj Channel Upper";
            // 
            // m_displayPos1MHzTxPower
            // 
            this.m_displayPos1MHzTxPower.AutoSize = true;
            this.m_displayPos1MHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos1MHzTxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos1MHzTxPower.Location = new System.Drawing.Point(715, 115);
            this.m_displayPos1MHzTxPower.Name = "m_displayPos1MHzTxPower";
            this.m_displayPos1MHzTxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayPos1MHzTxPower.TabIndex = 2;
            this.m_displayPos1MHzTxPower.Text = "---";
            // 
            // m_displayNeg1MHzLimitTest
            // 
            this.m_displayNeg1MHzLimitTest.AutoSize = true;
            this.m_displayNeg1MHzLimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg1MHzLimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg1MHzLimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayNeg1MHzLimitTest.Location = new System.Drawing.Point(813, 84);
            this.m_displayNeg1MHzLimitTest.Name = "m_displayNeg1MHzLimitTest";
            this.m_displayNeg1MHzLimitTest.Size = new System.Drawing.Size(34, 18);
            this.m_displayNeg1MHzLimitTest.TabIndex = 2;
            this.m_displayNeg1MHzLimitTest.Text = " ";
            // 
            // m_displayPos1MHzLimitTest
            // 
            this.m_displayPos1MHzLimitTest.AutoSize = true;
            this.m_displayPos1MHzLimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos1MHzLimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos1MHzLimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayPos1MHzLimitTest.Location = new System.Drawing.Point(813, 112);
            this.m_displayPos1MHzLimitTest.Name = "m_displayPos1MHzLimitTest";
            this.m_displayPos1MHzLimitTest.Size = new System.Drawing.Size(36, 18);
            this.m_displayPos1MHzLimitTest.TabIndex = 2;
            this.m_displayPos1MHzLimitTest.Text = " ";
            // 
            // m_labelNeg1MHzTxPower
            // 
            this.m_labelNeg1MHzTxPower.AutoSize = true;
            this.m_labelNeg1MHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNeg1MHzTxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelNeg1MHzTxPower.Location = new System.Drawing.Point(459, 81);
            this.m_labelNeg1MHzTxPower.Name = "m_labelNeg1MHzTxPower";
            this.m_labelNeg1MHzTxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelNeg1MHzTxPower.TabIndex = 2;
            this.m_labelNeg1MHzTxPower.Text = "Adj Channel Lower";
            // 
            // m_displayNeg1MHzTxPower
            // 
            this.m_displayNeg1MHzTxPower.AutoSize = true;
            this.m_displayNeg1MHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg1MHzTxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg1MHzTxPower.Location = new System.Drawing.Point(715, 81);
            this.m_displayNeg1MHzTxPower.Name = "m_displayNeg1MHzTxPower";
            this.m_displayNeg1MHzTxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayNeg1MHzTxPower.TabIndex = 2;
            this.m_displayNeg1MHzTxPower.Text = "---";
            // 
            // m_labelNumOfExceptions
            // 
            this.m_labelNumOfExceptions.AutoSize = true;
            this.m_labelNumOfExceptions.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumOfExceptions.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelNumOfExceptions.ForeColor = System.Drawing.Color.White;
            this.m_labelNumOfExceptions.Location = new System.Drawing.Point(459, 144);
            this.m_labelNumOfExceptions.Name = "m_labelNumOfExceptions";
            this.m_labelNumOfExceptions.Size = new System.Drawing.Size(185, 21);
            this.m_labelNumOfExceptions.TabIndex = 0;
            this.m_labelNumOfExceptions.Text = "Number of Exceptions";
            // 
            // m_displayNumOfExceptions
            // 
            this.m_displayNumOfExceptions.AutoSize = true;
            this.m_displayNumOfExceptions.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNumOfExceptions.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNumOfExceptions.Location = new System.Drawing.Point(715, 144);
            this.m_displayNumOfExceptions.Name = "m_displayNumOfExceptions";
            this.m_displayNumOfExceptions.Size = new System.Drawing.Size(23, 18);
            this.m_displayNumOfExceptions.TabIndex = 2;
            this.m_displayNumOfExceptions.Text = "---";
            // 
            // ResultMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_ChannelPowerView);
            this.Controls.Add(this.m_labelChannelNum);
            this.Controls.Add(this.m_labelChannelPower);
            this.Controls.Add(this.m_labelLimitPower);
            this.Controls.Add(this.m_displayNumOfExceptions);
            this.Controls.Add(this.m_displayPos1MHzTxPower);
            this.Controls.Add(this.m_displayNeg1MHzTxPower);
            this.Controls.Add(this.m_displayTxRefPower);
            this.Controls.Add(this.m_displayTxRefIndex);
            this.Controls.Add(this.m_labelTxRefIndex);
            this.Controls.Add(this.m_labelNeg1MHzTxPower);
            this.Controls.Add(this.m_labelPos1MHzTxPower);
            this.Controls.Add(this.m_displayNeg1MHzLimitTest);
            this.Controls.Add(this.m_displayPos1MHzLimitTest);
            this.Controls.Add(this.m_labelNumOfExceptions);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BackPanelIBS";
            this.Size = new System.Drawing.Size(888, 491);
            this.TabIndex = 4;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.MetricsBackColor = System.Drawing.Color.Gray;
            this.Name = "ResultMetrics";
            this.Size = new System.Drawing.Size(888, 491);
            this.ResumeLayout(false);
            this.PerformLayout();

            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The two layouts SetDisplayMode accepts; Tall is the starting value.
        /// </summary>
        public enum DisplayModes
        {
            Wide,
            Tall
        }
    }

    #endregion
}
