// Stand-in for the host's PanelInfoCreatedEventArgs: the panel info the panel manager has just made.
using System;

namespace Agilent.SA.Application {
    public class PanelInfoCreatedEventArgs : EventArgs {
        public PanelInfoCreatedEventArgs(SoftPanelInfo info) {
            SoftPanelInfo = info;
        }

        public SoftPanelInfo SoftPanelInfo { get; private set; }
    }
}
