// Stand-in for the host's VSA result control: a plain WinForms control (a result window of the VSA display).
using System.Windows.Forms;

namespace Agilent.Vsa.Display {
    public class ResultControl : UserControl {
    }
}
