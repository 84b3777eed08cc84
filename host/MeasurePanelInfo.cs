using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace MeasHost {
    /// <summary>
    /// The application's Meas panel, which a view asks for through ApplicationView.ShowMeasurePanel:
    /// one key a measurement the start can open; a press shows that measurement.
    /// </summary>
    public class MeasurePanelInfo : SoftPanelInfo {
        public MeasurePanelInfo(Session session) {
            Name = "MeasurePanel";
            Title = "Meas";
            foreach (string container in Session.ContainerNames()) {
                IImmediateActionSoftKeyInfo key = AddImmediateActionKey(ImmediateActionStyle.Default, container);
                key.Click += (s, e) => session.Open(container);
            }
        }
    }
}
