// Stand-in for the host's IListParameter: a list of values (limit line points, descriptions, ...), each row formatted like ElementType.
namespace Keysight.SA.Data {
    public interface IListParameter : IParameter {
        new ParameterList Value { get; set; }
        ParameterList DefaultValue { get; }
        IParameter ElementType { get; }
    }
}
