// Stand-in for the engine's link between a noise figure measurement's steps and its prompts: the
// steps ask through Ask and Progress, the user's cancels are kept in the Cancal... flags, and the
// manual-mode prompt signals when it is shown and closed.
using System;
using System.Threading;

namespace Agilent.SA.Measurements.NoiseFigure {
    public enum NFDialogRequest { Calibrate, DeleteUserCal, OptimizePreselector, ManualCompleted }
    public enum NFProgressKind { ManualMode, Calibration, Preselector }

    public class NFDialogHelper {
        public bool CancalUserCal { get; set; }
        public bool CancalOptPresel { get; set; }
        public bool CancalManualMode { get; set; }
        public ManualResetEvent WaitManualModeMsgLoadEvent { get; } = new ManualResetEvent(false);
        public ManualResetEvent WaitManualModeMsgClosedEvent { get; } = new ManualResetEvent(true);

        /// <summary>Raised when a step asks the user; the handler answers with a result (OK when no one listens).</summary>
        public event Func<NFDialogRequest, NFDialogResult> Asked;
        /// <summary>Raised when a step starts (max &gt; 0), advances (max 0) or ends (max &lt; 0).</summary>
        public event Action<NFProgressKind, int> Progress;

        public NFDialogResult Ask(NFDialogRequest request) {
            var asked = Asked;
            return asked == null ? NFDialogResult.OK : asked(request);
        }

        public void ReportProgress(NFProgressKind kind, int max) {
            Progress?.Invoke(kind, max);
        }
    }
}
