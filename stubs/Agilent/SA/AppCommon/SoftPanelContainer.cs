// Stand-in for the host's soft panel manager (panels group owns it; this is the views group's placeholder until that branch merges).
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftPanelContainer : UserControl {
        private readonly ActiveFunctionControl _activeFunction = new ActiveFunctionControl();

        public IDataDictionary DataDictionary { get; set; }

        public ActiveFunctionControl ActiveFunction {
            get { return _activeFunction; }
        }

        public void SetContext(SoftPanelActivationInfo info) {
        }

        public void Previous() {
        }
    }
}
