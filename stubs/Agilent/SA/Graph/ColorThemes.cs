// Stand-in for the host's graph colour theme: the theme a graph draws with, picked from its Type list.
namespace Agilent.SA.Graph {
    public class ColorThemes {
        public enum Type {
            Default,
            Dark,
            Light,
            Monochrome,
            Enhanced,
            Agilent,
            UISubdued,
            Mono,
            NewAgilent,
            UIThin,
            MonoPrint,
            Black,
            White,
            Blue,
            Flat,
            Freescale,
            Indoors,
            Mono3D,
            Outdoors,
            Print,
            BlackBackground, ColorWriter, OnLine, Traditional, WhiteBackground,
        }

        public Type CurrentValue { get; set; }
    }
}
