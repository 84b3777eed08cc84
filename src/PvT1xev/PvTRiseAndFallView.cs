/*
 * Arranges three result controls for a PvT measurement in a split view, with each split at half
 * the space: a rise graph on the left, a fall graph on the right and a numeric result panel along
 * the bottom. The view owns these controls and passes UpdateResults and UpdateMarkers calls on to
 * them. It raises WindowFocusChanged after the base class moves focus to the next window. A
 * disposed flag makes Dispose run only once and makes UpdateResults throw afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// Summary description for PvTRiseAndFallView.
    /// </summary>
    [DesignerCategory("")]
    public class PvTRiseAndFallView : DualVertHorzResultView
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set at the end of Dispose, and checked by Dispose, ReleaseResources and UpdateResults.
        /// </summary>
        private bool m_isDisposed;

        private PvTRiseGraphControl m_RiseGraphResult;
        private PvTFallGraphControl m_FallGraphResult;
        private PvTNumericResultControl m_RiseAndFallTextResult;

        /// <summary>
        /// This is null when the measurement passed in is not a PvTMeasurement, because it is
        /// obtained with an "as" cast.
        /// </summary>
        private PvTMeasurement m_parentMeas;

        // event triggered when the focus changes
        public event EventHandler WindowFocusChanged;

        public PvTRiseAndFallView(IMeasurement theMeas)
        {
            // Runs first so that the half-and-half proportions and the components container exist
            // before the result controls are assigned.
            InitializeComponent();

            m_parentMeas = (theMeas as PvTMeasurement);

            m_RiseGraphResult = new PvTRiseGraphControl(theMeas);
            m_FallGraphResult = new PvTFallGraphControl(theMeas);
            // The numeric control takes the base view's EventConnectionManager, and it receives
            // the measurement afterwards through Initialize.
            m_RiseAndFallTextResult = new PvTNumericResultControl(EventConnectionManager);
            m_RiseAndFallTextResult.Initialize(m_parentMeas);

            LeftResult = m_RiseGraphResult;
            RightResult = m_FallGraphResult;
            BottomResult = m_RiseAndFallTextResult;

            // The rise graph starts with the focus.
            CurrentWindow = m_RiseGraphResult;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops a second Dispose call from calling Dispose on the child fields, which are null
            // by then.
            if (m_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // these things must contain only disposable things which
                // need cleanup.
                m_RiseGraphResult.Dispose();
                m_FallGraphResult.Dispose();
                m_RiseAndFallTextResult.Dispose();

            }

            // Cleared even when disposing is false, so the view keeps no references to the
            // controls or the measurement afterwards.
            m_RiseGraphResult = null;
            m_FallGraphResult = null;
            m_RiseAndFallTextResult = null;

            m_parentMeas = null;
            base.Dispose(disposing);

            m_isDisposed = true;
        }

        public void ReleaseResources()
        {
            if( m_isDisposed )
            {
                return;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            base.XProportion = Agilent.SA.Application.Controls.DualVertHorzResultView.WindowXProportion.HALF;
            this.components = new System.ComponentModel.Container();
            this.YProportion = Agilent.SA.Application.Controls.DualVertHorzResultView.WindowYProportion.HALF;
        }
        #endregion

        /* ------------------------------------------------------------------- */
        protected override void DoNextWindow()
        {
            // The base call runs first, so handlers see the window that now has the focus.
            base.DoNextWindow();

            // triggers event so mainview can activate the right
            // markers and results
            if (WindowFocusChanged != null)
            {
                WindowFocusChanged(this, System.EventArgs.Empty);
            }
        }

        /* ------------------------------------------------------------------- */
        public void UpdateResults()
        {
            if( m_isDisposed )
            {
                // Thrown because the child controls have been set to null by Dispose.
                throw new ObjectDisposedException("PvTRiseAndFallView");
            }

            m_RiseGraphResult.UpdateResults();
            m_FallGraphResult.UpdateResults();
            m_RiseAndFallTextResult.UpdateResults();
        }

        public void UpdateMarkers()
        {
            // Only the two graphs take markers, and the numeric panel is not touched here.
            m_RiseGraphResult.UpdateMarkers();
            m_FallGraphResult.UpdateMarkers();
        }
    }
}
