/*
 * Shows WCDMA demodulated bits as text in a header box and a data box. InitializeParameters binds
 * parameters from the data dictionary by name and subscribes to the format, dirty-marker and theme
 * parameters. Each trace update copies the bit trace and the code-channel settings into fields and
 * passes them to DemodBitsDecoderWcdma.DecodeTitleAndBitsStream, which fills both boxes. Those
 * fields act as a cache: EnforceUpdate and a format change redecode from them without reading the
 * trace again. Handlers marshal to the UI thread with ControlsHelper.SafeBeginInvoke, theme
 * changes pick the text colors passed to the decoder, and paging events scroll the data box with
 * Win32 messages.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.Properties;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.MAC.WcdmaCodeSearch;
using Agilent.SA.MAC.WcdmaDemodCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using RadioDevice = Agilent.SA.Types.RadioDevice;
using Themes = Agilent.SA.Types.Themes;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Demodulated bits table
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DemodBitsTable : ResultControl
    {
        /// <summary>
        /// Child control holding the title label, header box, data box and dirty marker; the
        /// constructor also makes it DefaultMetrics.
        /// </summary>
        private DemodBitsTableWcdma m_demodBitsTableWcdma;
        private System.ComponentModel.IContainer components;
        private delegate void PagingUpdateDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private delegate void FormatUpdateDel(DemodBitsFormatType bitFormatType);

        private IDataDictionary m_data;
        private IEnumParameter m_demodBitsFormatParam;
        private IBooleanParameter m_dirtyFlag;
        protected IEnumParameter m_themes;
        /// <summary>
        /// Channel settings from the last trace update; EnforceUpdate and UpdateBitFormat reuse
        /// them, so a redecode needs no new data.
        /// </summary>
        private int m_codeLevel;
        private int m_codeIndex;
        /// <summary>
        /// First slot number plus measurement offset, e.g. first slot 3 and offset 2 give slot 5.
        /// </summary>
        private int m_slotNum;
        private int m_pilotLength;
        private int m_tDpchValue;
        /// <summary>
        /// Taken from SresMeasInterval; a value of zero or less stops the trace update before
        /// decoding.
        /// </summary>
        private int m_slotLength;
        private IEnumParameter<RadioDevice> m_deviceSelection;
        private DemodIqBranchType m_iqPart;
        private WcdmaChannelType m_channelType;
        private int m_slotFormat;   // only for downlink

        private DemodBitsFormatType m_demodBitsFormat;
        /// <summary>
        /// Last bit trace read from m_traceDemodBits; null until the first update and again after
        /// ReleaseResources.
        /// </summary>
        private SAListValue<Single> m_listValueDemodBitsTrace;
        /// <summary>
        /// Filled only when the channel type is HS-PDSCH; for other channels it keeps whatever it
        /// held before, and that is what the decoder receives.
        /// </summary>
        private int[] m_hArqCqiTrace;
        public const Int32 NUM_OF_LINES_PER_PAGE = 13;
        public const Int32 NUM_OF_LINES_PER_PAGE_ZOOM = 31;
        public const Int32 NUM_OF_CHARS_PER_LINE = 67;
        /// <summary>
        /// Traces with fewer values than this are not decoded by OnTraceDataUpdate.
        /// </summary>
        public const Int32 MIN_BITS_LENGTH = 10;

        #region Paging
        // These constants and files are for the paging function

        const Int32 SB_LINE_UP = 0;
        const Int32 SB_LINE_DOWN = 1;
        const Int32 SB_PAGE_UP = 2;
        const Int32 SB_PAGE_DOWN = 3;
        /// <summary>
        /// Window message id sent to the data box; the wParam is one of the SB_ codes above.
        /// </summary>
        const Int32 EM_SCROLL = 181;
        #endregion
        /// <summary>
        /// Colors handed to the decoder; starts as the 3D set, and Themes_ValueChanged swaps it,
        /// setting it to null for the Black and VisaClassicWhite themes.
        /// </summary>
        private Color[] m_textColors;
        /// <summary>
        /// Set used at construction and for the default theme case.
        /// </summary>
        private Color[] m_textColors3D = new System.Drawing.Color[] { System.Drawing.Color.Yellow, System.Drawing.Color.SkyBlue, System.Drawing.Color.Violet, System.Drawing.Color.Green };
        /// <summary>
        /// Set used for the White themes; only the first entry differs from the 3D set, orange in
        /// place of yellow.
        /// </summary>
        private Color[] m_textColorsFlat = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(255, 162, 0), System.Drawing.Color.SkyBlue, System.Drawing.Color.Violet, System.Drawing.Color.Green };
        private SAListParameter<Single> m_traceDemodBits;
        private SAListParameter<double> m_traceSlotHArqCqi;
        private IIntParameter m_sresTDpch;
        private IIntParameter m_sresFirstSlotNumberCh;
        private IIntParameter m_sresMeasOffset;
        private IIntParameter m_sresNumPilotBits;
        private IEnumParameter m_sresChannelType;
        private IIntParameter m_sresModScheme;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        private IEnumParameter m_sresIqPart;
        private IIntParameter m_sresMeasInterval;         // num of demod slots in time window
        /// <summary>
        ///  User32 DLL import
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, Int32 messageId, Int32 wParam, Int32 lParam);

        #region Constructor
        /// <summary>
        /// The data box settings come after InitializeComponent because that call creates
        /// m_demodBitsTableWcdma.
        /// </summary>
        public DemodBitsTable()
        {
            InitializeComponent();
            m_demodBitsTableWcdma.RichTextBoxData.ReadOnly = true;
            m_demodBitsTableWcdma.RichTextBoxData.ScrollBars = RichTextBoxScrollBars.Vertical;
            DefaultMetrics = m_demodBitsTableWcdma;
            m_textColors = m_textColors3D;
        }
        #endregion
        /// <summary>
        /// make metrics accessible
        /// </summary>
        public DemodBitsTableWcdma DemodBitsTableWcdma
        {
            get { return m_demodBitsTableWcdma; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Must run before any event or EnforceUpdate, since those read the fields bound here;
        /// subscribing comes last, after the result parameters are bound, because the handlers read
        /// them.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;
            m_deviceSelection = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_demodBitsFormatParam = m_data.SafeGet<IEnumParameter>(NameStrings.DemodBitsFormat);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");
            InitializeResultObjects();
            ConnectEventsToMgr();
        }
        /// <summary>
        /// Binds the trace lists and the per-result settings by name; PrepareResources rebinds only
        /// the two trace lists.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_traceDemodBits = m_data.SafeGet<SAListParameter<float>>(NameStrings.TraceDemodBits);
            m_traceSlotHArqCqi = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSlotHArqCqi);
            m_sresTDpch = m_data.SafeGet<IIntParameter>(NameStrings.SresTDpch);
            m_sresFirstSlotNumberCh = m_data.SafeGet<IIntParameter>(NameStrings.SresFirstSlotNumberCh);
            m_sresMeasOffset = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffset);
            m_sresNumPilotBits = m_data.SafeGet<IIntParameter>(NameStrings.SresNumPilotBits);
            m_sresChannelType = m_data.SafeGet<IEnumParameter>(NameStrings.SresChannelType);
            // quite tricky here to get the parameter handle. Issue with Valid Flag no read in the shared measurement engines side
            m_sresModScheme = (IIntParameter)DicUtil.SafeBind((IDictionary)m_data, NameStrings.SresModScheme, typeof(IIntParameter));
            m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
            m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
            m_sresIqPart = m_data.SafeGet<IEnumParameter>(NameStrings.SresIqPart);
            m_sresMeasInterval = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
        }
        private void ConnectEventsToMgr()
        {
            EventConnectionManager.Add(m_demodBitsFormatParam, BitFormatType_ValueChanged);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
            EventConnectionManager.Add(m_themes, Themes_ValueChanged);
        }
        private void InitializeComponent()
        {
            this.m_demodBitsTableWcdma = new Agilent.SA.Graph.DemodBitsTableWcdma();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(712, 320);
            // 
            // m_demodBitsTableWcdma
            // 
            this.m_demodBitsTableWcdma.BackColor = System.Drawing.Color.Black;
            this.m_demodBitsTableWcdma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_demodBitsTableWcdma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_demodBitsTableWcdma.Location = new System.Drawing.Point(0, 0);
            this.m_demodBitsTableWcdma.Name = "m_demodBitsTableWcdma";
            this.m_demodBitsTableWcdma.Size = new System.Drawing.Size(712, 320);
            this.m_demodBitsTableWcdma.TabIndex = 1;
            // 
            // DemodBitsTable
            // 
            this.Controls.Add(this.m_demodBitsTableWcdma);
            this.Name = "DemodBitsTable";
            this.Size = new System.Drawing.Size(712, 320);
            this.Controls.SetChildIndex(this.m_demodBitsTableWcdma, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks if the user selected base station or mobile station. 
        /// </summary>
        private bool IsBase()
        {
            // True only for BTS; every other device value is treated as a mobile.
            bool isBase = (m_deviceSelection.Value == RadioDevice.BTS ? true : false);
            return isBase;
        }

        /// <summary>
        /// Checks if the user selected to zoom in
        /// </summary>
        private bool IsZoomed()
        {
            if (this.Height >= (int)(this.Parent.Parent.Height * .8))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Redecodes from the cached fields with the current format and m_textColors. Unlike the
        /// event handlers it does not marshal to the UI thread itself and it writes to the rich
        /// text boxes, so call it from the UI thread.
        /// </summary>
        public void EnforceUpdate()
        {
            bool isBase = IsBase();
            DemodBitsDecoderWcdma.DecodeTitleAndBitsStream(isBase, m_codeLevel, m_codeIndex, m_iqPart,
                m_channelType, (DemodModSchemeType)(m_sresModScheme.Value), m_slotNum, m_pilotLength, m_tDpchValue, m_slotFormat,
                m_demodBitsFormat, m_demodBitsTableWcdma.RichTextBoxHeader, m_demodBitsTableWcdma.RichTextBoxData, m_slotLength,
                m_listValueDemodBitsTrace, m_hArqCqiTrace, m_textColors);
        }
        /// <summary>
        /// Received a Trace Data Update event from the data dictionary
        /// Decode the demod bits and slot number and display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // All work runs inside SafeBeginInvoke, because it updates the shared fields and
            // writes to the rich text boxes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // With no bound trace (after ReleaseResources) or no value yet, the previous
                // display stays.
                if (m_traceDemodBits == null || m_traceDemodBits.Value == null)
                    return;

                // Cached before the length check, so a short trace still replaces the trace that
                // later redecodes use.
                m_listValueDemodBitsTrace = m_traceDemodBits.Value;

                int length = m_listValueDemodBitsTrace.Length;

                m_codeLevel = m_sresCodeLevel.Value;
                string codeLevelString = m_codeLevel.ToString();
                m_codeIndex = m_sresCodeNumber.Value;
                string codeIndexString = m_codeIndex.ToString();


                int symbolRate = DemodTestUtility.GetSymbolRate(m_codeLevel);

                m_slotNum = m_sresFirstSlotNumberCh.Value + m_sresMeasOffset.Value;
                m_pilotLength = m_sresNumPilotBits.Value;
                m_tDpchValue = m_sresTDpch.Value;
                m_slotLength = m_sresMeasInterval.Value;

                // E.g. 8 values is below 10 and returns; the IQ part, channel type, slot format
                // and bit format then keep their older values, while the trace, code, slot and
                // pilot fields above are already updated.
                if (length < MIN_BITS_LENGTH || m_slotLength <= 0)
                    return;

                bool isBase = IsBase();

                m_iqPart = (DemodIqBranchType)m_sresIqPart.Value;
                m_channelType = (WcdmaChannelType)m_sresChannelType.Value;

                // The format is read from the same parameter that BitFormatType_ValueChanged
                // watches, so both paths use the same setting.
                m_slotFormat = m_data.SafeGet<IIntParameter>(NameStrings.SresDpcchSlotFormat).Value;
                m_demodBitsFormat = (DemodBitsFormatType)m_data.SafeGet<IEnumParameter>(NameStrings.DemodBitsFormat).Value;
                if (m_channelType == WcdmaChannelType.HsPdsch)
                {
                    // Passed by ref, so CopyToArray can replace the array held in m_hArqCqiTrace.
                    WcdmaCommonUtil.CopyToArray(m_traceSlotHArqCqi.Value, ref m_hArqCqiTrace);
                }

                // Decodes only while the control has a parent; the fields are updated either way,
                // so a later EnforceUpdate or format change shows this data.
                if (this.Parent != null)
                {
                    // decode and update 
                    DemodBitsDecoderWcdma.DecodeTitleAndBitsStream(isBase, m_codeLevel, m_codeIndex, m_iqPart,
                    m_channelType, (DemodModSchemeType)(m_sresModScheme.Value), m_slotNum, m_pilotLength, m_tDpchValue, m_slotFormat,
                     m_demodBitsFormat, m_demodBitsTableWcdma.RichTextBoxHeader, m_demodBitsTableWcdma.RichTextBoxData, m_slotLength,
                    m_listValueDemodBitsTrace, m_hArqCqiTrace,m_textColors);
                }
            });
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs args = (RefreshEventArgs)e;
        }

        /// <summary>
        /// Processes a paging update event
        /// </summary>
        /// <param name="sender">object that raised event</param>
        /// <param name="e">ags for event</param>
        public void OnPagingUpdate(object sender, EventArgs e)
        {
            // The cast throws for any other event-args type; a null e gives null args and nothing
            // happens.
            PagingEventArgs
                args = (PagingEventArgs)e;
            if (args != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    switch (args.PagingTypeValue)
                    {
                        case PagingEventArgs.PagingType.LineUp:
                            SendMessage(m_demodBitsTableWcdma.RichTextBoxData.Handle, EM_SCROLL, SB_PAGE_UP, 0);
                            break;
                        case PagingEventArgs.PagingType.LineDown:
                            SendMessage(m_demodBitsTableWcdma.RichTextBoxData.Handle, EM_SCROLL, SB_PAGE_DOWN, 0);
                            break;
                        case PagingEventArgs.PagingType.PageUp:
                            SendMessage(m_demodBitsTableWcdma.RichTextBoxData.Handle, EM_SCROLL, SB_LINE_UP, 0);
                            break;
                        case PagingEventArgs.PagingType.PageDown:
                            SendMessage(m_demodBitsTableWcdma.RichTextBoxData.Handle, EM_SCROLL, SB_LINE_DOWN, 0);
                            break;
                        // Home and End place the caret at the first or last character, and
                        // ScrollToCaret brings it into view; the default case acts like Home.
                        case PagingEventArgs.PagingType.Home:
                            m_demodBitsTableWcdma.RichTextBoxData.SelectionStart = 0;
                            m_demodBitsTableWcdma.RichTextBoxData.Focus();
                            m_demodBitsTableWcdma.RichTextBoxData.ScrollToCaret();
                            break;
                        case PagingEventArgs.PagingType.End:
                            m_demodBitsTableWcdma.RichTextBoxData.SelectionStart = m_demodBitsTableWcdma.RichTextBoxData.Text.Length;
                            m_demodBitsTableWcdma.RichTextBoxData.Focus();
                            m_demodBitsTableWcdma.RichTextBoxData.ScrollToCaret();
                            break;
                        default:
                            m_demodBitsTableWcdma.RichTextBoxData.SelectionStart = 0;
                            m_demodBitsTableWcdma.RichTextBoxData.Focus();
                            m_demodBitsTableWcdma.RichTextBoxData.ScrollToCaret();
                            break;

                    }
                });
            }
        }


        /// <summary>
        /// Handles a change of the bit format parameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BitFormatType_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read when the delegate runs on the UI thread, not when the event is
            // raised.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateBitFormat((DemodBitsFormatType)m_demodBitsFormatParam.Value);
            });
        }

        /// <summary>
        /// Only the format changes here; every other decoder input comes from the last trace
        /// update.
        /// </summary>
        private void UpdateBitFormat(DemodBitsFormatType bitFormatType)
        {
            m_demodBitsFormat = bitFormatType;

            bool isBase = IsBase();
            DemodBitsDecoderWcdma.DecodeTitleAndBitsStream(isBase, m_codeLevel, m_codeIndex, m_iqPart,
            m_channelType, (DemodModSchemeType)(m_sresModScheme.Value), m_slotNum, m_pilotLength, m_tDpchValue, m_slotFormat,
             m_demodBitsFormat, m_demodBitsTableWcdma.RichTextBoxHeader, m_demodBitsTableWcdma.RichTextBoxData, m_slotLength,
             m_listValueDemodBitsTrace, m_hArqCqiTrace, m_textColors);
        }

        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    // The marker follows the parameter value, and Invalidate makes the control
                    // repaint.
                    m_demodBitsTableWcdma.DirtyMarker.Visible = m_dirtyFlag.Value;
                    m_demodBitsTableWcdma.Invalidate();
                });
        }
        /// <summary>
        /// Sets the colors of the title, header, data box, dirty label and container, and picks
        /// m_textColors. Nothing is redecoded here, so the new text colors only appear on the next
        /// decode from EnforceUpdate, a format change or a trace update.
        /// </summary>
        private void Themes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    switch ((Themes)m_themes.Value)
                    {
                        // White themes use the flat color set with an orange dirty label.
                        case Themes.White:
                        case Themes.WhiteNoTextures:
                            m_demodBitsTableWcdma.LabelTitle.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.LabelTitle.BackColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxHeader.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxHeader.BackColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxData.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxData.BackColor = Color.White;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.ForeColor = Color.Orange;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.BackColor = Color.White;
                            m_demodBitsTableWcdma.BackColor = Color.White;
                            m_textColors = m_textColorsFlat;
                            break;
                        case Themes.Black:
                            m_demodBitsTableWcdma.LabelTitle.ForeColor = Color.White;
                            m_demodBitsTableWcdma.LabelTitle.BackColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxHeader.ForeColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxHeader.BackColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxData.ForeColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxData.BackColor = Color.Black;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.ForeColor = Color.White;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.BackColor = Color.Black;
                            m_demodBitsTableWcdma.BackColor = Color.Black;
                            // The decoder receives null colors for this theme.
                            m_textColors = null;
                            break;
                        case Themes.VisaClassicWhite:
                            m_demodBitsTableWcdma.LabelTitle.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.LabelTitle.BackColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxHeader.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxHeader.BackColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxData.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxData.BackColor = Color.White;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.ForeColor = Color.Black;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.BackColor = Color.White;
                            m_demodBitsTableWcdma.BackColor = Color.White;
                            m_textColors = null;
                            break;
                        // Any other theme value, including unlisted ones, gets a black background
                        // and the 3D color set, as at construction.
                        default:
                            m_demodBitsTableWcdma.LabelTitle.ForeColor = Color.White;
                            m_demodBitsTableWcdma.LabelTitle.BackColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxHeader.ForeColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxHeader.BackColor = Color.Black;
                            m_demodBitsTableWcdma.RichTextBoxData.ForeColor = Color.White;
                            m_demodBitsTableWcdma.RichTextBoxData.BackColor = Color.Black;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.ForeColor = Color.Yellow;
                            m_demodBitsTableWcdma.DirtyMarkerLabel.BackColor = Color.Black;
                            m_demodBitsTableWcdma.BackColor = Color.Black;
                            m_textColors = m_textColors3D;
                            break;
                    }
                });
        }


        /// <summary>
        /// Rebinds the two trace lists that ReleaseResources cleared; the other bindings were never
        /// cleared.
        /// </summary>
        public void PrepareResources()
        {
            m_traceDemodBits = m_data.SafeGet<SAListParameter<Single>>(NameStrings.TraceDemodBits);
            m_traceSlotHArqCqi = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSlotHArqCqi);
        }

        /// <summary>
        /// Drops the trace lists and cached arrays; until PrepareResources runs, OnTraceDataUpdate
        /// stops at its null check, and EnforceUpdate would pass null data to the decoder.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceDemodBits = null;
            m_listValueDemodBitsTrace = null;
            m_traceSlotHArqCqi = null; 
            m_hArqCqiTrace = null;
        }
        #endregion
    }
}
