// Stand-in for the host's ISummaryViewToggle: a view container whose summary table pages through the summary view settings keys.
using System;

namespace Agilent.SA.Measurements.Interfaces {
    public interface ISummaryViewToggle {
        void OnSummaryViewSettingsButtonClicked(object sender, EventArgs e);
    }
}
