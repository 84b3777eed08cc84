/*
 * Builds the WLAN measurement bar text. WlanMeasBarUtility holds static helpers: one fills
 * per-standard arrays of modulation-format and guard-interval parameters from the measurement's
 * data dictionary, and others turn radio standard, modulation format and guard interval enums into
 * display text. WlanMeasBar looks up the WLANRadioStd parameter at construction and registers a
 * handler for it when events are wired. On each change it writes "Radio: " plus the standard's GUI
 * name into cell E2 through ControlsHelper.SafeBeginInvoke.
 */
#pragma warning disable 1591

namespace Agilent.SA.Measurements
{
    using System;
    using System.Windows.Forms;
    using Agilent.SA.Vsa;
    using Agilent.SA.Vsa.WLAN1X;
    using Agilent.SA.Data;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.SystemInternal;
    using Agilent.SA.Types;

    using Agilent.SA.Application;
    using Agilent.SA.Utils;

    [System.ComponentModel.DesignerCategory("")]
    public class WlanMeasBarUtility
    {
        #region Public Member Functions
        /// <summary>
        /// Allocates the three arrays with one slot per radio-standard member and fills slot Order
        /// - 1 for each member, so a member with Order 3 lands in index 2; Orders must run from 1
        /// to the member count or the index throws.
        /// </summary>
        public static void InitializeWlanMeasBar(IMeasurement m_meas, Keysight.SA.Data.IEnumParameter m_radioStd,
                                                ref Keysight.SA.Data.IEnumParameter[] m_modFormatArray, ref Keysight.SA.Data.IEnumParameter[] m_guardIntvlArray,
                                                ref Keysight.SA.Data.IDoubleParameter[] m_otherGuardIntvlArray)
        {
            try
            {
                int cnt = m_radioStd.Members.Count;
                m_modFormatArray = new Keysight.SA.Data.IEnumParameter[cnt];
                m_guardIntvlArray = new Keysight.SA.Data.IEnumParameter[cnt];
                m_otherGuardIntvlArray = new Keysight.SA.Data.DoubleParameter[cnt];

                int order_index;
                string scpistring;
                foreach (Keysight.SA.Data.EnumMemberInfo info in m_radioStd.Members.GetEnumMemberInfo())
                {
                    scpistring = info.SCPIString;
                    order_index = info.Order - 1;

                    // Parameter names are the prefix plus the member's SCPI string; an entry of
                    // another type becomes null through the as cast.
                    m_modFormatArray[order_index] = ((IDataContainer)m_meas).DataDictionary["ModFormat" + scpistring] as Keysight.SA.Data.IEnumParameter;
                    // The BG member has no guard-interval parameters, so both of its guard slots
                    // are set to null.
                    if (scpistring == "BG")
                    {
                        m_guardIntvlArray[order_index] = null;
                        m_otherGuardIntvlArray[order_index] = null;
                    }
                    else
                    {
                        m_guardIntvlArray[order_index] = ((IDataContainer)m_meas).DataDictionary["GuardInterval" + scpistring] as Keysight.SA.Data.IEnumParameter;
                        m_otherGuardIntvlArray[order_index] = ((IDataContainer)m_meas).DataDictionary["OtherGuardInterval" + scpistring] as Keysight.SA.Data.IDoubleParameter;
                    }
                }

            }
            catch (Exception objExcep)
            {
                // A failure is only reported through AssertUtil.DebugAssert; if it comes after
                // allocation, the caller keeps partly filled arrays through the ref parameters.
                AssertUtil.DebugAssert("MeasCommonMeasBar.InitializeDataObject() : ", false, "", "", objExcep);
            }
        }

        /// <summary>
        /// Returns the GUI name that EnumUtils.GetGuiName gives for the enum value; the two helpers
        /// below do the same for modulation formats.
        /// </summary>
        public static string GetRaidoStdString(WLANRadioStandard radiostd)
        {
            return Agilent.SA.Utils.EnumUtils.GetGuiName(radiostd);
        }

        public static string GetModFormat11agn(WLAN11agnModFormat modformat)
        {
            return Agilent.SA.Utils.EnumUtils.GetGuiName(modformat);
        }

        public static string GetModFormat11b(WLAN11bgModFormat modformat)
        {
            return Agilent.SA.Utils.EnumUtils.GetGuiName(modformat);
        }

        /// <summary>
        /// Maps a guard-interval enum to its label, e.g. Eighth gives "1/8"; values not listed give
        /// an empty string.
        /// </summary>
        public static string GetGuardIntvl(WLANGuardInterval guardintvl, Keysight.SA.Data.IDoubleParameter otherGuard, Keysight.SA.Data.IEnumParameter m_radioStd = null)
        {
            string strGuardInterval = "";
            switch (guardintvl)
            {
                case WLANGuardInterval.Quarter:
                    strGuardInterval = "1/4";
                    break;
                case WLANGuardInterval.Eighth:
                    strGuardInterval = "1/8";
                    break;
                case WLANGuardInterval.Sixteenth:
                    strGuardInterval = "1/16";
                    break;
                case WLANGuardInterval.SigSymbols:
                    // SigSymbols shows "SIG" only when a radio standard parameter is passed and
                    // Is11ax reports it as 11ax; otherwise it shows "SIG Syms".
                    if (m_radioStd != null)
                    {
                        if (Measurements.WlanEvm.Utilities.Is11ax(m_radioStd))
                        {
                            strGuardInterval = "SIG";
                        }
                        else
                        {
                            strGuardInterval = "SIG Syms";
                        }
                    }
                    else
                    {
                        strGuardInterval = "SIG Syms";
                    }
                    break;

                case WLANGuardInterval.Other:
                    // otherGuard must be non-null when the value is Other, since its ToString
                    // supplies the text.
                    strGuardInterval = otherGuard.ToString();
                    break;
                case WLANGuardInterval.Auto:
                    strGuardInterval = "Auto";
                    break;
                default:
                    strGuardInterval = "";
                    break;
            }
            return strGuardInterval;
        }
        #endregion


        #region Common methods

        public static readonly string GuardIntvlString = "Guard Intvl: ";
        public static readonly string HEGuardIntvlString = "HE Guard Intvl: ";
        public static readonly string ModFormatString = "Mod Fromat: ";

        #endregion
    }


    [System.ComponentModel.DesignerCategory("")]
    public class WlanMeasBar : CommonMeasBar
    {
        private System.ComponentModel.Container components = null;
        protected Keysight.SA.Data.IEnumParameter m_radioStd;
        readonly IMeasurement m_meas;

        #region public member methods from EM Application type...
        /// <summary>
        /// Uses the five-argument base constructor with only the first flag true, the same position
        /// where TdscdmaMeasBar passes its radioStandard flag.
        /// </summary>
        public WlanMeasBar(IMeasurement meas) :
                base(meas, true, false, false, false)
        {
            m_meas = meas;
            m_deviceStrBS = NameStringMeasBar.DeviceBS;

            InitializeComponent();

            // Looked up with an as cast, so the field is null if the entry is not an enum
            // parameter.
            m_radioStd = ((IDataContainer)m_meas).DataDictionary["WLANRadioStd"] as Keysight.SA.Data.IEnumParameter;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            InitializeWLANEvents(eventConnectManager);
            // Runs the handler once after wiring, so cell E2 shows the current standard before any
            // change.
            OnMeasBarValueChanged(m_radioStd, EventArgs.Empty);
        }

        /// <summary>
        /// Virtual so derived bars can hook more parameters; this version adds only the radio
        /// standard, and only when it was found.
        /// </summary>
        public virtual void InitializeWLANEvents(EventConnectionManager eventConnectManager)
        {
            System.EventHandler eventHandler = new System.EventHandler(this.OnMeasBarValueChanged);

            if (m_radioStd != null)
            {
                eventConnectManager.Add(m_radioStd, eventHandler);
            }

        }

        protected virtual void OnMeasBarValueChanged(object sender, EventArgs e)
        {
            // The value is read and cast to WLANRadioStandard inside the queued delegate, so the
            // text uses the value that is current when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var strStandard = "Radio: " + WlanMeasBarUtility.GetRaidoStdString((WLANRadioStandard)m_radioStd.Value);
                CellE2 = strStandard;
            });
        }


    }
#pragma warning restore 1591

}
