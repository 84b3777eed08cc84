/*
 * Draws the GSM measurement annotation bar by reading the ARFCN, radio band, BTS type, burst type,
 * TSC and burst sync parameters from the measurement's data dictionary and writing label text into
 * the bar's cells. Each parameter's value-changed event goes to a handler that queues the matching
 * Update…Annot method onto the control's UI thread through ControlsHelper.SafeBeginInvoke. The
 * parent application's Presetting, Presetted and StateRecalled events bracket bulk changes: while
 * m_gsmModePresetting is set, the value-changed handlers return early, and after preset or recall
 * every GSM cell is redrawn in one pass.
 */
namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;
    using Agilent.SA.SystemInternal;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using System.Diagnostics;

    [DesignerCategory("")]
    public class GsmMeasBar : CommonMeasBar
    {
        private IContainer components;
        private IIntParameter m_arfcn;
        private IEnumParameter m_radioBand;
        private IEnumParameter m_btsType;
        private IEnumParameter m_burstType;
        private IIntParameter m_tsc;
        private IBooleanParameter m_tscStateAutoDet;
        /// <summary>
        /// Unlike the other parameters, this one is fetched with SafeGetIfExists in
        /// InitializeBurstSync and can stay null, in which case cell G2 is blanked.
        /// </summary>
        private IEnumParameter m_burstSync;

        /// <summary>
        /// Formats the center frequency with digit grouping and converts it to its ARFCN text; it
        /// is built from the parent application's dictionary, not the measurement's.
        /// </summary>
        private GsmFrequencyPanelUtilities m_freqPanelUtils;
        private IApplication m_parentApp;
        /// <summary>
        /// Set by OnPresetting and cleared by OnPresetted, both on the UI thread; while it is true,
        /// every value-changed handler in this class skips its redraw, so the cells are rebuilt
        /// once after preset instead of once per changed parameter.
        /// </summary>
        private bool m_gsmModePresetting;

        public GsmMeasBar(IMeasurement parentMeas)
            : base(parentMeas, false, true, true, true)
        {
            this.InitializeComponent();
            this.InitializeBurstSync(this.DataDictionary);
        }

        /// <summary>
        /// m_parentApp and m_freqPanelUtils are assigned before base.InitializeDataObject runs, and
        /// the GSM parameter fields are bound only after it returns.
        /// </summary>
        protected override void InitializeDataObject()
        {
            m_parentApp = this.ParentMeasurement.ParentApplication;
            m_freqPanelUtils = new GsmFrequencyPanelUtilities(((IDataContainer)m_parentApp).DataDictionary);
            
            base.InitializeDataObject();
            this.BindDataObject();
        }

        private void BindDataObject()
        {
            // Each of these fields is null-checked in InitializeValueChangedEvents before its
            // event is hooked.
            m_arfcn = this.DataDictionary.SafeGet<IIntParameter>("ARFCN");
            m_radioBand = this.DataDictionary.SafeGet<IEnumParameter>("RadioBand");
            m_btsType = this.DataDictionary.SafeGet<IEnumParameter>("BTSType");
            m_burstType = this.DataDictionary.SafeGet<IEnumParameter>("BurstType");
            m_tsc = this.DataDictionary.SafeGet<IIntParameter>("TSC");
            m_tscStateAutoDet = this.DataDictionary.SafeGet<IBooleanParameter>("TSCStateAutoDet");
        }

        /// <summary>
        /// Hooks each bound parameter to its handler and draws the radio band, device and burst
        /// type cells right away; E0 is first drawn in InitializeCells and G2 in
        /// InitializeBurstSync.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            try
            {
                // center fequency
                if (m_inputPort != null)
                {
                    // A change of input port also redraws E0, because UpdateCenterFrequencyAnnot
                    // chooses its text format from the port.
                    eventConnectManager.Add(m_inputPort, OnCenterFrequency_ValueChanged);
                }
                if (m_arfcn != null)
                {
                    // ARFCN changes go to the center frequency handler because the E0 text is
                    // rebuilt from m_centerFrequency, not from the ARFCN value itself.
                    eventConnectManager.Add(m_arfcn, OnCenterFrequency_ValueChanged);
                }

                // radio band
                if (m_radioBand != null)
                {
                    eventConnectManager.Add(m_radioBand, OnRadioBand_ValueChanged);
                    this.UpdateRadioBandAnnot();
                }

                // radio device
                if (m_btsType != null)
                {
                    eventConnectManager.Add(m_btsType, OnRadioDevice_ValueChanged);
                    this.UpdateRadioDeviceAnnot();
                }

                // One handler serves burst type, TSC and TSC auto-detect, because the TCH&CCH text
                // in F2 depends on all three.
                EventHandler burstTypeEvent = OnBurstType_ValueChanged;
                
                // burst type
                if (m_burstType != null)
                {
                    eventConnectManager.Add(m_burstType, burstTypeEvent);
                    this.UpdateBurstTypeAnnot();
                }

                // TSC number
                if (m_tsc != null)
                {
                    eventConnectManager.Add(m_tsc, burstTypeEvent);
                }

                // TSC state auto
                if (m_tscStateAutoDet != null)
                {
                    eventConnectManager.Add(m_tscStateAutoDet, burstTypeEvent);
                }

                // burst sync
                if (m_burstSync != null)
                {
                    // No immediate draw here; the constructor and the preset and recall handlers
                    // fill G2 through InitializeBurstSync.
                    eventConnectManager.Add(m_burstSync, OnBurstSyncType_ValueChanged);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and any hookups after the one that threw are skipped.
                MessageLogger.Instance.Publish("GsmMeasBar.InitializeValueChangedEvents", EventLogEntryType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Removes the same three application handlers that InitializeComponent added, so the
        /// application's events no longer reference this control after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_parentApp.Presetting -= OnPresetting;
                m_parentApp.Presetted -= OnPresetted;
                m_parentApp.StateRecalled -= OnStateRecalled;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts with the presetting flag cleared so value-changed redraws run, and subscribes to
        /// the application's preset and recall events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            m_gsmModePresetting = false;
            m_parentApp.Presetting += OnPresetting;
            m_parentApp.Presetted += OnPresetted;
            m_parentApp.StateRecalled += OnStateRecalled;
        }

        #region Annotation Interface

        /// <summary>
        /// Sets the bold style and initial text of each cell; InputChanged and
        /// OnIFGain_ValueChanged are called directly as if their values had changed, and E0 is
        /// drawn synchronously here rather than through the UI-thread queue.
        /// </summary>
        protected override void InitializeCells()
        {
            CellA1Style = FontStyle.Bold;
            CellA1Style = FontStyle.Bold;
            CellA2Style = FontStyle.Bold;
            CellB1Style = FontStyle.Bold;
            CellB2Style = FontStyle.Bold;
            CellB3Style = FontStyle.Bold;
            CellE0Style = FontStyle.Bold;
            CellE1Style = FontStyle.Bold;
            CellE2Style = FontStyle.Bold;
            CellF0Style = FontStyle.Bold;
            CellF1Style = FontStyle.Bold;
            CellF2Style = FontStyle.Bold;
            CellG0Style = FontStyle.Bold;
            CellG1Style = FontStyle.Bold;
            CellG2Style = FontStyle.Bold;
            CellABStyle = FontStyle.Bold;

            CellVisible = false;

            CellA1 = "";
            InputChanged(this, null);
            CellA3 = "";

            UseCellAB = true;
            CellAB = "";

            CellB1 = "";
            CellB2 = "";
            OnIFGain_ValueChanged(this, EventArgs.Empty);

            UpdateCenterFrequencyAnnot();
            CellE1 = "";
            CellE2 = "";

            CellF1 = "";
            CellF2 = "";

            CellG2 = "";
        }

        /// <summary>
        /// The flag is set through the UI-thread queue, so value changes raised before the queued
        /// delegate runs still post their redraws.
        /// </summary>
        private void OnPresetting(object sender, EventArgs e)
        {
            MethodInvoker minvk = delegate
            {
                m_gsmModePresetting = true;
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Clears the flag and then redraws every GSM cell once, re-resolving the burst sync
        /// parameter too, because redraws were skipped while presetting.
        /// </summary>
        private void OnPresetted(object sender, EventArgs e)
        {
            MethodInvoker minvk = delegate
            {
                m_gsmModePresetting = false;

                // Update annunciaters after preseetting is done.
                this.UpdateCenterFrequencyAnnot();
                this.UpdateRadioBandAnnot();
                this.UpdateRadioDeviceAnnot();
                this.UpdateBurstTypeAnnot();
                this.InitializeBurstSync(this.DataDictionary);
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Runs the same full redraw as after a preset, but leaves the presetting flag untouched.
        /// </summary>
        private void OnStateRecalled(object sender, EventArgs e)
        {
            MethodInvoker minvk = delegate
            {
                // Update annunciaters after the state is recalled.
                this.UpdateCenterFrequencyAnnot();
                this.UpdateRadioBandAnnot();
                this.UpdateRadioDeviceAnnot();
                this.UpdateBurstTypeAnnot();
                this.InitializeBurstSync(this.DataDictionary);
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            if (m_gsmModePresetting)
            {
                return;
            }

            MethodInvoker minvk = delegate
            {
                this.UpdateCenterFrequencyAnnot();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Builds E0 from the center frequency with spaces inserted between digit groups. For any
        /// input other than Port3 it uses the channel label and appends "(ARFCN: " plus the channel
        /// computed from the frequency value and a closing parenthesis; on Port3 it shows only the
        /// center frequency label and value.
        /// </summary>
        private void UpdateCenterFrequencyAnnot()
        {
            string freqstr = m_centerFrequency.FormattedValue;
            freqstr = m_freqPanelUtils.InsertSpaceEveryThreeDigit(freqstr);

            SignalInput signalInput = this.InputPort;
            if (signalInput != SignalInput.Port3)
            {
                CellE0 = NameStringMeasBar.ChannelFreq + freqstr + GsmMeasBar.NameStringGsmMeasBar.ARFCN + m_freqPanelUtils.GetArfcnString(m_centerFrequency.Value) + ")";
            }
            else
            {
                CellE0 = NameStringMeasBar.CenterFreq + freqstr;
            }
        }

        /// <summary>
        /// Redraws E2 and then E0 in a single queued call, so both cells reflect the new band
        /// together.
        /// </summary>
        private void OnRadioBand_ValueChanged(object sender, EventArgs e)
        {
            if (m_gsmModePresetting)
            {
                return;
            }

            MethodInvoker minvk = delegate
            {
                UpdateRadioBandAnnot();
                // Update frequency label too
                UpdateCenterFrequencyAnnot();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Uses the enum's short GUI name only for RGsm810 and the full GUI name for every other
        /// band; if the value can't be cast to GsmRadioBand, E2 shows the bare label and the
        /// exception is logged.
        /// </summary>
        private void UpdateRadioBandAnnot()
        {
            try
            {
                Agilent.SA.Types.GsmRadioBand gsmRadioBand = (Agilent.SA.Types.GsmRadioBand)m_radioBand.Value;
                if (gsmRadioBand == Agilent.SA.Types.GsmRadioBand.RGsm810)
                {
                    CellE2 = GsmMeasBar.NameStringGsmMeasBar.RadioBand + EnumUtils.GetGuiShortName(m_radioBand.Value, null);
                }
                else
                {
                    CellE2 = GsmMeasBar.NameStringGsmMeasBar.RadioBand + EnumUtils.GetGuiName(m_radioBand.Value, null);
                }
            }
            catch (InvalidCastException ex)
            {
                CellE2 = GsmMeasBar.NameStringGsmMeasBar.RadioBand;
                MessageLogger.Instance.Publish("GsmMeasBar.UpdateRadioBandAnnot", EventLogEntryType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Update device and base class for the gain.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnRadioDevice_ValueChanged(object sender, EventArgs e)
        {
            if (m_gsmModePresetting)
            {
                return;
            }

            MethodInvoker minvk = delegate
            {
                this.UpdateRadioDeviceAnnot();
                // Update frequency label too
                UpdateCenterFrequencyAnnot();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// G1 shows the external gain of the selected device only when that gain is nonzero; for
        /// example, Ms with m_extGainMs at 0 leaves G1 empty. B2 shows "MS" for Ms, and for any
        /// other device a BTS label chosen from m_btsType, falling back to plain "BTS" for types
        /// not listed.
        /// </summary>
        private void UpdateRadioDeviceAnnot()
        {
            // Update extgain.
            if (m_radioDevice.Value == RadioDevice.Ms && m_extGainMs.Value != 0)
            {
                CellG1 = NameStringMeasBar.ExtGain + m_extGainMs.FormattedValue;
            }
            else if (m_radioDevice.Value == RadioDevice.Bts && m_extGainBts.Value != 0)
            {
                CellG1 = NameStringMeasBar.ExtGain + m_extGainBts.FormattedValue;
            }
            else
            {
                CellG1 = "";
            }

            if (m_radioDevice.Value == RadioDevice.Ms)
            {
                CellB2 = "MS";
            }
            else
            {
                switch ((GsmBtsType)m_btsType.Value)
                {
                    case GsmBtsType.Micro:
                        CellB2 = "BTS:M1";
                        break;

                    case GsmBtsType.Macro:
                        CellB2 = "BTS:M2";
                        break;

                    case GsmBtsType.Mini:
                        CellB2 = "BTS:M3";
                        break;

                    case GsmBtsType.Pico:
                        CellB2 = "BTS:P1";
                        break;

                    default:
                        CellB2 = "BTS";
                        break;
                }
            }
        }

        private void OnBurstType_ValueChanged(object sender, EventArgs e)
        {
            if (m_gsmModePresetting)
            {
                return;
            }

            MethodInvoker minvk = delegate
            {
                this.UpdateBurstTypeAnnot();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Named burst types map to fixed texts; any other type is shown as TCH&amp;CCH, with the
        /// TSC appended in parentheses only when auto-detect is off. For example, TSC 3 gives
        /// "Burst: TCH&amp;CCH (3)", since BurstTypeTch already ends in a space.
        /// </summary>
        private void UpdateBurstTypeAnnot()
        {
            switch ((GsmBurstType)m_burstType.Value)
            {
                case GsmBurstType.Sch:
                    CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeSch;
                    break;

                case GsmBurstType.Rach:
                    CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeRach;
                    break;

                case GsmBurstType.HigherSymbolRate:
                    CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeHsr;
                    break;

                case GsmBurstType.Mix:
                    CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeMixed;
                    break;

                default:
                    if (m_tscStateAutoDet.Value)
                    {
                        CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeTch;
                    }
                    else
                    {
                        CellF2 = GsmMeasBar.NameStringGsmMeasBar.BurstTypeTch + "(" + m_tsc.Value.ToString() + ")";
                    }
                    break;
            }
        }

        private void OnBurstSyncType_ValueChanged(object sender, EventArgs e)
        {
            if (m_gsmModePresetting)
            {
                return;
            }

            MethodInvoker minvk = delegate
            {
                this.UpdateBurstSyncTypeAnnot();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// G2 starts with the "Sync: " label and gets the text for the four known sync types
        /// appended; any other value leaves only the label.
        /// </summary>
        private void UpdateBurstSyncTypeAnnot()
        {
            CellG2 = GsmMeasBar.NameStringGsmMeasBar.BurstSync;
            switch ((GsmBurstSyncType)m_burstSync.Value)
            {
                case GsmBurstSyncType.TrainingSeq:
                    {
                        CellG2 += "Training Seq";
                    }
                    break;

                case GsmBurstSyncType.RfAmptd:
                    {
                        CellG2 += "RF Amptd";
                    }
                    break;

                case GsmBurstSyncType.None:
                    {
                        CellG2 += "None";
                    }
                    break;

                case GsmBurstSyncType.PolarMod:
                    {
                        CellG2 += "Polar Mod";
                    }
                    break;
            }
        }

        /// <summary>
        /// Looks the parameter up again on each call, so m_burstSync follows what the dictionary
        /// holds at that moment; when it is absent, G2 is blanked instead of drawn.
        /// </summary>
        private void InitializeBurstSync(Agilent.SA.InstInterfaces.IDataDictionary dict)
        {
            m_burstSync = dict.SafeGetIfExists<IEnumParameter>("Burst Sync");
            if (m_burstSync == null)
            {
                CellG2 = "";
            }
            else
            {
                UpdateBurstSyncTypeAnnot();
            }
        }
        #endregion

        /// <summary>
        /// Fixed label prefixes: ARFCN opens a parenthesis that UpdateCenterFrequencyAnnot closes,
        /// and BurstTypeTch ends in a space that separates it from the TSC suffix.
        /// </summary>
        [DesignerCategory("")]
        internal class NameStringGsmMeasBar
        {
            public static readonly string ARFCN = "(ARFCN: ";
            public static readonly string BurstSync = "Sync: ";
            public static readonly string BurstTypeTch = "Burst: TCH&CCH ";
            public static readonly string BurstTypeSch = "Burst: SCH";
            public static readonly string BurstTypeRach = "Burst: RACH";
            public static readonly string BurstTypeHsr = "Burst: HSR";
            public static readonly string BurstTypeMixed = "Burst: MIXED";
            public static readonly string RadioBand = "Radio Band: ";
        }
    }
}
