/*
 * Drives a progress window from code that may run off the UI thread. Each change is posted to the
 * thread of the window's Owner through ControlsHelper.SafeBeginInvoke, and the caller does not
 * wait for it. SetProgressBar must be called before the other parameterless methods. The object
 * given must be both an IProgressBar and a Form, because every method casts it to Form to reach
 * its Owner.
 */
namespace Agilent.SA.Measurements.NoiseFigure {
    using Agilent.SA.Utils;
    using System.Windows.Forms;
    public class NFProgressBarWfmAdapter : INFProgressBarAdapter {

        /// <summary>
        /// Null until SetProgressBar is called. Every other member except the overload that takes a
        /// progress bar dereferences it.
        /// </summary>
        private IProgressBar m_ProgressBar;

        public void SetProgressBar (IProgressBar progressBar) {
            m_ProgressBar = progressBar;
        }

        public void UpdateProgressBarMax (int max) {
            ControlsHelper.SafeBeginInvoke(((Form)m_ProgressBar).Owner, delegate()
            {
                m_ProgressBar.SetProgressMax(max);
            });
        }

        public void ShowProgressBar () {
            ControlsHelper.SafeBeginInvoke(((Form)m_ProgressBar).Owner, delegate()
            {
                ((Form)m_ProgressBar).Visible = true;
            });
        }

        public void HideProgressBar () {
            HideProgressBar(m_ProgressBar);
        }

        public void StepProgressBar () {
            ControlsHelper.SafeBeginInvoke(((Form)m_ProgressBar).Owner, delegate()
            {
                m_ProgressBar.AdvanceProgressBar();
            });
        }

        /// <summary>
        /// Acts on whatever progress bar is passed in, not only the stored one, and uses that bar's
        /// own Owner for the thread switch.
        /// </summary>
        public void HideProgressBar (IProgressBar progressBar) {
            ControlsHelper.SafeBeginInvoke(((Form)progressBar).Owner, delegate()
            {
                ((Form)progressBar).Visible = false;
                // Runs in the same queued callback as the hide, so the reset always happens after
                // the window is made invisible.
                progressBar.ResetProgressBar();
            });
        }

        public void UpdateProgressBarText() {
            ControlsHelper.SafeBeginInvoke(((Form)m_ProgressBar).Owner, delegate()
            {
                m_ProgressBar.UpdateText();
            });
        }
    }
}
