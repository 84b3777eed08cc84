namespace Agilent.SA.Measurements
{
    partial class SideAnnotationPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Panel NFStatePanel;
        private System.Windows.Forms.Label m_ContextState;
        private System.Windows.Forms.Label m_ENRState;
        private System.Windows.Forms.Label m_NFState;
        private System.Windows.Forms.Label m_ContextStateTitle;
        private System.Windows.Forms.Label m_NFStateTitle;
        private System.Windows.Forms.Label m_ENRStateTitle;
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NFStatePanel = new System.Windows.Forms.Panel();
            this.m_ENRState = new System.Windows.Forms.Label();
            this.m_NFState = new System.Windows.Forms.Label();
            this.m_ContextState = new System.Windows.Forms.Label();
            this.m_ContextStateTitle = new System.Windows.Forms.Label();
            this.m_NFStateTitle = new System.Windows.Forms.Label();
            this.m_ENRStateTitle = new System.Windows.Forms.Label();
            this.NFStatePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NFStatePanel
            // 
            this.NFStatePanel.BackColor = System.Drawing.SystemColors.WindowText;
            this.NFStatePanel.Controls.Add(m_ENRState);
            this.NFStatePanel.Controls.Add(m_NFState);
            this.NFStatePanel.Controls.Add(m_ContextState);
            this.NFStatePanel.ForeColor = System.Drawing.SystemColors.Window;
            this.NFStatePanel.Location = new System.Drawing.Point(63, 2);
            this.NFStatePanel.Name = "NFStatePanel";
            this.NFStatePanel.Size = new System.Drawing.Size(75, 49);
            this.NFStatePanel.TabIndex = 1;
            // 
            // ENRState
            // 
            this.m_ENRState.BackColor = System.Drawing.Color.Transparent;
            this.m_ENRState.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ENRState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ENRState.ForeColor = System.Drawing.Color.Red;
            this.m_ENRState.Location = new System.Drawing.Point(0, 34);
            this.m_ENRState.Name = "m_ENRState";
            this.m_ENRState.Size = new System.Drawing.Size(75, 18);
            this.m_ENRState.TabIndex = 2;
            this.m_ENRState.Text = "ENR";
            this.m_ENRState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // NFState
            // 
            this.m_NFState.BackColor = System.Drawing.Color.Transparent;
            this.m_NFState.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_NFState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_NFState.ForeColor = System.Drawing.Color.Red;
            this.m_NFState.Location = new System.Drawing.Point(0, 16);
            this.m_NFState.Name = "m_NFState";
            this.m_NFState.Size = new System.Drawing.Size(75, 18);
            this.m_NFState.TabIndex = 3;
            this.m_NFState.Text = "UNCAL";
            this.m_NFState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ContextState
            // 
            this.m_ContextState.BackColor = System.Drawing.Color.Transparent;
            this.m_ContextState.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ContextState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContextState.ForeColor = System.Drawing.Color.White;
            this.m_ContextState.Location = new System.Drawing.Point(0, 0);
            this.m_ContextState.Name = "m_ContextState";
            this.m_ContextState.Size = new System.Drawing.Size(75, 16);
            this.m_ContextState.TabIndex = 0;
            this.m_ContextState.Text = "FREQ=RF";
            this.m_ContextState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ContextTitle
            // 
            this.m_ContextStateTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_ContextStateTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.m_ContextStateTitle.Location = new System.Drawing.Point(-2, 2);
            this.m_ContextStateTitle.Name = "m_ContextStateTitle";
            this.m_ContextStateTitle.Size = new System.Drawing.Size(62, 16); 
            this.m_ContextStateTitle.TabIndex = 4;
            this.m_ContextStateTitle.Text = "CONTEXT";
            this.m_ContextStateTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // NFStateTitle
            // 
            this.m_NFStateTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_NFStateTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.m_NFStateTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_NFStateTitle.Location = new System.Drawing.Point(-2, 19);
            this.m_NFStateTitle.Name = "m_NFStateTitle";
            this.m_NFStateTitle.Size = new System.Drawing.Size(62, 17);
            this.m_NFStateTitle.TabIndex = 4;
            this.m_NFStateTitle.Text = "CAL STATE";
            this.m_NFStateTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ENRStateTitle
            // 
            this.m_ENRStateTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_ENRStateTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.m_ENRStateTitle.Location = new System.Drawing.Point(-5, 37);
            this.m_ENRStateTitle.Name = "m_ENRStateTitle";
            this.m_ENRStateTitle.Size = new System.Drawing.Size(65, 14);
            this.m_ENRStateTitle.TabIndex = 5;
            this.m_ENRStateTitle.Text = "ENR STATE";
            this.m_ENRStateTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SideAnnotationPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_ENRStateTitle);
            this.Controls.Add(this.m_NFStateTitle);
            this.Controls.Add(this.NFStatePanel);
            this.Controls.Add(this.m_ContextStateTitle);
            this.Name = "SideAnnotationPanel";
            this.Size = new System.Drawing.Size(140, 51);
            this.NFStatePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region Public Member Properties


        public System.Windows.Forms.Label ENRState
        {
            get { return m_ENRState; }
            set { m_ENRState = value; }
        }


        public System.Windows.Forms.Label ContextState
        {
            get { return m_ContextState; }
            set { m_ContextState = value; }
        }

        public System.Windows.Forms.Label NFState
        {
            get { return m_NFState; }
            set { m_NFState = value; }
        }

        public System.Windows.Forms.Label ENRStateTitle
        {
            get { return m_ENRStateTitle; }
            set { m_ENRStateTitle = value; }
        }

        public System.Windows.Forms.Label ContextTitle
        {
            get { return m_ContextStateTitle; }
            set { m_ContextStateTitle = value; }
        }

        public System.Windows.Forms.Label NFStateTitle
        {
            get { return m_NFStateTitle; }
            set { m_NFStateTitle = value; }
        }
        #endregion

        #region Member Objects

        private System.Drawing.Color m_panelBkColor = System.Drawing.Color.Black;
        private object m_stateLock;

        public object StateLock
        {
            get { return m_stateLock; }
            set { m_stateLock = value; }
        }

        public System.Drawing.Color BackPanelColor
        {
            get { return m_panelBkColor; }
            set { m_panelBkColor = value; }
        }
        #endregion
    }
}
