// Stand-in for the host's IScpiFactoryObject: a data object that can be switched off (disabled) for the front panel and remote commands alike.
namespace Keysight.SA.Data {
    public interface IScpiFactoryObject {
        bool Enabled { get; set; }
        /// <summary>Whether the user sees it; a hidden one only holds a value for the code.</summary>
        bool CustomerVisible { get; set; }
    }
}
