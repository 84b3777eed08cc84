/*
 * Shows measurement results in a two-pane view, with the measurement's result control on top and a
 * signal list table below, built from the measurement's data dictionary and signal list handler.
 * The constructor stores the measurement and its data before InitializeComponent because both
 * controls are built from them. The top control is then added as a window and made current.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Apd
{
    [DesignerCategory("")]
    public class ApdResultView : DualHorzResultView
    {
        private IDataDictionary m_data;
        private Container components = null;
        private ApdResultControl m_apdResultControl;
        private SignalListTableControl m_signalListResultContol;
        private ApdMeasurement m_apdMeas;

        public ApdResultView(Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Application.ApplicationBase app)
        {
            // Throws InvalidCastException unless theMeas is an ApdMeasurement.
            m_apdMeas = (ApdMeasurement)theMeas;
            m_data = m_apdMeas.DataDictionary;

            this.InitializeComponent();
           
            this.AddWindow(m_apdResultControl);
            this.CurrentWindow = m_apdResultControl;        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            //
            // m_apdResultControl
            // 
            this.m_apdResultControl = new ApdResultControl(this.m_apdMeas);
            m_signalListResultContol = new SignalListTableControl(this.m_data, this.m_apdMeas.SignalListDataHandler);
            // 
            // ApdResultView
            // 
            this.Name = "ApdResultView";
            this.Size = new System.Drawing.Size(680, 392);
            this.TopResult = m_apdResultControl;
            this.BottomResult = m_signalListResultContol;
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #region Public Methods and Properties

        public ApdResultControl ApdResultControl
        {
            get { return m_apdResultControl; }
        }

        public SignalListTableControl SignalListResultContol
        {
            get { return m_signalListResultContol; }
        }

        /// <summary>
        /// Puts back the same two panes that InitializeComponent assigned.
        /// </summary>
        public void SetupView()
        {
            
            this.TopResult = m_apdResultControl;
            this.BottomResult = m_signalListResultContol;
        }

        //We need to make sure we return the memory to avoid some issues with the data managers
        public void ReleaseResources()
        {
            // Only the top graph's traces are released; the signal list table is left untouched.
            m_apdResultControl.ApdGraph.Traces.ReleaseResources();
        }


        #endregion
    }
}
