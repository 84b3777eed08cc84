// Stand-in for the host's ISDB-T EVM display type: all, super segment, layer or segment.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum LayerSegEnum {
        All, SuperSeg, Layer, Seg,
        FULL = All, LAYERSEG_OFF = All, SuperSegment = SuperSeg, SUPERSEG = SuperSeg, LAYERSEG_SUPERSEG = SuperSeg, LAYERSEG_LAYER = Layer,
        Segment = Seg, NORMALSEG = Seg, LAYERSEG_SEGMENT = Seg,
    }
}
