/*
 * Hosts a single EscOSCalcControl as its current window and passes SetupView on to the control's
 * SetupResult, which shows the default open picture. The data dictionary is given to the control,
 * which reads its calc-active flags from it.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.GPSA;


namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Summary description for EscOSCalcView.
    /// </summary>
    [DesignerCategory("")]
    public class EscOSCalcView : ResultsView, IGpsaResultsView, ICommonResultsView
    {
        private IDataDictionary m_data;
        private EscOSCalcControl escOSCalcControl;

        public EscOSCalcView(IDataDictionary data)
        {
            // Must be assigned before InitializeComponent, which passes m_data to the
            // EscOSCalcControl constructor.
            m_data = data;
            InitializeComponent();
            // Registers the control with the view's window set and makes it the one shown.
            AddWindow(escOSCalcControl);
            CurrentWindow = escOSCalcControl;
        }

        public EscOSCalcView()
        {
            // Here m_data is null when the control is created, and the control is not registered
            // as a window.
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.escOSCalcControl = new EscOSCalcControl(m_data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // DockingManager
            // 
            this._dockingManager.AutoHideTabHeight = 0;
            this._dockingManager.DockLayoutStream = null;
            this._dockingManager.EnableContextMenu = false;
            // 
            // DUTSetupForm
            // 
            this.escOSCalcControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.escOSCalcControl.Caption = "";
            this.escOSCalcControl.DefaultGraph = null;
            this.escOSCalcControl.DefaultMetrics = null;
            this.escOSCalcControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.escOSCalcControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.escOSCalcControl.Location = new System.Drawing.Point(1, 8);
            this.escOSCalcControl.Name = "DutSetupForm";
            this.escOSCalcControl.ResultName = "DUTSetupForm";
            this.escOSCalcControl.Size = new System.Drawing.Size(878, 568);
            this.escOSCalcControl.TabIndex = 0;
            this.escOSCalcControl.TabStop = false;
            // 
            // EscOSCalcView
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.escOSCalcControl);
            this.Name = "EscOSCalcView";
            this.Size = new System.Drawing.Size(880, 584);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
            
        }
        #endregion

        /// <summary>
        /// Draw results.
        /// </summary>
        public void DrawResults()
        {
        }

        /// <summary>
        /// Add data display.
        /// </summary>
        public void AddDataDisplay()
        {
        }

        /// <summary>
        /// Setup view.
        /// </summary>
        public void SetupView()
        {
            // Forwards setup so the control shows its default open picture.
            this.escOSCalcControl.SetupResult();
        }

    }
}
