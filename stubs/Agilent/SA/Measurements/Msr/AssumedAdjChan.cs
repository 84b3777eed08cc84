// Stand-in for the engine's MSR assumed adjacent channels choice: chosen from the carriers (Auto) or by the user.
namespace Agilent.SA.Measurements.Msr {
    public enum AssumedAdjChan {
        Auto,
        Manual,
    }
}
