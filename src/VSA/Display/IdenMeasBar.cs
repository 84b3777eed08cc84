namespace Agilent.SA.Measurements.VSA.Display
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    using Keysight.SA.Data;
    using Agilent.SA.Measurements.Model.VSA;
    using Agilent.SA.UtilityCtrls;
    using Agilent.SA.Utils;

    /// <summary>
    /// Summary description for IdenMeasBar.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IdenMeasBar : VsaMeasBar
    {
        #region Private Member Variables

        private System.ComponentModel.Container components;

        /// <summary>
        /// Parameters
        /// </summary>
        private IEnumParameter m_slotFmt;
        private IEnumParameter m_carrConf;
        private IEnumParameter m_modType;
        private IIntParameter m_colorCode;

        /// <summary>
        /// When set, the bar shows only the fixed label and subscribes to no parameters.
        /// </summary>
        private bool m_isMotoTalk;
        private bool m_enableModFormat;
        private bool m_enableColorCode;

        #endregion

        #region Constructor

        /// <summary>
        /// ctors
        /// </summary>
        /// <param name="eventConnectionMgr"></param>
        public IdenMeasBar(Agilent.SA.Application.EventConnectionManager eventConnectionMgr, bool isMotoTalk,
            bool enableModFormat, bool enableColorCode)
            : base(eventConnectionMgr)
        {
            m_isMotoTalk = isMotoTalk;
            m_enableModFormat = enableModFormat;
            m_enableColorCode = enableColorCode;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        } 
        #endregion

        #endregion

        #region BindData

        /// <summary>
        /// Bind it to the data set
        /// </summary>
        /// <param name="currMeas"></param>
        public override void BindData(Agilent.SA.Application.IMeasurement currMeas)
        {
            // The base binding runs first because _data and _eventConnectionMgr are used below.
            base.BindData(currMeas);

            base.CellF2Style = FontStyle.Bold;
            base.CellG2Style = FontStyle.Bold;

            // Initialize our data items
            InitializeDataObjects();

            // Connect to data change events
            InitializeValueChangedEvents();

        }

        /// <summary>
        /// Get them right away since we'll be using some later
        /// </summary>
        protected void InitializeDataObjects()
        {
            // Each lookup may yield null when the measurement lacks the parameter or it has
            // another type; the event setup skips null entries.
            m_slotFmt = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
            m_carrConf = _data[NameStringSharedIden.CarrierConfig] as IEnumParameter;
            m_modType = _data[NameStringSharedIden.ModType] as IEnumParameter;
            m_colorCode = _data[NameStringSharedIden.ColorCode] as IIntParameter;
        }

        /// <summary>
        /// Initialize the Value Changed Events
        /// </summary>
        private void InitializeValueChangedEvents()
        {
            // Returns before any subscription, so slot, carrier, modulation and colour-code cells
            // stay unset in this mode.
            if (m_isMotoTalk)
            {
                CellF1 = "MOTOTalk";
                return;
            }

            if (m_slotFmt != null)
            {
                // Each handler is called once right after subscribing so the cell shows the
                // current value without waiting for a change.
                _eventConnectionMgr.Add(m_slotFmt, new EventHandler(OnSlotFmt_ValueChanged));
                OnSlotFmt_ValueChanged(m_slotFmt, new EventArgs());
            }

            if (m_carrConf != null)
            {
                _eventConnectionMgr.Add(m_carrConf, new EventHandler(OnCarrConf_ValueChanged));
                OnCarrConf_ValueChanged(m_carrConf, new EventArgs());
            }

            // Modulation and colour code are shown only when the constructor enabled them.
            if (m_modType != null && m_enableModFormat)
            {
                _eventConnectionMgr.Add(m_modType, new EventHandler(OnModType_ValueChanged));
                OnModType_ValueChanged(m_modType, new EventArgs());
            }

            if (m_colorCode != null && m_enableColorCode)
            {
                _eventConnectionMgr.Add(m_colorCode, new EventHandler(OnColorCode_ValueChanged));
                OnColorCode_ValueChanged(m_colorCode, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the SlotFmt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSlotFmt_ValueChanged(object sender, EventArgs e)
        {
            // Value changes may arrive off the UI thread; the cell update is queued onto the
            // control's thread.
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    // Slot format and carrier config share one routine because the carrier suffix
                    // depends on the slot format.
                    AdjustSlotCarr();
                });
        }

        /// <summary>
        /// Handles the ValueChanged event of the CarrConf control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCarrConf_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    // Reads m_slotFmt and m_carrConf together, so it needs both parameters,
                    // whichever one raised the event.
                    AdjustSlotCarr();
                });
        }

        /// <summary>
        /// Handles the ValueChanged event of the ModType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnModType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    // Both final-stage formats show the same 16QAM text; unknown formats clear the
                    // cell.
                    switch ((IdenFormat)m_modType.Value)
                    {
                        case IdenFormat.FirstStageModQ4:
                            CellG1 = "M4QAM";
                            break;
                        case IdenFormat.FinalStageModQ16:
                        case IdenFormat.FinalStageModQ4:
                            CellG1 = "M16QAM";
                            break;
                        default:
                            CellG1 = "";
                            break;
                    }
                });
        }

        /// <summary>
        /// Handles the ValueChanged event of the ColorCode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnColorCode_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    int colorCode = m_colorCode.Value;
                    CellG2 = "Color Code: " + colorCode;
                });
        }

        /// <summary>
        /// Adjusts the slot & carrier text.
        /// </summary>
        private void AdjustSlotCarr()
        {
            switch ((IdenSlotFormat)m_slotFmt.Value)
            {
                case IdenSlotFormat.InputRand:
                    CellF1 = "iDEN";
                    CellF2 = "InRand";
                    break;
                case IdenSlotFormat.InputTimeslot:
                    CellF1 = "iDEN";
                    CellF2 = "InRes";
                    break;
                case IdenSlotFormat.InputTimeslotE61:
                    CellF1 = "iDEN";
                    CellF2 = "InResE61";
                    break;
                case IdenSlotFormat.InputTimeslotNew61:
                    CellF1 = "iDEN";
                    CellF2 = "InResNew61";
                    break;
                case IdenSlotFormat.InputTimeslotNew61Dup:
                    CellF1 = "iDEN";
                    CellF2 = "InResNew61T";
                    break;
                case IdenSlotFormat.InputWideband:
                    CellF1 = "WiDEN";
                    CellF2 = "InWiDEN";
                    break;
                case IdenSlotFormat.OutputVoice:
                    CellF1 = "iDEN";
                    CellF2 = "Out";
                    break;
                case IdenSlotFormat.OutputVoiceNew61:
                    CellF1 = "iDEN";
                    CellF2 = "OutNew61";
                    break;
                case IdenSlotFormat.OutputData:
                    CellF1 = "WiDEN";
                    CellF2 = "OutWiDEN";
                    break;
                default:
                    // An unknown slot format clears CellF2 but leaves CellF1 as it was.
                    CellF2 = "";
                    break;
            }

            // Only the wideband formats get the carrier bandwidth appended, e.g. "InWiDEN" plus "
            // 50kHz". An unlisted carrier config leaves the text without a suffix.
            if ((IdenSlotFormat)m_slotFmt.Value == IdenSlotFormat.InputWideband
                || (IdenSlotFormat)m_slotFmt.Value == IdenSlotFormat.OutputData)
            {
                switch ((WidenCarrierConfig)m_carrConf.Value)
                {
                    case WidenCarrierConfig.Wide25k:
                        CellF2 += " 25kHz";
                        break;
                    case WidenCarrierConfig.Wide50k:
                        CellF2 += " 50kHz";
                        break;
                    case WidenCarrierConfig.Wide50kOut:
                        CellF2 += " 50kHz Out";
                        break;
                    case WidenCarrierConfig.Wide75k:
                        CellF2 += " 75kHz";
                        break;
                    case WidenCarrierConfig.Wide100k:
                        CellF2 += " 100kHz";
                        break;
                }
            }
        }

        #endregion
    }
}
