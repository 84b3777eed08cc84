// Stand-in for the host's ISDB-T layer choice: all layers, then layers A, B and C (A..D by position).
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum LayerEnum {
        A, B, C, D,
        ALL = A, LAYER_ALL = A, LayerAll = A, LAYER_A = B, LayerA = B, LAYER_B = C, LayerB = C, LAYER_C = D, LayerC = D,
    }
}
