// Stand-in for the host draw engine's NumberType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum NumberType {
        AUTO, Auto, AutoRange, DEFAULT, Default, Engineering, Float, Floating, GENERIC, GeneralNumeric, Normal, NumberTypeScientific, NumberType_Float, Scientific, Set, TRACE_VALUE, Unit
    }
}
