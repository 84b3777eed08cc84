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
            AppClassic,
            AppModern,
            AppPrinter,
            Color2,
            FieldSite,
            BlackBackground, ColorWriter, Traditional,
            OnLine, WhiteBackground,
            Classic, OldDark,
            ReducedLight,
            DarkWithLightPlotArea,
            DarkWithLightPlotAreaAndTraces,
            FactoryPrint,
            Presentation,
            GoldenDark,
            GoldenLight,
            BlackandWhite,
            BlackFlat,
            WhiteFlat,
            BlackFlatResults,
            BlackOn3D,
            BlackOnFlat,
            BlueFlatResults,
            BrightWhite,
            DeepBlue,
            MidnightBlack,
            UserTheme,
            WhiteOn3D,
            WhiteOnFlat,
            ClassicColor,
            WhiteOnBlack,
            BlackOnWhite,
            Green,
            DarkBlue,
            ePrint,
            eDark,
            eBlackAndWhite,
            eAgilent,
            Print_No_Background,
            None,
            High_Contrast,
            HighContrast,
            GTCOnWhite,
            GTCOnBlack,
            ColorOnWhite,
        }

        public Type CurrentValue { get; set; }

        public System.Drawing.Color BackColor = System.Drawing.Color.Black;
        public System.Drawing.Color GridColor = System.Drawing.Color.FromArgb(80, 80, 80);
        public System.Drawing.Color TextColor = System.Drawing.Color.White;
        public System.Drawing.Color SelectColor = System.Drawing.Color.Yellow;
        public System.Drawing.Color NormalAnnotColor = System.Drawing.Color.White;
    }
}
