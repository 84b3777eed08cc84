/*
 * Builds a read-only grid of text boxes, three rows (RF, LO, IF) by three columns (fixed, start,
 * stop), plus one picture box per row, and keeps the boxes showing frequency parameters read from
 * a data dictionary. The calls are meant to run in this order: InitializeDataObjects, then
 * ConnectEvents, then Initialize; ConnectEvents reads m_FreqMode, so the dictionary must be set
 * first. Each bound parameter's AfterValueChanged reaches UpdateBoxes and the stored diagram
 * refresh handler, and a frequency mode change reruns ConfigureControlVisibility; both hand their
 * control work to ControlsHelper.SafeBeginInvoke. The LO and IF fixed entries come from
 * NoiseFigureFunctions rather than by name, and BindDynamicMixerParams rebinds them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// The frequency rows of the DUT setup page: RF, LO and IF, each with its fixed, start and stop
    /// frequency boxes and an eye marking it on the diagram. The boxes show the noise figure settings;
    /// clicking one opens its panel (the owner's handlers). Fixed boxes show in a fixed frequency mode,
    /// start and stop otherwise; the LO and IF rows only for a frequency converting DUT.
    /// </summary>
    public class FrequencyGroup : UserControl
    {
        /// <summary>
        /// Indexed [row, column] with the RF/LO/IF and Fixed/Start/Stop constants; m_Params uses
        /// the same indices, so box [r, c] always shows m_Params[r, c].
        /// </summary>
        private readonly TextBox[,] m_Boxes = new TextBox[3, 3];
        private readonly PictureBox[] m_Eyes = new PictureBox[3];
        private IDataDictionary m_Data;
        private IEnumParameter m_DUT;
        private IEnumParameter m_FreqMode;
        /// <summary>
        /// A null entry shows as an empty box and is skipped by Subscribe and Unsubscribe.
        /// </summary>
        private IFrequencyParameter[,] m_Params = new IFrequencyParameter[3, 3];
        /// <summary>
        /// Added to every bound parameter's AfterValueChanged by Subscribe; set by ConnectEvents
        /// and replaced by BindDynamicMixerParams.
        /// </summary>
        private EventHandler m_DiagramRefresh;

        private const int RF = 0, LO = 1, IF = 2;
        private const int Fixed = 0, Start = 1, Stop = 2;

        public FrequencyGroup()
        {
            string[] rows = { "RF", "LO", "IF" };
            string[] columns = { "Fixed", "Start", "Stop" };
            // Rows are 36 px apart and columns 240 px apart; for example, the LO stop box (r 1, c
            // 2) lands at (560, 58).
            for (int r = 0; r < 3; r++)
            {
                Controls.Add(new Label { Text = rows[r], Location = new Point(0, 24 + r * 36), Size = new Size(40, 24) });
                m_Eyes[r] = new PictureBox { Location = new Point(44, 20 + r * 36), Size = new Size(28, 28), SizeMode = PictureBoxSizeMode.Zoom };
                Controls.Add(m_Eyes[r]);
                for (int c = 0; c < 3; c++)
                {
                    // Column headers are added only once, while the first row is being built.
                    if (r == 0)
                        Controls.Add(new Label { Text = columns[c], Location = new Point(80 + c * 240, 0), Size = new Size(200, 18) });
                    // Read-only, so box text only ever comes from UpdateBoxes.
                    m_Boxes[r, c] = new TextBox { Location = new Point(80 + c * 240, 22 + r * 36), Size = new Size(200, 24), ReadOnly = true };
                    Controls.Add(m_Boxes[r, c]);
                }
            }
        }

        public PictureBox RFEye { get { return m_Eyes[RF]; } }
        public PictureBox LOEye { get { return m_Eyes[LO]; } }
        public PictureBox IFEye { get { return m_Eyes[IF]; } }
        public TextBox RFFixedBox { get { return m_Boxes[RF, Fixed]; } }
        public TextBox RFStartBox { get { return m_Boxes[RF, Start]; } }
        public TextBox RFStopBox { get { return m_Boxes[RF, Stop]; } }
        public TextBox LOFixedBox { get { return m_Boxes[LO, Fixed]; } }
        public TextBox LOStartBox { get { return m_Boxes[LO, Start]; } }
        public TextBox LOStopBox { get { return m_Boxes[LO, Stop]; } }
        public TextBox IFFixedBox { get { return m_Boxes[IF, Fixed]; } }
        public TextBox IFStartBox { get { return m_Boxes[IF, Start]; } }
        public TextBox IFStopBox { get { return m_Boxes[IF, Stop]; } }

        /// <summary>
        /// Must run before ConnectEvents and Initialize, which use m_FreqMode, m_DUT and m_Params.
        /// </summary>
        public void InitializeDataObjects(IDataDictionary dd)
        {
            // m_Data is stored before BindMixerFixedParams, which passes it to
            // NoiseFigureFunctions.
            m_Data = dd;
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_FreqMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_Params[RF, Fixed] = dd.SafeGet<IFrequencyParameter>("RFFixedFreq");
            m_Params[RF, Start] = dd.SafeGet<IFrequencyParameter>("RFFreqStart");
            m_Params[RF, Stop] = dd.SafeGet<IFrequencyParameter>("RFFreqStop");
            m_Params[LO, Start] = dd.SafeGet<IFrequencyParameter>("LOFreqStart");
            m_Params[LO, Stop] = dd.SafeGet<IFrequencyParameter>("LOFreqStop");
            m_Params[IF, Start] = dd.SafeGet<IFrequencyParameter>("IFFreqStart");
            m_Params[IF, Stop] = dd.SafeGet<IFrequencyParameter>("IFFreqStop");
            BindMixerFixedParams();
        }

        /// <summary>Shows the values and the boxes of the present mode.</summary>
        public void Initialize()
        {
            // Called directly rather than from an event, with this control as the sender.
            UpdateBoxes(this, EventArgs.Empty);
            ConfigureControlVisibility();
        }

        /// <summary>handlers: the diagram refresh (EventHandler), a box taking focus (EventHandler), a key press (KeyPressEventHandler).</summary>
        public void ConnectEvents(object[] handlers)
        {
            // The 'as' cast turns a non-EventHandler into null, so no refresh is subscribed;
            // handlers[1] and handlers[2] use hard casts and throw InvalidCastException on the
            // wrong type. This must come before the Subscribe loop, because Subscribe reads
            // m_DiagramRefresh.
            m_DiagramRefresh = handlers[0] as EventHandler;
            // foreach over a two-dimensional array visits all nine cells; null cells are skipped
            // inside Subscribe.
            foreach (IFrequencyParameter p in m_Params)
                Subscribe(p);
            foreach (TextBox box in m_Boxes)
            {
                // Every box gets the handlers, hidden ones included.
                box.GotFocus += (EventHandler)handlers[1];
                box.KeyPress += (KeyPressEventHandler)handlers[2];
            }
            m_FreqMode.AfterValueChanged += FreqModeChanged;
        }

        /// <summary>
        /// Removes only the parameter and frequency mode subscriptions, using the refresh handler
        /// passed in; the box GotFocus and KeyPress handlers stay attached.
        /// </summary>
        public void DisconnectEvents(EventHandler diagramRefresh)
        {
            foreach (IFrequencyParameter p in m_Params)
                Unsubscribe(p, diagramRefresh);
            m_FreqMode.AfterValueChanged -= FreqModeChanged;
        }

        /// <summary>The LO and IF fixed frequencies follow the DUT type: they are bound again, their changes reaching handler.</summary>
        public void BindDynamicMixerParams(EventHandler handler)
        {
            // The old LO and IF fixed parameters are detached before BindMixerFixedParams replaces
            // them; otherwise the dropped objects would keep calling UpdateBoxes.
            Unsubscribe(m_Params[LO, Fixed], handler);
            Unsubscribe(m_Params[IF, Fixed], handler);
            // Set before Subscribe so that the new subscriptions use this handler.
            m_DiagramRefresh = handler;
            BindMixerFixedParams();
            Subscribe(m_Params[LO, Fixed]);
            Subscribe(m_Params[IF, Fixed]);
            // The rebound parameters may hold different values, so the boxes are redrawn at once.
            UpdateBoxes(this, EventArgs.Empty);
        }

        public void ConfigureControlVisibility()
        {
            NoiseFigureEnums.FreqMode mode = (NoiseFigureEnums.FreqMode)m_FreqMode.Value;
            // Two enum members count as a fixed mode.
            bool fixedMode = mode == NoiseFigureEnums.FreqMode.Fixed || mode == NoiseFigureEnums.FreqMode.FixedFrequency;
            // Any DUT type other than Amplifier is treated as frequency converting, which shows
            // the LO and IF rows.
            bool converter = (DUTTypes)m_DUT.Value != DUTTypes.Amplifier;
            for (int r = 0; r < 3; r++)
            {
                // For example, an Amplifier in Fixed mode leaves only the RF eye and the RF fixed
                // box visible.
                bool row = r == RF || converter;
                m_Eyes[r].Visible = row;
                m_Boxes[r, Fixed].Visible = row && fixedMode;
                m_Boxes[r, Start].Visible = m_Boxes[r, Stop].Visible = row && !fixedMode;
            }
        }

        private void BindMixerFixedParams()
        {
            // Taken from NoiseFigureFunctions with the current dictionary rather than looked up by
            // a fixed name, which is why a DUT change needs BindDynamicMixerParams.
            m_Params[LO, Fixed] = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
            m_Params[IF, Fixed] = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
        }

        private void Subscribe(IFrequencyParameter p)
        {
            if (p == null) return;
            p.AfterValueChanged += UpdateBoxes;
            // The refresh handler is attached only if one is known at subscribe time.
            if (m_DiagramRefresh != null) p.AfterValueChanged += m_DiagramRefresh;
        }

        private void Unsubscribe(IFrequencyParameter p, EventHandler diagramRefresh)
        {
            if (p == null) return;
            p.AfterValueChanged -= UpdateBoxes;
            if (diagramRefresh != null) p.AfterValueChanged -= diagramRefresh;
        }

        private void FreqModeChanged(object sender, EventArgs e)
        {
            // The visibility change is handed to SafeBeginInvoke instead of touching the controls
            // inside the event.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)ConfigureControlVisibility);
        }

        private void UpdateBoxes(object sender, EventArgs e)
        {
            // Any single parameter change rewrites all nine boxes.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                // Each text is the formatted number, a space and the unit chosen for that value by
                // NumericStringFormatter.
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++)
                        m_Boxes[r, c].Text = m_Params[r, c] == null ? string.Empty
                            : NumericStringFormatter.DoubleToFrequencyString(m_Params[r, c].Value) + " " + NumericStringFormatter.FreqUnitString(m_Params[r, c].Value, true);
            }));
        }
    }
}
