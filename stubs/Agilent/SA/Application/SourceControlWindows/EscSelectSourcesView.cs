// Stand-in for the host's external source select view: a results view showing one EscSelectSourcesControl.
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.SourceControlWindows {
    [System.ComponentModel.DesignerCategory("")]
    public class EscSelectSourcesView : ResultsView {
        private readonly EscSelectSourcesControl _control;

        public EscSelectSourcesView(IDataDictionary data) {
            _control = new EscSelectSourcesControl(data);
            _control.Name = "EscSelectSourcesControl";
        }

        public virtual void AddDataDisplay() {
            AddWindow(_control);
        }

        public virtual void SetupView() {
            _control.UpdateSourceListForm();
            _control.SourceOrderSlct_ValueChanged(this, System.EventArgs.Empty);
        }
    }
}
