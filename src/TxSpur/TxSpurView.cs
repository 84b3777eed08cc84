/*
 * Hosts a two-pane result view named "GMSK Tx Band Spur", with the spectrum result on top and the
 * text result below, both built over one data dictionary. Its result-control properties read and
 * write through the supplied view container. As a result, AssignResultControls replaces the
 * container's own spectrum and text controls with the new ones.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using System.Resources;

namespace Agilent.SA.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class TxSpurView : DualHorzResultView
    {

        #region Private members
        private System.ComponentModel.IContainer components;
        private IDataDictionary m_data;
        private TxSpurViewContainer _viewContainer;
        #endregion //Private members


        public TxSpurView(IDataDictionary data, TxSpurViewContainer viewContainer)
        {
            // This is stored before AssignResultControls runs, because the properties it assigns
            // write through this container.
            _viewContainer = viewContainer;
            InitializeComponent();
            m_data = data;
            AssignResultControls();
            ViewName = "GMSK Tx Band Spur";
        }


        public TxSpurSpectrumResultControl SpectrumResultControl
        {
            get { return _viewContainer.SpectrumResultControl; }
            set { _viewContainer.SpectrumResultControl = value; }
        }

        public TxSpurTextResultControl TextResultControl
        {
            get { return _viewContainer.TextResultControl; }
            set { _viewContainer.TextResultControl = value; }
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

        /// <summary>
        /// Each call creates two new controls over m_data and hands them to the container,
        /// replacing whatever it held.
        /// </summary>
        private void AssignResultControls()
        {
            SpectrumResultControl = new TxSpurSpectrumResultControl(m_data);
            TextResultControl = new TxSpurTextResultControl(m_data);

            TopResult = SpectrumResultControl;
            BottomResult = TextResultControl;
            // The spectrum pane is also made the current window, so it starts as the active
            // result.
            CurrentWindow = SpectrumResultControl;
        }

        #region Designer created code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TxSpurView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // TxSpurView
            // 
            this.Name = "TxSpurView";
            this.Size = new System.Drawing.Size(680, 392);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion
    }
}
