// Stand-in for the host's service that hands out the named message catalogs (BaseInstrument, EMIReceiver, ...).
namespace Agilent.SA.InstInterfaces {
    public interface ISAResourceManagerFactory {
        ISAResourceManager GetResourceManager(string name);
    }
}
