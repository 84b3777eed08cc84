// Stand-in for the third-party docking library's DockingManager: the shared docking manager stand-in (see Agilent.SA.Application.Controls.DockingManager) under its own name.
using System.ComponentModel;

namespace Syncfusion.Windows.Forms.Tools {
    public class DockingManager : Agilent.SA.Application.Controls.DockingManager {
        public DockingManager() {
        }

        public DockingManager(IContainer container) {
            if (container != null) container.Add(this);
        }
    }
}
