// Stand-in for the host's IApplicationView: the application window a measurement view lives in, with its soft panels and active function.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application.Controls {
    public interface IApplicationView {
        SoftPanelContainer PanelBase { get; }
        ActiveFunctionControl ActiveFunction { get; }
        /// <summary>The application (mode) now running.</summary>
        IApplication Application { get; }
        /// <summary>The measurement screen now shown.</summary>
        MeasurementViewContainer ActiveMeasurementView { get; }
        /// <summary>Whether the save screen image guide is up (results are not redrawn under it).</summary>
        bool IsSaveScreenImageGuideShown();
    }
}
