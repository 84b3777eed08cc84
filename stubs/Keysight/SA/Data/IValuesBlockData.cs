// Stand-in for the host's block of measured values; the panel that names it uses none of its members.
namespace Keysight.SA.Data {
    public interface IValuesBlockData {
    }
}
