namespace Agilent.SA.Measurements.IbspMeasurement
{
    using Agilent.SA.Graph;
    using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
   
    partial class ResultMetrics
    {
        #region class members

        private FlickerFreeListView m_ChannelPowerView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label m_labelChannelNum;
        private System.Windows.Forms.Label m_labelChannelPower;
        private System.Windows.Forms.Label m_labelLimitPower;
        private System.Windows.Forms.Label m_labelTxRefIndex;
        private System.Windows.Forms.Label m_displayTxRefIndex;
        private System.Windows.Forms.Label m_displayTxRefPower;
        private System.Windows.Forms.Label m_labelNeg500kHzTxPower;
        private System.Windows.Forms.Label m_displayNeg500kHzTxPower;
        private System.Windows.Forms.Label m_displayNeg500kHzLimitTest;
        private System.Windows.Forms.Label m_labelPos500kHzTxPower;
        private System.Windows.Forms.Label m_displayPos500kHzLimitTest;
        private System.Windows.Forms.Label m_displayPos500kHzTxPower;
        private System.Windows.Forms.Label m_labelNumOfExceptions;
        private System.Windows.Forms.Label m_displayNumOfExceptions;
        private System.Windows.Forms.Label m_labelGuardPosition;
        private System.Windows.Forms.Label m_dispalyGuardPosition;
        private System.Windows.Forms.Label m_labelTimeOffset;
        private System.Windows.Forms.Label m_displayTimeOffset;
        private System.Windows.Forms.Label m_labelMeasTime;
        private System.Windows.Forms.Label m_displayMeasTime;
        #endregion class members
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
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
            this.m_labelPos500kHzTxPower = new System.Windows.Forms.Label();
            this.m_displayPos500kHzTxPower = new System.Windows.Forms.Label();
            this.m_displayNeg500kHzLimitTest = new System.Windows.Forms.Label();
            this.m_displayPos500kHzLimitTest = new System.Windows.Forms.Label();
            this.m_labelNeg500kHzTxPower = new System.Windows.Forms.Label();
            this.m_displayNeg500kHzTxPower = new System.Windows.Forms.Label();
            this.m_labelNumOfExceptions = new System.Windows.Forms.Label();
            this.m_displayNumOfExceptions = new System.Windows.Forms.Label();
            this.m_labelGuardPosition = new System.Windows.Forms.Label();
            this.m_dispalyGuardPosition = new System.Windows.Forms.Label();
            this.m_labelTimeOffset = new System.Windows.Forms.Label();
            this.m_displayTimeOffset = new System.Windows.Forms.Label();
            this.m_labelMeasTime = new System.Windows.Forms.Label();
            this.m_displayMeasTime = new System.Windows.Forms.Label();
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
            // m_displayNeg500kHzLimitTest
            // 
            this.m_displayNeg500kHzLimitTest.AutoSize = true;
            this.m_displayNeg500kHzLimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg500kHzLimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg500kHzLimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayNeg500kHzLimitTest.Location = new System.Drawing.Point(813, 84);
            this.m_displayNeg500kHzLimitTest.Name = "m_displayNeg500kHzLimitTest";
            this.m_displayNeg500kHzLimitTest.Size = new System.Drawing.Size(34, 18);
            this.m_displayNeg500kHzLimitTest.TabIndex = 2;
            this.m_displayNeg500kHzLimitTest.Text = " ";
            this.m_displayNeg500kHzLimitTest.Click += new System.EventHandler(this.m_displayNeg500kHzLimitTest_Click);
            // 
            // m_labelNeg500kHzTxPower
            // 
            this.m_labelNeg500kHzTxPower.AutoSize = true;
            this.m_labelNeg500kHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNeg500kHzTxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelNeg500kHzTxPower.Location = new System.Drawing.Point(459, 84);
            this.m_labelNeg500kHzTxPower.Name = "m_labelNeg500kHzTxPower";
            this.m_labelNeg500kHzTxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelNeg500kHzTxPower.TabIndex = 2;
            this.m_labelNeg500kHzTxPower.Text = "Adj Channel Lower";
            this.m_labelNeg500kHzTxPower.Click += new System.EventHandler(this.m_labelNeg500kHzTxPower_Click);
            // 
            // m_displayNeg500kHzTxPower
            // 
            this.m_displayNeg500kHzTxPower.AutoSize = true;
            this.m_displayNeg500kHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayNeg500kHzTxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayNeg500kHzTxPower.Location = new System.Drawing.Point(715, 84);
            this.m_displayNeg500kHzTxPower.Name = "m_displayNeg500kHzTxPower";
            this.m_displayNeg500kHzTxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayNeg500kHzTxPower.TabIndex = 2;
            this.m_displayNeg500kHzTxPower.Text = "---";
            // 
            // m_labelPos500kHzTxPower
            // 
            this.m_labelPos500kHzTxPower.AutoSize = true;
            this.m_labelPos500kHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPos500kHzTxPower.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelPos500kHzTxPower.Location = new System.Drawing.Point(459, 112);
            this.m_labelPos500kHzTxPower.Name = "m_labelPos500kHzTxPower";
            this.m_labelPos500kHzTxPower.Size = new System.Drawing.Size(154, 21);
            this.m_labelPos500kHzTxPower.TabIndex = 2;
            this.m_labelPos500kHzTxPower.Text = "Adj Channel Upper";
            // 
            // m_displayPos500kHzTxPower
            // 
            this.m_displayPos500kHzTxPower.AutoSize = true;
            this.m_displayPos500kHzTxPower.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos500kHzTxPower.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos500kHzTxPower.Location = new System.Drawing.Point(715, 112);
            this.m_displayPos500kHzTxPower.Name = "m_displayPos500kHzTxPower";
            this.m_displayPos500kHzTxPower.Size = new System.Drawing.Size(23, 18);
            this.m_displayPos500kHzTxPower.TabIndex = 2;
            this.m_displayPos500kHzTxPower.Text = "---";
            // 
            // m_displayPos500kHzLimitTest
            // 
            this.m_displayPos500kHzLimitTest.AutoSize = true;
            this.m_displayPos500kHzLimitTest.BackColor = System.Drawing.Color.Transparent;
            this.m_displayPos500kHzLimitTest.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayPos500kHzLimitTest.ForeColor = System.Drawing.Color.Red;
            this.m_displayPos500kHzLimitTest.Location = new System.Drawing.Point(813, 112);
            this.m_displayPos500kHzLimitTest.Name = "m_displayPos500kHzLimitTest";
            this.m_displayPos500kHzLimitTest.Size = new System.Drawing.Size(36, 18);
            this.m_displayPos500kHzLimitTest.TabIndex = 2;
            this.m_displayPos500kHzLimitTest.Text = " ";
            this.m_displayPos500kHzLimitTest.Click += new System.EventHandler(this.m_displayPos500kHzLimitTest_Click);
            // 
            // m_labelNumOfExceptions
            // 
            this.m_labelNumOfExceptions.AutoSize = true;
            this.m_labelNumOfExceptions.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumOfExceptions.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelNumOfExceptions.ForeColor = System.Drawing.Color.White;
            this.m_labelNumOfExceptions.Location = new System.Drawing.Point(459, 140);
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
            this.m_displayNumOfExceptions.Location = new System.Drawing.Point(715, 140);
            this.m_displayNumOfExceptions.Name = "m_displayNumOfExceptions";
            this.m_displayNumOfExceptions.Size = new System.Drawing.Size(23, 18);
            this.m_displayNumOfExceptions.TabIndex = 2;
            this.m_displayNumOfExceptions.Text = "---";
            // 
            // m_labelGuardPosition
            // 
            this.m_labelGuardPosition.AutoSize = true;
            this.m_labelGuardPosition.BackColor = System.Drawing.Color.Transparent;
            this.m_labelGuardPosition.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelGuardPosition.ForeColor = System.Drawing.Color.White;
            this.m_labelGuardPosition.Location = new System.Drawing.Point(459, 168);
            this.m_labelGuardPosition.Name = "m_labelGuardPosition";
            this.m_labelGuardPosition.Size = new System.Drawing.Size(185, 21);
            this.m_labelGuardPosition.TabIndex = 0;
            this.m_labelGuardPosition.Text = "Guard Position";
            this.m_labelGuardPosition.Click += new System.EventHandler(this.m_labelGuardPosition_Click);
            // 
            // m_dispalyGuardPosition
            // 
            this.m_dispalyGuardPosition.AutoSize = true;
            this.m_dispalyGuardPosition.BackColor = System.Drawing.Color.Transparent;
            this.m_dispalyGuardPosition.Font = new System.Drawing.Font("Arial", 12F);
            this.m_dispalyGuardPosition.Location = new System.Drawing.Point(715, 168);
            this.m_dispalyGuardPosition.Name = "m_dispalyGuardPosition";
            this.m_dispalyGuardPosition.Size = new System.Drawing.Size(23, 18);
            this.m_dispalyGuardPosition.TabIndex = 2;
            this.m_dispalyGuardPosition.Text = "---";
            // 
            // m_labelTimeOffset
            // 
            this.m_labelTimeOffset.AutoSize = true;
            this.m_labelTimeOffset.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTimeOffset.Font = new System.Drawing.Font("Arial", 12F);
            this.m_labelTimeOffset.ForeColor = System.Drawing.Color.White;
            this.m_labelTimeOffset.Location = new System.Drawing.Point(459, 196);
            this.m_labelTimeOffset.Name = "m_labelTimeOffset";
            this.m_labelTimeOffset.Size = new System.Drawing.Size(185, 21);
            this.m_labelTimeOffset.TabIndex = 0;
            this.m_labelTimeOffset.Text = "Time Offset";
            this.m_labelTimeOffset.Click += new System.EventHandler(this.m_labelTimeOffset_Click);
            // 
            // m_displayTimeOffset
            // 
            this.m_displayTimeOffset.AutoSize = true;
            this.m_displayTimeOffset.BackColor = System.Drawing.Color.Transparent;
            this.m_displayTimeOffset.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayTimeOffset.Location = new System.Drawing.Point(715, 196);
            this.m_displayTimeOffset.Name = "m_displayTimeOffset";
            this.m_displayTimeOffset.Size = new System.Drawing.Size(23, 18);
            this.m_displayTimeOffset.TabIndex = 2;
            this.m_displayTimeOffset.Text = "---";
            // 
            // m_labelMeasTime
            // 
            this.m_labelMeasTime.AutoSize = true;
            this.m_labelMeasTime.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMeasTime.Font = new System.Drawing.Font("Arial", 13F);
            this.m_labelMeasTime.ForeColor = System.Drawing.Color.White;
            this.m_labelMeasTime.Location = new System.Drawing.Point(459, 224);
            this.m_labelMeasTime.Name = "m_labelMeasTime";
            this.m_labelMeasTime.Size = new System.Drawing.Size(185, 21);
            this.m_labelMeasTime.TabIndex = 0;
            this.m_labelMeasTime.Text = "Meas Time";
            this.m_labelMeasTime.Click += new System.EventHandler(this.m_labelMeasTime_Click);
            // 
            // m_displayMeasTime
            // 
            this.m_displayMeasTime.AutoSize = true;
            this.m_displayMeasTime.BackColor = System.Drawing.Color.Transparent;
            this.m_displayMeasTime.Font = new System.Drawing.Font("Arial", 12F);
            this.m_displayMeasTime.Location = new System.Drawing.Point(715, 224);
            this.m_displayMeasTime.Name = "m_displayMeasTime";
            this.m_displayMeasTime.Size = new System.Drawing.Size(23, 18);
            this.m_displayMeasTime.TabIndex = 2;
            this.m_displayMeasTime.Text = "---";
            // 
            // ResultMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_ChannelPowerView);
            this.Controls.Add(this.m_labelChannelNum);
            this.Controls.Add(this.m_labelChannelPower);
            this.Controls.Add(this.m_labelLimitPower);
            this.Controls.Add(this.m_displayNumOfExceptions);
            this.Controls.Add(this.m_displayPos500kHzTxPower);
            this.Controls.Add(this.m_displayNeg500kHzTxPower);
            this.Controls.Add(this.m_displayTxRefPower);
            this.Controls.Add(this.m_displayTxRefIndex);
            this.Controls.Add(this.m_labelTxRefIndex);
            this.Controls.Add(this.m_labelNeg500kHzTxPower);
            this.Controls.Add(this.m_labelPos500kHzTxPower);
            this.Controls.Add(this.m_displayNeg500kHzLimitTest);
            this.Controls.Add(this.m_displayPos500kHzLimitTest);
            this.Controls.Add(this.m_labelNumOfExceptions);
            this.Controls.Add(this.m_labelGuardPosition);
            this.Controls.Add(this.m_dispalyGuardPosition);
            this.Controls.Add(this.m_labelTimeOffset);
            this.Controls.Add(this.m_displayTimeOffset);
            this.Controls.Add(this.m_labelMeasTime);
            this.Controls.Add(this.m_displayMeasTime);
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

        }

        #endregion Windows Form Designer generated code
    }
}
