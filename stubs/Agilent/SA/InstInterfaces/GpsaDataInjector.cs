// Stand-in for the host's data injector (external data written into trace 1): nothing is injected here, so trace 1 takes every trace type.
namespace Agilent.SA.InstInterfaces {
    public class GpsaDataInjector {
        public bool Injecting { get; set; }

        /// <summary>While data is injected, trace 1 may only be clear/write.</summary>
        public bool IsTrace1ClearwriteOnly(IDataDictionary data) {
            return Injecting;
        }
    }
}
