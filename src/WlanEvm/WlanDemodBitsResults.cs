/*
 * Shows the demodulated bits of a WLAN measurement in one of two tables: an OFDM table with
 * signal-field and data text boxes, and a DSSS table with PLCP preamble, PLCP header and PSDU data
 * text boxes. The radio-standard parameter picks the table: 802.11b shows the DSSS table and every
 * other standard shows the OFDM table. On each update the float bit lists from the data dictionary
 * are copied into cached arrays and handed to DemodBitUpdateHandler, which fills the visible
 * table's text boxes. Call InitializeParameters before ControlActive. ControlActive subscribes to
 * the dirty-marker, theme and radio-standard parameters and runs each handler once, and
 * ControlInactive unsubscribes them.
 */
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// An empty designer category keeps the Windows Forms designer from treating this class as a
    /// designable component; the layout is built in code by InitializeComponent.
    /// </summary>
    [DesignerCategory("")]
    public class WlanDemodBitsResults : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// OFDM table for every standard other than 802.11b. It is created visible and is also the
        /// control's DefaultMetrics.
        /// </summary>
        WlanDemodBitsTable m_demodBitsTable;
        /// <summary>
        /// DSSS table for 802.11b. It is created hidden, and RadioStdValueChanged swaps its
        /// visibility with the OFDM table.
        /// </summary>
        private WlanDsssDemodBitsTable m_dsssDemodBitsTable;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dictionary from which all parameters and result lists are looked up by name. It is set
        /// only in InitializeParameters.
        /// </summary>
        IDataDictionary m_data;
        IEnumParameter m_radioStd;
        IEnumParameter m_subcarrierType;
        IIntParameter m_MeasOffset;
        IIntParameter m_ActuralCarriewNum;
        IEnumParameter m_OFDMActuralModeFormat;
        /// <summary>
        /// Cached copies of the result lists, refilled through CopyToArray on each update. m_bits
        /// holds the OFDM bits; the other three hold the DSSS preamble, header and data bits.
        /// </summary>
        float[] m_bits;
        float[] m_preambleBits;
        float[] m_headerBits;
        float[] m_dataBits;
        /// <summary>
        /// Boolean parameter whose value sets the DirtyMarker visibility on whichever table is
        /// active.
        /// </summary>
        IBooleanParameter m_dirtyFlag;
        protected IEnumParameter m_themes;
        /// <summary>
        /// wParam codes for the Win32 EM_SCROLL edit-control message: scroll one line or one page
        /// up or down. OnPagingUpdate sends them.
        /// </summary>
        const int SB_LINE_UP = 0;
        const int SB_LINE_DOWN = 1;
        const int SB_PAGE_UP = 2;
        const int SB_PAGE_DOWN = 3;
        /// <summary>
        /// EM_SCROLL message identifier, sent to the data text box's window handle.
        /// </summary>
        const int EM_SCROLL = 0x00B5;             // System Defined Comstant.
        public const int NUM_OF_LINES_PER_PAGE = 13;
        public const int NUM_OF_LINES_PER_PAGE_ZOOM = 31;
        public const int NUM_OF_CHARS_PER_LINE = 67;
        public const int MIN_BITS_LENGTH = 8;
        /// <summary>
        /// Four-color palettes selected by theme; the flat palette differs only in its first color,
        /// an orange in place of yellow.
        /// </summary>
        Color[] m_textColors3D = { Color.Yellow, Color.SkyBlue, Color.Violet, Color.Green };
        Color[] m_textColorsFlat = { Color.FromArgb(255, 162, 0), Color.SkyBlue, Color.Violet, Color.Green };
        /// <summary>
        /// Palette chosen by ThemesValueChanged; it is null under the SilverScale and BlackScale
        /// themes.
        /// </summary>
        Color[] m_textColors;
        /// <summary>
        /// Result list parameters fetched in InitializeResultObjects and cleared by
        /// ReleaseResources; while any needed one is null, the update methods return without
        /// touching the tables.
        /// </summary>
        SAListParameter<float> m_DemodBitsV;
        SAListParameter<float> m_PreambleBitsV;
        SAListParameter<float> m_HeaderBitsV;
        SAListParameter<float> m_DataBitsV;

        /// <summary>
        /// P/Invoke to the ANSI SendMessage so EM_SCROLL can be posted straight to a text box
        /// handle, which RichTextBox/TextBox do not expose as a managed scroll call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        internal static extern System.IntPtr SendMessage(System.IntPtr hWnd, int messageId,
        int wParam, int lParam);
        private delegate void PagingUpdateDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        /// <summary>
        /// Builds both tables, makes every bit text box read-only so the user cannot edit the
        /// decoded output, and starts with the 3D palette, which matches the Default theme.
        /// </summary>
        public WlanDemodBitsResults()
        {
            InitializeComponent();
            m_demodBitsTable.SingalBits.ReadOnly = true;
            m_demodBitsTable.DataBits.ReadOnly = true;

            m_dsssDemodBitsTable.PLCPPreambleBits.ReadOnly = true;
            m_dsssDemodBitsTable.PLCPHeaderBits.ReadOnly = true;
            m_dsssDemodBitsTable.PSDUDataBits.ReadOnly = true;
            DefaultMetrics = m_demodBitsTable;
            m_textColors = m_textColors3D;
        }



        /// <summary>
        /// Disposes the designer component container, if any, before the base control tears down
        /// its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Caches the settings parameters that choose the layout and decoding, then fetches the
        /// result objects. It must run before ControlActive, because the event wiring and handlers
        /// there read these fields.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_subcarrierType = m_data.SafeGet<IEnumParameter>(NameStrings.SubCarrierSel);
            m_OFDMActuralModeFormat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDMActuralModeFormat);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");
            InitializeResultObjects(); 
        }
        /// <summary>
        /// Looks up the offset, carrier count and the four result lists. After ReleaseResources has
        /// nulled the lists, only this method sets them again, and it is called only from
        /// InitializeParameters.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_MeasOffset = m_data.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_ActuralCarriewNum = m_data.SafeGet<IIntParameter>(NameStrings.ActuralCarriewNum);
            m_DemodBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DemodBitsV);
            m_PreambleBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssPreambleV);
            m_HeaderBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssHeaderV);
            m_DataBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssDataV);
        }
        /// <summary>
        /// Registers the three change handlers and then calls each once, so the dirty marker, theme
        /// colors and table choice match the current parameter values without waiting for a change
        /// event. RadioStdValueChanged also runs EnforceUpdate and resizes the data box.
        /// </summary>
        public void ControlActive()
        {
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
            EventConnectionManager.Add(m_themes, ThemesValueChanged);
            EventConnectionManager.Add(m_radioStd, RadioStdValueChanged);
            DirtyFlagValueChanged(this, null);
            ThemesValueChanged(this, null);
            RadioStdValueChanged(null, null);
        }
        /// <summary>
        /// Detaches the same three parameters, so changes made while the control is inactive do not
        /// drive the handlers.
        /// </summary>
        public void ControlInactive()
        {
            EventConnectionManager.Remove(m_dirtyFlag);
            EventConnectionManager.Remove(m_themes);
            EventConnectionManager.Remove(m_radioStd);
        }

        /// <summary>
        /// Creates both tables filling the whole 712 by 320 area, with only the OFDM table visible.
        /// The final SetChildIndex puts the border at index 0, in front of the tables in the
        /// z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_demodBitsTable = new Agilent.SA.Graph.WlanDemodBitsTable();
            this.m_dsssDemodBitsTable = new Agilent.SA.Graph.WlanDsssDemodBitsTable();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(712, 320);
            // 
            // m_demodBitsTableWlan
            // 
            this.m_demodBitsTable.BackColor = System.Drawing.Color.Black;
            this.m_demodBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_demodBitsTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_demodBitsTable.Location = new System.Drawing.Point(0, 0);
            this.m_demodBitsTable.Name = "m_demodBitsTableWlan";
            this.m_demodBitsTable.Size = new System.Drawing.Size(712, 320);
            this.m_demodBitsTable.TabIndex = 1;
            this.m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Yellow;
            // 
            // m_dsssDemodBitsTable
            // 
            this.m_dsssDemodBitsTable.BackColor = System.Drawing.Color.Black;
            this.m_dsssDemodBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dsssDemodBitsTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_dsssDemodBitsTable.Location = new System.Drawing.Point(0, 0);
            this.m_dsssDemodBitsTable.Name = "m_dsssDemodBitsTable";
            this.m_dsssDemodBitsTable.Size = new System.Drawing.Size(712, 320);
            this.m_dsssDemodBitsTable.Visible = false;
            this.m_dsssDemodBitsTable.TabIndex = 2;
            // 
            // WlanDemodBitsResults
            // 
            this.Controls.Add(this.m_demodBitsTable);
            this.Controls.Add(this.m_dsssDemodBitsTable);
            this.Name = "DemodBitsTable";
            this.Size = new System.Drawing.Size(712, 320);
            this.Controls.SetChildIndex(this.m_demodBitsTable, 0);
            this.Controls.SetChildIndex(this.m_dsssDemodBitsTable, 1);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Exposes the OFDM table; the update, paging and resize code reaches its text boxes
        /// through this property.
        /// </summary>
        public WlanDemodBitsTable DemodBitsTableWlan
        {
            get
            {
                return m_demodBitsTable;
            }
        }
        /// <summary>
        /// Exposes the DSSS table for the same purposes on the 802.11b path.
        /// </summary>
        public WlanDsssDemodBitsTable DsssDemodBitsTableWlan
        {
            get
            {
                return m_dsssDemodBitsTable;
            }
        }

        /// <summary>
        /// Treats the control as zoomed when its height is at least 80 percent of its grandparent's
        /// height. For example, a grandparent of 400 gives a threshold of 320, so a height of 320
        /// counts as zoomed and 319 does not. It needs two parent levels; with fewer, Parent.Parent
        /// throws.
        /// </summary>
        private bool IsZoomed()
        {
            if (this.Height >= (int)(this.Parent.Parent.Height * 0.8))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decodes the current result lists into the visible table synchronously on the calling
        /// thread. OnTraceDataUpdate does the same work through SafeBeginInvoke.
        /// </summary>
        public void EnforceUpdate()
        {
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.x80211b)
            {
                // With no OFDM bit list the method returns and the table keeps whatever text it
                // last showed.
                if (m_DemodBitsV == null || m_DemodBitsV.Value == null)
                {
                    return;
                }
                // The array is passed by ref so the helper can replace the cached array reference
                // held in m_bits.
                DemodBitUpdateHandler.CopyToArray(m_DemodBitsV.Value, ref m_bits);
                // 802.11a/g-style OFDM has a signal field, so the signal box is shown at y 28, the
                // mean power band at y 112 and the data box at y 137 with height 500.
                if (Utilities.Is11ag_OFDM(m_radioStd))
                {
                    DemodBitsTableWlan.SingalBits.Visible = true;
                    DemodBitsTableWlan.SingalBits.Location = new Point(0, 28);
                    DemodBitsTableWlan.MeanPowerBand.Location = new Point(0, 112);
                    DemodBitsTableWlan.DataBits.Location = new Point(0, 137);
                    DemodBitsTableWlan.DataBits.Size = new Size(800, 500);

                    DemodBitUpdateHandler.DecodeBaseOFDM(m_MeasOffset.Value, m_ActuralCarriewNum.Value, m_bits, (WLANRadioStandard)m_radioStd.Value, (SubCarrier)m_subcarrierType.Value, (WLAN11agnModFormat)m_OFDMActuralModeFormat.Value, DemodBitsTableWlan.SingalBits, DemodBitsTableWlan.DataBits);
                }
                else
                {
                    // Without a signal box the mean power band moves up to y 28 and the data box
                    // to y 53, and the data box grows to height 565 to use the freed space.
                    // DecodeBaseOFDM11n still receives the hidden signal box.
                    DemodBitsTableWlan.SingalBits.Visible = false;
                    DemodBitsTableWlan.MeanPowerBand.Location = new Point(0, 28);
                    DemodBitsTableWlan.DataBits.Location = new Point(0, 53);
                    DemodBitsTableWlan.DataBits.Size = new Size(800, 565);

                    DemodBitUpdateHandler.DecodeBaseOFDM11n(m_MeasOffset.Value, m_ActuralCarriewNum.Value, m_bits, (WLANRadioStandard)m_radioStd.Value, (SubCarrier)m_subcarrierType.Value, DemodBitsTableWlan.SingalBits, DemodBitsTableWlan.DataBits);                    
                }
            }
            else
            {
                // All three DSSS lists must be present; if any is missing, nothing is copied, so
                // the three text boxes are never filled from mixed updates.
                if (m_PreambleBitsV == null || m_PreambleBitsV.Value == null)
                {
                    return;
                }
                if (m_HeaderBitsV == null || m_HeaderBitsV.Value == null)
                {
                    return;
                }
                if (m_DataBitsV == null || m_DataBitsV.Value == null)
                {
                    return;
                }
                DemodBitUpdateHandler.CopyToArray(m_PreambleBitsV.Value, ref m_preambleBits);
                DemodBitUpdateHandler.CopyToArray(m_HeaderBitsV.Value, ref m_headerBits);
                DemodBitUpdateHandler.CopyToArray(m_DataBitsV.Value, ref m_dataBits);
                // Each DSSS section is decoded into its own text box: preamble, header, then PSDU
                // data.
                DemodBitUpdateHandler.DecodeBaseDsss(m_preambleBits, m_headerBits, m_dataBits, DsssDemodBitsTableWlan.PLCPPreambleBits, DsssDemodBitsTableWlan.PLCPHeaderBits, DsssDemodBitsTableWlan.PSDUDataBits);
            }
        }

        /// <summary>
        /// Trace-data event handler. It repeats EnforceUpdate's logic inside a delegate handed to
        /// SafeBeginInvoke, so the radio standard and lists are read when that delegate runs, not
        /// when the event fires.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.x80211b)
                {
                    if (m_DemodBitsV == null || m_DemodBitsV.Value == null)
                    {
                        return;
                    }
                    DemodBitUpdateHandler.CopyToArray(m_DemodBitsV.Value, ref m_bits);
                    if (Utilities.Is11ag_OFDM(m_radioStd))
                    {
                        DemodBitsTableWlan.SingalBits.Visible = true;
                        DemodBitsTableWlan.SingalBits.Location = new Point(0, 28);
                        DemodBitsTableWlan.MeanPowerBand.Location = new Point(0, 112);
                        DemodBitsTableWlan.DataBits.Location = new Point(0, 137);
                        DemodBitsTableWlan.DataBits.Size = new Size(800, 500);

                        DemodBitUpdateHandler.DecodeBaseOFDM(m_MeasOffset.Value, m_ActuralCarriewNum.Value, m_bits, (WLANRadioStandard)m_radioStd.Value, (SubCarrier)m_subcarrierType.Value, (WLAN11agnModFormat)m_OFDMActuralModeFormat.Value, DemodBitsTableWlan.SingalBits, DemodBitsTableWlan.DataBits);
                    }
                    else
                    {
                        DemodBitsTableWlan.SingalBits.Visible = false;
                        DemodBitsTableWlan.MeanPowerBand.Location = new Point(0, 28);
                        DemodBitsTableWlan.DataBits.Location = new Point(0, 53);
                        DemodBitsTableWlan.DataBits.Size = new Size(800, 565);

                        DemodBitUpdateHandler.DecodeBaseOFDM11n(m_MeasOffset.Value, m_ActuralCarriewNum.Value, m_bits, (WLANRadioStandard)m_radioStd.Value, (SubCarrier)m_subcarrierType.Value, DemodBitsTableWlan.SingalBits, DemodBitsTableWlan.DataBits);                        
                    }
                }
                else
                {
                    if (m_PreambleBitsV == null || m_PreambleBitsV.Value == null)
                    {
                        return;
                    }
                    if (m_HeaderBitsV == null || m_HeaderBitsV.Value == null)
                    {
                        return;
                    }
                    if (m_DataBitsV == null || m_DataBitsV.Value == null)
                    {
                        return;
                    }
                    DemodBitUpdateHandler.CopyToArray(m_PreambleBitsV.Value, ref m_preambleBits);
                    DemodBitUpdateHandler.CopyToArray(m_HeaderBitsV.Value, ref m_headerBits);
                    DemodBitUpdateHandler.CopyToArray(m_DataBitsV.Value, ref m_dataBits);
                    DemodBitUpdateHandler.DecodeBaseDsss(m_preambleBits, m_headerBits, m_dataBits, DsssDemodBitsTableWlan.PLCPPreambleBits, DsssDemodBitsTableWlan.PLCPHeaderBits, DsssDemodBitsTableWlan.PSDUDataBits);
                }
            }));
        }

        /// <summary>
        /// Shows or hides the dirty marker on the active table. On the 802.11b path it only toggles
        /// visibility and repaints, leaving the DSSS label colors to ThemesValueChanged.
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.x80211b)
                {
                    m_dsssDemodBitsTable.DirtyMarker.Visible = m_dirtyFlag.Value;
                    m_dsssDemodBitsTable.Invalidate(false);
                    return;
                }
                // Recolors the OFDM dirty-marker label with the same per-theme colors that
                // ThemesValueChanged uses, so the label is correct even if this runs before a
                // theme change is handled.
                switch ((Themes)m_themes.Value)
                {
                    case Themes.Standard:
                    case Themes.BlueScale:
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Orange;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        break;
                    case Themes.SilverScale:
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        break;
                    case Themes.BlackScale:
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        break;
                    case Themes.Default:
                    case Themes.VibrantColors:
                    default:
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Yellow;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        break;

                }
                // Invalidate(false) repaints the table itself without forcing its child controls
                // to repaint.
                m_demodBitsTable.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_demodBitsTable.Invalidate(false);
            }));
        }
        /// <summary>
        /// Applies the theme to both tables whichever one is visible, so a later radio-standard
        /// switch reveals a table already in the right colors. Standard and BlueScale use dark text
        /// on white, SilverScale and the default use white text on black, and BlackScale uses black
        /// on white. The dirty-marker label is orange, white, black or yellow respectively.
        /// </summary>
        private void ThemesValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                switch ((Themes)m_themes.Value)
                {
                    case Themes.Standard:
                    case Themes.BlueScale:
                        m_demodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.LabelTitle.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.DataBits.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DataBits.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.SingalBits.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.SingalBits.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Orange;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.LabelTitle.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PSDUDataBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PSDUDataBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPPreambleBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPPreambleBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPHeaderBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPHeaderBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Orange;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.BackColor = System.Drawing.Color.White;
                        // The flat palette goes with the light Standard and BlueScale themes.
                        m_textColors = m_textColorsFlat;
                        break;
                    case Themes.SilverScale:
                        m_demodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.LabelTitle.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DataBits.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.DataBits.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.SingalBits.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.SingalBits.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.LabelTitle.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PSDUDataBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PSDUDataBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPPreambleBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPPreambleBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPHeaderBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPHeaderBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.BackColor = System.Drawing.Color.Black;
                        // Monochrome themes set no palette.
                        m_textColors = null;
                        break;
                    case Themes.BlackScale:
                        m_demodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.LabelTitle.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.DataBits.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DataBits.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.SingalBits.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.SingalBits.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        m_demodBitsTable.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.LabelTitle.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PSDUDataBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PSDUDataBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPPreambleBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPPreambleBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPHeaderBits.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPHeaderBits.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.BackColor = System.Drawing.Color.White;
                        m_textColors = null;
                        break;
                    // Default, VibrantColors and any unlisted theme share the black-background
                    // look and the 3D palette that the constructor also starts with.
                    case Themes.Default:
                    case Themes.VibrantColors:
                    default:
                        m_demodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.LabelTitle.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DataBits.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.DataBits.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.SingalBits.ForeColor = System.Drawing.Color.White;
                        m_demodBitsTable.SingalBits.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Yellow;
                        m_demodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        m_demodBitsTable.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.LabelTitle.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.LabelTitle.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PSDUDataBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PSDUDataBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPPreambleBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPPreambleBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.PLCPHeaderBits.ForeColor = System.Drawing.Color.White;
                        m_dsssDemodBitsTable.PLCPHeaderBits.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.ForeColor = System.Drawing.Color.Yellow;
                        m_dsssDemodBitsTable.DirtyMarkerLabel.BackColor = System.Drawing.Color.Black;
                        m_dsssDemodBitsTable.BackColor = System.Drawing.Color.Black;
                        m_textColors = m_textColors3D;
                        break;

                }
            }));
        }

        /// <summary>
        /// Routes a paging command to the data text box of the visible table. The event args must
        /// be a PagingEventArgs, or the cast throws inside the delegate.
        /// </summary>
        public void OnPagingUpdate(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                PagingEventArgs pagingArgs = (PagingEventArgs)e;

                // Based on the value of Paging Type, we move the scroll bar
                PagingEventArgs.PagingType PagingTypeValue = pagingArgs.PagingTypeValue;

                if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.x80211b)
                {
                    // Page and line moves go through EM_SCROLL on the box's handle. First and last
                    // page instead move the caret to index 0 or to the text length, focus the box
                    // and scroll to the caret. For a 1000-character text, LastPage sets
                    // SelectionStart to 1000.
                    switch (PagingTypeValue)
                    {
                        case PagingEventArgs.PagingType.PrevPage:
                            SendMessage(DemodBitsTableWlan.DataBits.Handle, EM_SCROLL, SB_PAGE_UP, 0);
                            break;

                        case PagingEventArgs.PagingType.NextPage:
                            SendMessage(DemodBitsTableWlan.DataBits.Handle, EM_SCROLL, SB_PAGE_DOWN, 0);
                            break;

                        case PagingEventArgs.PagingType.ScrollUp:
                            SendMessage(DemodBitsTableWlan.DataBits.Handle, EM_SCROLL, SB_LINE_UP, 0);
                            break;

                        case PagingEventArgs.PagingType.ScrollDown:
                            SendMessage(DemodBitsTableWlan.DataBits.Handle, EM_SCROLL, SB_LINE_DOWN, 0);
                            break;

                        case PagingEventArgs.PagingType.FirstPage:
                            DemodBitsTableWlan.DataBits.SelectionStart = 0;
                            DemodBitsTableWlan.DataBits.Focus();
                            DemodBitsTableWlan.DataBits.ScrollToCaret();
                            break;

                        case PagingEventArgs.PagingType.LastPage:
                            DemodBitsTableWlan.DataBits.SelectionStart = DemodBitsTableWlan.DataBits.Text.Length;
                            DemodBitsTableWlan.DataBits.Focus();
                            DemodBitsTableWlan.DataBits.ScrollToCaret();
                            break;

                        // Any other paging type behaves like FirstPage.
                        default:
                            DemodBitsTableWlan.DataBits.SelectionStart = 0;
                            DemodBitsTableWlan.DataBits.Focus();
                            DemodBitsTableWlan.DataBits.ScrollToCaret();
                            break;
                    }
                }
                else
                {
                    // Same mapping for the DSSS table, acting on the PSDU data box only; the
                    // preamble and header boxes are not scrolled.
                    switch (PagingTypeValue)
                    {
                        case PagingEventArgs.PagingType.PrevPage:
                            SendMessage(DsssDemodBitsTableWlan.PSDUDataBits.Handle, EM_SCROLL, SB_PAGE_UP, 0);
                            break;

                        case PagingEventArgs.PagingType.NextPage:
                            SendMessage(DsssDemodBitsTableWlan.PSDUDataBits.Handle, EM_SCROLL, SB_PAGE_DOWN, 0);
                            break;

                        case PagingEventArgs.PagingType.ScrollUp:
                            SendMessage(DsssDemodBitsTableWlan.PSDUDataBits.Handle, EM_SCROLL, SB_LINE_UP, 0);
                            break;

                        case PagingEventArgs.PagingType.ScrollDown:
                            SendMessage(DsssDemodBitsTableWlan.PSDUDataBits.Handle, EM_SCROLL, SB_LINE_DOWN, 0);
                            break;

                        case PagingEventArgs.PagingType.FirstPage:
                            DsssDemodBitsTableWlan.PSDUDataBits.SelectionStart = 0;
                            DsssDemodBitsTableWlan.PSDUDataBits.Focus();
                            DsssDemodBitsTableWlan.PSDUDataBits.ScrollToCaret();
                            break;

                        case PagingEventArgs.PagingType.LastPage:
                            DsssDemodBitsTableWlan.PSDUDataBits.SelectionStart = DsssDemodBitsTableWlan.PSDUDataBits.Text.Length;
                            DsssDemodBitsTableWlan.PSDUDataBits.Focus();
                            DsssDemodBitsTableWlan.PSDUDataBits.ScrollToCaret();
                            break;

                        default:
                            DsssDemodBitsTableWlan.PSDUDataBits.SelectionStart = 0;
                            DsssDemodBitsTableWlan.PSDUDataBits.Focus();
                            DsssDemodBitsTableWlan.PSDUDataBits.ScrollToCaret();
                            break;
                    }
                }
            }
            ));
        }

        /// <summary>
        /// Switches which table is shown when the radio standard changes, makes it the active
        /// control and repaints it, then refills it and resizes its data box. ControlActive also
        /// calls this with null arguments, which the body ignores.
        /// </summary>
        private void RadioStdValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // Guards against being called before InitializeParameters has fetched the
                // radio-standard parameter.
                if (m_radioStd == null)
                {
                    return;
                }
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.x80211b)
                {
                    m_dsssDemodBitsTable.Visible = true;
                    m_demodBitsTable.Visible = false;
                    this.ActiveControl = m_dsssDemodBitsTable;
                    m_dsssDemodBitsTable.Invalidate(false);
                }
                else
                {
                    m_demodBitsTable.Visible = true;
                    m_dsssDemodBitsTable.Visible = false;
                    this.ActiveControl = m_demodBitsTable;
                    m_demodBitsTable.Invalidate(false);
                }
                // The decode runs after the swap, so the newly visible table is filled and laid
                // out before its data box is resized.
                EnforceUpdate();
                CheckAndResizeDemodBitsTable();
            }));
        }

        /// <summary>
        /// Sizes the data box of the visible table to the table's width and to the height left over
        /// below the fixed boxes. For the OFDM table with height 320, a title of 25 and a signal
        /// box of 84, the data box gets 320 - 25 - 84 - 5 = 206. The signal box height is
        /// subtracted even when that box is hidden. For DSSS, the title, preamble and header
        /// heights are subtracted with no margin.
        /// </summary>
        public void CheckAndResizeDemodBitsTable()
        {
            int width, height;

            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.x80211b)
            {
                width = DemodBitsTableWlan.Width;
                height = DemodBitsTableWlan.Height - DemodBitsTableWlan.LabelTitle.Height - DemodBitsTableWlan.SingalBits.Height - 5;
                DemodBitsTableWlan.DataBits.Size = new Size(width, height);
            }
            else
            {
                width = DsssDemodBitsTableWlan.Width;
                height = DsssDemodBitsTableWlan.Height - DsssDemodBitsTableWlan.LabelTitle.Height - DsssDemodBitsTableWlan.PLCPPreambleBits.Height - DsssDemodBitsTableWlan.PLCPHeaderBits.Height;
                DsssDemodBitsTableWlan.PSDUDataBits.Size = new Size(width, height);
            }
        }

        public void PrepareResources()
        {

        }

        /// <summary>
        /// Drops the result list references, so later updates return early. InitializeParameters
        /// must run again to fetch them before bits can be shown.
        /// </summary>
        public void ReleaseResources()
        {
            m_DemodBitsV = null;
            m_PreambleBitsV = null;
            m_HeaderBitsV = null;
            m_DataBitsV = null;
        }
    }
}
