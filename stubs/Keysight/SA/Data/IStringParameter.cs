// Stand-in for the host's IStringParameter: a text setting.
namespace Keysight.SA.Data {
    public interface IStringParameter : IParameter<string> {
    }
}
