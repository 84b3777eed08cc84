// Stand-in for the host VSA library's transform control: a plain WinForms control.
namespace Agilent.SA.UI.VSA.Common {
    public class TransFormControl : System.Windows.Forms.UserControl {
    }
}
