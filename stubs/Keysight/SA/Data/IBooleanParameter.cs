// Stand-in for the host's IBooleanParameter: an on/off setting.
namespace Keysight.SA.Data {
    public interface IBooleanParameter : IParameter<bool> {
        /// <summary>The value the setting starts with (and presets to).</summary>
        bool DefaultValue { get; }
    }
}
