/*
 * Hosts the cdma2000 demod bits table in a result window and keeps it in step with measurement
 * data. InitializeParameters must run before any update: it stores the data dictionary, looks up
 * the device, dirty-marker, theme, trace and result-setting parameters, and registers the
 * dirty-marker and theme handlers. OnTraceDataUpdate copies the bit trace and current code
 * settings into fields and has DemodBitsDecoderCdma2k redraw the header and data boxes, while
 * OnPagingUpdate scrolls the data box. Each UI change is posted through
 * ControlsHelper.SafeBeginInvoke, and PrepareResources and ReleaseResources reacquire and drop the
 * trace reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.Runtime.InteropServices;
using Agilent.Common.MemoryManager;
using Agilent.SA.MAC;
using Agilent.SA.MAC.CalcResultsCdpCdma2k;
using Keysight.Ccl.Api.UI;
namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    [DesignerCategory("")]
    public class DemodBitsTableResultControl : ResultControl
    {
        private delegate void FormatUpdateDel(DemodBitsFormatType bitFormatType);
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private delegate void PagingUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Win32 SendMessage, used here to send EM_SCROLL to the data box's window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int messageId, int wParam, int lParam);

        /// <summary>
        /// The embedded table whose header box, data box, title label and dirty marker this control
        /// drives.
        /// </summary>
        private DemodBitsTableWcdma m_demodBitsTableCdma2k;

        private System.ComponentModel.IContainer components;

        private IDataDictionary m_data;

        private IBooleanParameter m_dirtyFlag;
        protected IEnumParameter m_themes;
        /// <summary>
        /// Code settings copied from the result parameters on each trace update and passed on to
        /// the decoder.
        /// </summary>
        private int m_codeLevel = 0;
        private int m_codeIndex = 0;
        private int m_measOffset = 0;
        private int m_measInterval;
        private int m_iqBranch = 0;
        private IEnumParameter<RadioDevice> m_deviceSelection;
        /// <summary>
        /// Float copy of the trace handed to the decoder; it is reused while the trace length stays
        /// the same and cleared by ReleaseResources.
        /// </summary>
        private SpannedArray<float> m_demodBitsTrace;


        public const int NUM_OF_LINES_PER_PAGE = 13;
        public const int NUM_OF_LINES_PER_PAGE_ZOOM = 31;
        public const int NUM_OF_CHARS_PER_LINE = 67;
        public const int MIN_BITS_LENGTH = 10;

        /// <summary>
        /// Win32 scroll codes passed as the wParam of EM_SCROLL, each scrolling the box by one line
        /// or one page up or down.
        /// </summary>
        private const int SB_LINE_UP = 0;
        private const int SB_LINE_DOWN = 1;
        private const int SB_PAGE_UP = 2;
        private const int SB_PAGE_DOWN = 3;

        /// <summary>
        /// Win32 edit-control message that scrolls the box vertically by the line or page code
        /// given in wParam.
        /// </summary>
        const Int32 EM_SCROLL = 0xB5;

        // Measurement Private Data
        private IListParameter m_traceDemodBits;
        /// <summary>
        /// Result settings read on each trace update: offset, code level, code number, IQ part and
        /// interval count.
        /// </summary>
        private IIntParameter m_sresMeasOffset;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        private IEnumParameter m_sresIqPart;
        private IIntParameter m_sresMeasInterval;

        /// <summary>
        /// InitializeComponent creates the embedded table, so the data-box settings can only be
        /// applied after it. Read-only keeps the generated text from being edited, and the vertical
        /// bar lets long tables scroll.
        /// </summary>
        public DemodBitsTableResultControl()
        {
            InitializeComponent();
            this.m_demodBitsTableCdma2k.RichTextBoxData.ReadOnly = true;
            this.m_demodBitsTableCdma2k.RichTextBoxData.ScrollBars = RichTextBoxScrollBars.Vertical;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls such as the embedded
            // table are disposed by the base Control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is used by result controls to connect parameters to their user interface.
        /// </summary>
        /// <param name="data">data dictionary for this vertical</param>
        /// <param name="eventConnectionMgr">manages the connection of events to parameters in the vertical.</param>
        public void InitializeParameters(IDataDictionary data, EventConnectionManager eventConnectionMgr)
        {
            m_data = data;

            m_deviceSelection = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            // Parameter lookups run before the event wiring, so the handlers registered next find
            // their fields already assigned.
            InitializeResultObjects();
            ConnectEventsToMgr(eventConnectionMgr);

        }

        /// <summary>
        /// Looks up the trace and the result settings that OnTraceDataUpdate reads; the setting
        /// fields are assigned only here.
        /// </summary>
        private void InitializeResultObjects()
        {
            // Get Meas Private Data 
            m_traceDemodBits = m_data.SafeGet<IListParameter>(NameStrings.TraceDemodBits);

            m_sresMeasOffset = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffset);
            m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
            m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
            m_sresIqPart = m_data.SafeGet<IEnumParameter>(NameStrings.SresIqPart);
            m_sresMeasInterval = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
        }

        /// <summary>
        /// Only dirty-marker and theme changes are registered here; OnTraceDataUpdate and
        /// OnPagingUpdate are public for callers to invoke.
        /// </summary>
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {
            eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
            eventConnectionMgr.Add(m_themes, Themes_ValueChanged);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_demodBitsTableCdma2k = new DemodBitsTableWcdma();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(712, 320);
            // 
            // demodBitsTable
            // 
            this.m_demodBitsTableCdma2k.BackColor = System.Drawing.Color.Black;
            this.m_demodBitsTableCdma2k.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_demodBitsTableCdma2k.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.m_demodBitsTableCdma2k.Location = new System.Drawing.Point(0, 0);
            this.m_demodBitsTableCdma2k.Name = "m_demodBitsTableCdma2k";
            this.m_demodBitsTableCdma2k.Size = new System.Drawing.Size(712, 320);
            this.m_demodBitsTableCdma2k.TabIndex = 1;
            // Disable Title
            this.m_demodBitsTableCdma2k.Controls.Remove(this.m_demodBitsTableCdma2k.LabelTitle);

            // 
            // DemodBitsTableResultControl
            // 
            this.Controls.Add(this.m_demodBitsTableCdma2k);
            this.Name = "DemodBitsTable";
            this.Size = new System.Drawing.Size(712, 320);

            this.Controls.SetChildIndex(m_demodBitsTableCdma2k, 0);
            this.Controls.SetChildIndex(_border, 0);

            this.ResumeLayout(false);

            this.m_demodBitsTableCdma2k.RichTextBoxHeader.Size = new System.Drawing.Size(688, 20);
        }

        #endregion

        /// <summary>
        /// Exposes the embedded table so outside code can reach its boxes and labels.
        /// </summary>
        public DemodBitsTableWcdma DemodBitsTableWcdma
        {
            get
            {
                return this.m_demodBitsTableCdma2k;
            }
        }

        /// <summary>
        /// True only for the BaseStation device; any other selection makes the decoder take the
        /// uplink detection path.
        /// </summary>
        private bool IsBase()
        {
            bool bBase;
            bBase = (m_deviceSelection.Value == RadioDevice.BaseStation) ? true : false;

            return bBase;
        }


        /// <summary>
        /// Treats the control as zoomed when its height is at least 80% of its grandparent's; with
        /// a 400-pixel grandparent the threshold is 320. Both Parent and Parent.Parent must be set.
        /// </summary>
        private bool IsZoomed()
        {
            if (this.Height >= (int)(Parent.Parent.Height * 0.8))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Redraws the table from the latest trace. The work runs on the UI thread through
        /// SafeBeginInvoke, so the trace and settings are read when the posted delegate runs, not
        /// when the event fires.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Returns without redrawing when ReleaseResources has dropped the trace reference
                // or no trace value exists yet.
                if (m_traceDemodBits == null || m_traceDemodBits.Value == null)
                    return;

                ListValue traceDemodBits = m_traceDemodBits.Value;

                int len = traceDemodBits.Length;

                // The float buffer is reallocated only when the trace length changes, so repeated
                // updates of equal length reuse it.
                if (m_demodBitsTrace == null || m_demodBitsTrace.Length != len)
                    m_demodBitsTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(len);

                for (int i = 0; i < len; i++)
                {
                    m_demodBitsTrace[i] = (Single) Convert.ToDouble(traceDemodBits[i]);
                }

                // Settings are sampled in the same posted delegate as the trace copy, and they
                // decide the layout the decoder uses.
                m_codeLevel = m_sresCodeLevel.Value;
                m_codeIndex = m_sresCodeNumber.Value;
                m_measInterval = m_sresMeasInterval.Value;
                m_iqBranch = (int)m_sresIqPart.Value;
                m_measOffset = m_sresMeasOffset.Value;

                string labelTitleTxt = "Demod Bits   Meas Offset : " + m_measOffset.ToString();
                m_demodBitsTableCdma2k.LabelTitle.Text = labelTitleTxt;

                ProcCommon.DoDetectChannelTypeDownlink(m_codeLevel, m_codeIndex);

                bool bBase = IsBase();

                // Decoding is skipped while the control has no parent, though the trace copy,
                // settings and title above are still refreshed.
                if (this.Parent != null)
                {
                    DemodBitsDecoderCdma2k.DecodeTitleAndBitsStreamC2k(bBase, m_iqBranch, m_codeLevel, m_codeIndex,
                                            m_measInterval, m_measOffset, m_demodBitsTrace,
                                            m_demodBitsTableCdma2k.RichTextBoxHeader, m_demodBitsTableCdma2k.RichTextBoxData);
                }
            });
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs refreshArgs = (RefreshEventArgs)e;
        }

        /// <summary>
        /// Scrolls the data box on a paging request. A null argument skips the work, while an
        /// argument of another type makes the cast throw.
        /// </summary>
        public void OnPagingUpdate(object sender, EventArgs e)
        {
            PagingEventArgs tde = (PagingEventArgs)e;

            if (tde != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    // Line and page requests become EM_SCROLL messages on the data box's window
                    // handle. Top and Bottom instead move the caret to the first or last character
                    // and scroll it into view.
                    switch (tde.PagingTypeValue)
                    {
                        case PagingEventArgs.PagingType.LineUp:
                            SendMessage(m_demodBitsTableCdma2k.RichTextBoxData.Handle, EM_SCROLL, SB_PAGE_UP, 0);

                            break;
                        case PagingEventArgs.PagingType.LineDown:
                            SendMessage(m_demodBitsTableCdma2k.RichTextBoxData.Handle, EM_SCROLL, SB_PAGE_DOWN, 0);

                            break;
                        case PagingEventArgs.PagingType.PageUp:
                            SendMessage(m_demodBitsTableCdma2k.RichTextBoxData.Handle, EM_SCROLL, SB_LINE_UP, 0);

                            break;
                        case PagingEventArgs.PagingType.PageDown:
                            SendMessage(m_demodBitsTableCdma2k.RichTextBoxData.Handle, EM_SCROLL, SB_LINE_DOWN, 0);

                            break;
                        case PagingEventArgs.PagingType.Top:
                            m_demodBitsTableCdma2k.RichTextBoxData.SelectionStart = 0;
                            m_demodBitsTableCdma2k.RichTextBoxData.Focus();
                            m_demodBitsTableCdma2k.RichTextBoxData.ScrollToCaret();

                            break;
                        case PagingEventArgs.PagingType.Bottom:
                            m_demodBitsTableCdma2k.RichTextBoxData.SelectionStart = m_demodBitsTableCdma2k.RichTextBoxData.Text.Length;
                            m_demodBitsTableCdma2k.RichTextBoxData.Focus();
                            m_demodBitsTableCdma2k.RichTextBoxData.ScrollToCaret();

                            break;
                        // Unlisted paging types behave like Top.
                        default:
                            m_demodBitsTableCdma2k.RichTextBoxData.SelectionStart = 0;
                            m_demodBitsTableCdma2k.RichTextBoxData.Focus();
                            m_demodBitsTableCdma2k.RichTextBoxData.ScrollToCaret();
                            break;
                    }
                });
            }
        }


        /// <summary>
        /// Shows or hides the dirty marker to match the flag, then invalidates the table without
        /// its children so it repaints.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_demodBitsTableCdma2k.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_demodBitsTableCdma2k.Invalidate(false);
            });
        }

        /// <summary>
        /// Sets the table colors for the selected theme. Both inverse themes and the STS theme give
        /// black text on white and differ only in the dirty-marker color, while ICO gives white on
        /// black. Each listed case returns early, so the block after the switch applies only to
        /// unlisted themes and gives white on black with a yellow marker.
        /// </summary>
        private void Themes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                switch ((Themes)m_themes.Value)
                {
                    case Themes.ThemeInverseIco:
                    case Themes.ThemeInverseSts:
                        m_demodBitsTableCdma2k.LabelTitle.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.LabelTitle.BackColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.BackColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxData.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxData.BackColor = Color.White;

                        m_demodBitsTableCdma2k.DirtyMarkerLabel.ForeColor = Color.Orange;
                        m_demodBitsTableCdma2k.DirtyMarkerLabel.BackColor = Color.White;
                        m_demodBitsTableCdma2k.BackColor = Color.White;
                        return;

                    case Themes.ThemeICO:
                        m_demodBitsTableCdma2k.LabelTitle.ForeColor = Color.White;
                        m_demodBitsTableCdma2k.LabelTitle.BackColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.ForeColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.BackColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxData.ForeColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxData.BackColor = Color.Black;

                        m_demodBitsTableCdma2k.DirtyMarkerLabel.ForeColor = Color.White;
                        m_demodBitsTableCdma2k.DirtyMarkerLabel.BackColor = Color.Black;
                        m_demodBitsTableCdma2k.BackColor = Color.Black;
                        return;

                    case Themes.ThemeSTS:
                        m_demodBitsTableCdma2k.LabelTitle.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.LabelTitle.BackColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxHeader.BackColor = Color.White;
                        m_demodBitsTableCdma2k.RichTextBoxData.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.RichTextBoxData.BackColor = Color.White;

                        m_demodBitsTableCdma2k.DirtyMarkerLabel.ForeColor = Color.Black;
                        m_demodBitsTableCdma2k.DirtyMarkerLabel.BackColor = Color.White;
                        m_demodBitsTableCdma2k.BackColor = Color.White;
                        return;
                }

                m_demodBitsTableCdma2k.LabelTitle.ForeColor = Color.White;
                m_demodBitsTableCdma2k.LabelTitle.BackColor = Color.Black;
                m_demodBitsTableCdma2k.RichTextBoxHeader.ForeColor = Color.White;
                m_demodBitsTableCdma2k.RichTextBoxHeader.BackColor = Color.Black;
                m_demodBitsTableCdma2k.RichTextBoxData.ForeColor = Color.White;
                m_demodBitsTableCdma2k.RichTextBoxData.BackColor = Color.Black;

                m_demodBitsTableCdma2k.LabelTitle.BackColor = Color.Black;
                m_demodBitsTableCdma2k.DirtyMarkerLabel.ForeColor = Color.Yellow;
                m_demodBitsTableCdma2k.DirtyMarkerLabel.BackColor = Color.Black;
                m_demodBitsTableCdma2k.BackColor = Color.Black;
            });
        }

        /// <summary>
        /// Reacquires the trace parameter after ReleaseResources; the other parameter fields are
        /// left as they are and must already be set by InitializeParameters.
        /// </summary>
        public void PrepareResources()
        {
            m_traceDemodBits = m_data.SafeGet<IListParameter>(NameStrings.TraceDemodBits);
        }

        /// <summary>
        /// Drops the trace reference and the buffer; OnTraceDataUpdate then does nothing until
        /// PrepareResources runs, and it reallocates the buffer on its next update.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceDemodBits = null;
            m_demodBitsTrace = null;
        }
    }
}
