#region Using Directives
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
#endregion Using Directives

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	[System.ComponentModel.DesignerCategory("")]
	public class ResultMetrics : MetricsDisplayBase
    {
		public enum DisplayModes 
		{ 
			Wide, 
			Tall 
		}

		DisplayModes m_displayMode = DisplayModes.Tall;
        
        private FlickerFreeListView m_ChannelPowerView;
        
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        
        private Label m_labelChannelNum;
        private Label m_labelChannelPower;
        private Label m_labelLimitPower;
        private Label m_labelTxRefIndex;
        private Label m_displayTxRefIndex;
        private Label m_displayTxRefPower;
        private Label m_labelNeg1TxPower;
        private Label m_displayNeg1TxPower;
        private Label m_displayNeg1LimitTest;
        private Label m_labelPos1TxPower;
        private Label m_displayPos1LimitTest;
        private Label m_displayPos1TxPower;
        private Label m_labelNeg2TxPower;
        private Label m_displayNeg2TxPower;
        private Label m_displayNeg2LimitTest;
        private Label m_labelPos2TxPower;
        private Label m_displayPos2LimitTest;
        private Label m_displayPos2TxPower;
        private Label m_labelNumOfExceptions;
        private Label m_displayNumOfExceptions;

		#region Public Methods

		public ResultMetrics() : base()
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();
			DoubleBuffered = true;
        } // end of Constructor()

        public void AddChannelPower(string[] cpList, string[] pfList,int selectedIndex, int cfNum)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                string[] addCp = new string[cpList.Length];
                string[] addPf = new string[pfList.Length];
                
                // make copies of each list
                for (int i = 0; i < cpList.Length; i++)
                {
                    addCp[i] = cpList[i];
                    addPf[i] = pfList[i];
                }

                // Check to see if the number of subitems is fewer than what is currently displayed
                if (cpList.Length < m_ChannelPowerView.Items.Count)
                {
                    m_ChannelPowerView.Items.Clear();
                    m_ChannelPowerView.Update();
                }

                // midpoint and/or rounding for odd number of channels
                int mid = (int)System.Math.Floor((double)(cpList.Length / 2));

                // Save the car power values
                for (int i = 0; i < cpList.Length; i++)
                {
                    // Create more items if we need them
                    if (i >= m_ChannelPowerView.Items.Count)
                    {
                        ListViewItem item = new ListViewItem();
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                        m_ChannelPowerView.Items.Add(item);
                    }

                    bool bIndexChange = false;
                    bool bPowerChange = false;
                    bool bResultChange = false;
                    bool bForeColorChange = false;
                    bool bResultForeColorChange = false;

                    // Display
                    if (m_ChannelPowerView.Items[i].SubItems[0].Text != (cfNum + i - mid).ToString())
                        bIndexChange = true;
                    m_ChannelPowerView.Items[i].SubItems[0].Text = (cfNum + i - mid).ToString();

                    if (m_ChannelPowerView.Items[i].SubItems[1].Text != addCp[i])
                        bPowerChange = true;
                    m_ChannelPowerView.Items[i].SubItems[1].Text = addCp[i];

                    if (m_ChannelPowerView.Items[i].SubItems[2].Text != addPf[i])
                        bResultChange = true;
                    m_ChannelPowerView.Items[i].SubItems[2].Text = addPf[i];

                    Color color = ((cfNum + i - mid) == selectedIndex) ? MetricsYellowColor : MetricsTextColor;

                    m_ChannelPowerView.Items[i].UseItemStyleForSubItems = false;
                    if (m_ChannelPowerView.Items[i].ForeColor != color)
                        bForeColorChange = true;
                    m_ChannelPowerView.Items[i].ForeColor = color;
                    m_ChannelPowerView.Items[i].SubItems[0].ForeColor = color;
                    m_ChannelPowerView.Items[i].SubItems[1].ForeColor = color;

                    if (m_ChannelPowerView.Items[i].SubItems[2].ForeColor != MetricsRedColor)
                        bResultForeColorChange = true;
                    m_ChannelPowerView.Items[i].SubItems[2].ForeColor = MetricsRedColor;

                    if (i == selectedIndex)
                        m_ChannelPowerView.Items[selectedIndex].EnsureVisible();

                    if (bIndexChange || bPowerChange || bResultChange || bForeColorChange || bResultForeColorChange)
                        m_ChannelPowerView.UpdateItem(i);
                }
            }));
        }

        public string TxRefIndex
        {
            set { m_displayTxRefIndex.Text = value; }
        }

        public string TxRefPower
        {
            set { m_displayTxRefPower.Text = value; }
        }
        
        public string Neg1TxPower
        {
            set { m_displayNeg1TxPower.Text = value; }
        }

        public string Pos1TxPower
        {
            set { m_displayPos1TxPower.Text = value; }
        }

        public string Pos1LimitTest
        {
            set {m_displayPos1LimitTest.Text = value; }
        }

        public string Neg1LimitTest
        {
            set { m_displayNeg1LimitTest.Text = value; }
        }

        public string Neg2TxPower
        {
            set { m_displayNeg2TxPower.Text = value; }
        }

        public string Pos2TxPower
        {
            set { m_displayPos2TxPower.Text = value; }
        }

        public string Pos2LimitTest
        {
            set { m_displayPos2LimitTest.Text = value; }
        }

        public string Neg2LimitTest
        {
            set { m_displayNeg2LimitTest.Text = value; }
        }

        public string NumOfExceptions
        {
            set { m_displayNumOfExceptions.Text = value; }
        }

        public FlickerFreeListView ChannelPowerView
        {
            get { return m_ChannelPowerView; }
        }

		/// <summary>
		/// Method to set the display mode int the metrics panel
		/// </summary>
		public void SetDisplayMode(DisplayModes mode)
		{
			if (mode != m_displayMode)
			{
				m_displayMode = mode;
				ResumeLayout(false);
				PerformLayout();
			}
		}
        #endregion Public Methods

		#region Windows Form Designer code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            m_ChannelPowerView = new FlickerFreeListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_labelChannelNum = new System.Windows.Forms.Label();
            this.m_labelChannelPower = new System.Windows.Forms.Label();
            this.m_labelLimitPower = new System.Windows.Forms.Label();
            this.m_labelTxRefIndex = new System.Windows.Forms.Label();
            this.m_displayTxRefIndex = new System.Windows.Forms.Label();
            this.m_displayTxRefPower = new System.Windows.Forms.Label();
            this.m_labelPos1TxPower = new System.Windows.Forms.Label();
            this.m_displayPos1TxPower= new System.Windows.Forms.Label();
            this.m_displayPos1LimitTest = new System.Windows.Forms.Label();
            this.m_labelNeg1TxPower = new System.Windows.Forms.Label();
            this.m_displayNeg1TxPower = new System.Windows.Forms.Label();
            this.m_displayNeg1LimitTest = new System.Windows.Forms.Label();
            this.m_labelPos2TxPower = new System.Windows.Forms.Label();
            this.m_displayPos2TxPower = new System.Windows.Forms.Label();
            this.m_displayPos2LimitTest = new System.Windows.Forms.Label();
            this.m_labelNeg2TxPower = new System.Windows.Forms.Label();
            this.m_displayNeg2TxPower = new System.Windows.Forms.Label();
            this.m_displayNeg2LimitTest = new System.Windows.Forms.Label();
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
            this.columnHeader3});
            this.m_ChannelPowerView.Font = new System.Drawing.Font("Arial", 14.25F);
            this.m_ChannelPowerView.ForeColor = System.Drawing.Color.White;
            this.m_ChannelPowerView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_ChannelPowerView.LabelWrap = false;
            this.m_ChannelPowerView.Location = new System.Drawing.Point(27, 75);
            this.m_ChannelPowerView.Name = "m_ChannelPowerView";
            this.m_ChannelPowerView.Size = new System.Drawing.Size(350, 172);
            this.m_ChannelPowerView.TabIndex = 0;
            this.m_ChannelPowerView.UseCompatibleStateImageBehavior = false;
            this.m_ChannelPowerView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "channel number";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "channel power";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "pass/fail";
            this.columnHeader3.Width = 80;
            // 
            // m_labelChannelNum
            // 
            this.m_labelChannelNum.AutoSize = true;
            this.m_labelChannelNum.BackColor = System.Drawing.Color.Transparent;
            this.m_labelChannelNum.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.m_labelChannelNum.ForeColor = System.Drawing.Color.White;
            this.m_labelChannelNum.Location = new System.Drawing.Point(23, 51);
            this.m_labelChannelNum.Name = "m_labelChannelNum";
            this.m_labelChannelNum.Size = new System.Drawing.Size(100, 21);
            this.m_labelChannelNum.TabIndex = 0;
            this.m_labelChannelNum.Text = "Channel";
            // 
            // m_labelChannelPower
            // 
            this.m_labelChannelPower.AutoSize = true;
            this.m_labelChannelPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelChannelPower.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.m_labelChannelPower.ForeColor = System.Drawing.Color.White;
            this.m_labelChannelPower.Location = new System.Drawing.Point(160, 48);
            this.m_labelChannelPower.Name = "m_labelChannelPower";
            this.m_labelChannelPower.Size = new System.Drawing.Size(100, 21);
            this.m_labelChannelPower.TabIndex = 0;
            this.m_labelChannelPower.Text = "Power";
            // 
            // m_labelTxRefIndex
            // 
            this.m_labelTxRefIndex.AutoSize = true;
            this.m_labelTxRefIndex.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTxRefIndex.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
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
            // m_labelNeg1TxPower
            // 
            this.m_labelNeg1TxPower.AutoSize = true;
            this.m_labelNeg1TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNeg1TxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelNeg1TxPower.Location = new System.Drawing.Point(459, 84);
            this.m_labelNeg1TxPower.Name = "m_labelNeg1TxPower";
            this.m_labelNeg1TxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelNeg1TxPower.TabIndex = 2;
            this.m_labelNeg1TxPower.Text = "Adj Channel 1 Lower";
            // 
            // m_displayNeg1TxPower
            // 
            this.m_displayNeg1TxPower.AutoSize = true;
            this.m_displayNeg1TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg1TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg1TxPower.Location = new System.Drawing.Point(715, 84);
            this.m_displayNeg1TxPower.Name = "m_displayNeg1TxPower";
            this.m_displayNeg1TxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayNeg1TxPower.TabIndex = 2;
            this.m_displayNeg1TxPower.Text = "---";
            // 
            // m_displayNeg1LimitTest
            // 
            this.m_displayNeg1LimitTest.AutoSize = true;
            this.m_displayNeg1LimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg1LimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg1LimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayNeg1LimitTest.Location = new System.Drawing.Point(813, 84);
            this.m_displayNeg1LimitTest.Name = "m_displayNeg1LimitTest";
            this.m_displayNeg1LimitTest.Size = new System.Drawing.Size(34, 18);
            this.m_displayNeg1LimitTest.TabIndex = 2;
            this.m_displayNeg1LimitTest.Text = " ";
            // 
            // m_labelPos1TxPower
            // 
            this.m_labelPos1TxPower.AutoSize = true;
            this.m_labelPos1TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPos1TxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelPos1TxPower.Location = new System.Drawing.Point(459, 112);
            this.m_labelPos1TxPower.Name = "m_labelPos1TxPower";
            this.m_labelPos1TxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelPos1TxPower.TabIndex = 2;
            this.m_labelPos1TxPower.Text = "Adj Channel 1 Upper";
            // 
            // m_displayPos1TxPower
            // 
            this.m_displayPos1TxPower.AutoSize = true;
            this.m_displayPos1TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos1TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos1TxPower.Location = new System.Drawing.Point(715, 112);
            this.m_displayPos1TxPower.Name = "m_displayPos1TxPower";
            this.m_displayPos1TxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayPos1TxPower.TabIndex = 2;
            this.m_displayPos1TxPower.Text = "---";
            // 
            // m_displayPos1LimitTest
            // 
            this.m_displayPos1LimitTest.AutoSize = true;
            this.m_displayPos1LimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos1LimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos1LimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayPos1LimitTest.Location = new System.Drawing.Point(813, 112);
            this.m_displayPos1LimitTest.Name = "m_displayPos1LimitTest";
            this.m_displayPos1LimitTest.Size = new System.Drawing.Size(36, 18);
            this.m_displayPos1LimitTest.TabIndex = 2;
            this.m_displayPos1LimitTest.Text = " ";
            // 
            // m_labelNeg2TxPower
            // 
            this.m_labelNeg2TxPower.AutoSize = true;
            this.m_labelNeg2TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNeg2TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelNeg2TxPower.Location = new System.Drawing.Point(459, 140);
            this.m_labelNeg2TxPower.Name = "m_labelNeg2TxPower";
            this.m_labelNeg2TxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelNeg2TxPower.TabIndex = 2;
            this.m_labelNeg2TxPower.Text = "Adj Channel 2 Lower";
            // 
            // m_displayNeg2TxPower
            // 
            this.m_displayNeg2TxPower.AutoSize = true;
            this.m_displayNeg2TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg2TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg2TxPower.Location = new System.Drawing.Point(715, 140);
            this.m_displayNeg2TxPower.Name = "m_displayNeg2TxPower";
            this.m_displayNeg2TxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayNeg2TxPower.TabIndex = 2;
            this.m_displayNeg2TxPower.Text = "---";
            // 
            // m_displayNeg2LimitTest
            // 
            this.m_displayNeg2LimitTest.AutoSize = true;
            this.m_displayNeg2LimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg2LimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg2LimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayNeg2LimitTest.Location = new System.Drawing.Point(813, 140);
            this.m_displayNeg2LimitTest.Name = "m_displayNeg2LimitTest";
            this.m_displayNeg2LimitTest.Size = new System.Drawing.Size(34, 18);
            this.m_displayNeg2LimitTest.TabIndex = 2;
            this.m_displayNeg2LimitTest.Text = " ";
            // 
            // m_labelPos2TxPower
            // 
            this.m_labelPos2TxPower.AutoSize = true;
            this.m_labelPos2TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPos2TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelPos2TxPower.Location = new System.Drawing.Point(459, 168);
            this.m_labelPos2TxPower.Name = "m_labelPos2TxPower";
            this.m_labelPos2TxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelPos2TxPower.TabIndex = 2;
            this.m_labelPos2TxPower.Text = "Adj Channel 2 Upper";
            // 
            // m_displayPos2TxPower
            // 
            this.m_displayPos2TxPower.AutoSize = true;
            this.m_displayPos2TxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos2TxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos2TxPower.Location = new System.Drawing.Point(715, 168);
            this.m_displayPos2TxPower.Name = "m_displayPos2TxPower";
            this.m_displayPos2TxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayPos2TxPower.TabIndex = 2;
            this.m_displayPos2TxPower.Text = "---";
            // 
            // m_displayPos2LimitTest
            // 
            this.m_displayPos2LimitTest.AutoSize = true;
            this.m_displayPos2LimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos2LimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos2LimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayPos2LimitTest.Location = new System.Drawing.Point(813, 168);
            this.m_displayPos2LimitTest.Name = "m_displayPos2LimitTest";
            this.m_displayPos2LimitTest.Size = new System.Drawing.Size(36, 18);
            this.m_displayPos2LimitTest.TabIndex = 2;
            this.m_displayPos2LimitTest.Text = " ";
            // 
            // m_labelNumOfExceptions
            // 
            this.m_labelNumOfExceptions.AutoSize = true;
            this.m_labelNumOfExceptions.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumOfExceptions.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelNumOfExceptions.ForeColor = System.Drawing.Color.White;
            this.m_labelNumOfExceptions.Location = new System.Drawing.Point(459, 196);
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
            this.m_displayNumOfExceptions.Location = new System.Drawing.Point(715, 196);
            this.m_displayNumOfExceptions.Name = "m_displayNumOfExceptions";
            this.m_displayNumOfExceptions.Size = new System.Drawing.Size(23, 18);
            this.m_displayNumOfExceptions.TabIndex = 2;
            this.m_displayNumOfExceptions.Text = "---";
            //
            //BackPanelIBS
            //
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_ChannelPowerView);
            this.Controls.Add(this.m_labelChannelNum);
            this.Controls.Add(this.m_labelChannelPower);
            this.Controls.Add(this.m_labelLimitPower);
            this.Controls.Add(this.m_labelTxRefIndex);
            this.Controls.Add(this.m_displayTxRefPower);
            this.Controls.Add(this.m_displayTxRefIndex);
            this.Controls.Add(this.m_labelNeg1TxPower);
            this.Controls.Add(this.m_displayNeg1TxPower);
            this.Controls.Add(this.m_displayNeg1LimitTest);
            this.Controls.Add(this.m_labelPos1TxPower);
            this.Controls.Add(this.m_displayPos1TxPower);
            this.Controls.Add(this.m_displayPos1LimitTest);
            this.Controls.Add(this.m_labelNeg2TxPower);
            this.Controls.Add(this.m_displayNeg2TxPower);
            this.Controls.Add(this.m_displayNeg2LimitTest);
            this.Controls.Add(this.m_labelPos2TxPower);
            this.Controls.Add(this.m_displayPos2TxPower);
            this.Controls.Add(this.m_displayPos2LimitTest);
            this.Controls.Add(this.m_labelNumOfExceptions);
            this.Controls.Add(this.m_displayNumOfExceptions);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BackPanelIBS";
            this.Size = new System.Drawing.Size(888, 491);
            this.TabIndex = 4;
            //Parent
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.MetricsBackColor = System.Drawing.Color.Gray;
            this.Name = "ResultMetrics";
            this.Size = new System.Drawing.Size(888, 491);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
