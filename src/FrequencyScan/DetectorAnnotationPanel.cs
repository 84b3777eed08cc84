/*
 * Draws a small three-column annotation grid for traces 1 to 3. The top row holds coloured trace
 * numbers with a box around the selected trace, the middle row holds trace-type letters, and the
 * bottom row holds detector letters. The parameter arrays assigned through the properties have
 * their value-change events wired to a dirty flag. DataChanged runs on the UI thread, repaints
 * only when that flag is set, and then clears it. PaintPanel runs from the sub-panel's Paint event
 * and reads every array through SafeGetElement, so an unassigned array falls back to a default
 * value.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using System.ComponentModel;



using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class DetectorAnnotationPanel:System.Windows.Forms.UserControl
	{
        // Delegate for XxxxChanged events
        private delegate void ChangedDelegate();

        // display attributes
        private string m_mathLetter = "f";
        private Color m_panelBkColor = Color.Black;
        private Color m_liveModeColor = Color.White;
        private Color m_viewModeColor = Color.Gray;
        /// <summary>
        /// An automatically chosen detector is drawn green and a manually chosen one white. The
        /// live and view colours are chosen by each trace's update flag.
        /// </summary>
        private Color m_detectorAutoColor = Color.Green;
        private Color m_detectorManuColor = Color.White;
        private Color m_labelBackgroundColor=Control.DefaultBackColor;
        
        private System.Windows.Forms.Label m_traceLabel;
        private System.Windows.Forms.Label m_modeLabel;
        private System.Windows.Forms.Label m_detLabel;
        private DetectorAnnotSubPanel m_panel;
        private const string m_panelFontName = "Tahoma";
        private const float m_panelFontPoints = 10;
        private Font m_panelFont;
        /// <summary>
        /// Holds one brush per trace colour. The brushes are rebuilt and disposed on every paint.
        /// </summary>
        private Brush[] m_panelBrush;
        /// <summary>
        /// The dirty flag starts true so that the first DataChanged call repaints.
        /// </summary>
        private bool m_update = true;


        /// <summary>
        /// Each of these arrays is indexed 0 to 2 for traces 1 to 3. Any of them may be null, in
        /// which case painting uses defaults.
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray m_detector;
        private Keysight.SA.Data.IBooleanParameterArray m_autoDetector;
        
        private Keysight.SA.Data.IEnumParameterArray m_traceMode;
        private Keysight.SA.Data.IEnumParameterArray m_traceMathMode;
        private Keysight.SA.Data.IBooleanParameterArray m_traceUpdates;
        private Keysight.SA.Data.IBooleanParameterArray m_traceVisible;

        private Keysight.SA.Data.IIntParameter m_selectedTrace;
        /// <summary>
        /// Stored and returned by the StateLock property only; nothing in this class locks on it.
        /// </summary>
        private object m_stateLock;

        // maps from Enums to letters for display
        private Hashtable m_detectorLetter;
        /// <summary>
        /// Looking up an enum value that is absent from either map yields null rather than a
        /// letter.
        /// </summary>
        private Hashtable m_traceModeLetter;

        // keep this array of colors available to those using this class so they dont need to copy the colors used.
        private System.Drawing.Color[] m_traceColors;
        // the pen used to draw the highlight box
        private System.Drawing.Pen m_selectedTraceboxPen;
        // location of the selected trace
        private int m_xSelectedTrace;

        /// <summary>
        /// Only disposed here; the designer code adds nothing to it.
        /// </summary>
        private System.ComponentModel.Container components;

        // ctor
		public DetectorAnnotationPanel(IDataDictionary dataDict)
		{
			InitializeComponent();

            // panel brushes
            m_panelBrush = new Brush[3];

            // an pen to draw the selected trace highlight box
            m_selectedTraceboxPen=new Pen(System.Drawing.Color.LightGreen,1);

            // an int representing the selected trace
            m_selectedTrace = dataDict[NameStrings.SelectedTrace] as IIntParameter;
            // The handler is called once right after subscribing so that the highlight position
            // matches the current selection before the first paint. The dictionary entry must be
            // an IIntParameter, otherwise the cast yields null and this line throws.
            m_selectedTrace.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
            OnSelectedTraceChanged(this, EventArgs.Empty);

            // maps from Detector enum to a string letter found in Vsa1
            m_detectorLetter = new Hashtable();
            m_detectorLetter[Detector.EmiAverage] = "E";
            m_detectorLetter[Detector.RmsAverage] = "R";
            m_detectorLetter[Detector.PosPeak] = "P";
            // A lowercase letter separates NegPeak from PosPeak, as "m" separates MinHold from
            // MaxHold below.
            m_detectorLetter[Detector.NegPeak] = "p";
            m_detectorLetter[Detector.Average] = "A";
            m_detectorLetter[Detector.QuasiPeak] = "Q";

            // maps from TraceType enum to a string letter found in Vsa1
            m_traceModeLetter = new Hashtable();
            m_traceModeLetter[TraceType.AvgHold] = "A";
            m_traceModeLetter[TraceType.Write] = "W";
            m_traceModeLetter[TraceType.MaxHold] = "M";
            m_traceModeLetter[TraceType.MinHold] = "m";

            // trace colors
            m_traceColors = new Color[3];
            // Indices 0 to 2 correspond to traces 1 to 3. PaintPanel uses these colours for the
            // number row, and TraceColors exposes the same array.
            m_traceColors[0] = Color.FromArgb(255, 255, 0);
            m_traceColors[1] = Color.FromArgb(0, 255, 255);
            m_traceColors[2] = Color.FromArgb(255, 0, 255);
            // Double-buffered user painting, which the sub-panel also sets, keeps repaints from
            // flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        // public properties of various values that the annotation panel needs
        public IEnumParameterArray TraceTypes
        {
            get { return m_traceMode; }
            set
            {
                // Null is accepted and just detaches the old array. Otherwise at least three
                // entries are required, and only the first three are ever read.
                if ( (value != null) && (value.Size < 3) )
                    throw new ArgumentException("Length must be 3", "TraceTypes.Length");
                // ConnectNew runs before the field is replaced, so handlers move from the old
                // array to the new one. Setting the flag makes the next DataChanged repaint. The
                // other array setters follow the same pattern.
                ConnectNew(value, m_traceMode);
                m_traceMode = value;
                m_update = true;
            }
        }
        // math modes
        public IEnumParameterArray TraceMathModes
        {
            get { return m_traceMathMode; }
            set
            {
                if ((value != null) && (value.Size < 3))
                    throw new ArgumentException("Length must be 3", "TraceMathModes.Length");
                ConnectNew(value, m_traceMathMode);
                m_traceMathMode = value;
                m_update = true;
            }
        }

        // trace update modes

        public IBooleanParameterArray TraceUpdates
        {
            get { return m_traceUpdates; }
            set
            {
                if ((value != null) && (value.Size < 3))
                    throw new ArgumentException("Length must be 3", "TraceUpdates.Length");
                ConnectNew(value, m_traceUpdates);
                m_traceUpdates = value;
                m_update = true;
            }
        }

        // trace visibility
        public IBooleanParameterArray TraceVisible
        {
            get { return m_traceVisible; }
            set
            {
                if ((value != null) && (value.Size < 3))
                    throw new ArgumentException("Length must be 3", "TraceVisible.Length");
                ConnectNew(value, m_traceVisible);
                m_traceVisible = value;
                m_update = true;
            }
        }
      
        // the detector modes
        public IEnumParameterArray Detectors
        {
            get { return m_detector; }
            set 
            {
                if ( (value != null) && (value.Size < 3) )
                    throw new ArgumentException("Length must be 3", "Detectors.Length");
                ConnectNew(value, m_detector);
                m_detector = value;
                m_update = true;
            }
        }

        // auto detect values
        public IBooleanParameterArray AutoDetectors
        {
            get { return m_autoDetector; }
            set 
            {
                
                if ( (value != null) && (value.Size < 3) )
                    throw new ArgumentException("Length must be 3", "AutoDetectors.Length");
                ConnectNew(value, m_autoDetector);
                m_autoDetector = value;
                m_update = true;
            }
        }

        // an event handler for the selected trace change
        public void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            // calculate x index by trace number
            m_xSelectedTrace = ((int)m_selectedTrace.Value - 1) * 15;
            // Trace numbers are 1-based, so trace 1 gives x 0, trace 2 gives 15 and trace 3 gives
            // 30. This is the x of the highlight box drawn in PaintPanel.
            m_update = true;
        }

        // state locker
        public object StateLock
        {
            get { return m_stateLock; }
            set { m_stateLock = value; }
        }

        // theme color changed eventhandler
        public void ThemeColorChanged()
        {
            // Posted to the UI thread. It applies whatever BackPanelColor and LabelBackgroundColor
            // hold at that moment, so set those before calling.
            this.SafeBeginInvoke(delegate()
            {
                this.m_panel.BackColor = m_panelBkColor;
                this.m_traceLabel.BackColor = m_labelBackgroundColor;
                this.m_modeLabel.BackColor = m_labelBackgroundColor;
                this.m_detLabel.BackColor = m_labelBackgroundColor;
                m_update = true;
            }
                );
        }

        // public data update asynchronously
        public void DataChanged()
        {
            // The flag is tested and cleared on the UI thread. Invalidate(true) includes the
            // sub-panel, and Update paints immediately instead of waiting for the message queue.
            this.SafeBeginInvoke(delegate()
                {
                    if (m_update)
                    {
                        m_update = false;
                        this.Invalidate(true);
                        this.Update();
                    }
                }
            );
        }

        private void DataChangedHandler(object sender, System.EventArgs e)
        {
            // Only marks the panel dirty; the redraw waits for the next DataChanged call.
            m_update = true;
        }

        // manages connections of DataChangedEvents
        private void ConnectNew(IParameterArray nu, IParameterArray old)
        {
            // Removing a fresh delegate instance still detaches, because delegates compare equal
            // when their target and method match.
            if (old != null)
            {
                foreach (IParameter p in old)
                {
                    p.AfterValueChanged -= new EventHandler(DataChangedHandler);
                }
            }
            if (nu != null)
            {
                foreach (IParameter p in nu)
                {
                    p.AfterValueChanged += new EventHandler(DataChangedHandler);
                }
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_traceLabel = new System.Windows.Forms.Label();
            this.m_modeLabel = new System.Windows.Forms.Label();
            this.m_detLabel = new System.Windows.Forms.Label();
            this.m_panel = new Agilent.SA.Measurements.FrequencyScan.DetectorAnnotSubPanel();
            this.SuspendLayout();
            // 
            // m_traceLabel
            // 
            this.m_traceLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_traceLabel.Location = new System.Drawing.Point(-8, 4);
            this.m_traceLabel.Name = "m_traceLabel";
            this.m_traceLabel.Size = new System.Drawing.Size(48, 16);
            this.m_traceLabel.TabIndex = 0;
            this.m_traceLabel.Text = "TRACE";
            this.m_traceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_modeLabel
            // 
            this.m_modeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_modeLabel.Location = new System.Drawing.Point(-1, 17);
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
            this.m_panel.Location = new System.Drawing.Point(41, 2);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(53, 46);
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
            this.Size = new System.Drawing.Size(94, 48);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The default is returned only when the array itself is null. The index must still be
        /// within range, which the setters' size check covers for indices 0 to 2.
        /// </summary>
        private object SafeGetElement(IParameterArray array, int index, object defaultValue)
        {
            if (array == null)
                return defaultValue;

            return array[index].Value;
        }

        // public values derived from private private members
        public Color[] TraceColors
        {
            get { return m_traceColors; }
        }

        // property PaintUpdate - used to determine whether or not this uses a wm_paint to do updates
        public bool PaintUpdate
        {
            get { return m_update; }
            set { m_update = value; }
        }
 
         // paint routine
        private void PaintPanel(object sender, PaintEventArgs e)
        {
            // The font and brushes are created at the start of every paint and disposed at its
            // end.
            Graphics g = e.Graphics;
            float sz;
            float ySizeForEachTrace;

            // x size for each "element" of a trace for modes and detectors.
            sz = m_panel.Width/3.5f;
            // For the designer size of 53 by 46, the column step is about 15.1 pixels and the row
            // height about 13.1.
            ySizeForEachTrace = m_panel.Height/3.5f;

            // annotate data
            m_panelFont = new Font(m_panelFontName, m_panelFontPoints);
            // trace colors used in annotation
            m_panelBrush[0] = new SolidBrush(m_traceColors[0]);
            m_panelBrush[1] = new SolidBrush(m_traceColors[1]);
            m_panelBrush[2] = new SolidBrush(m_traceColors[2]);

            // draw the color banners
            g.DrawString("1", m_panelFont, m_panelBrush[0], 0, 0);
            // The trace numbers sit at 0, sz and 2*sz, which is about 0, 15 and 30 pixels.
            g.DrawString("2", m_panelFont, m_panelBrush[1], sz, 0);
            g.DrawString("3", m_panelFont, m_panelBrush[2], sz * 2, 0);

            // The box is 10 by 15 and moves in fixed 15-pixel steps from m_xSelectedTrace, not in
            // sz steps.
            g.DrawRectangle(m_selectedTraceboxPen, m_xSelectedTrace, 0, 10, 15);

            // draw each trace's mode
            float row = ySizeForEachTrace;
            // The type row uses a narrower step, width / 4 (13.25 for width 53), than the other
            // two rows.
            sz = m_panel.Width/4.0f;

            TraceMathMode math;

            for (int i = 0; i < 3; i++)
            {
                // Unassigned arrays default to math Off, type Write, updating, visible, detector
                // PosPeak and auto detector.
                math = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                PaintTraceMode(g, (TraceType)SafeGetElement(m_traceMode, i, TraceType.Write),
                    (bool)SafeGetElement(m_traceUpdates, i, true),
                    (bool)SafeGetElement(m_traceVisible, i, true),
                    math != TraceMathMode.Off,
                    i * sz, row);
            }

            // draw each trace's detector
            float row3 = row + ySizeForEachTrace;
            // The detector row goes back to the width / 3.5 step, so it lines up with the number
            // row.
            sz = m_panel.Width / 3.5f;

            for (int i = 0; i < 3; i++)
            {
                math = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                PaintDetector(g, (Detector)SafeGetElement(m_detector, i, Detector.PosPeak),
                              (bool)SafeGetElement(m_autoDetector, i, true),
                              math != TraceMathMode.Off,
                              i * sz, row3);
            }

            // The font is disposed only after PaintDetector has finished, because PaintDetector
            // draws with it.
            m_panelFont.Dispose();
            for (int i = 0; i < m_panelBrush.Length; i++)
                m_panelBrush[i].Dispose();
        }

        // public properties of various proper
        public Color BackPanelColor
        {
            // The new colour reaches the sub-panel only when ThemeColorChanged runs;
            // LabelBackgroundColor works the same way for the labels.
            get { return m_panelBkColor; }
            set { m_panelBkColor = value; }
        }

        public Color TraceModeLiveColor
        {
            // The live and view colours are read at paint time, so a change shows on the next
            // repaint.
            get { return m_liveModeColor; }
            set { m_liveModeColor = value; }
        }

        public Color TraceModeViewColor
        {
            get { return m_viewModeColor; }
            set { m_viewModeColor = value; }
        }
        public Color LabelBackgroundColor
        {
            get { return m_labelBackgroundColor; }
            set { m_labelBackgroundColor = value; }
        }

        // trace mode paint method
        private void PaintTraceMode(Graphics gr, TraceType mode, bool enabled, bool visible, bool math, float x, float y)
        {
            // A hidden trace is drawn struck through. An updating trace uses the live colour and
            // any other trace uses the view colour.
            FontStyle fs = visible ? FontStyle.Regular : FontStyle.Strikeout;
            Font f = new Font(m_panelFontName, m_panelFontPoints, fs);
            Brush brush;

            if (enabled)
                brush = new SolidBrush(m_liveModeColor);
            else
                brush = new SolidBrush(m_viewModeColor);

            string modeLetter;

            modeLetter = (string)m_traceModeLetter[mode];

            gr.DrawString(modeLetter, f, brush, x, y);

            brush.Dispose();
            f.Dispose();
        }

        // public detector properties
        public Color DetectorAutoColor
        {
            get { return m_detectorAutoColor; }
            set { m_detectorAutoColor = value; }
        }

        public Color DetectorManuColor
        {
            get { return m_detectorManuColor; }
            set { m_detectorManuColor = value; }
        }

        // detector mode painter
        private void PaintDetector(Graphics gr, Detector det, bool auto, bool math, float x, float y)
        {
            Brush brush;

            if (auto)
                brush = new SolidBrush(m_detectorAutoColor);
            else
                brush = new SolidBrush(m_detectorManuColor);

            string detLetter;

            // While math is on, the detector letter is replaced by m_mathLetter.
            if (math)
                detLetter = m_mathLetter;
            else
                detLetter = (string)m_detectorLetter[det];

            // Uses the shared font created in PaintPanel, so this method works only while
            // PaintPanel is running.
            gr.DrawString(detLetter, m_panelFont, brush, x, y);
            brush.Dispose();

        }
	}

    public class DetectorAnnotSubPanel : Panel
    {
        public DetectorAnnotSubPanel()
        {
            // The same paint styles are set here because all drawing happens in this panel's Paint
            // event.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
