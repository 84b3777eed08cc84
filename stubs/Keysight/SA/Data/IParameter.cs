// Stand-in for the host's IParameter: a measurement setting with a value, a label and change events.
namespace Keysight.SA.Data {
    public interface IParameter : IDataObject {
        new string DisplayName { get; set; }
        string FormattedValue { get; }
        string DisabledErrorMessage { get; set; }
        /// <summary>Whether a saved state holds it.</summary>
        Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        /// <summary>The array it is an element of, or null.</summary>
        Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; }
    }
}
