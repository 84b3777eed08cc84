// Stand-in for the host's LTE property editor (the VSA LTE settings editor control): the flexible capture import and export panels name it in an alias only.
namespace Agilent.SA.Vsa.LTE.UI.PropertyEditors {
    public class PropertyEditor {
    }
}
