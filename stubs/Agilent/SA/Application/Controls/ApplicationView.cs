// Stand-in for the host's application view: a UserControl that owns the soft panel manager and shows one measurement view container at a time.
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ApplicationView : UserControl, IApplicationView {
        private readonly SoftPanelContainer _panelBase = new SoftPanelContainer();
        private readonly EventConnectionManager _eventConnectionManager = new EventConnectionManager();
        private MeasurementViewContainer _activeMeasurementView;

        public ApplicationView() {
            Dock = DockStyle.Fill;
            _panelBase.Name = "PanelBase";
        }

        public SoftPanelContainer PanelBase {
            get { return _panelBase; }
        }

        /// <summary>The application the instrument runs now (InstrumentServiceProvider's application container).</summary>
        public IApplication Application {
            get {
                Agilent.SA.InstInterfaces.IApplicationContainer c = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.IApplicationContainer>();
                return c == null ? null : c.CurrentApplication as IApplication;
            }
        }

        /// <summary>The data of the application's current measurement.</summary>
        public IDataDictionary DataDictionary {
            get { return Application == null || Application.CurrentMeasurement == null ? null : Application.CurrentMeasurement.DataDictionary; }
        }

        public ActiveFunctionControl ActiveFunction {
            get { return _panelBase.ActiveFunction; }
        }

        public MeasurementViewContainer ActiveMeasurementView {
            get { return _activeMeasurementView; }
        }

        /// <summary>
        /// Shows a container: the previous one is deactivated, the panel manager takes the
        /// container's dictionary, the container connects its events, starts drawing and is preset
        /// (its default panel opens).
        /// </summary>
        public void ShowMeasurementView(MeasurementViewContainer container) {
            if (_activeMeasurementView != null && _activeMeasurementView != container) {
                _activeMeasurementView.DeactivateContainer();
                Controls.Remove(_activeMeasurementView);
            }
            _activeMeasurementView = container;
            if (container == null)
                return;
            _panelBase.DataDictionary = container.DataDictionary;
            container.Dock = DockStyle.Fill;
            if (!Controls.Contains(container))
                Controls.Add(container);
            _eventConnectionManager.Connect();
            container.ActivateContainer();
            container.DoModePreset();
        }

        /// <summary>Raised when a view asks for the Meas panel (the list of measurements), which the host shows.</summary>
        public event System.EventHandler MeasurePanelRequested;

        public void ShowMeasurePanel() {
            if (MeasurePanelRequested != null)
                MeasurePanelRequested(this, System.EventArgs.Empty);
        }

        /// <summary>The stand-in application has no save screen image guide: never shown.</summary>
        public bool IsSaveScreenImageGuideShown() { return false; }
    }
}
