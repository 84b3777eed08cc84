// Stand-in for the host's service of the application's main form, which owns the dialogs the panels open.
namespace Agilent.SA.InstInterfaces {
    public interface IContainerForm {
    }
}
