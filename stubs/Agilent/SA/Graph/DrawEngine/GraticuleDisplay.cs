// Stand-in for the host draw engine's graticule display (a graph's graticule, as its draw callbacks hand it): the margins around a display's plot area, the area they leave, and whether its annotation shows.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine {
    public class GraticuleDisplay {
        private readonly Control _owner;

        public GraticuleDisplay(Control owner) {
            _owner = owner;
            ShowAnnot = true;
            YDivision = 10;
        }

        public bool ShowAnnot { get; set; }
        /// <summary>The unit written after the Y annotation, and the values written at the Y division lines (top first).</summary>
        public string AnnotUnit { get; set; }
        public double[] YAnnotValues { get; set; }
        /// <summary>The number of Y divisions, and the label of each division line (top first).</summary>
        public int YDivision {
            get { return _yDivision; }
            set {
                _yDivision = value;
                _ySide = new Agilent.SA.Graph.TextDisplay[value + 1];
                for (int i = 0; i <= value; i++) _ySide[i] = new Agilent.SA.Graph.TextDisplay("", "");
            }
        }
        private int _yDivision;
        /// <summary>The number of X divisions; kept as set.</summary>
        public int XDivision { get; set; } = 10;
        private Agilent.SA.Graph.TextDisplay[] _ySide = new Agilent.SA.Graph.TextDisplay[0];
        public Agilent.SA.Graph.TextDisplay[] YSideAnnotation { get { return _ySide; } }
        /// <summary>Whether the scale per division text shows.</summary>
        public bool ShowScalePDiv { get; set; }
        /// <summary>Whether the y axis follows the graph's Y unit conversion.</summary>
        public bool AutoYAxisUnitConversion { get; set; }
        /// <summary>Whether the Y scale type is written beside the scale; kept as set.</summary>
        public bool ShowYScaleType { get; set; } = true;
        /// <summary>Whether the bottom of the y axis is annotated; kept as set.</summary>
        public bool ShowYBottomAnnot { get; set; }
        /// <summary>Whether the top of the y axis is annotated; kept as set.</summary>
        public bool ShowYTopAnnot { get; set; }
        /// <summary>The unit written after the per-division value, when the graph gives its own.</summary>
        public string CustomPDivUnit { get; set; }
        /// <summary>The scale per division text shown instead of the computed one (when set), and whether a linear axis shows it.</summary>
        public string CustomScalePDivString { get; set; }
        public bool ShowScalePDivWhenLin { get; set; }
        /// <summary>Where the scale per division and log/lin texts stand.</summary>
        public int ScalePDivYPos { get; set; }
        public int LogLinYPos { get; set; }
        public int XMarginLeft { get; set; }
        /// <summary>The colour of the annotation texts; kept as set.</summary>
        public Color AnnotColor { get; set; } = Color.White;
        /// <summary>The decimals of the scale per division text and the format of the Y side texts; kept as set.</summary>
        public int YScalePerDivFixedAccuracy { get; set; } = 2;
        public string YSideAnnotationFormatType { get; set; }
        /// <summary>The plot area's height, and the fonts of the title and the side texts.</summary>
        public int Height { get { return DrawArea.Height; } }
        public System.Drawing.Font TitleFont { get; set; } = System.Drawing.SystemFonts.DefaultFont;
        public System.Drawing.Font SideFont { get; set; } = System.Drawing.SystemFonts.DefaultFont;
        public int XMarginRight { get; set; }
        public int YMarginTop { get; set; }
        public int YMarginBottom { get; set; }

        /// <summary>Left edge of the plot area.</summary>
        public int Xorig {
            get { return XMarginLeft; }
        }

        /// <summary>Top edge of the plot area.</summary>
        public int Yorig {
            get { return YMarginTop; }
        }

        /// <summary>The plot area: the owner's client area less the margins.</summary>
        public Rectangle DrawArea {
            get {
                Size s = _owner.ClientSize;
                return new Rectangle(Xorig, Yorig, System.Math.Max(0, s.Width - XMarginLeft - XMarginRight), System.Math.Max(0, s.Height - YMarginTop - YMarginBottom));
            }
        }
    }
}
