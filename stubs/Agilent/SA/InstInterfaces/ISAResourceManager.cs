// Stand-in for the host's named message catalog: GetMessage turns a "Group.Key" message key into its text.
namespace Agilent.SA.InstInterfaces {
    public interface ISAResourceManager {
        string GetMessage(string key);
    }
}
