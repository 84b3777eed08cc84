// Stand-in for the host's IMeasurementViewContainer: what other parts see of a measurement's screen.
using Agilent.SA.Application;

namespace Agilent.SA.InstInterfaces {
    public interface IMeasurementViewContainer {
        Agilent.SA.Application.IMeasurement Measurement { get; }
        /// <summary>The panel manager that shows the container's soft panels.</summary>
        Agilent.SA.AppCommon.SoftPanelContainer PanelBase { get; }
        /// <summary>The container's event subscriptions, dropped when the screen closes.</summary>
        Agilent.SA.Application.EventConnectionManager EventConnectionManager { get; }
        /// <summary>Shows the given results view of the screen.</summary>
        void ActiveView(Agilent.SA.Application.Controls.ResultsView view);
    }
}
