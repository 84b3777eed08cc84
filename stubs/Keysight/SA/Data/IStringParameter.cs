// Stand-in for the host's IStringParameter: a text setting.
namespace Keysight.SA.Data {
    public interface IStringParameter : IParameter<string> {
        /// <summary>The most characters the value takes.</summary>
        int MaximumLength { get; set; }
    }
}
