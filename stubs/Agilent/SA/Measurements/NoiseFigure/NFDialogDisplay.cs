// Stand-in for the engine's display of the noise figure prompts: while connected, it answers the
// helper's questions through the message box adapter and shows the progress of a step in the
// matching window of the factory.
namespace Agilent.SA.Measurements.NoiseFigure {
    public class NFDialogDisplay {
        private readonly NFDialogHelper m_Helper;
        private readonly INfDialogFactory m_Factory;
        private readonly INFMsgBoxAdapter m_MsgBox;
        private readonly INFProgressBarAdapter m_Progress;
        private object[] m_Bars;

        public NFDialogDisplay(NFDialogHelper helper, INfDialogFactory factory, INFMsgBoxAdapter msgBox, INFProgressBarAdapter progress) {
            m_Helper = helper;
            m_Factory = factory;
            m_MsgBox = msgBox;
            m_Progress = progress;
        }

        public void ConnectEvents() {
            m_Helper.Asked += OnAsked;
            m_Helper.Progress += OnProgress;
        }

        public void DisconnectEvents() {
            m_Helper.Asked -= OnAsked;
            m_Helper.Progress -= OnProgress;
        }

        private NFDialogResult OnAsked(NFDialogRequest request) {
            switch (request) {
                case NFDialogRequest.Calibrate: return m_MsgBox.ShowCalMessage();
                case NFDialogRequest.DeleteUserCal: return m_MsgBox.ShowDelUserCalMessage();
                case NFDialogRequest.OptimizePreselector: return m_MsgBox.ShowPreselMessage();
                default: return m_MsgBox.ShowManualCompletedMessage();
            }
        }

        private void OnProgress(NFProgressKind kind, int max) {
            if (m_Bars == null) m_Bars = m_Factory.GetProgressBars();
            m_Progress.SetProgressBar((IProgressBar)m_Bars[(int)kind]);
            if (max > 0) {
                m_Progress.UpdateProgressBarMax(max);
                m_Progress.UpdateProgressBarText();
                m_Progress.ShowProgressBar();
            } else if (max == 0) {
                m_Progress.StepProgressBar();
            } else {
                m_Progress.HideProgressBar();
            }
        }
    }
}
