/*
 * Draws a small annotation grid for three traces beside TRACE, TYPE and DET labels: a row of trace
 * numbers with a box around the selected trace, a row of trace-mode letters, and a row of detector
 * letters. Parameter arrays are assigned through properties that hook each element's change event,
 * and every change, including a selected-trace change, only sets a dirty flag. The grid is redrawn
 * only when the owner calls DataChanged, which clears the flag and forces an immediate paint of
 * the inner panel. That panel's Paint handler reads each array element, uses defaults when an
 * array is null, and turns enum values into letters through lookup tables. Letter colours are read
 * at paint time, while the panel and label backgrounds are applied only by ThemeColorChanged.
 */
#region Namespaces
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
#endregion

namespace Agilent.SA.Measurements
{
    ///<summary>
    /// This class presents the informations about traces: trace mode, detector, etc ...
    ///</summary>
	public class DetectorAnnotationPanel : UserControl
	{
		// Control variables
        private System.Windows.Forms.Label m_traceLabel;
        private System.Windows.Forms.Label m_modeLabel;
        private System.Windows.Forms.Label m_detLabel;
        private DetectorAnnotSubPanel m_panel;

        /// <summary>
        /// Font name and size for every letter in the grid; PaintPanel and PaintTraceMode build new
        /// Font objects from these on each paint.
        /// </summary>
        const string m_panelFontName = "Tahoma";
        const float m_panelFontPoints = 10.0f;

        /// <summary>
        /// Shown in the detector row instead of the detector letter whenever that trace's math mode
        /// is anything but Off.
        /// </summary>
        string m_mathLetter = "f";

        /// <summary>
        /// Created at the start of each PaintPanel call and disposed at its end, so it is only
        /// valid during a paint; PaintDetector draws with it.
        /// </summary>
        Font m_panelFont;
        /// <summary>
        /// One brush per trace colour for the numbers row, rebuilt and disposed on every paint.
        /// </summary>
        Brush[] m_panelBrush;
        
        private IEnumParameterArray  m_detector;
        private IBooleanParameterArray m_autoDetector;
        private IEnumParameterArray m_traceMode;
        private IEnumParameterArray m_traceMathMode;
        private IBooleanParameterArray m_traceUpdates;
        private IBooleanParameterArray m_traceVisible;
        private IIntParameter m_selectedTrace;
        private object m_stateLock;

        // colors used to draw letters
        private Color m_panelBkColor = Color.Black;

        private Color m_liveModeColor = Color.White;
        private Color m_viewModeColor = Color.Gray;

        private Color m_detectorAutoColor = Color.Green;
        private Color m_detectorManuColor = Color.White;

        private Color m_labelBackgroundColor = DefaultBackColor;

        // lookup tables for detector & mode
        private Hashtable m_detectorLetter;
        /// <summary>
        /// Both tables are keyed by boxed enum values, so a lookup must use the same enum type as
        /// the keys; a value with no entry returns null.
        /// </summary>
        private Hashtable m_traceModeLetter;

        /// <summary>
        /// Colours of traces 1 to 3 by index; each digit in the numbers row is drawn in its trace's
        /// colour.
        /// </summary>
        private Color[] m_traceColors;

        private Pen m_selectedTraceboxPen;
        /// <summary>
        /// Left edge in pixels of the selection box in the numbers row.
        /// </summary>
        private int m_xSelectedTrace;

        /// <summary>
        /// Dirty flag: setters and change handlers set it, and DataChanged clears it when it
        /// repaints. It starts true, so the first DataChanged call always paints.
        /// </summary>
        private bool m_update = true;

        private System.ComponentModel.Container components = null;
        
        #region Constructors 
		/// <summary>
		/// dataDict must hold an IIntParameter under "SelectedTrace", because the as-cast yields
		/// null otherwise and the subscription that follows throws. The handler is then run once so
		/// the box matches the current selection from the start.
		/// </summary>
		public DetectorAnnotationPanel(IDataDictionary dataDict)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_panelBrush =  new Brush[3];
            m_selectedTraceboxPen = new Pen(Color.LightGreen, 1);
            m_selectedTrace = dataDict["SelectedTrace"] as IIntParameter;
            m_selectedTrace.AfterValueChanged += OnSelectedTraceChanged;
            OnSelectedTraceChanged(this, EventArgs.Empty);

            m_detectorLetter = new Hashtable();
            m_detectorLetter[Detector.Error] = "E";
            m_detectorLetter[Detector.Rms] = "R";
            m_detectorLetter[Detector.Peak] = "P";
            m_detectorLetter[Detector.PosPeak] = "p";
            m_detectorLetter[Detector.Average] = "A";
            m_detectorLetter[Detector.QPeak] = "Q";
            m_detectorLetter[Detector.Sample] = "S";

            m_traceModeLetter = new Hashtable();
            m_traceModeLetter[TraceType.Average] = "A";
            m_traceModeLetter[TraceType.Normal] = "W";
            m_traceModeLetter[TraceType.MaxHold] = "M";
            m_traceModeLetter[TraceType.MinHold] = "m";

            m_traceColors = new Color[3];
            m_traceColors[0] = Color.FromArgb(255, 255, 0);
            m_traceColors[1] = Color.FromArgb(0, 255, 255);
            m_traceColors[2] = Color.FromArgb(255, 0, 255);

            // Double buffering with all painting done in WM_PAINT keeps the forced repaints from
            // DataChanged from flickering.
            this.SetStyle(ControlStyles.DoubleBuffer 
                | ControlStyles.UserPaint 
                | ControlStyles.AllPaintingInWmPaint, true);

        }
        #endregion

        #region Properties and Events
        public IEnumParameterArray TraceTypes
        {
            get { return m_traceMode; }
            set
            {
                // Null is accepted and makes PaintPanel use defaults for every trace. A non-null
                // array needs at least 3 elements because painting reads indices 0 to 2; extra
                // elements are hooked but never drawn. The same rule holds for all six array
                // properties.
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "TraceTypes.Length");

                // ConnectNew must run before the field is overwritten, because it needs the old
                // array to unhook it. Assigning the same array again unhooks and then rehooks each
                // element, so handlers are never attached twice.
                ConnectNew(value, m_traceMode);
                m_traceMode = value;
                // Only marks the grid dirty; nothing is redrawn until DataChanged is called.
                m_update = true;
            }
        }

        public IEnumParameterArray TraceMathModes
        {
            get { return m_traceMathMode; }
            set
            {
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "TraceMathModes.Length");

                ConnectNew(value, m_traceMathMode);
                m_traceMathMode = value;
                m_update = true;
            }
        }

        public IBooleanParameterArray TraceUpdates
        {
            get { return m_traceUpdates; }
            set
            {
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "TraceUpdates.Length");

                ConnectNew(value, m_traceUpdates);
                m_traceUpdates = value;
                m_update = true;
            }
        }

        public IBooleanParameterArray TraceVisible
        {
            get { return m_traceVisible; }
            set
            {
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "TraceVisible.Length");

                ConnectNew(value, m_traceVisible);
                m_traceVisible = value;
                m_update = true; 
            }
        }

        public IEnumParameterArray Detectors
        {
            get { return m_detector; }
            set
            {
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "Detectors.Length");

                ConnectNew(value, m_detector);
                m_detector = value;
                m_update = true;
            }
        }

        public IBooleanParameterArray AutoDetectors
        {
            get { return m_autoDetector; }
            set
            {
                if (value != null && value.Size < 3)
                    throw new ArgumentException("Length must be 3", "AutoDetectors.Length");

                ConnectNew(value, m_autoDetector);
                m_autoDetector = value;
                m_update = true;
            }
        }

        /// <summary>
        /// Maps the 1-based selected trace to the box's left edge in 15-pixel steps: trace 1 gives
        /// 0 and trace 3 gives 30. With the designer width of 53, the digits sit about 15.1 pixels
        /// apart (53 / 3.5), so the box lands on each digit.
        /// </summary>
        public void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_xSelectedTrace = (m_selectedTrace.Value - 1) * 15;
                m_update = true;
            }));
        }
        
        public object StateLock
        {
            get { return m_stateLock; }
            set { m_stateLock = value; }
        }

        /// <summary>
        /// BackPanelColor and LabelBackgroundColor only store values; this applies them to the
        /// inner panel and the three labels and marks the grid dirty.
        /// </summary>
        public void ThemeColorChanged()
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => 
            {
                m_panel.BackColor = m_panelBkColor;

                m_traceLabel.BackColor = m_labelBackgroundColor;
                m_modeLabel.BackColor = m_labelBackgroundColor;
                m_detLabel.BackColor = m_labelBackgroundColor;
                m_update = true;
            }));
        }

        /// <summary>
        /// If the dirty flag is set, clears it, invalidates this control and its children, and
        /// calls Update so the paint happens now instead of waiting for the message queue. Calls
        /// while the flag is clear do nothing, so frequent calls stay cheap.
        /// </summary>
        public void DataChanged()
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => 
            {
                if (m_update)
                {
                    m_update = false;

                    this.Invalidate(true);
                    this.Update();
                }
            }));
        }

        /// <summary>
        /// Hooked to every element of the six arrays; a value change only marks the grid dirty.
        /// </summary>
        private void DataChangedHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => 
            {
                m_update = true;
            }));
        }

        // Unhook/hook event to array
        void ConnectNew(IParameterArray nu, IParameterArray old)
        {
            // Either argument may be null: (null, old) only unhooks, as Dispose uses it, and (new,
            // null) only hooks.
            if (old != null)
            {
                foreach (IParameter p in old)
                    p.AfterValueChanged -= DataChangedHandler;
            }

            if (nu != null)
            {
                foreach (IParameter p in nu)
                    p.AfterValueChanged += DataChangedHandler;
            }
        }

        /// <summary>
        /// Unhooks the selected-trace parameter and all six arrays, since their events hold
        /// delegates to this control and would otherwise keep it reachable and keep calling its
        /// handlers after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_selectedTrace.AfterValueChanged -= OnSelectedTraceChanged;  
                ConnectNew(null, m_traceMode);
                ConnectNew(null, m_traceMathMode);
                ConnectNew(null, m_traceUpdates);
                ConnectNew(null, m_traceVisible);
                ConnectNew(null, m_detector);
                ConnectNew(null, m_autoDetector);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose( disposing );

           
        }
        #endregion 

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            m_traceLabel = new System.Windows.Forms.Label();
            m_modeLabel = new System.Windows.Forms.Label();
            m_detLabel = new System.Windows.Forms.Label();
            m_panel = new DetectorAnnotSubPanel();
            SuspendLayout();
            // 
            // m_traceLabel
            // 
            m_traceLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_traceLabel.Location = new System.Drawing.Point(-8, 4);
            m_traceLabel.Name = "m_traceLabel";
            m_traceLabel.Size = new System.Drawing.Size(48, 16);
            m_traceLabel.TabIndex = 0;
            m_traceLabel.Text = "TRACE";
            m_traceLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_modeLabel
            // 
            m_modeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_modeLabel.Location = new System.Drawing.Point(-1, 17);
            m_modeLabel.Name = "m_modeLabel";
            m_modeLabel.Size = new System.Drawing.Size(40, 16);
            m_modeLabel.TabIndex = 1;
            m_modeLabel.Text = "TYPE";
            m_modeLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_detLabel
            // 
            m_detLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_detLabel.Location = new System.Drawing.Point(-8, 32);
            m_detLabel.Name = "m_detLabel";
            m_detLabel.Size = new System.Drawing.Size(48, 16);
            m_detLabel.TabIndex = 2;
            m_detLabel.Text = "DET";
            m_detLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_panel
            // 
            m_panel.BackColor = System.Drawing.SystemColors.WindowFrame;
            m_panel.BorderStyle = BorderStyle.Fixed3D;
            m_panel.Location = new System.Drawing.Point(41, 2);
            m_panel.Name = "m_panel";
            m_panel.Size = new System.Drawing.Size(53, 46);
            m_panel.TabIndex = 3;
            m_panel.Paint += PaintPanel;
            // 
            // DetectorAnnotationPanel
            // 
            Controls.Add(m_panel);
            Controls.Add(m_detLabel);
            Controls.Add(m_modeLabel);
            Controls.Add(m_traceLabel);
            Name = "DetectorAnnotationPanel";
            Size = new System.Drawing.Size(94, 48);
            ResumeLayout(false);
		}
		#endregion Component Designer generated code

        #region Private methods
        private delegate void ChangedDelegate();

        /// <summary>
        /// Returns defaultValue only when the array is null. The index is not range-checked; this
        /// relies on the setters' minimum size of 3. The caller casts the returned object to the
        /// expected enum or bool.
        /// </summary>
        object SafeGetElement(IParameterArray array, int index, object defaultValue)
        {
            if (array == null)
                return defaultValue;

            return array[index].Value;
        }
        #endregion

        /// <summary>
        /// Returns the array itself, so a caller can replace an entry and the new colour shows on
        /// the next paint.
        /// </summary>
        public Color[] TraceColors
        {
            get { return m_traceColors; }
        }

        /// <summary>
        /// Exposes the dirty flag so the owner can force or suppress the next DataChanged repaint.
        /// </summary>
        public bool PaintUpdate
        {
            get { return m_update; }
            set { m_update = value; }
        }

        private void PaintPanel(object sender, PaintEventArgs e)
        {
            Graphics gr = e.Graphics;            
            
            // Rows sit at 0, y and 2y, where y is height / 3.5: the designer height of 46 gives
            // about 0, 13.1 and 26.3. Digits and detector letters are spaced width / 3.5 apart,
            // and mode letters width / 4 (53 / 4 = 13.25).
            float x = m_panel.Width / (3.5F);
            float y = m_panel.Height / (3.5F);

            // The font and brushes made here are disposed at the end of this method; PaintDetector
            // uses m_panelFont, so that disposal has to come after the detector loop.
            m_panelFont = new Font(m_panelFontName, m_panelFontPoints);

            m_panelBrush[0] = new SolidBrush(m_traceColors[0]);
            m_panelBrush[1] = new SolidBrush(m_traceColors[1]);
            m_panelBrush[2] = new SolidBrush(m_traceColors[2]);
            
            gr.DrawString("1", m_panelFont, m_panelBrush[0], 0, 0);
            gr.DrawString("2", m_panelFont, m_panelBrush[1], x, 0);
            gr.DrawString("3", m_panelFont, m_panelBrush[2], x * 2, 0);
            // A 10 by 15 box at the left edge computed in OnSelectedTraceChanged.
            gr.DrawRectangle(m_selectedTraceboxPen, m_xSelectedTrace, 0, 10, 15); 

            int i;
            float yLine = y;
            x = m_panel.Width / 4F;
            for (i = 0; i < 3; i++)
            {
                // For a null array each trace shows Normal mode ("W"), drawn as updating and
                // visible, with math treated as Off.
                TraceMathMode mathMode = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                PaintTraceMode(gr,
                                (TraceType)SafeGetElement(m_traceMode, i, TraceType.Normal),
                                (bool)SafeGetElement(m_traceUpdates, i, true),
                                (bool)SafeGetElement(m_traceVisible, i, true),
                                mathMode != TraceMathMode.Off,
                                i * x,
                                yLine);
            }

            float det = yLine + y;
            x = m_panel.Width / (3.5F);
            for (i = 0; i < 3; i++)
            {
                TraceMathMode mathMode = (TraceMathMode)SafeGetElement(m_traceMathMode, i, TraceMathMode.Off);
                // For a null array each trace shows the Peak detector ("P") in the auto colour.
                PaintDetector(gr,
                                (Detector)SafeGetElement(m_detector, i, Detector.Peak),                                
                                (bool)SafeGetElement(m_autoDetector, i, true),
                                mathMode != TraceMathMode.Off,
                                i * x,
                                det);
            }
            m_panelFont.Dispose();
            
            for (int k = 0; k < m_panelBrush.Length; k++)
                m_panelBrush[k].Dispose();
        }

        // Return/set the panel background color.
        public Color BackPanelColor
        {
            set { m_panelBkColor = value; }
            get { return m_panelBkColor;  }
        }


        // Return/set the color of the trace mode letter of a trace that is updating.
        public Color TraceModeLiveColor
        {
            // Colour properties are read on each paint and do not set the dirty flag, so a new
            // value appears on the next repaint that something else triggers.
            set { m_liveModeColor = value; }
            get { return m_liveModeColor; }
        }
        
    
        // Return/set the color of the trace mode letter of a trace that is not updating.
        public Color TraceModeViewColor
        {
            set { m_viewModeColor = value; }
            get { return m_viewModeColor; }
        }

        // return/set the background color of the three labels
        public Color LabelBackgroundColor
        {
            set { m_labelBackgroundColor = value; }
            get { return m_labelBackgroundColor; }
        }

        // Paint the trace mode at (x, y) in (gr, top-left justfied). The
        // color of the letter depends on "enabled", the letter is struck out
        // when not "visible", and the letter depends on "mode".
        private void PaintTraceMode (Graphics gr, TraceType mode, bool enabled, bool visible, bool math, float x, float y)
        {
            // Hidden traces get a struck-out letter. Because the style varies, a new font is made
            // here each call instead of reusing m_panelFont.
            FontStyle fontStyle;
            if(visible)
                fontStyle = FontStyle.Regular;
            else fontStyle = FontStyle.Strikeout;
            Font font = new Font(m_panelFontName, m_panelFontPoints, fontStyle);
            Brush brush;
            // "enabled" comes from TraceUpdates: the live colour for an updating trace, the view
            // colour for one that is not updating.
            if (enabled)
                brush = new SolidBrush(m_liveModeColor);
            else
                brush = new SolidBrush(m_viewModeColor);

            // copy the mode letter
            String letter = (String)m_traceModeLetter[mode];

            // write the letter
            gr.DrawString(letter, font, brush, x, y);

            brush.Dispose();
            font.Dispose();
        }


        // return/set detector auto color
        public Color DetectorAutoColor
        {
            set { m_detectorAutoColor = value; }
            get { return m_detectorAutoColor; }
        }

        // return/set detector manual color
        public Color DetectorManuColor
        {
            set { m_detectorManuColor = value; }
            get { return m_detectorManuColor; }
        }

        // Paint the detector at (x, y) in (gr, top-left justfied). The color of
        // the letter depends on "auto"; the letter depends on "det".
        private void PaintDetector (Graphics gr,
                                    Detector det,
                                    bool auto, 
                                    bool math,
                                    float x, 
                                    float y)
        {
            // choose the brush
            Brush brush;
            // The colour shows whether the detector is in auto or manual, even when the math
            // letter replaces the detector letter.
            if (auto)
                brush = new SolidBrush(m_detectorAutoColor);
            else
                brush = new SolidBrush(m_detectorManuColor);

            // if MATH is on, override the detector
            String letter;
            if(math)
                // use the math letter
                letter = m_mathLetter;
            else
                // copy the detector letter
                letter = (String)m_detectorLetter[det];

            // write the letter
            gr.DrawString(letter, m_panelFont, brush, x, y);

            // Only the brush belongs to this method; m_panelFont belongs to PaintPanel, which
            // disposes it.
            brush.Dispose();
        }
    }

    /// <summary>
    /// A Panel with the same double-buffered user-paint styles as the outer control, so the grid
    /// drawn by PaintPanel on its Paint event repaints without flicker.
    /// </summary>
    public class DetectorAnnotSubPanel : Panel
    {
        public DetectorAnnotSubPanel()
        {
            this.SetStyle(ControlStyles.DoubleBuffer
                | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
