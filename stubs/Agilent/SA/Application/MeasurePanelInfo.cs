// Stand-in for the application's Meas panel base: a panel over the measurement's dictionary whose keys a measurement's own Meas panel adds.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class MeasurePanelInfo : SoftPanelInfo {
        protected readonly IApplication m_application;

        public MeasurePanelInfo(IDataDictionary data, IApplication app) : base(data, data, app) {
            m_application = app;
            Title = "Meas";
        }

        /// <summary>Adds the panel's keys; the derived Meas panel adds the measurement's choices.</summary>
        protected virtual void AddKeys() {
        }
    }
}
