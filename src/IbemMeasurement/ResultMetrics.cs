/*
 * Displays channel-power measurement results on a WinForms panel derived from MetricsDisplayBase.
 * A four-column list shows channel number, power, pass/fail and limit for each channel, and
 * separate labels show the reference channel and adjacent-channel values. AddChannelPower queues
 * its work onto the control's UI thread, reuses existing rows and redraws only the rows whose text
 * or color changed. The string setters write values into the display labels, and the literal text
 * "NULL" becomes a dash placeholder. InitializeComponent creates every control at fixed pixel
 * positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// IBS-specific Result Metrics Panel
    /// </summary>
    [DesignerCategory("")]
    public class ResultMetrics : MetricsDisplayBase
    {
        /// <summary>
        /// Used to set the metrics display mode which corresponds to a metrics window size.
        /// </summary>
        public enum DisplayModes
        {
            Wide,
            Tall
        }

        /// <summary>
        /// Placeholder shown when a setter receives "NULL"; it matches the initial text of the
        /// value labels.
        /// </summary>
        private string nullResult = "---";
        /// <summary>
        /// Starts as Tall, so calling SetDisplayMode(Tall) before any other mode changes nothing.
        /// </summary>
        private DisplayModes m_displayMode = DisplayModes.Tall;


        private FlickerFreeListView m_ChannelPowerView;
        /// <summary>
        /// Column order is channel, power, pass/fail, limit, which matches subitem indexes 0 to 3
        /// used by AddChannelPower.
        /// </summary>
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// Fields named m_label hold fixed captions; fields named m_display hold the values written
        /// by the setters below.
        /// </summary>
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
        /// Constructor
        /// </summary>
        public ResultMetrics()
        {
            // InitializeComponent must run first because every other member uses the controls it
            // creates.
            InitializeComponent();
            DoubleBuffered = true;
        }

        /// <summary>
        /// get view
        /// </summary>
        public FlickerFreeListView ChannelPowerView
        {
            // Gives callers direct access to the list, so rows they change are compared against on
            // the next AddChannelPower call.
            get { return m_ChannelPowerView; }
        }

        /// <summary>
        /// Adds the channel power.
        /// </summary>
        /// <param name="cpList">The cp list.</param>
        /// <param name="pfList">The pf list.</param>
        /// <param name="limList">The limit list.</param>
        /// <param name="selectedIndex">Index of the selected.</param>
        /// <param name="cfNum">The cf num.</param>
        public void AddChannelPower(String[] cpList, String[] pfList, String[] limList, int selectedIndex, int cfNum)
        {
            
           
            // The update runs later on the UI thread through SafeBeginInvoke, so this method can
            // return before any row changes.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
             

            {
                String[] sList = new string[cpList.Length];
                String[] pfResult = new string[pfList.Length];
                String[] limResult = new string[limList.Length];

                for (int j = 0; j < cpList.Length; j++)
                {
                    sList[j] = cpList[j];
                    pfResult[j] = pfList[j];
                    limResult[j] = limList[j];
                }


                // With fewer channels than rows, all rows are cleared and rebuilt so no leftover
                // rows remain; otherwise existing rows are reused in place.
                if (cpList.Length <  m_ChannelPowerView.Items.Count)
                {
                    m_ChannelPowerView.Items.Clear();
                    m_ChannelPowerView.Update();
                }

                //add new channel power
                int counterHalf = (int)(Math.Floor((double)cpList.Length / (double)2));
                // Channel numbers are centered on cfNum: counterHalf is floor(n / 2) and row i
                // shows cfNum + i - counterHalf. For n = 5 and cfNum = 100 this gives 98 to 102;
                // for n = 4 it gives 98 to 101. pfList and limList are indexed by the same i, so
                // each needs at least as many entries as cpList.
                for (int i = 0; i < cpList.Length; i++)
                {
                    //workaround to avoid flashes caused by clear and rebuild items
                    bool channelChanged = false; //first column
                    bool  powerChanged = false; //second column
                    bool pfChanged = false; //third column
                    bool limitChanged = false; //4th column
                    bool colorChanged = false;
                    bool pfColorChanged = false;
                    // A new row starts with empty texts, so the comparisons below flag any
                    // nonempty value as changed and the row gets drawn.
                    if (i >= m_ChannelPowerView.Items.Count)
                    {
                        ListViewItem m_metrics = new ListViewItem();
                        m_metrics.SubItems.Add("");
                        m_metrics.SubItems.Add("");
                        m_metrics.SubItems.Add("");
                        m_metrics.SubItems.Add("");
                        m_ChannelPowerView.Items.Add(m_metrics);
                    }

                    // Each column is compared before it is overwritten, so its flag records
                    // whether this call changed it.
                    if(m_ChannelPowerView.Items[i].SubItems[0].Text != (cfNum+i - counterHalf).ToString())
                    {
                        channelChanged = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[0].Text = (cfNum + i - counterHalf).ToString();
                    if (m_ChannelPowerView.Items[i].SubItems[1].Text != cpList[i])
                    {
                        powerChanged = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[1].Text = cpList[i];
                    if (m_ChannelPowerView.Items[i].SubItems[2].Text != pfList[i])
                    {
                        pfChanged = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[2].Text = pfList[i];
                    

                    if (m_ChannelPowerView.Items[i].SubItems[3].Text != limList[i])
                    {
                        limitChanged = true;
                    }
                    m_ChannelPowerView.Items[i].SubItems[3].Text = limList[i];

                    
                    // The highlight compares the channel number shown in the row with
                    // selectedIndex. For example, with cfNum 100, five channels and selectedIndex
                    // 99, row 1 turns yellow and the others use the normal text color.
                    Color displayColor = ((cfNum + i - counterHalf) == selectedIndex) ? MetricsYellowColor : MetricsTextColor;
                    // WinForms ignores subitem colors unless this is false, and the pass/fail
                    // column needs its own color.
                    m_ChannelPowerView.Items[i].UseItemStyleForSubItems = false;
                    if (m_ChannelPowerView.Items[i].ForeColor != displayColor)
                    {
                        colorChanged = true;
                    }
                    m_ChannelPowerView.Items[i].ForeColor = displayColor;
                    m_ChannelPowerView.Items[i].SubItems[0].ForeColor = displayColor;
                    m_ChannelPowerView.Items[i].SubItems[1].ForeColor = displayColor;

                    if (m_ChannelPowerView.Items[i].SubItems[2].ForeColor != MetricsRedColor)
                    {
                        pfColorChanged = true;
                    }
                    // The pass/fail column is always red, whether or not its row is highlighted.
                    m_ChannelPowerView.Items[i].SubItems[2].ForeColor = MetricsRedColor;
                    m_ChannelPowerView.Items[i].SubItems[3].ForeColor = displayColor;


                    // Here the row index itself is compared with selectedIndex to scroll that row
                    // into view.
                    if (i == selectedIndex)
                    {
                        m_ChannelPowerView.Items[selectedIndex].EnsureVisible();
                    }

                    if (channelChanged | powerChanged | pfChanged | limitChanged | colorChanged | pfColorChanged)
                    {
                        //only update the item when something is changed. 
                        m_ChannelPowerView.UpdateItem(i);
                   
                    }
                }
            }
            ));

        }


        /// <summary>
        /// Sets the display mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public void SetDisplayMode(DisplayModes mode)
        {
            // Only a real mode change triggers the layout pass; ResumeLayout(false) followed by
            // PerformLayout lays the panel out once.
            if (mode != m_displayMode)
            {
                m_displayMode = mode;
                ResumeLayout(false);
                PerformLayout();
            }
        }

        private void BackPanelIBS_Paint(object sender, PaintEventArgs e)
        {

        }

        private void m_labelNumOfExceptions_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Write-only; only the exact string "NULL" becomes the placeholder, and any other value,
        /// including an empty string, is shown as given. The setters below follow the same rule.
        /// </summary>
        public string TxRefIndex
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayTxRefIndex.Text = nullResult;
                }
                else
                {
                    m_displayTxRefIndex.Text = value;
                }
            }
        }
        /// <summary>
        /// Shown at x 715 on the same row as the reference channel index.
        /// </summary>
        public string TxRefPower
        {
            set
            {
                
                if (value == "NULL")
                {
                    m_displayTxRefPower.Text = nullResult;
                }
                else
                {
                    m_displayTxRefPower.Text = value;
                }
            }
        }

        /// <summary>
        /// Value for the "Adj Channel Lower" caption row.
        /// </summary>
        public string Neg1MHzTxPower
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNeg1MHzTxPower.Text = nullResult;
                }
                else
                {
                    m_displayNeg1MHzTxPower.Text = value;
                }
            }
        }

        /// <summary>
        /// Value for the "Adj Channel Upper" caption row.
        /// </summary>
        public string Pos1MHzTxPower
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayPos1MHzTxPower.Text = nullResult;
                }
                else
                {
                    m_displayPos1MHzTxPower.Text = value;
                }
            }
        }

        /// <summary>
        /// This red label starts as a single space rather than the dash placeholder, so it looks
        /// blank until a result is set.
        /// </summary>
        public string Pos1MHzLimitTest
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayPos1MHzLimitTest.Text = nullResult;
                }
                else
                {
                    m_displayPos1MHzLimitTest.Text = value;
                }
            }
        }

        /// <summary>
        /// Red result text beside the lower adjacent-channel power, also blank at start.
        /// </summary>
        public string Neg1MHzLimitTest
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNeg1MHzLimitTest.Text = nullResult;
                }
                else
                {
                    m_displayNeg1MHzLimitTest.Text = value;
                }
            }
        }

        /// <summary>
        /// Count shown beside the "Number of Exceptions" caption.
        /// </summary>
        public string NumOfExceptions
        {
            set
            {
                if (value == "NULL")
                {
                    m_displayNumOfExceptions.Text = nullResult;
                }
                else
                {
                    m_displayNumOfExceptions.Text = value;
                }
            }
        }

        private void m_labelNeg1MHzTxPower_Click(object sender, EventArgs e)
        {

        }
        private void m_ChannelPowerView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        private void m_labelChannelPower_Click(object sender, EventArgs e)
        {

        }

        private void m_displayPos1MHzLimitTest_Click(object sender, EventArgs e)
        {

        }


        private void m_displayNeg1MHzLimitTest_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Layout is suspended while the controls are created and resumed once at the end. The list
        /// sits on the left at (27, 75) with no visible column headers. Captions sit at x 459,
        /// values at x 640 or 715, and limit-test results at x 813. The panel fills its parent with
        /// a gray background.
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
            this.m_ChannelPowerView.SelectedIndexChanged += new System.EventHandler(this.m_ChannelPowerView_SelectedIndexChanged);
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
            this.m_labelChannelNum.Text = "Freq(MHz)";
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
            this.m_labelChannelPower.Click += new System.EventHandler(this.m_labelChannelPower_Click);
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
            this.m_displayNeg1MHzLimitTest.Click += new System.EventHandler(this.m_displayNeg1MHzLimitTest_Click);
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
            this.m_displayPos1MHzLimitTest.Click += new System.EventHandler(this.m_displayPos1MHzLimitTest_Click);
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
            this.m_labelNeg1MHzTxPower.Click += new System.EventHandler(this.m_labelNeg1MHzTxPower_Click);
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
            this.m_labelNumOfExceptions.Click += new System.EventHandler(this.m_labelNumOfExceptions_Click);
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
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
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.DoubleBuffered = true;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ForeColor = System.Drawing.Color.White;
            this.Location = new System.Drawing.Point(0, 0);
            this.MetricsBackColor = System.Drawing.Color.Gray;
            this.Name = "ResultMetrics";
            this.Size = new System.Drawing.Size(888, 491);
            this.TabIndex = 4;
            this.ResumeLayout(false);

        }
    }
}
