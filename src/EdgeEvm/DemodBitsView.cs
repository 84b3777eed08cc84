using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.EdgeEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class DemodBitsView : ResultsView
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        private EdgeEvmMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private EdgeEvmViewContainer _viewContainer;
        private DemodBitsTableAndMetrics m_demodBitsTableAndMetrics;

        /// <summary>
        /// <para>The minimum constructor used only so the designer has something to call.
        ///       Since designers call this constructor (internally), it must be public.
        ///      </para>
        /// </summary>
        public DemodBitsView()
        {
            // Here _viewContainer is still null, so DemodBitsTableAndMetrics is held in this view's own field.
            InitializeComponent();
        }

        public DemodBitsView(IMeasurement theMeas, EdgeEvmViewContainer viewContainer)
        {
            // The container must be stored before InitializeComponent, because that method assigns
            // DemodBitsTableAndMetrics, whose setter writes through _viewContainer.
            _viewContainer = viewContainer;
            InitializeComponent();

            // Only an EdgeEvmMeasurement is accepted; any other IMeasurement makes this cast throw
            // InvalidCastException.
            m_parentMeas = (EdgeEvmMeasurement)theMeas;
            IDataContainer dataCont = (IDataContainer)m_parentMeas;
            m_data = dataCont.DataDictionary;

            // We must add each window here for the window to do anything at all except default to "Off" in ResultsCollection
            // See ResultCollection's constructor.
            base.AddWindow(DemodBitsTableAndMetrics);
        }

        /// <summary>
        /// The control is held by the shared EdgeEvmViewContainer rather than by this view, when
        /// _viewContainer is set; otherwise it is held by this view.
        /// </summary>
        public DemodBitsTableAndMetrics DemodBitsTableAndMetrics
        {
            get { return _viewContainer != null ? _viewContainer.DemodBitsTableAndMetrics : m_demodBitsTableAndMetrics; }
            set { if (_viewContainer != null) _viewContainer.DemodBitsTableAndMetrics = value; else m_demodBitsTableAndMetrics = value; }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the DemodBitsView and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is never assigned in this class and stays null unless designer code
                // adds to it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DemodBitsView));
            this.DemodBitsTableAndMetrics = new Agilent.SA.Measurements.EdgeEvm.DemodBitsTableAndMetrics();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // m_demodBitsTableAndMetrics
            // 
            this.DemodBitsTableAndMetrics.Caption = "";
            this.DemodBitsTableAndMetrics.DefaultGraph = null;
            this.DemodBitsTableAndMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            this.DemodBitsTableAndMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DemodBitsTableAndMetrics.Location = new System.Drawing.Point(0, 0);
            this.DemodBitsTableAndMetrics.Name = "m_demodBitsTableAndMetrics";
            this.DemodBitsTableAndMetrics.ResultName = "DemodBitsTableAndMetrics";
            this.DemodBitsTableAndMetrics.Size = new System.Drawing.Size(840, 608);
            this.DemodBitsTableAndMetrics.TabIndex = 0;
            // 
            // DemodBitsView
            // 
            this.Controls.Add(this.DemodBitsTableAndMetrics);
            this.Name = "DemodBitsView";
            this.Size = new System.Drawing.Size(840, 608);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
