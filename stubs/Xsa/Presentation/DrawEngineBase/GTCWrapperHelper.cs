// Stand-in for the host's draw engine wrapper helper: turns the graph library's draw settings into the draw
// engine's own (the setting of the same name, or the engine's default where it has none) and a colour into its colour.
using System;
using G = Agilent.SA.Graph.DrawEngine;

namespace Xsa.Presentation.DrawEngineBase {
    public static class GTCWrapperHelper {
        private static TTo Same<TTo>(Enum value) where TTo : struct {
            TTo result;
            return Enum.TryParse(value.ToString(), out result) ? result : default(TTo);
        }

        public static Xsa.Presentation.BaseColor.Color ColorToColorWrapper(System.Drawing.Color color) { return new Xsa.Presentation.BaseColor.Color(color); }
        public static BarDrawType BarDrawTypeToBarDrawTypeWrapper(G.BarDrawType value) { return Same<BarDrawType>(value); }
        public static BorderType BorderTypeToBorderTypeWrapper(G.BorderType value) { return Same<BorderType>(value); }
        public static DrawLimitType DrawLimitTypeToDrawLimitTypeWrapper(G.DrawLimitType value) { return Same<DrawLimitType>(value); }
        public static GraphDrawType GraphDrawTypeToGraphDrawTypeWrapper(G.GraphDrawType value) { return Same<GraphDrawType>(value); }
        public static GridDrawType GridDrawTypeToGridDrawTypeWrapper(G.GridDrawType value) { return Same<GridDrawType>(value); }
        public static MkrShapeType MkrShapeTypeToMkrShapeTypeWrapper(G.MkrShapeType value) { return Same<MkrShapeType>(value); }
        public static NumberType NumberTypeToNumberTypeWrapper(G.NumberType value) { return Same<NumberType>(value); }
        public static PointDrawType PointDrawTypeToPointDrawTypeWrapper(G.PointDrawType value) { return Same<PointDrawType>(value); }
        public static ShapeDrawType ShapeDrawTypeToShapeDrawTypeWrapper(G.ShapeDrawType value) { return Same<ShapeDrawType>(value); }
        public static StateType StateTypeToStateTypeWrapper(G.StateType value) { return Same<StateType>(value); }
        public static SymbolDrawType SymbolDrawTypeToSymbolDrawTypeWrapper(G.SymbolDrawType value) { return Same<SymbolDrawType>(value); }
        public static XAxisType XAxisTypeToXAxisTypeWrapper(G.XAxisType value) { return Same<XAxisType>(value); }
        public static XCoordType XCoordTypeToXCoordTypeWrapper(G.XCoordType value) { return Same<XCoordType>(value); }
        public static YAxisType YAxisTypeToYAxisTypeWrapper(G.YAxisType value) { return Same<YAxisType>(value); }
        public static YCoordType YCoordTypeToYCoordTypeWrapper(G.YCoordType value) { return Same<YCoordType>(value); }
    }
}
