#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Preset;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using Agilent.SA.Vsa;
using ApplicationResources = Agilent.SA.Vsa.ResourceCatalog.ApplicationResources;

#endregion // Using Directives

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// CCDF Measurement Bar
    /// </summary>
    [DesignerCategory("")]
    public class CcdfMeasBar : CommonMeasBar
    {
        #region Ctor & Disposal

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas"></param>
        /// <param name="radioStandard">radio standard string</param>
        /// <param name="radioDevice">radio device string</param>
        /// <param name="chFreq">channel freq string</param>
        public CcdfMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq)
            :
            this(meas, radioStandard, radioDevice, chFreq, true, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas"></param>
        /// <param name="radioStandard">radio standard string</param>
        /// <param name="radioDevice">radio device string</param>
        /// <param name="chFreq">channel freq string</param>
        /// <param name="enableRadioDevice">Flag to decide the control</param>
        /// <param name="frequencyOffsetSupport">Is Frequency Offset supported</param>
        public CcdfMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq, bool enableRadioDevice, bool frequencyOffsetSupport)
            :
            base(meas, radioStandard, radioDevice, chFreq, enableRadioDevice, frequencyOffsetSupport)
        {
            m_parentMeas = meas;
            InitializeComponent();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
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

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion // Ctor

        /// <summary>
        /// InitializeMeasurementBar
        /// </summary>
        /// <param name="manager"></param>
        public virtual void InitializeMeasurementBar(EventConnectionManager manager)
        {
            //set current counts object
            m_currentCounts = m_parentMeas.DataDictionary[Ccdf.NameStrings.CurrentCounts] as IIntParameter;

            //set target counts object
            m_targetCounts = m_parentMeas.DataDictionary[Ccdf.NameStrings.TargetCounts] as IIntParameter;
        }

        /// <summary>
        /// Overriden Method to write the Counts Value.
        /// </summary>
        public override void DrawCounts()
        {
            // For example, current 40 and target 100 show as "Counts:40/100", using each
            // parameter's formatted text.
            CellF1 = "Counts:" +
                     m_currentCounts.FormattedValue + "/" +
                     m_targetCounts.FormattedValue;
        }

        /// <summary>
        /// Reads current settings for radio type and radio std and writes values to measbar
        /// </summary>
        protected override void InitializeCells()
        {
            base.InitializeCells();
            UpdateCellG2();
        }

        #region Connecting and Destructing Events
        /// <summary>
        /// Initialize Event Connections
        /// </summary>
        /// <param name="eventConnectManager"></param>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);
            // Parameters may be absent in this measurement, so they are subscribed only when they
            // exist.
            IEnumParameter radioStandardParameter = DataDictionary.SafeGetIfExists<IEnumParameter>(Names.RadioStandard);
            IEnumParameter btPacketType = DataDictionary.SafeGetIfExists<IEnumParameter>(Names.BluetoothPacketType);
            //Only CCDF doesn't support these parameters.
            if (radioStandardParameter != null)
            {
                eventConnectManager.Add(radioStandardParameter,
                    UpdateCellG2EventHandler);
            }

            if(btPacketType != null)
            {
                eventConnectManager.Add(btPacketType,
                    UpdateCellG2EventHandler);
            }

            //call ValueChanged event handler during initialization
            //this will cause us to write the proper values in the cells
            //again during initialization
            UpdateCellG2EventHandler(this, System.EventArgs.Empty);

            //Don't remove ... Need to show the counts!
            DrawCounts();
        }
        #endregion

        #region Private or Protected Event Handlers
        /// <summary>
        /// Left From CCDF operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AverageCounts_ValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Update CellG2
        /// </summary>
        private void UpdateCellG2()
        {
            if (m_enableRadioStandard)
            {
                IEnumParameter radioStand = DataDictionary.SafeGetIfExists<IEnumParameter>(Names.RadioStandard);
                if (radioStand != null)
                {
                    switch ((RadioStandard)radioStand.Value)
                    {
                        // Bluetooth Classic shows the packet type in place of the radio device and
                        // disables the radio device control.
                        case RadioStandard.BluetoothClassic:
                            IEnumParameter btPacketType = DataDictionary.SafeGet<IEnumParameter>(Names.BluetoothPacketType);
                            m_enableRadioDevice = false;
                            if (btPacketType != null)
                            {
                                CellG2 = "Packet Type: " + btPacketType.FormattedValue;
                            }
                            break;
                        // Standards with no device distinction clear the cell.
                        case RadioStandard.UnknownStandard:
                        case RadioStandard.GeneralDigitalModulation:
                            m_enableRadioDevice = false;
                            CellG2 = string.Empty;
                            break;
                        default:
                            m_enableRadioDevice = true;
                            // Any device other than BS, or a missing parameter, is shown as MS.
                            IEnumParameter<Agilent.SA.Types.RadioDevice> rdev = (IEnumParameter<RadioDevice>)DataDictionary["Radio Device"];
                            if (rdev != null && rdev.Value.Equals(RadioDevice.BS))
                                CellG2 = NameStringMeasBar.RadioDevice + m_deviceStrBS;
                            else
                                CellG2 = NameStringMeasBar.RadioDevice + m_deviceStrMS;
                            break;
                    }
                }
            }
        }
        #endregion

        #region Private or Protected Event Handlers
        
        /// <summary>
        /// Value changes can arrive off the UI thread, so the cell update is marshalled to the
        /// control's thread.
        /// </summary>
        private void UpdateCellG2EventHandler(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateCellG2));
        }

        #endregion

        #region Private or Protected Members
        private IContainer components;

        private IIntParameter m_currentCounts;
        private IIntParameter m_targetCounts;

        protected IMeasurement m_parentMeas;
        #endregion
    }
}
