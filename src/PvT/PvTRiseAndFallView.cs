#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;


#endregion

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// This is the PvT rise and fall result view using DualVertHorz view
    /// </summary>
    [DesignerCategory("")]
    public class PvTRiseAndFallView : DualVertHorzResultView
    {

        private System.ComponentModel.Container components = null;

        // Dispose bool to allow us to tell if we have been Disposed.
        private bool m_isDisposed = false;

        PvTMeasurement m_parentMeas;

        private IDataDictionary m_data;

        private PvTViewContainer _viewContainer;
        /// <summary>
        /// Creates an instance of the PvT view.
        /// </summary>
        /// <param name="theMeas">The parent measurement of this view.</param>
        /// <param name="viewContainer">The container holding the result controls.</param>
        public PvTRiseAndFallView(IMeasurement theMeas, PvTViewContainer viewContainer)
        {
            // The container must be stored before InitializeComponent and the result assignments
            // below, because the RiseGraphResult, FallGraphResult and RiseAndFallTextResult
            // properties read through it and would throw on a null container.
            _viewContainer = viewContainer;
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // This is null when the measurement is not a PvTMeasurement, yet the data dictionary
            // is still taken from the IMeasurement itself.
            m_parentMeas = theMeas as PvTMeasurement;
            IDataContainer container = theMeas;
            m_data = container.DataDictionary;

            // Associate the top/bottom and left/right views
            //
            this.LeftResult = RiseGraphResult;
            // These controls belong to the shared container, so this view only places them in its
            // left, right and bottom panes and leaves their disposal to the container.
            this.RightResult = FallGraphResult;
            this.BottomResult = RiseAndFallTextResult;

            // The rise graph starts as the focused pane, so the first Tab moves on from it.
            CurrentWindow = RiseGraphResult;


        }
        /// <summary>
        /// Object instance of PvTRiseGraphControl
        /// </summary>
        public PvTRiseGraphControl RiseGraphResult
        {
            get 
            {
                // Getting and setting pass straight through to the container, so another view
                // sharing it sees the same control.
                return _viewContainer.RiseGraphResult;
            }
            set 
            {
                _viewContainer.RiseGraphResult = value;
            }
        }
        /// <summary>
        /// Object instance of PvTFallGraphControl
        /// </summary>
        public PvTFallGraphControl FallGraphResult
        {
            get
            {
                return _viewContainer.FallGraphResult;
            }
            set
            {
                _viewContainer.FallGraphResult = value;
            }
            
        }
        /// <summary>
        /// Object instance of PvTResultControlBase
        /// </summary>
        public PvTResultControlBase RiseAndFallTextResult
        {
            get
            {
                return _viewContainer.RiseAndFallTextResult;
            }
            set
            {
                _viewContainer.RiseAndFallTextResult = value;
            }
        }




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // only dispose once!
            if (m_isDisposed)
                return;

            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            // The references are cleared on both the disposing and finalizer paths so the view no
            // longer holds the measurement.
            m_parentMeas = null;
            m_data = null;

            base.Dispose( disposing );
            // The flag is set only after base.Dispose, so if the base call throws, a later Dispose
            // runs again.
            m_isDisposed = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PvTRiseAndFallView ) );
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            //
            // _dockingManager
            //
            this._dockingManager.SetEnableDocking( this._leftView, true );
            this._leftView.Location = new System.Drawing.Point(1, 1);
            this._leftView.Size = new System.Drawing.Size(426, 429);
            this._dockingManager.SetEnableDocking( this._rightView, true );
            this._rightView.Location = new System.Drawing.Point(1, 1);
            this._rightView.Size = new System.Drawing.Size(422, 429);
            this._dockingManager.SetEnableDocking( this._bottomView, true );
            this._bottomView.Location = new System.Drawing.Point(1, 1);
            this._bottomView.Size = new System.Drawing.Size(854, 203);
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject( "_dockingManager.DockLayoutStream" )));
            this._dockingManager.SetDockLabel( this._leftView, "_leftView" );
            this._dockingManager.SetDockIcon( this._leftView, -1 );
            this._dockingManager.SetFloatOnly( this._leftView, false );
            this._dockingManager.SetAutoHideOnLoad( this._leftView, false );
            this._dockingManager.SetHiddenOnLoad( this._leftView, false );
            //
            // _dockingManager
            //

            this._dockingManager.SetDockLabel( this._rightView, "_rightView" );
            this._dockingManager.SetDockIcon( this._rightView, -1 );
            this._dockingManager.SetFloatOnly( this._rightView, false );
            this._dockingManager.SetAutoHideOnLoad( this._rightView, false );
            this._dockingManager.SetHiddenOnLoad( this._rightView, false );
            //
            // _dockingManager
            //

            this._dockingManager.SetDockLabel( this._bottomView, "_bottomView" );
            this._dockingManager.SetDockIcon( this._bottomView, -1 );
            this._dockingManager.SetFloatOnly( this._bottomView, false );
            this._dockingManager.SetAutoHideOnLoad( this._bottomView, false );
            this._dockingManager.SetHiddenOnLoad( this._bottomView, false );
            //
            // PvTRiseAndFallView
            //
            this.Name = "PvTRiseAndFallView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        ///  DoNextWindow occurs when user presses [TAB]
        /// </summary>
        protected override void DoNextWindow()
        {
            // Listeners are told only after the base class has moved focus, so CurrentWindow
            // already names the new pane.
            base.DoNextWindow();
            // A local copy keeps an unsubscribe on another thread from nulling the delegate
            // between the check and the call.
            EventHandler windowFocusChanged = WindowFocusChanged;
            if (windowFocusChanged != null)
            {
                windowFocusChanged(this, EventArgs.Empty);
            }
        }

        #region Events

        /// <summary>
        /// Raised when the focused window changes
        /// </summary>
        public event EventHandler WindowFocusChanged;

        #endregion
    }
}
