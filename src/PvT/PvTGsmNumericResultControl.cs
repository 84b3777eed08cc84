/*
 * A Windows Forms control that shows numeric power-versus-time burst results in one hosted
 * PvTGsmNumericResultDisplay. Initialize must run before UpdateResults. It first lets the base
 * class resolve the measurement and its data dictionary. It then binds named parameters into the
 * fields, subscribes to the DirtyMarker flag and picks the GSM or EDGE layout. Until then every
 * parameter field is null. UpdateResults copies the current parameter values into the display and
 * stops early when the valid-burst flag is missing or false. Marker visibility changes go through
 * SafeBeginInvoke.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;

#endregion

namespace Agilent.SA.Measurements.PvT {
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this class in the forms
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class PvTGsmNumericResultControl : PvTResultControlBase {
        #region Fields

        private Container components = null;
        /// <summary>
        /// Receives every value written by UpdateResults and is the DefaultMetrics when built with
        /// an event manager.
        /// </summary>
        private PvTGsmNumericResultDisplay m_PvTGsmNumericResultWindow;

        /// <summary>
        /// These parameter fields are filled by BindData from the measurement's data dictionary and
        /// stay null before Initialize.
        /// </summary>
        private IAmplitudeParameter m_CurrentRefPwr;
        private IAmplitudeParameter m_AveragedPwr;
        private IAmplitudeParameter m_MaxPwrInLastAcq;
        private IAmplitudeParameter m_MinPwrInLastAcq; 
        private ITimeParameter m_1stBurstWidthTime;
        /// <summary>
        /// A value of -999 here is shown as NaN instead of a time.
        /// </summary>
        private ITimeParameter m_1stErrorTime;
        private IBooleanParameter m_LimitTest;
        private IIntParameter m_PowerControlLevel;
        /// <summary>
        /// Chooses whether the PCL shown comes from m_AutoPowerCtrlLvl or m_PowerControlLevel.
        /// </summary>
        private IBooleanParameter m_PowerCtrlLvlState;
        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averageState;
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IIntParameter m_AutoPowerCtrlLvl;
        private IIntParameter m_DetectedTsc;
        private IEnumParameter m_BurstMode;
        /// <summary>
        /// The midamble, estimated-carrier and tailbits parameters are bound only in PVT_GSM and
        /// PVT_EDGE modes.
        /// </summary>
        private ITimeParameter m_MidambleStartTime;
        private ITimeParameter m_MidambleStopTime;
        private IAmplitudeParameter m_MaskRefPwrMidamble;
        private IAmplitudeParameter m_EstimatedCarrierPwr;
        private IAmplitudeParameter m_MaskRefPwrTailbits;
        private IEnumParameter m_HsrPulseShapeFilter;
        /// <summary>
        /// Chooses which reference power, if any, fills EstimatedCarrierPower.
        /// </summary>
        private IEnumParameter m_MaskRefPwr;


        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the event manager null and DefaultMetrics unset.
        /// </summary>
        public PvTGsmNumericResultControl()
        {
            InitializeComponent();
        }

        public PvTGsmNumericResultControl(EventConnectionManager eventConnectionMgr)
            : base(eventConnectionMgr)
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the display object is created there.
            DefaultMetrics = m_PvTGsmNumericResultWindow;
        }

        #endregion

        #region Overrides

        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_PvTGsmNumericResultWindow = new Agilent.SA.Graph.PvTGsmNumericResultDisplay();
            this.SuspendLayout();
            // 
            // m_PvTGsmNumericResultWindow
            // 
            this.m_PvTGsmNumericResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_PvTGsmNumericResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTGsmNumericResultWindow.Location = new System.Drawing.Point( 0, 0 );
            this.m_PvTGsmNumericResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PvTGsmNumericResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PvTGsmNumericResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PvTGsmNumericResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_PvTGsmNumericResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PvTGsmNumericResultWindow.Name = "m_PvTGsmNumericResultWindow";
            this.m_PvTGsmNumericResultWindow.Size = new System.Drawing.Size( 528, 400 );
            this.m_PvTGsmNumericResultWindow.TabIndex = 0;
            // 
            // PvTGsmNumericResultControl
            // 
            this.Controls.Add( this.m_PvTGsmNumericResultWindow );
            this.Name = "PvTGsmNumericResultControl";
            this.Size = new System.Drawing.Size( 528, 400 );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// base.Initialize must come first, since BindData and the event setup read m_data and
        /// m_parentMeas.
        /// </summary>
        public override void Initialize(IMeasurement theMeas) {
            base.Initialize( theMeas );

            BindData();
            InitializeEventConnectionMgr();

            // Calling the handler directly shows the marker's current state without waiting for
            // the flag to change.
            OnDirtyMarkerFlag_ValueChanged( this, null );

            // Any other measurement mode leaves IsEdge unchanged.
            switch ( m_parentMeas.m_MeasMode ) {
                case MeasMode.PVT_GSM:
                    m_PvTGsmNumericResultWindow.IsEdge = false;
                    break;

                case MeasMode.PVT_EDGE:
                    m_PvTGsmNumericResultWindow.IsEdge = true;
                    break;
            }
        }

        public override void UpdateResults()
        {
            IBooleanParameter resultImplParm =
            m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
            
            // Without this parameter nothing is updated, not even the T-sequence flag.
            if ( resultImplParm == null ) return;

            // The sync type is applied before the valid-burst check, so it changes even when no
            // valid burst was found.
            IEnumParameter GsmBurstSyncParameter = m_data["Burst Sync"] as IEnumParameter;
            if ( GsmBurstSyncParameter != null )
            {
                if (((GsmBurstSyncType)(GsmBurstSyncParameter as IDataObject).Value) == GsmBurstSyncType.TSequence )
                {
                    m_PvTGsmNumericResultWindow.IsTSequence = true; //"TSeq"
                }
                else
                {
                    m_PvTGsmNumericResultWindow.IsTSequence = false;//"6-39"  
                }
            }

            // With no valid burst, the display keeps the values from the last valid update.
            if ( resultImplParm.Value == false ) return;

            m_PvTGsmNumericResultWindow.MeanTransmitPower = m_AveragedPwr.Value;
            m_PvTGsmNumericResultWindow.MeanTransmitCurrentPower = m_CurrentRefPwr.Value;
            m_PvTGsmNumericResultWindow.MaxPower = m_MaxPwrInLastAcq.Value;
            m_PvTGsmNumericResultWindow.MinPower = m_MinPwrInLastAcq.Value;
            m_PvTGsmNumericResultWindow.BurstWidth = m_1stBurstWidthTime.Value;
 
            m_PvTGsmNumericResultWindow.LimitTest = m_LimitTest.Value;
            // Optional parameter; when absent, LimitsFail keeps its previous value.
            IBooleanParameter calcClPassFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
            if ( calcClPassFail != null )
            {
                m_PvTGsmNumericResultWindow.LimitsFail = calcClPassFail.Value;
            }

            // For example, an error time of -999 becomes NaN, while 0.000012 is passed through
            // unchanged.
            if (m_1stErrorTime.Value != -999)
            {
                m_PvTGsmNumericResultWindow.FirstErrorPt = m_1stErrorTime.Value;
            }
            else
            {
                m_PvTGsmNumericResultWindow.FirstErrorPt = Double.NaN;
            }

            m_PvTGsmNumericResultWindow.AutoOn = m_PowerCtrlLvlState.Value;

            // The integer level is widened to double, so a level of 5 is shown as 5.0.
            if (m_PowerCtrlLvlState.Value == true)
            {
                m_PvTGsmNumericResultWindow.Pcl = (double)m_AutoPowerCtrlLvl.Value;
            }
            else
            {
                m_PvTGsmNumericResultWindow.Pcl = (double)m_PowerControlLevel.Value;
            }

            //VAMOS stuff
            if (m_RadioDevice.Value == RadioDevice.Ms)
            {
                m_PvTGsmNumericResultWindow.IsMs = true; //"MS"
            }
            else
            {
                m_PvTGsmNumericResultWindow.IsMs = false; //"BTS"
            }

            // The detected TSC is passed as a double.
            m_PvTGsmNumericResultWindow.DetectedTscVamos = (double)m_DetectedTsc.Value;

            // Current mean power is shown only when averaging is on and the count is above 1. A
            // count of 10 with averaging on turns it on. A count of 1 turns it off in every case.
            if ((m_averageNumber.Value == 1) || (!m_averageState.Value))
            {
                m_PvTGsmNumericResultWindow.CurrentMeanPowerOn = false;
            }
            else
            {
                m_PvTGsmNumericResultWindow.CurrentMeanPowerOn = true;
            }

            // The two reference modes set different flags but share the EstimatedCarrierPower
            // field. Each branch clears the other flag, so only one of them is on at a time.
            if ( ((GsmMaskRefPowerType)(m_MaskRefPwr as IDataObject).Value) == GsmMaskRefPowerType.EstimatedCarrierPowerNSymbols )
            {
                m_PvTGsmNumericResultWindow.TailbitsPowerOn = false;
                m_PvTGsmNumericResultWindow.EstimatedCarrierPowerOn = true;
                m_PvTGsmNumericResultWindow.EstimatedCarrierPower = m_EstimatedCarrierPwr.Value;
            }
            else if ( ((GsmMaskRefPowerType)(m_MaskRefPwr as IDataObject).Value) == GsmMaskRefPowerType.TailbitsPower )
            {
                m_PvTGsmNumericResultWindow.EstimatedCarrierPowerOn = false;
                m_PvTGsmNumericResultWindow.TailbitsPowerOn = true;
                m_PvTGsmNumericResultWindow.EstimatedCarrierPower = m_MaskRefPwrTailbits.Value;
            }
            else
            {
                // For any other reference type both flags go off and EstimatedCarrierPower keeps
                // its last value.
                m_PvTGsmNumericResultWindow.EstimatedCarrierPowerOn = false;
                m_PvTGsmNumericResultWindow.TailbitsPowerOn = false;
            }

            // When this parameter was not bound, the pulse-shape text is left as it was.
            if (m_HsrPulseShapeFilter != null)
            {
                string pulseShape = GsmCommonUtilities.ConvertEnumIntoDisplayableString( ( GsmHsrPulseShapeFilter )( m_HsrPulseShapeFilter as IDataObject ).Value );
                m_PvTGsmNumericResultWindow.SetPulseShapeFilter(pulseShape);
            }
            
            // The burst-mode enum is turned into display text by the shared GSM helper.
            m_PvTGsmNumericResultWindow.ModScheme = GsmCommonUtilities.ConvertEnumIntoDisplayableString((GsmBurstMode)(m_BurstMode as IDataObject).Value);
            // Each valid update keeps the mode-based value set in Initialize: EDGE layout for EDGE
            // only.
            m_PvTGsmNumericResultWindow.IsEdge = m_parentMeas.m_MeasMode == MeasMode.PVT_EDGE;
            // These three fields are bound only in PVT_GSM and PVT_EDGE modes, so this code
            // expects one of those modes.
            m_PvTGsmNumericResultWindow.MaskRefPwrMidamble = m_MaskRefPwrMidamble.Value;
            m_PvTGsmNumericResultWindow.MidambleStart = m_MidambleStartTime.Value;
            m_PvTGsmNumericResultWindow.MidambleStop = m_MidambleStopTime.Value;
        }

        #region Private Methods

        /// <summary>
        /// Each SafeBind result is cast with as, so an object of another type leaves its field
        /// null.
        /// </summary>
        private void BindData() {
            m_CurrentRefPwr = DicUtil.SafeBind(m_data, "PVT_CurrentRefPwr", typeof( IAmplitudeParameter )) as IAmplitudeParameter;
            m_AveragedPwr = DicUtil.SafeBind(m_data, "PVT_AveragedPwr", typeof( IAmplitudeParameter )) as IAmplitudeParameter;
            m_MaxPwrInLastAcq = DicUtil.SafeBind(m_data, "PVT_CurrentMaxPwr", typeof( IAmplitudeParameter )) as IAmplitudeParameter;
            m_MinPwrInLastAcq = DicUtil.SafeBind(m_data, "PVT_CurrentMinPwr", typeof( IAmplitudeParameter )) as IAmplitudeParameter;
            m_1stBurstWidthTime = DicUtil.SafeBind(m_data, "PVT_FirstBurstWidthTime", typeof( ITimeParameter )) as ITimeParameter;
            m_1stErrorTime = DicUtil.SafeBind(m_data, "PVT_FirstErrorTime", typeof( ITimeParameter )) as ITimeParameter;
            m_LimitTest = DicUtil.SafeBind(m_data, "PvT_LimitTest", typeof( IBooleanParameter )) as IBooleanParameter;
            m_PowerControlLevel = DicUtil.SafeBind(m_data, "PwrCtrlLvl", typeof( IIntParameter )) as IIntParameter;
            m_PowerCtrlLvlState = DicUtil.SafeBind(m_data, "PwrCtrlLvlStateAutorange", typeof( IBooleanParameter )) as IBooleanParameter;
            m_AutoPowerCtrlLvl = DicUtil.SafeBind(m_data, "PVT_AutoPowerCtrlLvl", typeof( IIntParameter )) as IIntParameter;
            m_DetectedTsc = DicUtil.SafeBind(m_data, "PVT_DetectedTsc", typeof( IIntParameter )) as IIntParameter;
            m_BurstMode = DicUtil.SafeBind(m_data, "PVT_GsmBurstMode", typeof( IEnumParameter )) as IEnumParameter;
            m_averageState = DicUtil.SafeBind(m_data, "Average State", typeof( IBooleanParameter )) as IBooleanParameter;
            m_averageNumber = DicUtil.SafeBind(m_data, "Average Number", typeof( IIntParameter )) as IIntParameter;
            m_RadioDevice = DicUtil.SafeBind(m_data, "Radio Device", typeof( IEnumParameter<RadioDevice> )) as IEnumParameter<RadioDevice>;
            m_HsrPulseShapeFilter = DicUtil.SafeBind(m_data, "HsrPulseShapeFilter", typeof( IEnumParameter )) as IEnumParameter;
            m_MaskRefPwr = DicUtil.SafeBind(m_data, "PvT_MaskRefPowerType", typeof( IEnumParameter )) as IEnumParameter;

            // Other modes leave the midamble, estimated-carrier and tailbits fields null.
            switch ( m_parentMeas.m_MeasMode ) {
                case MeasMode.PVT_EDGE:
                case MeasMode.PVT_GSM:
                    m_MidambleStartTime = DicUtil.SafeBind( m_data, "PVT_MidambleStartTime", typeof( ITimeParameter ) ) as ITimeParameter;
                    m_MidambleStopTime = DicUtil.SafeBind( m_data, "PVT_MidambleStopTime", typeof( ITimeParameter ) ) as ITimeParameter;
                    m_MaskRefPwrMidamble = DicUtil.SafeBind( m_data, "PVT_MaskRefPwrMidamble", typeof( IAmplitudeParameter ) ) as IAmplitudeParameter;
                    m_EstimatedCarrierPwr = DicUtil.SafeBind( m_data, "PVT_EstimatedCarrierPwr", typeof( IAmplitudeParameter ) ) as IAmplitudeParameter;
                    m_MaskRefPwrTailbits = DicUtil.SafeBind( m_data, "PVT_MaskRefPwrTailbits", typeof( IAmplitudeParameter ) ) as IAmplitudeParameter;
                    break;
            }
        }

        /// <summary>
        /// The subscription is made only when the dictionary holds a DirtyMarker boolean.
        /// </summary>
        private void InitializeEventConnectionMgr() {
            IBooleanParameter dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;
            if ( dirtyMarkerFlag != null )
                m_EventConnectionMgr.Add( dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged );
        }


        /// <summary>
        /// The flag is read again inside the lambda instead of from sender or e. This is why
        /// Initialize can call the handler with null arguments. Invalidate(false) repaints the
        /// display without invalidating its child controls.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e ) {
            this.SafeBeginInvoke( () => {
                IBooleanParameter dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );
                if ( dirtyMarkerFlag != null ) {
                    m_PvTGsmNumericResultWindow.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_PvTGsmNumericResultWindow.Invalidate( false );
                }
            } );
        }


        #endregion
    }
}
