/*
 * Draws a text-only result panel on a DisplayBase graph: click counts by duration band,
 * continuous-disturbance totals, measurement duration, limit and Lq levels, overload state and two
 * exception-rule flags. The constructor stores the data dictionary, configures the graticule, and
 * calls InitializeComponent, which creates every label and value as a SimpleTextDisplay with its
 * starting text, box size and alignment. Each background pass, OnDrawAfterBackground computes the
 * final screen position of every display from the graticule origin and draws it. Code outside the
 * class reads or replaces the value displays through the public properties, then calls
 * CallOnDrawAfterBackground to repaint the annotations.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA;
using Xsa.Presentation.DrawEngineBase;
using Keysight.SA.Data;
using Agilent.SA.Measurements.DisturbanceAnalyzer;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// The panel is a two-column grid anchored at Graticule.Xorig/Yorig: clicks and continuous
    /// disturbances on the left, duration, limits, overload and exception rules on the right.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DanAnalysisResult : DisplayBase
    {
        #region Private Data
        /// <summary>
        /// Holds two trace brushes. InitializeComponent creates them as yellow and turquoise, and
        /// the theme switch in OnDrawAfterBackground replaces them on each pass. A theme with no
        /// case in that switch keeps whatever brushes were last assigned.
        /// </summary>
        private Brush[] m_powerBrush;

        #region UI colors
        /// <summary>
        /// Per-theme trace palettes indexed by trace number. The theme loop runs for two traces, so
        /// only entries 0 and 1 of each array are read.
        /// </summary>
        static readonly Color[] trace3D = new Color[] { Color.FromArgb(255, Color.Yellow), Color.FromArgb(0, 255, 255), Color.FromArgb(255, Color.Magenta) };
        static readonly Color[] traceFlat = new Color[] { Color.FromArgb(255, 162, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, Color.Magenta) };

        /// <summary>
        /// Monochrome counterparts of the palettes above: greys for MonoPrint and all black for
        /// Mono.
        /// </summary>
        static readonly Color[] trace3DM = new Color[] { Color.FromArgb(248, 248, 248), Color.FromArgb(229, 229, 229), Color.FromArgb(145, 145, 145) };
        static readonly Color[] traceFlatM = new Color[] { Color.Black, Color.Black, Color.Black };
        #endregion


        #region Layout Text Sizes
        /// <summary>
        /// All four graticule margins are zero; the constructor copies them into Graticule before
        /// any drawing happens.
        /// </summary>
        public const int X_MARGIN_LEFT = 0;
        public const int X_MARGIN_RIGHT = 0;
        public const int Y_MARGIN_TOP = 0;
        public const int Y_MARGIN_BOTTOM = 0;

        /// <summary>
        /// SMALL_FONT_SIZE is also used as a horizontal pixel offset for the starting positions in
        /// InitializeComponent. LARGE_FONT_SIZE sizes the bold annotation font.
        /// </summary>
        public const int SMALL_FONT_SIZE = 10;
        public const int MEDIUM_FONT_SIZE = 11;
        public const int LARGE_FONT_SIZE = 12;
        #endregion       
        #endregion

        #region Data
        /// <summary>
        /// Data Publish-Subscribe interface
        /// </summary>        
        private IBooleanParameterArray m_traceStateArray;
        private Color m_fore;
        /// <summary>
        /// Supplied by the constructor and looked up by NameStrings keys, once for the y-axis unit
        /// and again on every data draw for the trace state.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Set by an "as" cast, so it is null when the dictionary entry is missing or is not an
        /// IAmplitudeUnitParameter.
        /// </summary>
        private IAmplitudeUnitParameter m_yUnit;
        #endregion

        #region Display Controls
        /// <summary>
        /// Each result is a label display paired with a value display. Labels keep the fixed text
        /// from InitializeComponent, while value displays are exposed through properties so their
        /// text can change.
        /// </summary>
        private SimpleTextDisplay m_clickTitle;
        private SimpleTextDisplay m_clickRateText;
        private SimpleTextDisplay m_clickRateValue;
        private SimpleTextDisplay m_clickLessThanTenMiliSecondText;
        private SimpleTextDisplay m_clickLessThanTenMiliSecondValue;
        private SimpleTextDisplay m_clickLessThanOrEqualTenMiliSecondText;
        private SimpleTextDisplay m_clickLessThanOrEqualTenMiliSecondValue;
        private SimpleTextDisplay m_clickInTenToTwentyMiliSecondText;
        private SimpleTextDisplay m_clickInTenToTwentyMiliSecondValue;
        private SimpleTextDisplay m_clickMoreThanTwentyMiliSecondText;
        private SimpleTextDisplay m_clickMoreThanTwentyMiliSecondValue;
        private SimpleTextDisplay m_clickMoreThanLqText;
        private SimpleTextDisplay m_clickMoreThanLqValue;
        private SimpleTextDisplay m_clickMoreThanLqPercentageText;
        private SimpleTextDisplay m_clickMoreThanLqPercentageValue;

        /// <summary>
        /// Continuous-disturbance section of the left column, drawn below the click rows.
        /// </summary>
        private SimpleTextDisplay m_contDistTitle;
        private SimpleTextDisplay m_contDistCountedText;
        private SimpleTextDisplay m_contDistCountedValue;
        private SimpleTextDisplay m_contDistTotalTimeText;
        private SimpleTextDisplay m_contDistTotalTimeValue;

        /// <summary>
        /// Right-column displays: duration, the limit block, overload and the exception-rule block.
        /// </summary>
        private SimpleTextDisplay m_durationText;
        private SimpleTextDisplay m_durationValue;
        private SimpleTextDisplay m_limitTile;
        private SimpleTextDisplay m_limitText;
        private SimpleTextDisplay m_limitValue;
        private SimpleTextDisplay m_lqText;
        private SimpleTextDisplay m_lqValue;
        private SimpleTextDisplay m_overloadText;
        private SimpleTextDisplay m_overloadValue;

        /// <summary>
        /// Exception-rule section of the right column. Its rows share Y positions with the
        /// continuous-disturbance rows on the left.
        /// </summary>
        SimpleTextDisplay m_exceptionRuleUsedTitle;
        private SimpleTextDisplay m_sixHundredMiliSecondRuleUsedText;
        private SimpleTextDisplay m_sixHundredMiliSecondRuleUsedValue;
        private SimpleTextDisplay m_freezerRuleUsedText;
        private SimpleTextDisplay m_freezerRuleUsedValue;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DanAnalysisResult class.
        /// </summary>
        public DanAnalysisResult(IDataDictionary data, ColorThemes.Type ColorTheme)
        {
            // The theme is set before InitializeComponent, so the theme is already current when
            // the displays and brushes are created.
            Themes.CurrentValue = ColorTheme;
            // The dictionary is kept so OnDrawBeforeData can query it again on every draw.
            m_data = data;

            //register this display to handle y-axis types
            m_yUnit = m_data[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;
            // This must run before the first paint. OnDrawAfterBackground calls DrawString on
            // every display field and writes into m_powerBrush, and all of them are created here.
            InitializeComponent();

            // No center annotation
            YCenter = null;

            // We draw our own annots and graticule
            Graticule.ShowAnnot = false;
            // The zero margins come from the constants above. Changing them moves the graticule
            // area, and every annotation position is computed from that area's origin.
            Graticule.XMarginLeft = X_MARGIN_LEFT;
            Graticule.XMarginRight = X_MARGIN_RIGHT;
            Graticule.YMarginTop = Y_MARGIN_TOP;
            Graticule.YMarginBottom = Y_MARGIN_BOTTOM;

            //ref level
            YRef.Visible = false;

            //axis labels
            XLeftText.Visible = false;
            // Both x-axis edge labels are hidden because the panel shows text results instead of a
            // swept trace.
            XRightText.Visible = false;

            // Range of the x-axis is between 0 and 17.
            SetUpXRange(0, 17);

            // Initialize the y-axis range here
            SetUpYRange(-120, 0);

            // default foreground color
            m_fore = Color.White;
        }
        #endregion

        #region OnDrawBeforeData, DrawAfterData
        /// <summary>
        /// Called before drawing the data
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            // The trace-state array is fetched again on every data draw so a replaced dictionary
            // entry is picked up. The "as" cast leaves the field null if the entry is not an
            // IBooleanParameterArray.
            m_traceStateArray = m_data[NameStrings.TraceState] as IBooleanParameterArray;
            base.OnDrawBeforeData(e);
        }

        /// <summary>
        /// Called before we draw the data
        /// Here we draw the result annotations
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            // Draw changeable annotations before TrueTrace data is drawn in case they blank out annotations
            base.OnDrawAfterBackground(e);

            //Draw only if created
            if (this.Created)
            {
                // Section titles use the 20-pt font and all other rows use the 16-pt font. Both
                // are requested from PenBrushFontFactory on every pass.
                Font annotFont = PenBrushFontFactory.GetFont("Arial", LARGE_FONT_SIZE, FontStyle.Bold);
                Font annotLargerFont = PenBrushFontFactory.GetFont("Arial", 16, FontStyle.Regular);
                Font annotHugeFont = PenBrushFontFactory.GetFont("Arial", 20, FontStyle.Regular);

                // Select the brushes of the 2 traces for the color theme
                const int traceCount = 2;

                // Brush selection runs on every draw, so a theme change takes effect at the next
                // repaint without rebuilding the control.
                for (int traceNum = 0; traceNum < traceCount; traceNum++)
                {
                    // Themes map to palettes as follows: Agilent and UISubdued use the flat
                    // colours, Mono uses all black, NewAgilent and UIThin use the 3D colours, and
                    // MonoPrint uses the grey set.
                    switch (Themes.CurrentValue)
                    {
                        case ColorThemes.Type.Agilent:
                        case ColorThemes.Type.UISubdued:
                            m_powerBrush[traceNum] = PenBrushFontFactory.GetSolidBrush(traceFlat[traceNum]);
                            break;
                        case ColorThemes.Type.Mono:
                            m_powerBrush[traceNum] = PenBrushFontFactory.GetSolidBrush(traceFlatM[traceNum]);
                            break;
                        case ColorThemes.Type.NewAgilent:
                        case ColorThemes.Type.UIThin:
                            m_powerBrush[traceNum] = PenBrushFontFactory.GetSolidBrush(trace3D[traceNum]);
                            break;
                        case ColorThemes.Type.MonoPrint:
                            m_powerBrush[traceNum] = PenBrushFontFactory.GetSolidBrush(trace3DM[traceNum]);
                            break;
                    }
                }

                // annotBrush, the theme's normal annotation colour, is the brush passed to every
                // DrawString call below.
                Brush annotBrush = PenBrushFontFactory.GetSolidBrush(this.Themes.NormalAnnotColor);
                Brush activeBrush = PenBrushFontFactory.GetSolidBrush(this.Themes.SelectColor);

                // There are two column anchors. With Graticule.Xorig = 10, left labels start at x
                // = 80 and right labels at x = 480, and each value is placed at a fixed offset
                // from its column anchor.
                int text_x = Graticule.Xorig + 70;
                int value_x = Graticule.Xorig + 470;



                // Click
                m_clickTitle.X = text_x;
                // Left-column rows, all relative to Yorig: title at +50, then rows from +85 to
                // +235 in steps of 25, a 25-pixel pitch that fits the 25-pixel-high row boxes.
                m_clickTitle.Y = Graticule.Yorig + 50;
                m_clickTitle.DrawString(e.Graphics, annotHugeFont, annotBrush, AnnotationOn);

                m_clickRateText.X = text_x;
                m_clickRateText.Y = Graticule.Yorig + 85;
                m_clickRateText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // The value sits on the same Y as its label so the pair reads as one row.
                m_clickRateValue.Y = Graticule.Yorig + 85;
                m_clickRateValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks <10ms
                m_clickLessThanTenMiliSecondText.X = text_x;
                m_clickLessThanTenMiliSecondText.Y = Graticule.Yorig + 110;
                m_clickLessThanTenMiliSecondText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Each band value box starts at text_x + 90, is 100 wide and is right-aligned
                // (Far), so the numbers line up on a right edge at text_x + 190.
                m_clickLessThanTenMiliSecondValue.X = text_x + 90;
                m_clickLessThanTenMiliSecondValue.Y = Graticule.Yorig + 110;
                m_clickLessThanTenMiliSecondValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks <=10ms
                m_clickLessThanOrEqualTenMiliSecondText.X = text_x;
                m_clickLessThanOrEqualTenMiliSecondText.Y = Graticule.Yorig + 135;
                m_clickLessThanOrEqualTenMiliSecondText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_clickLessThanOrEqualTenMiliSecondValue.X = text_x + 90;
                m_clickLessThanOrEqualTenMiliSecondValue.Y = Graticule.Yorig + 135;
                m_clickLessThanOrEqualTenMiliSecondValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks >10ms-20ms
                m_clickInTenToTwentyMiliSecondText.X = text_x;
                m_clickInTenToTwentyMiliSecondText.Y = Graticule.Yorig + 160;
                m_clickInTenToTwentyMiliSecondText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_clickInTenToTwentyMiliSecondValue.X = text_x + 90;
                m_clickInTenToTwentyMiliSecondValue.Y = Graticule.Yorig + 160;
                m_clickInTenToTwentyMiliSecondValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks >20ms
                m_clickMoreThanTwentyMiliSecondText.X = text_x;
                m_clickMoreThanTwentyMiliSecondText.Y = Graticule.Yorig + 185;
                m_clickMoreThanTwentyMiliSecondText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_clickMoreThanTwentyMiliSecondValue.X = text_x + 90;
                m_clickMoreThanTwentyMiliSecondValue.Y = Graticule.Yorig + 185;
                m_clickMoreThanTwentyMiliSecondValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks > Lq relevant
                m_clickMoreThanLqText.X = text_x;
                m_clickMoreThanLqText.Y = Graticule.Yorig + 210;
                m_clickMoreThanLqText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_clickMoreThanLqValue.X = text_x + 90;
                m_clickMoreThanLqValue.Y = Graticule.Yorig + 210;
                m_clickMoreThanLqValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Clicks > Lq relevant %
                m_clickMoreThanLqPercentageText.X = text_x;
                m_clickMoreThanLqPercentageText.Y = Graticule.Yorig + 235;
                m_clickMoreThanLqPercentageText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_clickMoreThanLqPercentageValue.X = text_x + 90;
                m_clickMoreThanLqPercentageValue.Y = Graticule.Yorig + 235;
                m_clickMoreThanLqPercentageValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Continuous Distubance
                m_contDistTitle.X = text_x;
                // The continuous-disturbance title sits 55 pixels below the last click row at
                // +235, leaving a visible gap between sections.
                m_contDistTitle.Y = Graticule.Yorig + 290;
                m_contDistTitle.DrawString(e.Graphics, annotHugeFont, annotBrush, AnnotationOn);

                m_contDistCountedText.X = text_x;
                m_contDistCountedText.Y = Graticule.Yorig + 325;
                m_contDistCountedText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // These values start further right, at +170, than the click-band values because
                // the labels "Counted :" and "Total Time :" are wider. They are left-aligned
                // (Near).
                m_contDistCountedValue.X = text_x + 170;
                m_contDistCountedValue.Y = Graticule.Yorig + 325;
                m_contDistCountedValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_contDistTotalTimeText.X = text_x;
                m_contDistTotalTimeText.Y = Graticule.Yorig + 350;
                m_contDistTotalTimeText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_contDistTotalTimeValue.X = text_x + 170;
                m_contDistTotalTimeValue.Y = Graticule.Yorig + 350;
                m_contDistTotalTimeValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Duration
                m_durationText.X = value_x;
                // The right column starts at Yorig + 55 with the duration row, 5 pixels below the
                // left title.
                m_durationText.Y = Graticule.Yorig + 55;
                m_durationText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_durationValue.X = value_x + 100;
                m_durationValue.Y = Graticule.Yorig + 55;
                m_durationValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Limit
                m_limitTile.X = value_x;
                m_limitTile.Y = Graticule.Yorig + 100;
                m_limitTile.DrawString(e.Graphics, annotHugeFont, annotBrush, AnnotationOn);

                m_limitText.X = value_x;
                m_limitText.Y = Graticule.Yorig + 135;
                m_limitText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Limit and Lq values are 150 wide, right-aligned, and start at value_x + 40.
                // Their right edge is therefore value_x + 190, matching the left column's offset
                // of text_x + 190.
                m_limitValue.X = value_x + 40;
                m_limitValue.Y = Graticule.Yorig + 135;
                m_limitValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_lqText.X = value_x;
                m_lqText.Y = Graticule.Yorig + 160;
                m_lqText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_lqValue.X = value_x + 40;
                m_lqValue.Y = Graticule.Yorig + 160;
                m_lqValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_overloadText.X = value_x;
                m_overloadText.Y = Graticule.Yorig + 210;
                m_overloadText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // The value starts at +200 so it clears the long "Overload Occured :" label, and
                // it is left-aligned.
                m_overloadValue.X = value_x + 200;
                m_overloadValue.Y = Graticule.Yorig + 210;
                m_overloadValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // Exception rule
                m_exceptionRuleUsedTitle.X = value_x;
                // The exception-rule block uses Y = 290, 325 and 350, the same rows as the
                // continuous-disturbance block on the left.
                m_exceptionRuleUsedTitle.Y = Graticule.Yorig + 290;
                m_exceptionRuleUsedTitle.DrawString(e.Graphics, annotHugeFont, annotBrush, AnnotationOn);


                m_sixHundredMiliSecondRuleUsedText.X = value_x;
                m_sixHundredMiliSecondRuleUsedText.Y = Graticule.Yorig + 325;
                m_sixHundredMiliSecondRuleUsedText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                // The +300 offset leaves room for the 400-wide "600ms Combination :" label box.
                m_sixHundredMiliSecondRuleUsedValue.X = value_x + 300;
                m_sixHundredMiliSecondRuleUsedValue.Y = Graticule.Yorig + 325;
                m_sixHundredMiliSecondRuleUsedValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);

                m_freezerRuleUsedText.X = value_x;
                m_freezerRuleUsedText.Y = Graticule.Yorig + 350;
                m_freezerRuleUsedText.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);


                // The freezer-rule flag shares the +300 offset and row 350 with the left column's
                // total-time value.
                m_freezerRuleUsedValue.X = value_x + 300;
                m_freezerRuleUsedValue.Y = Graticule.Yorig + 350;
                m_freezerRuleUsedValue.DrawString(e.Graphics, annotLargerFont, annotBrush, AnnotationOn);
            }
        }

        /// <summary>
        /// Lets code outside the class repaint only the annotation layer on demand, for example
        /// after changing the text of a value display obtained from one of the properties below.
        /// </summary>
        public void CallOnDrawAfterBackground()
        {
            this.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DrawAfterBkgd); // calls OnDrawAfterBackground synchronously
        }

        /// <summary>
        /// Called after we draw the data
        /// We have to draw our own DirtyIndicator because the SpectrumDisplay class depends 
        /// on the graticule showing the root plot area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);

            // The marker is drawn only while visible, using a 30-pt font that is created on the
            // first visible draw and reused afterwards.
            if (DirtyMarker.Visible)
            {
                if (DirtyMarkerFont == null)
                {
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
                }

                // Placed at the right edge of the draw area, 5 pixels below the graticule top.
                DirtyMarker.X = Graticule.DrawArea.Width;
                DirtyMarker.Y = Graticule.Yorig + 5;
                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Each property below exposes one value display. The getter lets callers change its text,
        /// and the setter replaces the object that the next draw pass positions and draws. That
        /// pass calls DrawString on each field, so a null assigned here throws at the next
        /// background draw.
        /// </summary>
        public SimpleTextDisplay ClickRateValue
        {
            get
            {
                return m_clickRateValue;
            }
            set
            {
                m_clickRateValue = value;
            }
        }

        public SimpleTextDisplay ClickRateText
        {
            get
            {
                return m_clickRateText;
            }
            set
            {

                m_clickRateText = value;
            }
        }

        public SimpleTextDisplay ClickLessThanTenMiliSecondValue
        {
            get
            {
                return m_clickLessThanTenMiliSecondValue;
            }

            set
            {
                m_clickLessThanTenMiliSecondValue = value;
            }
        }

        /// <summary>
        /// Backs the "&lt;=10ms :" row through m_clickLessThanOrEqualTenMiliSecondValue.
        /// </summary>
        public SimpleTextDisplay ClickLessThanTenOrEqualMiliSecondValue
        {
            get
            {
                return m_clickLessThanOrEqualTenMiliSecondValue;
            }

            set
            {
                m_clickLessThanOrEqualTenMiliSecondValue = value;
            }
        }

        public SimpleTextDisplay ClickInTenToTwentyMiliSecondValue
        {
            get
            {
                return m_clickInTenToTwentyMiliSecondValue;
            }
            set
            {
                m_clickInTenToTwentyMiliSecondValue = value;
            }
        }

        public SimpleTextDisplay ClickMoreThanTwentyMiliSecondValue
        {
            get
            {
                return m_clickMoreThanTwentyMiliSecondValue;
            }
            set
            {
                m_clickMoreThanTwentyMiliSecondValue = value;
            }
        }

        public SimpleTextDisplay ClickMoreThanLqValue
        {
            get
            {
                return m_clickMoreThanLqValue;
            }
            set
            {
                m_clickMoreThanLqValue = value;
            }
        }

        public SimpleTextDisplay ClickMoreThanLqPercentageValue
        {
            get
            {
                return m_clickMoreThanLqPercentageValue;
            }
            set
            {
                m_clickMoreThanLqPercentageValue = value;
            }
        }

        public SimpleTextDisplay ContDistCountedValue
        {
            get
            {
                return m_contDistCountedValue;
            }
            set
            {
                m_contDistCountedValue = value;
            }
        }

        public SimpleTextDisplay ContDistTotalTimeValue
        {
            get
            {
                return m_contDistTotalTimeValue;
            }
            set
            {
                m_contDistTotalTimeValue = value;
            }
        }

        /// <summary>
        /// Its starting text from InitializeComponent is "0 dBuV" in a 150-wide, right-aligned box,
        /// so longer level strings still fit before the box's right edge.
        /// </summary>
        public SimpleTextDisplay LimitValue
        {
            get
            {
                return m_limitValue;
            }
            set
            {
                m_limitValue = value;
            }
        }

        public SimpleTextDisplay LqValue
        {
            get
            {
                return m_lqValue;
            }
            set
            {
                m_lqValue = value;
            }
        }

        public SimpleTextDisplay OverloadValue
        {
            get
            {
                return m_overloadValue;
            }
            set
            {
                m_overloadValue = value;
            }
        }

        /// <summary>
        /// Its starting text is "00:00:00". The box is 100 wide and left-aligned at value_x + 100.
        /// </summary>
        public SimpleTextDisplay DurationValue
        {
            get
            {
                return m_durationValue;
            }
            set
            {
                m_durationValue = value;
            }
        }

        /// <summary>
        /// The two exception-rule values start as "No" and are drawn left-aligned 300 pixels right
        /// of the column anchor.
        /// </summary>
        public SimpleTextDisplay SixHundredMiliSecondRuleUsedValue
        {
            get
            {
                return m_sixHundredMiliSecondRuleUsedValue;
            }
            set
            {
                m_sixHundredMiliSecondRuleUsedValue = value;
            }
        }

        public SimpleTextDisplay FreezerRuleUsedValue
        {
            get
            {
                return m_freezerRuleUsedValue;
            }
            set
            {
                m_freezerRuleUsedValue = value;
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Sets the "Resource" designed settings.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // DANAnalysisResult
            // 
            this.IsChanged = false;
            this.Name = "DanClickResult";
            this.Size = new System.Drawing.Size(278, 524);

            // Brushes for the traces
            m_powerBrush = new Brush[2];
            m_powerBrush[0] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Yellow));
            m_powerBrush[1] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Turquoise));

            // title 
            m_clickTitle = new SimpleTextDisplay(
            "Clicks :", // text
            Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
            Graticule.YMarginTop + 100, // y
            200,
            35);

            m_clickRateText = new SimpleTextDisplay(
                    "Click Rate :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    200,
                    25);


            m_clickRateValue = new SimpleTextDisplay(
                    "0", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    100,
                    25);
            m_clickRateValue.TextAlign = StringAlignment.Far;


            // <10
            m_clickLessThanTenMiliSecondText = new SimpleTextDisplay(
                   "<10ms :", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   200,
                   25);

            m_clickLessThanTenMiliSecondValue = new SimpleTextDisplay(
                  "0", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                  100,
                  25);
            m_clickLessThanTenMiliSecondValue.TextAlign = StringAlignment.Far;

            //<=10
            m_clickLessThanOrEqualTenMiliSecondText = new SimpleTextDisplay(
                    "<=10ms :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    200,
                    25);

            m_clickLessThanOrEqualTenMiliSecondValue = new SimpleTextDisplay(
                  "0", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                   100,
                   25);
            m_clickLessThanOrEqualTenMiliSecondValue.TextAlign = StringAlignment.Far;

            // >10-20
            m_clickInTenToTwentyMiliSecondText = new SimpleTextDisplay(
                   ">10ms-20ms :", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   200,
                   25);

            m_clickInTenToTwentyMiliSecondValue = new SimpleTextDisplay(
                  "0", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  100,
                  25);
            m_clickInTenToTwentyMiliSecondValue.TextAlign = StringAlignment.Far;


            // >20
            m_clickMoreThanTwentyMiliSecondText = new SimpleTextDisplay(
                    ">20ms :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    200,
                    25);

            m_clickMoreThanTwentyMiliSecondValue = new SimpleTextDisplay(
                   "0", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   100,
                   25);
            m_clickMoreThanTwentyMiliSecondValue.TextAlign = StringAlignment.Far;

            // >0dB, LQ
            m_clickMoreThanLqText = new SimpleTextDisplay(
                    ">Lq :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    200,
                    25);

            m_clickMoreThanLqValue = new SimpleTextDisplay(
                   "0", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   100,
                   25);
            m_clickMoreThanLqValue.TextAlign = StringAlignment.Far;

            // % of >0db,LQ
            m_clickMoreThanLqPercentageText = new SimpleTextDisplay(
                ">Lq (%) :", // text
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                Graticule.YMarginTop + 100, // y
                200,
                25);

            m_clickMoreThanLqPercentageValue = new SimpleTextDisplay(
                "0", // text
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                Graticule.YMarginTop + 100, // y
               100,
                25);
            m_clickMoreThanLqPercentageValue.TextAlign = StringAlignment.Far;


            // Continuous disturbance

            m_contDistTitle = new SimpleTextDisplay(
                   "Continuous Disturbances :", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   350,
                   35);

            m_contDistCountedText = new SimpleTextDisplay(
                  "Counted :", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  200,
                  25);

            m_contDistCountedValue = new SimpleTextDisplay(
                  "0", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  100,
                  25);
            m_contDistCountedValue.TextAlign = StringAlignment.Near;

            // total time
            m_contDistTotalTimeText = new SimpleTextDisplay(
                "Total Time :", // text
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                Graticule.YMarginTop + 100, // y
                200,
                25);

            m_contDistTotalTimeValue = new SimpleTextDisplay(
               "0.000 s", // text
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
               Graticule.YMarginTop + 100, // y
               100,
               25);
            m_contDistTotalTimeValue.TextAlign = StringAlignment.Near;

            // duration
            m_durationText = new SimpleTextDisplay(
                    "Duration :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    200,
                    25);

            m_durationValue = new SimpleTextDisplay(
                   "00:00:00", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   100,
                   25);
            m_durationValue.TextAlign = StringAlignment.Near;


            //Limit
            m_limitTile = new SimpleTextDisplay(
                  "Limit :", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  200,
                  30);

            m_limitText = new SimpleTextDisplay(
                 "L :", // text
                 Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                 Graticule.YMarginTop + 100, // y
                  200,
                 25);
            m_limitValue = new SimpleTextDisplay(
                "0 dBuV", // text
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                Graticule.YMarginTop + 100, // y
                150,
                25);
            m_limitValue.TextAlign = StringAlignment.Far;
            // Lq text
            m_lqText = new SimpleTextDisplay(
                "Lq :", // text
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                Graticule.YMarginTop + 100, // y
                200,
                25);

            m_lqValue = new SimpleTextDisplay(
                 "0 dBuV", // text
                 Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                 Graticule.YMarginTop + 100, // y
                 150,
                25);
            m_lqValue.TextAlign = StringAlignment.Far;


            // overload
            m_overloadText = new SimpleTextDisplay(
                 "Overload Occured :", // text
                 Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                 Graticule.YMarginTop + 100, // y
                 200,
                 25);

            m_overloadValue = new SimpleTextDisplay(
                 "No", // text
                 Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                 Graticule.YMarginTop + 100, // y
                 100,
                 25);
            m_overloadValue.TextAlign = StringAlignment.Near;


            // Exception Rule
            m_exceptionRuleUsedTitle = new SimpleTextDisplay(
                    "Exception Rule Used :", // text
                    Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                    Graticule.YMarginTop + 100, // y
                    300,
                    30);

            // 600ms
            m_sixHundredMiliSecondRuleUsedText = new SimpleTextDisplay(
                   "600ms Combination :", // text
                   Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                   Graticule.YMarginTop + 100, // y
                   400,
                   25);

            m_sixHundredMiliSecondRuleUsedValue = new SimpleTextDisplay(
                  "No", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  100,
                  25);
            m_sixHundredMiliSecondRuleUsedValue.TextAlign = StringAlignment.Near;

            //freezer
            m_freezerRuleUsedText = new SimpleTextDisplay(
                  "Separation of Click < 200ms :", // text
                  Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                  Graticule.YMarginTop + 100, // y
                  400,
                  25);

            m_freezerRuleUsedValue = new SimpleTextDisplay(
                 "No", // text
                 Graticule.DrawArea.Width + SMALL_FONT_SIZE, // x
                 Graticule.YMarginTop + 100, // y
                 100,
                 25);
            m_freezerRuleUsedValue.TextAlign = StringAlignment.Near;
        }



        #endregion
    }
}
