/*
 * Shows a fixed text panel of disturbance-analysis results as label/value pairs on a display whose
 * graticule annotation and edge texts are hidden. The rows are time remaining, click count and
 * rate, Lq and clicks above it, continuous disturbance count and total time, and the selected
 * disturbance with its time. The constructor sets the theme and the y-axis unit, then
 * InitializeComponent builds every text object with placeholder text before any draw can use them.
 * Callers swap value objects through the public properties, and each background draw repositions
 * every pair relative to the graticule origin and paints it. Drawing happens only once the control
 * is Created.
 */
using System;
using System.Drawing;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.DisturbanceAnalyzer;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Dan Click main result display
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DanClickResult : DisplayBase
    {
        #region PRIVATE MEMBERS

        /// <summary>
        /// Two brushes, set to yellow and turquoise in InitializeComponent, then reassigned on each
        /// background draw from the theme palette at index 0 and 1.
        /// </summary>
        private Brush[] m_powerBrush;

        /// <summary>
        /// All margins are zero, and the constructor sets the Graticule margins to literal zeros to
        /// match.
        /// </summary>
        public const int X_MARGIN_LEFT = 0;
        public const int X_MARGIN_RIGHT = 0;
        public const int Y_MARGIN_TOP = 0;
        public const int Y_MARGIN_BOTTOM = 0;

        /// <summary>
        /// In this class SMALL_FONT_SIZE serves only as a 10-pixel horizontal offset for label
        /// columns; the fonts themselves are created with literal sizes.
        /// </summary>
        public const int SMALL_FONT_SIZE = 10;
        public const int MEDIUM_FONT_SIZE = 11;
        public const int LARGE_FONT_SIZE = 12;

        /// <summary>
        /// Re-read from the data dictionary before every data draw. The `as` cast leaves it null if
        /// the entry has another type.
        /// </summary>
        IBooleanParameterArray m_traceStateArray;
        Color m_fore;
        /// <summary>
        /// Shared data dictionary that supplies the y-axis unit and the trace state.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Looked up once in the constructor, so a later unit change appears only if the same
        /// parameter object changes. Its string form becomes the Lq unit label.
        /// </summary>
        IAmplitudeUnitParameter m_yUnit;


        // resulting text
        public SimpleTextDisplay TimeRemainig
        {
            // Each public property exposes only the value object; its label stays private. A
            // setter replaces the whole object, so the new one must be non-null and brings its own
            // text, size and alignment. Its X and Y are overwritten on the next background draw.
            get { return m_timeRemaningValue; }
            set
            {
                m_timeRemaningValue = value;
            }
        }
        private SimpleTextDisplay m_timeRemaningText;
        private SimpleTextDisplay m_timeRemaningValue;

        public SimpleTextDisplay ClickCountedValue
        {
            get { return m_clickCountedValue; }
            set
            {
                m_clickCountedValue = value;
            }
        }
        private SimpleTextDisplay m_clickCountedText;
        private SimpleTextDisplay m_clickCountedValue;

        public SimpleTextDisplay ClickRateValue
        {
            get { return m_clickRateValue; }
            set
            {
                m_clickRateValue = value;
            }
        }
        private SimpleTextDisplay m_clickRateText;
        private SimpleTextDisplay m_clickRateValue;

        private SimpleTextDisplay m_runningAnalysisText;

        private SimpleTextDisplay m_lqText;
        public SimpleTextDisplay LqValue
        {
            get { return m_lqValue; }
            set
            {
                m_lqValue = value;
            }
        }
        private SimpleTextDisplay m_lqValue;
        private SimpleTextDisplay m_lqUnitValue;


        public SimpleTextDisplay ClicksMoreThanLqValue
        {
            get { return m_clicksMoreThanLqValue; }
            set
            {
                m_clicksMoreThanLqValue = value;
            }
        }
        private SimpleTextDisplay m_clicksMoreThanLqText;
        private SimpleTextDisplay m_clicksMoreThanLqValue;

        //Continuous Disturbances
        private SimpleTextDisplay m_contDistText;
        public SimpleTextDisplay ContDistCountedValue
        {
            get { return m_contDistCountedValue; }
            set
            {
                m_contDistCountedValue = value;
            }
        }
        private SimpleTextDisplay m_contDistCountedText;
        private SimpleTextDisplay m_contDistCountedValue;

        public SimpleTextDisplay ContDistTotalTimeValue
        {
            get { return m_contDistTotalTimeValue; }
            set
            {
                m_contDistTotalTimeValue = value;
            }
        }
        private SimpleTextDisplay m_contDistTotalTimeText;
        private SimpleTextDisplay m_contDistTotalTimeValue;

        public SimpleTextDisplay CurrentClickValue
        {
            get { return m_currentClickValue; }
            set
            {
                m_currentClickValue = value;
            }
        }
        private SimpleTextDisplay m_currentClickText;
        private SimpleTextDisplay m_currentClickValue;

        public SimpleTextDisplay CurrentClickTimeValue
        {
            get { return m_currentClickTimeValue; }
            set
            {
                m_currentClickTimeValue = value;
            }
        }
        private SimpleTextDisplay m_currentClickTimeText;
        private SimpleTextDisplay m_currentClickTimeValue;
        #endregion

        /// <summary>
        /// Per-trace palettes for the colour and 3D themes. The brush loop reads only indices 0 and
        /// 1.
        /// </summary>
        static Color[] trace3D = new Color[] { Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255) };
        static Color[] traceFlat = new Color[] { Color.FromArgb(255, 162, 0),                  Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255) };
        /// <summary>
        /// Grey and black palettes used by the monochrome themes.
        /// </summary>
        static Color[] trace3DM = new Color[] { Color.FromArgb(248, 248, 248),  Color.FromArgb(229, 229, 229), Color.FromArgb(145, 145, 145) };
        static Color[] traceFlatM = new Color[] { Color.Black, Color.Black, Color.Black };

        #region PUBLIC METHODS


        /// <summary>
        /// Dan Click Result
        /// </summary>
        public DanClickResult(IDataDictionary data, ColorThemes.Type ColorTheme)
            : base()
        {
            // Set first so that every later draw picks its palette and annotation colours from
            // this theme.
            Themes.CurrentValue = ColorTheme;
            m_data = data;
            m_yUnit = m_data[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;
            // Must run before any draw, because it creates all text objects and the brush array
            // that OnDrawAfterBackground writes into.
            InitializeComponent();


            YCenter = null;
            Graticule.ShowAnnot = false;
            Graticule.XMarginLeft = 0;
            Graticule.XMarginRight = 0;
            Graticule.YMarginTop = 0;
            Graticule.YMarginBottom = 0;
			((SimpleTextDisplay)YRef).Visible = false;
			((SimpleTextDisplay)XLeftText).Visible = false;
			((SimpleTextDisplay)XRightText).Visible = false;
			SetUpXRange(0, 17);
			SetUpYRange(-120, 0);

            m_fore = Color.White;
        }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            // Fetched per draw so that a replaced dictionary entry is picked up.
            m_traceStateArray = m_data[NameStrings.TraceState] as IBooleanParameterArray;
            base.OnDrawBeforeData(e);
        }

        /// <summary>
		/// Draw the display items after drawing the background
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            
            base.OnDrawAfterBackground(e);
            // Nothing is drawn until the control has been created.
            if (Created)
            {
                // All panel text uses the 14-point bold normalFont.
                Font tinyFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
                Font normalFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
                Font largeFont = PenBrushFontFactory.GetFont("Arial", 18, FontStyle.Bold);

                // Fills both brushes from the current theme; for example, FlatTheme_Normal gives
                // brush 0 the colour (255,162,0). For a theme not listed in the switch, each brush
                // keeps its previous value, first the yellow and turquoise set in
                // InitializeComponent.
                for (int i = 0; i < 2; i++)
                {
                    switch (Themes.CurrentValue)
                    {
                        case Agilent.SA.Types.Themes.FlatTheme_Reverse:
                        case Agilent.SA.Types.Themes.FlatTheme_Normal:
                            m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(traceFlat[i]);
                            break;

                        case Agilent.SA.Types.Themes.FlatThemeMono_Reverse:
                            m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(traceFlatM[i]);
                            break;

                        case Agilent.SA.Types.Themes.ThreeDTheme_Normal:
                        case Agilent.SA.Types.Themes.ThreeDTheme_Reverse:
                            m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(trace3D[i]);
                            break;

                        case Agilent.SA.Types.Themes.ThreeDThemeMono_Reverse:
                            m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(trace3DM[i]);
                            break;
                    }
                }
                // Statistics rows use the normal annotation colour, and the selected-disturbance
                // block uses the select colour so it stands out.
                Brush normalBrush = PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor);
                Brush selectBrush = PenBrushFontFactory.GetSolidBrush(Themes.SelectColor);

               //line 1
                m_timeRemaningText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                // Rows sit at Yorig + 50, 100, 125, 175, 200, 225, 275, 300, 325, 385 and 420. The
                // 50-pixel gaps separate the groups, and the 25-pixel steps match the 25-pixel
                // text height.
                m_timeRemaningText.Y = Graticule.Yorig + 50;
                m_timeRemaningText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                // Value objects have width 100 and far alignment, so placing them at Xorig + 170
                // puts their right edges at Xorig + 270, just inside the 278-pixel control.
                m_timeRemaningValue.X = Graticule.Xorig + 170;
                m_timeRemaningValue.Y= Graticule.Yorig + 50;
                m_timeRemaningValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                //line 2
                m_clickCountedText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_clickCountedText.Y = Graticule.Yorig + 100;
                m_clickCountedText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                m_clickCountedValue.X = Graticule.Xorig + 170;
                m_clickCountedValue.Y = Graticule.Yorig + 100;
                m_clickCountedValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                //line 3
                m_clickRateText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_clickRateText.Y = Graticule.Yorig + 125;
                m_clickRateText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                m_clickRateValue.X = Graticule.Xorig + 170;
                m_clickRateValue.Y = Graticule.Yorig + 125;
                m_clickRateValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                //line 4
                m_runningAnalysisText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_runningAnalysisText.Y = Graticule.Yorig + 175;
                m_runningAnalysisText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                m_lqText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_lqText.Y = Graticule.Yorig + 200;
                m_lqText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                // Rebuilt on every draw from the unit's string form. If m_yUnit is null, C#
                // concatenation yields "()". The result replaces the "(dBuV):" placeholder and
                // sits after the "Lq" label at Xorig + 50.
                m_lqUnitValue.Name = "(" + m_yUnit + ")";
                m_lqUnitValue.X = Graticule.Xorig + 50;
                m_lqUnitValue.Y = Graticule.Yorig + 200;
                m_lqUnitValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                m_lqValue.X = Graticule.Xorig + 170;
                m_lqValue.Y = Graticule.Yorig + 200;
                m_lqValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                //line 5
                m_clicksMoreThanLqText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_clicksMoreThanLqText.Y = Graticule.Yorig + 225;
                m_clicksMoreThanLqText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                // This value box is 200 wide, so X at 70 gives the same right edge of 70 + 200 =
                // 270 as the 100-wide boxes at 170.
                m_clicksMoreThanLqValue.X = Graticule.Xorig + 70;
                m_clicksMoreThanLqValue.Y = Graticule.Yorig + 225;
                m_clicksMoreThanLqValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                //Continuous Disturbances
                m_contDistText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_contDistText.Y = Graticule.Yorig + 275;
                m_contDistText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                m_contDistCountedText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_contDistCountedText.Y = Graticule.Yorig + 300;
                m_contDistCountedText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                m_contDistCountedValue.X = Graticule.Xorig + 170;
                m_contDistCountedValue.Y = Graticule.Yorig + 300;
                m_contDistCountedValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                m_contDistTotalTimeText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_contDistTotalTimeText.Y = Graticule.Yorig + 325;
                m_contDistTotalTimeText.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);
                // Same 70 + 200 = 270 right edge as the clicks-above-Lq value.
                m_contDistTotalTimeValue.X = Graticule.Xorig + 70;
                m_contDistTotalTimeValue.Y = Graticule.Yorig + 325;
                m_contDistTotalTimeValue.DrawString(e.Graphics, normalFont, normalBrush, AnnotationOn);

                // Current Disturbance
                m_currentClickText.X = Graticule.Xorig + SMALL_FONT_SIZE;
                m_currentClickText.Y = Graticule.Yorig + 385;
                // Drawn with selectBrush to set the selected disturbance apart from the statistics
                // above.
                m_currentClickText.DrawString(e.Graphics, normalFont, selectBrush, AnnotationOn);
                // Near-aligned, so the text starts at Xorig + 220 after the longer "Selected
                // Disturbance:" label instead of sharing the right edge.
                m_currentClickValue.X = Graticule.Xorig + 220;
                m_currentClickValue.Y = Graticule.Yorig + 385;
                m_currentClickValue.DrawString(e.Graphics, normalFont, selectBrush, AnnotationOn);

                // Indented under the selected-disturbance heading, and its near-aligned value
                // starts at Xorig + 140.
                m_currentClickTimeText.X = Graticule.Xorig + 80;
                m_currentClickTimeText.Y = Graticule.Yorig + 420;
                m_currentClickTimeText.DrawString(e.Graphics, normalFont, selectBrush, AnnotationOn);
                m_currentClickTimeValue.X = Graticule.Xorig + 140;
                m_currentClickTimeValue.Y = Graticule.Yorig + 420;
                m_currentClickTimeValue.DrawString(e.Graphics, normalFont, selectBrush, AnnotationOn);
            }
        }

        /// <summary>
        /// Lets callers that changed value texts ask the base display for a Background refresh.
        /// </summary>
        public void CallOnDrawAfterBackground()
        {
            Refresh(RefreshType.Background);
        }

        /// <summary>
		/// Draw the display items after drawing the data
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);
            // The dirty marker is drawn after the data, at the right edge of the draw area. Its
            // 30-point font is created on first use and kept in DirtyMarkerFont.
            if (DirtyMarker.Visible)
            {
                if (DirtyMarkerFont == null)
                {
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
                }
                DirtyMarker.X = Graticule.DrawArea.Width;
                DirtyMarker.Y = Graticule.Yorig + 5;
                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Sets the control size to 278 by 524 and creates every label and value object with
        /// placeholder text. All of them start at the same position, DrawArea.Width + 10 by
        /// YMarginTop + 100, which the background draw replaces. The width argument (100 to 350)
        /// and the alignment set here decide how each text lines up.
        /// </summary>
        private void InitializeComponent()
        {
            this.IsChanged = false;
            this.Name = "DanClickResult";
            this.Size = new System.Drawing.Size(278, 524);
            

            m_powerBrush = new Brush[2];
            m_powerBrush[0] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Yellow));
            m_powerBrush[1] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Turquoise));
           
            m_timeRemaningText = new SimpleTextDisplay("Time Remaining:",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_timeRemaningValue = new SimpleTextDisplay("00:00:00",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_timeRemaningValue.TextAlign = StringAlignment.Far;

            m_clickCountedText = new SimpleTextDisplay("Click Counted:",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_clickCountedValue = new SimpleTextDisplay("0",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_clickCountedValue.TextAlign = StringAlignment.Far;

            m_clickRateText = new SimpleTextDisplay("Click Rate:",
            Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_clickRateValue = new SimpleTextDisplay("0.00",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_clickRateValue.TextAlign = StringAlignment.Far;

            //"Running Analysis" 
            m_runningAnalysisText = new SimpleTextDisplay("Running Analysis",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);

            m_lqText = new SimpleTextDisplay("Lq",
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_lqUnitValue = new SimpleTextDisplay("(dBuV):",
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_lqUnitValue.TextAlign = StringAlignment.Near;
            m_lqValue = new SimpleTextDisplay("0",
                Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_lqValue.TextAlign = StringAlignment.Far;

            

            m_clicksMoreThanLqText = new SimpleTextDisplay("Clicks > Lq:",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_clicksMoreThanLqValue = new SimpleTextDisplay("0 (0%)",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_clicksMoreThanLqValue.TextAlign = StringAlignment.Far;

            // Continuous Disturbances
            m_contDistText = new SimpleTextDisplay("Continuous Disturbances",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 350, 25);

            m_contDistCountedText = new SimpleTextDisplay("Counted:",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_contDistCountedValue = new SimpleTextDisplay("0",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_contDistCountedValue.TextAlign = StringAlignment.Far;
            m_contDistTotalTimeText = new SimpleTextDisplay("Total Time:",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_contDistTotalTimeValue = new SimpleTextDisplay("0.0000 s",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_contDistTotalTimeValue.TextAlign = StringAlignment.Far;

            // Clicked disturbance
            m_currentClickText = new SimpleTextDisplay("Selected Disturbance:",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 300, 25);
            m_currentClickValue = new SimpleTextDisplay("---",
              Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 100, 25);
            m_currentClickValue.TextAlign = StringAlignment.Near;

            m_currentClickTimeText = new SimpleTextDisplay("Time:",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_currentClickTimeValue = new SimpleTextDisplay("---",
               Graticule.DrawArea.Width + SMALL_FONT_SIZE, Graticule.YMarginTop + 100, 200, 25);
            m_currentClickTimeValue.TextAlign = StringAlignment.Near;



        }
        #endregion
    }
}
