// Stand-in for the host's IBooleanParameter: an on/off setting.
namespace Keysight.SA.Data {
    public interface IBooleanParameter : IParameter<bool> {
    }
}
