// Stand-in for the host's enum parameter copies: a new parameter with the same choices and value.
namespace Keysight.SA.Data {
    public static class EnumParameterExtensions {
        /// <summary>A parameter of the same enum at the same value; the flags are kept for the host's form.</summary>
        public static EnumParameter CreateSimilarEnumParameter(this IEnumParameter parameter, bool shared, bool register) {
            object value = ((IDataObject)parameter).Value;
            return new EnumParameter(parameter.Name, value.GetType(), value);
        }
    }
}
