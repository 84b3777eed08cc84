/*
 * Shows Bluetooth measurement settings in the bar's cells: the rounded channel number in CellG2,
 * and in CellE2 the radio standard, with the LE physical layer where it applies. The constructor
 * reads four parameters from the data dictionary. InitializeValueChangedEvents hooks each one that
 * exists to a handler and runs that handler once, so the cells start filled. Center frequency and
 * channel number share one handler, as do radio standard and LE PHY, so a change to either input
 * rebuilds the whole cell. Two subclasses each add one parameter, named by the caller, and show it
 * in CellF2; every handler builds its text inside a delegate passed to
 * ControlsHelper.SafeBeginInvoke with the bar as target.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.WaveForm;
using Agilent.SA.Application.WaveForm.MeasurementPlugins;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class BluetoothMeasBar : CommonMeasBar
    {
        #region member

        /// <summary>
        /// Fractional channel value: OnChannelNumChanged rounds it, then compares the rounded
        /// number with this raw value to choose the cell text.
        /// </summary>
        private IDoubleParameter m_ChannelNum;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_lePhy;
        /// <summary>
        /// Read only for the band check in OnChannelNumChanged; a change to it also fires that
        /// handler.
        /// </summary>
        private IFrequencyParameter m_CenterFreq;

        #endregion

        private Container components = null;
        private Hashtable _pdb;

        public BluetoothMeasBar(IMeasurement meas)
            : base(meas, true, false, true)
        {
            // Parameters are fetched before the event step so the null checks in
            // InitializeValueChangedEvents see the fields already set; any field SafeGet leaves
            // null is skipped by every check below.
            InitializeDataObjects();
            InitializeComponent();
            CreateControl();
            InitializeEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Init VSA data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // Data objects
            m_ChannelNum = DataDictionary.SafeGet<IDoubleParameter>("ChannelNum");
            m_RadioStd = DataDictionary.SafeGet<IEnumParameter>("RadioMode");
            m_lePhy = DataDictionary.SafeGet<IEnumParameter>("LEPhy");
            m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _pdb = DataDictionary["PlatformDatabase"] as Hashtable;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }


        // Construct measurement-specific events.
        // Custom operations involving more than one parameter, etc.
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_CenterFreq != null)
            {
                // A frequency change re-runs the channel handler, because the text depends on
                // whether the center frequency lies between 2.402e9 and 2.480e9, not only on the
                // channel number.
                eventConnectManager.Add(m_CenterFreq, OnChannelNumChanged);
                OnChannelNumChanged(m_CenterFreq, EventArgs.Empty);
            }
            if (m_ChannelNum != null)
            {
                eventConnectManager.Add(m_ChannelNum, OnChannelNumChanged);
                OnChannelNumChanged(m_ChannelNum, EventArgs.Empty);
            }
            if (m_RadioStd != null)
            {
                eventConnectManager.Add(m_RadioStd, OnRadioStdChanged);
                OnRadioStdChanged(m_RadioStd, EventArgs.Empty);
            }
            if (m_lePhy != null)
            {
                // LE PHY changes go to the radio standard handler, which reads both values, so a
                // change to either rebuilds CellE2.
                eventConnectManager.Add(m_lePhy, OnRadioStdChanged);
                OnRadioStdChanged(m_lePhy, EventArgs.Empty);
            }
	    }

        private void OnChannelNumChanged(object sender, EventArgs e)
        {
            // Both values are needed: the text compares the frequency with the band edges and the
            // rounded channel with the raw one.
            if (m_ChannelNum == null || m_CenterFreq == null)
                return;
            // Round half up: the cast truncates toward zero, and a fraction of 0.5 or more adds
            // one. For 12.6 the cast gives 12 and the 0.6 lifts it to 13; for 12.3 it stays 12.
            int tempChannel = (int)m_ChannelNum.Value;
            if (m_ChannelNum.Value - tempChannel >= 0.5)
                tempChannel += 1;

            MethodInvoker MethodInformationRbw = new MethodInvoker(
                delegate
                {
                    // An out-of-band frequency takes precedence over the channel test: below
                    // 2.402e9 the cell shows "< 0" with no number, and above 2.480e9 it shows "> "
                    // with the rounded channel. tempChannel was captured before the delegate,
                    // while m_ChannelNum.Value is read again when the delegate runs.
                    if (m_CenterFreq.Value < 2.402e9)
                    {
                        CellG2 = "Channel: < 0";
                    }
                    else if (m_CenterFreq.Value > 2.480e9)
                    {
                        CellG2 = "Channel: > " + tempChannel.ToString();
                    }
                    else if (tempChannel == m_ChannelNum.Value)
                    {
                        CellG2 = "Channel: " + tempChannel.ToString();
                    }
                    else if (tempChannel > m_ChannelNum.Value)
                    {
                        CellG2 = "Channel< " + tempChannel.ToString();
                    }
                    else
                    {
                        CellG2 = "Channel> " + tempChannel.ToString();
                    }
                }
            );
            ControlsHelper.SafeBeginInvoke(this, MethodInformationRbw);
        }

        private void OnRadioStdChanged(object sender, EventArgs e)
        {
            // Without a radio standard nothing is written, even if the LE PHY parameter exists.
            if (m_RadioStd == null)
                return;
            MethodInvoker MethodInformationRbw = new MethodInvoker(
                delegate
                {
                    // The PHY name is shown only when all three conditions hold: an LE PHY
                    // parameter exists, the standard is LE, and the EDRGFSK license check passes.
                    // Otherwise CellE2 gets the standard's formatted value.
                    if (m_lePhy == null ||
                        (BtModeStateFactory.RadioStd)m_RadioStd.Value != BtModeStateFactory.RadioStd.LE ||
                         !BluetoothUtilities.IsLicensed(LogicalLicenseInterfaces.BluetoothType.EDRGFSK))
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + m_RadioStd.FormattedValue;
                    }
                    else
                    {
                        // Two_Mbps and Coded get their own text; every other PHY value shows as
                        // "LE 1M".
                        if ((BtModeStateFactory.LEPhyEnum)m_lePhy.Value == BtModeStateFactory.LEPhyEnum.Two_Mbps)
                        {
                            CellE2 = NameStringMeasBar.RadioStandard + "LE 2M";
                        }

                        else if ((BtModeStateFactory.LEPhyEnum)m_lePhy.Value == BtModeStateFactory.LEPhyEnum.Coded)
                        {
                            CellE2 = NameStringMeasBar.RadioStandard + "LE Coded";
                        }

                        else
                        {
                            CellE2 = NameStringMeasBar.RadioStandard + "LE 1M";
                        }
                    }
                }
            );
            ControlsHelper.SafeBeginInvoke(this, MethodInformationRbw);
        }

        
    }

    #region DerivedClasses
    public class SweptBTMeasBar : BluetoothMeasBar
    {
        #region member

        /// <summary>
        /// The dictionary name comes from the caller, so this one class serves measurements whose
        /// method parameter is named differently.
        /// </summary>
        private IEnumParameter m_MeasMethod;

        #endregion

        public SweptBTMeasBar(IMeasurement meas, string measMethodStr)
            : base(meas)
        {
            // The base constructor ran with this field still null; calling InitializeEvents again
            // once it is set gives the override below a non-null field to hook.
            m_MeasMethod = DataDictionary.SafeGet<IEnumParameter>(measMethodStr);

            //Kick off the entire system
            InitializeEvents();
        }

        // Construct measurement-specific events.
        // Custom operations involving more than one parameter, etc.
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_MeasMethod != null)
            {
                eventConnectManager.Add(m_MeasMethod, OnMeasMethodChanged);
                // Called once at hook-up, so CellF2 shows the method before any change arrives.
                OnMeasMethodChanged(m_MeasMethod, EventArgs.Empty);
            }
        }

        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            MethodInvoker MethodInformationRef = new MethodInvoker(
                delegate
                {
                    // The handler is connected and called only after the null check above, so
                    // m_MeasMethod is set here.
                    CellF2 = "Meas Method: " + m_MeasMethod.FormattedValue;
                }
            );
            ControlsHelper.SafeBeginInvoke(this, MethodInformationRef);
        }
    }

    public class TXBTMeasBar : BluetoothMeasBar
    {
        #region member
        private IEnumParameter m_PacketType;
        #endregion

        public TXBTMeasBar(IMeasurement meas, string packetTypeStr)
            : base(meas)
        {
            // As in SweptBTMeasBar, the base constructor ran before this field existed, hence the
            // second InitializeEvents call.
            m_PacketType = DataDictionary.SafeGet<IEnumParameter>(packetTypeStr);

            //Kick off the entire system
            InitializeEvents();
        }

        // Construct measurement-specific events.
        // Custom operations involving more than one parameter, etc.
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_PacketType != null)
            {
                eventConnectManager.Add(m_PacketType, OnPacketTypeChanged);
                OnPacketTypeChanged(m_PacketType, EventArgs.Empty);
            }
        }

        private void OnPacketTypeChanged(object sender, EventArgs e)
        {
            MethodInvoker MethodInformationRef = new MethodInvoker(
                delegate
                {
                    // Reached only after the null check in InitializeValueChangedEvents, so
                    // m_PacketType is set here.
                    CellF2 = "Packet: " + m_PacketType.FormattedValue;
                }
            );
            ControlsHelper.SafeBeginInvoke(this, MethodInformationRef);
        }
    }

    #endregion
}
