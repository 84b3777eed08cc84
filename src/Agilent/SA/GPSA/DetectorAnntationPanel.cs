/*
 * Draws a small trace annotation strip: a number, a trace-mode letter and a detector letter for
 * each trace in the active range, coloured by live/view, auto/manual and visibility state. The
 * caller assigns the parameter arrays through the properties, and ConnectNew hooks each element's
 * AfterValueChanged so that any change only sets the m_update flag. A repaint happens only when
 * DataChanged runs and finds that flag set; it then invalidates and repaints on the UI thread, and
 * PaintPanel reads the current parameter values. The measurement selection picks a six-trace
 * window (StartTraceIndex to EndTraceIndex), and theme changes recolour the traces and
 * backgrounds.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.GPSA
{

    /// <summary>
    /// Summary description for DetectorAnnotationPanel.
    /// </summary>
    public class DetectorAnnotationPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static captions to the left of the drawing panel, labelling its three rows (trace, type,
        /// detector).
        /// </summary>
        private System.Windows.Forms.Label m_traceLabel;
        private System.Windows.Forms.Label m_modeLabel;
        private System.Windows.Forms.Label m_detLabel;
        /// <summary>
        /// Panel on which PaintPanel draws all three rows; it is hooked to its Paint event in
        /// InitializeComponent.
        /// </summary>
        private DetectorAnnotSubPanel m_panel;
        private const string m_panelFontName = "Tahoma";
        private const float m_panelFontPoints = 10F;
        /// <summary>
        /// Letter drawn in place of the detector letter for any trace whose math mode is not Off.
        /// </summary>
        private string m_mathLetter = "f";
        /// <summary>
        /// Overwritten from the data dictionary in the constructor; it sizes m_traceColors and is
        /// the minimum Size every assigned parameter array must have.
        /// </summary>
        private int NumOfTraces = 6;

        private System.ComponentModel.Container components = null;

        private IEnumParameterArray m_detector;
        private IBooleanParameterArray m_autoDetector;
        private IEnumParameterArray m_traceMode;
        private IEnumParameterArray m_traceMathMode;
        private IBooleanParameterArray m_traceUpdates;
        private IBooleanParameterArray m_traceVisible;
        private IIntParameter m_selectedTrace;

        private IEnumParameter _themes;
        private IDataDictionary _dataDictionary;
        private IEnumParameter _selectedMeas;

        private Color m_panelBkColor = Color.Black;
        private Color m_liveModeColor = Color.White;
        private Color m_viewModeColor = Color.Gray;
        private Color m_detectorAutoColor = Color.Green;
        private Color m_detectorManuColor = Color.White;
        private Color m_labelBackgroundColor = Control.DefaultBackColor;
        private object m_stateLock;
        /// <summary>
        /// Dirty flag: set by parameter changes, property setters and selection or measurement
        /// changes, and cleared by DataChanged just before it repaints.
        /// </summary>
        private bool m_update = true;

        /// <summary>
        /// Number of traces per measurement page; trace indexes are reduced modulo this value to
        /// get the displayed column and number.
        /// </summary>
        private int numOfSpectrumTraces = 6;

        private System.Collections.Hashtable m_detectorLetter;
        private System.Collections.Hashtable m_traceModeLetter;

        private Color[] m_traceColors;
        private Pen m_selectedTraceboxPen;
        /// <summary>
        /// Horizontal pixel offset of the selected-trace box, computed from the 1-based selected
        /// trace value.
        /// </summary>
        private int m_xSelectedTrace = 0;

        public DetectorAnnotationPanel(IDataDictionary dataDict)
        {
            _dataDictionary = dataDict;
            InitializeComponent();

            // Both counts are unboxed straight to int, so each dictionary entry must hold a boxed
            // int.
            NumOfTraces = (int)dataDict["NUM_TRACES"];
            numOfSpectrumTraces = (int)dataDict["NUM_SPECTRUM_TRACES"];

            StartTraceIndex = 0;
            // Default window is the first page of traces, e.g. indexes 0..5 when
            // NUM_SPECTRUM_TRACES is 6, until a measurement change resets it.
            EndTraceIndex = numOfSpectrumTraces - 1;

            m_selectedTraceboxPen = new Pen(Color.LightGreen, 1);
            // Must be read before the subscription and the initial OnSelectedTraceChanged call
            // below, both of which use it.
            m_selectedTrace = dataDict["SelectedTrace"] as IIntParameter;

            // The selected-trace box is placed now and moves each time this event fires.
            m_selectedTrace.AfterValueChanged += OnSelectedTraceChanged;
            OnSelectedTraceChanged(this, EventArgs.Empty);

            // Initialize letters for the detectors.
            m_detectorLetter = new Hashtable();
            m_detectorLetter[Detector.Average] = "A";
            m_detectorLetter[Detector.EmiAverage] = "E";
            m_detectorLetter[Detector.MsAverage] = "R";
            m_detectorLetter[Detector.Peak] = "P";
            m_detectorLetter[Detector.AutoPeak] = "p";
            m_detectorLetter[Detector.QuasiPeak] = "Q";
            m_detectorLetter[Detector.Normal] = "N";
            m_detectorLetter[Detector.Sample] = "S";

            // Initialize letters for the trace mode.
            m_traceModeLetter = new Hashtable();
            m_traceModeLetter[TraceType.Average] = "A";
            m_traceModeLetter[TraceType.ClearWrite] = "W";
            m_traceModeLetter[TraceType.MaxHold] = "M";
            m_traceModeLetter[TraceType.MinHold] = "m";

            // Initialize the trace colors.

            m_traceColors = new Color[NumOfTraces];
            // Builds a six-colour palette that repeats for every block of six traces; later theme
            // changes overwrite these entries in place.
            for (int i = 0; i < NumOfTraces; i++)
            {
                // Cycles the palette position, e.g. trace index 7 gives 7 % 6 = 1 and so shares
                // its colour with index 1.
                int index = i % 6;
                Color color = Color.FromArgb(255, 255, 0);
                if (index == 0)
                {
                    color = Color.FromArgb(255, 255, 0);
                }
                else if (index == 1)
                {
                    color = Color.FromArgb(0, 255, 255);
                }
                else if (index == 2)
                {
                    color = Color.FromArgb(255, 0, 255);
                }
                else if (index == 3)
                {
                    color = Color.FromArgb(0, 255, 127);
                }
                else if (index == 4)
                {
                    color = Color.FromArgb(255, 0, 95);
                }
                else if (index == 5)
                {
                    color = Color.FromArgb(95, 0, 255);
                }
                m_traceColors[i] = color;
            }

            // Set us up for optimized drawing.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Array of trace modes.
        /// </summary>
        public IEnumParameterArray TraceTypes
        {
            get { return m_traceMode; }
            set
            {
                // A null array is accepted and makes painting fall back to defaults; a smaller
                // array throws before anything is changed, so the old array stays connected.
                CheckTraceSize(value, "TraceTypes.Length");
                // Moves the change handlers from the old array to the new one; if the same array
                // is set again, its handlers are removed and then re-added, so they are never
                // doubled.
                ConnectNew(value, m_traceMode);
                m_traceMode = value;
                // Only marks the strip dirty; nothing is redrawn until DataChanged is next called.
                m_update = true;
            }
        }

        /// <summary>
        /// Array of math modes.
        /// </summary>
        public IEnumParameterArray TraceMathModes
        {
            get { return m_traceMathMode; }
            set
            {
                CheckTraceSize(value, "TraceMathModes.Length");
                ConnectNew(value, m_traceMathMode);
                m_traceMathMode = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Array of trace updates.
        /// </summary>
        public IBooleanParameterArray TraceUpdates
        {
            get { return m_traceUpdates; }
            set
            {
                CheckTraceSize(value, "TraceUpdates.Length");
                ConnectNew(value, m_traceUpdates);
                m_traceUpdates = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Array of trace visibility.
        /// </summary>
        public IBooleanParameterArray TraceVisible
        {
            get { return m_traceVisible; }
            set
            {
                CheckTraceSize(value, "TraceVisible.Length");
                ConnectNew(value, m_traceVisible);
                m_traceVisible = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Array of detectors.
        /// </summary>
        public IEnumParameterArray Detectors
        {
            get { return m_detector; }
            set
            {
                CheckTraceSize(value, "Detectors.Length");
                ConnectNew(value, m_detector);
                m_detector = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Array detector auto flags.
        /// </summary>
        public IBooleanParameterArray AutoDetectors
        {
            get { return m_autoDetector; }
            set
            {
                CheckTraceSize(value, "AutoDetectors.Length");
                ConnectNew(value, m_autoDetector);
                m_autoDetector = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Event handler for selected trace change.
        /// </summary>
        public void OnSelectedTraceChanged(object sender, EventArgs e)
        {
                // Maps the 1-based selected trace to a fixed 12-pixel step, e.g. trace 3 gives x =
                // 24; this step does not depend on panel width, unlike the trace number columns.
                m_xSelectedTrace =(m_selectedTrace.Value - 1) * 12;
                m_update = true;
        }

        /// <summary>
        /// Lock object which protects data values we care about.
        /// </summary>
        public object StateLock
        {
            get { return m_stateLock; }
            set { m_stateLock = value; }
        }

        private void CheckTraceSize(IParameterArray array, string argumentName)
        {
            if (array != null && array.Size < NumOfTraces)
            {
                // Arrays larger than NumOfTraces pass; only shorter ones are rejected.
                throw new System.ArgumentException(string.Format("Length must be {0}", NumOfTraces), argumentName);
            }
        }

        /// <summary>
        /// Theme Color Changed.
        /// </summary>
        public void ThemeColorChanged()
        {
            // Update the colors here if theme color changes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Depends on _themes, which InitializeEvents fills in from the dictionary, so
                // InitializeEvents must run before the first theme change.
                var commonColorMetrics = Agilent.SA.Graph.ThemeColorUtility.Instance.GetColorMetrics((Themes)_themes.Value);

                int len = commonColorMetrics.TraceColors.Length;

                // An empty theme palette leaves all colours as they were and skips the repaint.
                if (len == 0)
                {
                    return; //shouldn't happen
                }

                for (int i = 0; i < this.TraceColors.Length; ++i)
                {
                    // Each trace takes the theme colour for its position within its page, e.g.
                    // with 6 spectrum traces index 8 uses theme colour 2; a position past the end
                    // of the theme palette falls back to its first colour.
                    int tid = i % numOfSpectrumTraces;
                    TraceColors[i] = tid < len ? commonColorMetrics.TraceColors[tid] : commonColorMetrics.TraceColors[0];
                }

                // These setters only store colours; the drawing code reads them on the next paint.
                BackPanelColor = commonColorMetrics.BackColor;
                TraceModeLiveColor = commonColorMetrics.NormalAnnotColor;
                TraceModeViewColor = commonColorMetrics.GraticuleAnnotationColor;
                DetectorAutoColor = commonColorMetrics.SelectColor;
                DetectorManuColor = commonColorMetrics.NormalAnnotColor;

                m_panel.BackColor = m_panelBkColor;
                // Labels get m_labelBackgroundColor, which the theme does not change here; it can
                // be set only through LabelBackgroundColor.
                m_traceLabel.BackColor = m_labelBackgroundColor;
                m_modeLabel.BackColor = m_labelBackgroundColor;
                m_detLabel.BackColor = m_labelBackgroundColor;

                m_update = true;
                // m_update was just set, so this call is sure to repaint with the new colours.
                DataChanged();
            }
            );
        }

        /// <summary>
        /// EventConnectionManager for connecting the Parameters and their event.
        /// </summary>
        /// <param name="eventConnectManager">EventConnectionManager.</param>
        public void InitializeEvents(EventConnectionManager eventConnectManager)
        {
            if (eventConnectManager == null)
            {
                return;
            }

            if (_dataDictionary == null)
            {
                return;
            }

            // Each entry is optional; a missing Themes entry leaves _themes unset, and without
            // RtsaVirtualMeas no measurement handler is registered.
            if (_dataDictionary.Contains("Themes"))
            {
                _themes = _dataDictionary.SafeGet<IEnumParameter>("Themes");
            }

            if (_dataDictionary.Contains("RtsaVirtualMeas"))
            {
                _selectedMeas = _dataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas");
            }

            if (_selectedMeas != null)
            {
                // The connection manager owns this subscription, so OnMeasSelectionChanged runs
                // whenever the measurement parameter changes.
                eventConnectManager.Add(_selectedMeas, this.OnMeasSelectionChanged);
            }
        }

        /// <summary>
        /// StartTraceIndex.
        /// </summary>
        public int StartTraceIndex { get; protected set; }

        /// <summary>
        /// EndTraceIndex.
        /// </summary>
        public int EndTraceIndex { get; protected set; }

        /// <summary>
        /// Event handler for measurement setting change.
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="args">Event args </param>
        private void OnMeasSelectionChanged(object sender, EventArgs args)
        {
            // Spectrum analysis shows trace indexes 0..5, gated spectrum shows 6..11, and any
            // other measurement falls back to 0..5; the gated range needs parameter arrays and
            // m_traceColors of at least 12 entries.
            RtsaVirtualMeas currentMeas = (RtsaVirtualMeas)_selectedMeas.Value;
            if (RtsaVirtualMeas.SpectrumAnalysis == currentMeas)
            {
                StartTraceIndex = 0;
                EndTraceIndex = 5;
            }

            else if (RtsaVirtualMeas.GatedSpectrumAnalysis == currentMeas)
            {
                StartTraceIndex = 6;
                EndTraceIndex = 11;
            }
            else
            {
                StartTraceIndex = 0;
                EndTraceIndex = 5;
            }
            m_update = true;
            // Unlike the property setters, a measurement change repaints at once, because it calls
            // DataChanged itself.
            DataChanged();

        }

        /// <summary>
        /// Data changed event handler when UI thread available
        /// </summary>
        public void DataChanged()
        {
            // Runs the check on the control's UI thread through ControlsHelper.SafeBeginInvoke, so
            // any thread may call DataChanged.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_update)
                {
                    // The flag is cleared before painting, so a change that arrives while painting
                    // sets it again and is picked up by the next DataChanged call.
                    m_update = false;
                    // Invalidate(true) also invalidates child controls, including m_panel, and
                    // Update then paints them synchronously instead of waiting for the message
                    // queue.
                    Invalidate(true);
                    Update();
                }
            }
            );
        }

        private void DataChangedHandler(object sender, System.EventArgs e)
        {
            // Runs on whatever thread changed the parameter; it only records the change so that
            // drawing stays on the UI thread.
            m_update = true;
        }

        /// <summary>
        /// Either argument may be null: null old skips unhooking and null nu skips hooking, which
        /// lets Dispose pass null to unhook only.
        /// </summary>
        private void ConnectNew(IParameterArray nu, IParameterArray old)
        {
            if (old != null)
            {
                foreach (IParameter p in old)
                {
                    p.AfterValueChanged -= this.DataChangedHandler;
                }
            }

            if (nu != null)
            {
                foreach (IParameter p in nu)
                {
                    p.AfterValueChanged += this.DataChangedHandler;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the handlers so the parameters no longer keep this control reachable,
                // then drops the references to the dictionary and the measurement parameter.
                m_selectedTrace.AfterValueChanged -= OnSelectedTraceChanged;
                ConnectNew(null, m_traceMode);
                ConnectNew(null, m_traceMathMode);
                ConnectNew(null, m_traceUpdates);
                ConnectNew(null, m_traceVisible);
                ConnectNew(null, m_detector);
                ConnectNew(null, m_autoDetector);
                _dataDictionary = null;
                _selectedMeas = null;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_traceLabel = new System.Windows.Forms.Label();
            this.m_modeLabel = new System.Windows.Forms.Label();
            this.m_detLabel = new System.Windows.Forms.Label();
            this.m_panel = new Agilent.SA.GPSA.DetectorAnnotSubPanel();
            this.SuspendLayout();
            // 
            // m_traceLabel
            // 
            this.m_traceLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_traceLabel.Location = new System.Drawing.Point(-8, 0);
            this.m_traceLabel.Name = "m_traceLabel";
            this.m_traceLabel.Size = new System.Drawing.Size(48, 16);
            this.m_traceLabel.TabIndex = 0;
            this.m_traceLabel.Text = "TRACE";
            this.m_traceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_modeLabel
            // 
            this.m_modeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_modeLabel.Location = new System.Drawing.Point(0, 16);
            this.m_modeLabel.Name = "m_modeLabel";
            this.m_modeLabel.Size = new System.Drawing.Size(40, 16);
            this.m_modeLabel.TabIndex = 1;
            this.m_modeLabel.Text = "TYPE";
            this.m_modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_detLabel
            // 
            this.m_detLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_detLabel.Location = new System.Drawing.Point(-8, 32);
            this.m_detLabel.Name = "m_detLabel";
            this.m_detLabel.Size = new System.Drawing.Size(48, 16);
            this.m_detLabel.TabIndex = 2;
            this.m_detLabel.Text = "DET";
            this.m_detLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panel
            // 
            this.m_panel.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_panel.Location = new System.Drawing.Point(40, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(80, 48);
            this.m_panel.TabIndex = 3;
            this.m_panel.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPanel);
            // 
            // DetectorAnnotationPanel
            // 
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_detLabel);
            this.Controls.Add(this.m_modeLabel);
            this.Controls.Add(this.m_traceLabel);
            this.Name = "DetectorAnnotationPanel";
            this.Size = new System.Drawing.Size(120, 48);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Get the orientation element value safely.
        /// </summary>
        /// <param name="array">Array.</param>
        /// <param name="index">Index of element.</param>
        /// <param name="defaultValue">Default value if array is null.</param>
        /// <returns>Value (or default).</returns>
        private object SafeGetElement(IParameterArray array, int index, object defaultValue)
        {
            if (array == null)
                return defaultValue;
            // A non-null array is indexed directly with the trace index.
            return array[index].Value;
        }

        /// <summary>
        /// Trace colors.
        /// </summary>
        public Color[] TraceColors
        {
            get { return m_traceColors; }
        }

        /// <summary>
        /// gets or sets paint update state.
        /// </summary>
        public bool PaintUpdate
        {
            get { return m_update; }
            set { m_update = value; }
        }

        private void PaintPanel(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Trace numbers and detector letters are spaced Width/6.5 apart, e.g. about 12.3
            // pixels for the designer width of 80; rows are Height/3.5 apart, about 13.7 pixels
            // for height 48.
            float panelInc = m_panel.Width / 6.5F;
            float hPos = m_panel.Height / 3.5F;
            SolidBrush traceBrush;
            int j = 0;


            // Paint trace numbers (1 through NumOfTraces typically).
            using (Font traceFont = new Font(m_panelFontName, m_panelFontPoints))
            {
                for (int i = StartTraceIndex; i <= EndTraceIndex; i++)
                {
                    // The column and the displayed number come from the position within the page,
                    // so gated trace index 6 is drawn as "1" in the first column while still using
                    // colour 6.
                    j = i % numOfSpectrumTraces;
                    using (traceBrush = new SolidBrush(m_traceColors[i]))
                    {
                        g.DrawString((j + 1).ToString(), traceFont, traceBrush, panelInc * j, 0);
                    }
                }
            }

            // The 10x15 box is drawn at the fixed 12-pixel step from OnSelectedTraceChanged, over
            // the trace number row.
            g.DrawRectangle(m_selectedTraceboxPen, m_xSelectedTrace, 0, 10, 15);


            // Paint trace modes.
            float vPos = 0 + hPos;
            // The mode row uses a narrower Width/7.0 step, e.g. about 11.4 pixels for width 80.
            panelInc = m_panel.Width / 7.0F;
            for (int i = StartTraceIndex; i <= EndTraceIndex; i++)
            {
                j = i % numOfSpectrumTraces;
                // Unassigned arrays fall back to math off, clear-write mode, updating and visible,
                // so the strip can paint before any property is set.
                TraceMathMode mathMode = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                PaintTraceMode(g, (TraceType)SafeGetElement(m_traceMode, i, TraceType.ClearWrite),
                    (bool)SafeGetElement(m_traceUpdates, i, true),
                    (bool)SafeGetElement(m_traceVisible, i, true),
                    mathMode != TraceMathMode.Off,
                    j * panelInc, vPos);
            }

            // Paint the detector types.
            float vPos2 = vPos + hPos;
            panelInc = m_panel.Width / 6.5F;
            for (int i = StartTraceIndex; i <= EndTraceIndex; i++)
            {
                j = i % numOfSpectrumTraces;
                TraceMathMode mathMode = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                // Missing detector arrays default to Normal with auto on.
                PaintDetector(g, (Detector)SafeGetElement(m_detector, i, Detector.Normal),
                    (bool)SafeGetElement(m_autoDetector, i, true),
                    mathMode != TraceMathMode.Off,
                    j * panelInc, vPos2);
            }
        }

        /// <summary>
        /// gets or sets Trace panel background color.
        /// </summary>
        public Color BackPanelColor
        {
            get { return m_panelBkColor; }
            set { m_panelBkColor = value; }
        }

        /// <summary>
        /// gets or sets the Trace mode color for Live.
        /// </summary>
        public Color TraceModeLiveColor
        {
            get { return m_liveModeColor; }
            set { m_liveModeColor = value; }
        }

        /// <summary>
        /// gets or sets the Trace mode color for View.
        /// </summary>
        public Color TraceModeViewColor
        {
            get { return m_viewModeColor; }
            set { m_viewModeColor = value; }
        }

        /// <summary>
        /// gets or sets Label background color.
        /// </summary>
        public Color LabelBackgroundColor
        {
            get { return m_labelBackgroundColor; }
            set { m_labelBackgroundColor = value; }
        }



        /// <summary>
        /// Paint the trace mode based on enabled state, visible state and math state (math off or on).
        /// </summary>
        private void PaintTraceMode(Graphics gr, TraceType mode, bool enabled, bool visible, bool math, float x, float y)
        {
            // A hidden trace keeps its mode letter but draws it struck out.
            FontStyle fontStyle = visible ? FontStyle.Regular : FontStyle.Strikeout;
            var traceFont = new Font(m_panelFontName, m_panelFontPoints, fontStyle);
            Brush traceBrush;
            // The update flag picks the colour: the live colour when updating, the view colour
            // when not.
            if (enabled)
            {
                traceBrush = new SolidBrush(m_liveModeColor);
            }
            else
            {
                traceBrush = new SolidBrush(m_viewModeColor);
            }
            // The letter comes from the table built in the constructor, e.g. MaxHold gives "M" and
            // MinHold gives "m".
            string letter = (string)m_traceModeLetter[mode];
            gr.DrawString(letter, traceFont, traceBrush, x, y);
            traceBrush.Dispose();
            traceFont.Dispose();
        }

        /// <summary>
        /// gets or sets the Detector color for Auto.
        /// </summary>
        public Color DetectorAutoColor
        {
            get { return m_detectorAutoColor; }
            set { m_detectorAutoColor = value; }
        }

        /// <summary>
        /// gets or sets the Trace mode color for manual.
        /// </summary>
        public Color DetectorManuColor
        {
            get { return m_detectorManuColor; }
            set { m_detectorManuColor = value; }
        }

        /// <summary>
        /// Painte the detector based on automatic state and math state (math off or on).
        /// </summary>
        private void PaintDetector(Graphics gr, Detector det, bool auto, bool math, float x, float y)
        {
            Brush editBrush;
            // Colour depends only on the auto flag, so a math trace still shows auto or manual
            // colouring on its "f".
            if (auto)
            {
                editBrush = new SolidBrush(m_detectorAutoColor);
            }
            else
            {
                editBrush = new SolidBrush(m_detectorManuColor);
            }
            string letter;
            if (math)
                letter = m_mathLetter;
            else
                letter = (string)m_detectorLetter[det];

            using (Font traceFont = new Font(m_panelFontName, m_panelFontPoints))
            {
                gr.DrawString(letter, traceFont, editBrush, x, y);
            }

            editBrush.Dispose();
        }
    }

    /// <summary>
    /// DetectorAnnotSubPanel.
    /// </summary>
    public class DetectorAnnotSubPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public DetectorAnnotSubPanel()
        {
            // Enables the same double-buffered user painting as the parent control, so the strip
            // drawn in PaintPanel does not flicker.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer, true);

        }
    }
}
