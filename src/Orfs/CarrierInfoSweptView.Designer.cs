using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
    using System;
    using System.ComponentModel;
    using Agilent.SA.Application.ResourceCatalog;

    /// <summary>
    /// This class represents a View within the MVC design pattern and provides all the visual elements 
    /// for the ORFS Carrier Info Swept display.
    /// </summary>
    [DesignerCategory("")]
    public class CarrierInfoSweptView : Agilent.SA.Application.Controls.DualHorzResultView
    {
        /// <summary>
        /// Identifier to the spectrum window.
        /// </summary>
        private SpectrumGraphControl m_spectrumGraphControl;
        /// <summary>
        /// Identifier to the metrics window.
        /// </summary>
        private OrfsCarrierInfoSweptControl m_carrierInfoControl;
        #region Members holding data parameters
        /// <summary>
        /// Identifier to the dataset dictionary.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// Notify the caller that RefreshTrace() has been called to update UI
        /// </summary>
        public System.EventHandler TraceRefreshed;

        /// <summary>
        /// Radio Device parameter.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice> m_radioDevice;

        /// <summary>
        /// Meas Type parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_measType;

        /// <summary>
        /// Carrier Power array.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameterArray m_carrPowerArray;

        /// <summary>
        /// Reference Power array.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameterArray m_referencePowerArray;

        /// <summary>
        /// Reference Power array For 100k.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameterArray m_referencePowerArrayFor100kRbw;

        /// <summary>
        /// Reference Power array For 300k.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameterArray m_referencePowerArrayFor300kRbw;

        /// <summary>
        /// Carrier Freq array.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameterArray m_frequencyParameterArray;

        /// <summary>
        /// BTS class.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_btsClass;
        
        /// <summary>
        /// Number of carriers.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_numOfCarriers;
        
        /// <summary>
        /// Reference carrier number.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_refCarrier;
        
        /// <summary>
        /// Pwr Ref Carrier Type.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_pwrRefCarrierType;
        
        /// <summary>
        /// Carrier Pwr Present Array.
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray m_carrierPwrPresentArray;
        
        /// <summary>
        /// Actual ref carrier parameter
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_actualRefCarrier;

        /// <summary>
        /// Actual trans ref carrier parameter
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_actualTransRefCarrier;

        /// <summary>
        /// Is actual ref carrier valid parameter
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_isActualRefCarrierValid;

        /// <summary>
        /// Is actual trans ref carrier valid parameter
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_isActualTransRefCarrierValid;

        /// <summary>
        /// Widenband noise parameter
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_widebandNoise;

        /// <summary>
        /// Multi carrier limit exception parameter.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_multiCarrierLimitException;

        /// <summary>
        /// Center frequency parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_centerFrequency;

        /// <summary>
        /// Span parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_span;

        /// <summary>
        /// Rbw parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_rbw;

        /// <summary>
        /// Center Frequency Offset parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_centerFrequencyOffset;

        /// <summary>
        /// Offset Freq from Ref parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_offsetFreqFromRef;

        /// <summary>
        /// Mod carrier Rbw parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_modCarrierRbw;

        /// <summary>
        /// Trans carrier Rbw parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_transCarrierRbw;

        /// <summary>
        /// Spectrum X ref value parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_xRefValue;

        /// <summary>
        /// Spectrum X scale per div parameter
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_xScalePerDiv;

        /// <summary>
        /// Spectrum X ref position parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_xRefPos;

        /// <summary>
        /// Spectrum Y ref value parameter
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_yRefValue;

        /// <summary>
        /// Spectrum Y scale per div parameter
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_yScalePerDiv;

        /// <summary>
        /// Spectrum Y ref position parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_yRefPos;

        /// <summary> 
        /// Trace Array parameter.
        /// </summary>
        private Keysight.SA.Data.SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Identifier to the DirtyMarker flag parameter.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Power control level parameter
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_powerControlLevel;

        /// <summary>
        /// Power control level state autorange parameter
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_powerControlLevelStateAutorange;

        /// <summary>
        /// Total power parameter
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_totalPower;
        #endregion Members holding data parameters
        
        #region Members holding latest measurment data
        /// <summary>
        /// Latest measurment result of spectrum trace.
        /// </summary>
        private double[] m_spectrumTrace;

        /// <summary>
        /// Latest measurment result of limit trace.
        /// </summary>
        private double[] m_limitTrace;
        #endregion Members holding latest measurment data
        
        #region Components and Constructors
        private System.ComponentModel.IContainer components = null;

        public CarrierInfoSweptView()
        {
            m_spectrumGraphControl = new SpectrumGraphControl();
            m_carrierInfoControl = new OrfsCarrierInfoSweptControl();
            _topView.SuspendLayout();
            _bottomView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            // 
            // _topView
            // 
            _topView.Controls.Add(this.m_spectrumGraphControl);
			this._dockingManager.SetEnableDocking(this._topView, true);
            this._topView.Name = "_topView";
            this._topView.Size = new System.Drawing.Size(880, 308);
            // 
            // _bottomView
            // 
			_bottomView.Controls.Add(this.m_carrierInfoControl);
			this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Name = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(880, 188);
            // 
            // _dockingManager
            // 
            this._dockingManager.SetDockLabel(this._topView, "_topView");
            this._dockingManager.SetDockIcon(this._topView, -1);
            this._dockingManager.SetFloatOnly(this._topView, false);
            this._dockingManager.SetAutoHideOnLoad(this._topView, false);
            this._dockingManager.SetHiddenOnLoad(this._topView, false);
            this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
            this._dockingManager.SetDockIcon(this._bottomView, -1);
            this._dockingManager.SetFloatOnly(this._bottomView, false);
            this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
            this._dockingManager.SetHiddenOnLoad(this._bottomView, false);
            // 
            // m_spectrumGraphControl
            // 
            this.m_spectrumGraphControl.Caption = "";
            this.m_spectrumGraphControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_spectrumGraphControl.Location = new System.Drawing.Point(0, 0);
            this.m_spectrumGraphControl.Name = "m_spectrumGraphControl";
            this.m_spectrumGraphControl.NextWindowOrder = 1;
            this.m_spectrumGraphControl.ResultName = "m_spectrumGraphControl";
            this.m_spectrumGraphControl.Size = new System.Drawing.Size(750, 302);
            this.m_spectrumGraphControl.TabIndex = 0;
            // 
            // m_carrierInfoControl
            // 
            this.m_carrierInfoControl.Caption = "";
            this.m_carrierInfoControl.DefaultGraph = null;
            this.m_carrierInfoControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_carrierInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_carrierInfoControl.Location = new System.Drawing.Point(0, 0);
            this.m_carrierInfoControl.Name = "m_orfsCarrierInfoSweptControl";
            this.m_carrierInfoControl.NextWindowOrder = 2;
            this.m_carrierInfoControl.ResultName = "OrfsCarrierInfoSweptControl";
            this.m_carrierInfoControl.Size = new System.Drawing.Size(880, 188);
            this.m_carrierInfoControl.TabIndex = 1;
            // 
            // CarrierInfoSweptView
            // 
            BottomResult = m_carrierInfoControl;
            Name = "CarrierInfoSpectrumView";
            Size = new System.Drawing.Size(882, 440);
            TopResult = m_spectrumGraphControl;
            // 
            _topView.ResumeLayout(false);
			_bottomView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
			CurrentWindow = m_spectrumGraphControl;
        }

        public CarrierInfoSweptView(IDataDictionary data) : this()
        {
            m_data = data;
            InitializeComponent();
            BindData();
            InitializeGraphs();
            
            EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged);

            #region Binding event for MarkerParams
            // Connect value changed event for marker
            // Annotation Parameters
            EventConnectionManager.Add(m_centerFrequency, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_span, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_rbw, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_modCarrierRbw, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_transCarrierRbw, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_centerFrequencyOffset, OnAnnotParams_ValueChanged);
            
            // XScale Parameters
            EventConnectionManager.Add(m_xRefValue, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXScaleParams_ValueChanged);
            
            // YScale Parameters
            EventConnectionManager.Add(m_yRefValue, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYScaleParams_ValueChanged);

            // Meas Params
            EventConnectionManager.Add(m_totalPower, TotalPower_ValueChanged);
            EventConnectionManager.Add(m_measType, MeasType_ValueChanged);

            // Dirty Marker Flag
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            #endregion

        }
        #endregion Components and Constructors

        #region Binding data
        /// <summary>
        /// Connect view's members with data parameters held by the model.
        /// </summary>
        private void BindData()
        {
            // Radio Device
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Meas Param - Meas Type
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");

            // Meas Params - Bts Class, NumOfCarriers, RefCarrier and PowRefCarrierType
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_refCarrier = m_data.SafeGet<IIntParameter>("RefCarrier");
            m_pwrRefCarrierType = m_data.SafeGet<IEnumParameter>("PowRefCarrierType");
            m_carrierPwrPresentArray = m_data.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>("ActualRefCarrier");
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>("ActualTransRefCarrier");
            m_isActualRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualRefCarrierValid");
            m_isActualTransRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualTransRefCarrierValid");

            // Annotation Parameters
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_modCarrierRbw = m_data.SafeGet<IFrequencyParameter>("ModCarrierRbw");
            m_centerFrequencyOffset = m_data.SafeGet<IFrequencyParameter>("CenterFrequencyOffset");
            m_offsetFreqFromRef = m_data.SafeGet<IFrequencyParameter>("OffsetFreqFromRef");

            // XScale Params
            m_xRefValue = m_data.SafeGet<IFrequencyParameter>("XRefValueSpectrum");
            m_xScalePerDiv = m_data.SafeGet<IFrequencyParameter>("XScalePerDivSpectrum");
            m_xRefPos = m_data.SafeGet<IEnumParameter>("XRefPosSpectrum");

            // YScale Params
            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yRefPos = m_data.SafeGet<IEnumParameter>("YRefPosition");

            // Get Spectrum and Limit
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            
            // Marker Flags
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_carrPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("CarrPowerArray");
            m_referencePowerArray = m_data.SafeGet<IAmplitudeParameterArray>("SweptReferencePowerArray");
            m_referencePowerArrayFor100kRbw = m_data.SafeGet<IAmplitudeParameterArray>("SweptReferencePowerFor100kRbwArray");
            m_referencePowerArrayFor300kRbw = m_data.SafeGet<IAmplitudeParameterArray>("SweptReferencePowerFor300kRbwArray");
            m_frequencyParameterArray = m_data.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            m_widebandNoise = m_data.SafeGet<IBooleanParameter>("WidebandNoise");
            m_multiCarrierLimitException = m_data.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            m_transCarrierRbw = m_data.SafeGet<IFrequencyParameter>("TransCarrierRbw");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
            m_totalPower = m_data.SafeGet<IAmplitudeParameter>("Total Power");
        }
        #endregion
        /// <summary>
        /// Connect to event notifications from data values and user actions.
        /// Also sets some defaults for graph display.
        /// </summary>
        private void InitializeGraphs()
        {
            //Annotation
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.Vbw.Visible = false;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.Rbw.Visible = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.SweepTime.Visible = false;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.FreqOffset.Visible = false;
            
            // Trace 1
            m_spectrumGraphControl.m_spectrumGraphWindow.SelectedTrace = 3;

            //Set Num of points
            m_spectrumGraphControl.m_spectrumGraphWindow.NumPoints = 1001;

            //Show the spectrum
            m_spectrumGraphControl.m_spectrumGraphWindow.Title = SoftpanelResources.Spectrum;
            m_spectrumGraphControl.m_spectrumGraphWindow.TitleTextVisible = true;

            UpdateTransmitPowerAndPclVisible();
            SetSpectrumXRange();
            SetSpectrumYRange();
        }
        #region Public Methods

        public void ReleaseResources()
        {
            m_spectrumTrace = null;
            m_limitTrace = null;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces.ReleaseResources();
        }
        /// <summary>
        /// To update the spectrum window according to the data computed after measurement and user selection.
        /// </summary>
        public void UpdateSpectrumWindow()
        {
            // Spectrum
            if (m_spectrumTrace == null || m_spectrumTrace.Length != m_traceArray[2].Value.Length)   // var length so we must allocate if its first time or length changed
            {
                m_spectrumTrace = (double[])m_traceArray[2].Value.ToArray();
            }
            else  // save new measurement value to the array
            {
                for (int i = 0; i < m_spectrumTrace.Length; i++)
                {
                    m_spectrumTrace[i] = (double)m_traceArray[2].Value[i];
                }
            }
            int numPoints = m_spectrumTrace.Length;
            double deltaX = m_span.Value / (numPoints - 1);
            double startFreq = m_data.SafeGet<IFrequencyParameter>("SweptStartFrequency").Value;

            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].On = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Label.Name = SoftpanelResources.Spectrum;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Label.Visible = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Update(startFreq, deltaX, m_spectrumTrace, numPoints, numPoints);

            // Limit
            if (m_limitTrace == null || m_limitTrace.Length != m_traceArray[3].Value.Length)    // var length (first time, or is varying according to number of points of spectrum trace) so we must allocate when length changed
            {
                m_limitTrace = (double[])m_traceArray[3].Value.ToArray();
            }
            else // save new measurement value to the array
            {
                for (int i = 0; i < m_limitTrace.Length; i++)
                {
                    m_limitTrace[i] = (double)m_traceArray[3].Value[i];
                }
            }
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Label.Name = SoftpanelResources.Limit;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Label.Visible = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Update(startFreq, deltaX, m_limitTrace, numPoints, numPoints);
            m_spectrumGraphControl.m_spectrumGraphWindow.Refresh(RefreshType.Normal);
        }

        /// <summary>
        /// Update the metric window according to the latest measurement result.
        /// </summary>
        public void UpdateMetricsResults()
        {
            //Get ref carrier freq
            double refCarrierFreq;
            int arrayLength;

            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.MC)
            {
                refCarrierFreq = m_frequencyParameterArray[0].Value;
                arrayLength = 1;
            }
            else
            {
                refCarrierFreq = m_frequencyParameterArray[m_refCarrier.Value - 1].Value;
                arrayLength = m_numOfCarriers.Value;
            }

            OrfsCarrierInfoTableMember[] orfsCarrierInfoRow = new OrfsCarrierInfoTableMember[arrayLength];

            IIntParameter refCarrPowerParam;
            IBooleanParameter isRefCarrierValidParam;

            if ((MeasType)m_measType.Value == MeasType.ExpectedVsSwitching)
            {
                refCarrPowerParam = m_actualTransRefCarrier;
                isRefCarrierValidParam = m_isActualTransRefCarrierValid;
                MetricsWindow.RefCarrierPowerLabelText = SoftpanelResources.RefPwrRBW + " 300kHz";
            }
            else
            {
                refCarrPowerParam = m_actualRefCarrier;
                isRefCarrierValidParam = m_isActualRefCarrierValid;
                if (m_widebandNoise.Value)
                {
                    MetricsWindow.RefCarrierPowerLabelText = SoftpanelResources.RefPwrRBW + " 30kHz, 100kHz, 300kHz";
                }
                else if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LA && m_multiCarrierLimitException.Value)
                {
                    MetricsWindow.RefCarrierPowerLabelText = SoftpanelResources.RefPwrRBW + " 30kHz, 100kHz";
                }
                else
                {
                    MetricsWindow.RefCarrierPowerLabelText = SoftpanelResources.RefPwrRBW + " 30kHz";
                }
            }

            string refType = (PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.Ref ? SoftpanelResources.RefCarr : SoftpanelResources.MaxPwr;

            for (int i = 0; i < arrayLength; i++)
            {
                orfsCarrierInfoRow[i].Index = string.Format("{0, 2}:", i + 1);

                string refCarrierPwr2 = "---";
                string refCarrierPwr3 = "---";
                string carrierPwr = m_carrPowerArray[i].FormattedValue;
                string refCarrierPwr = m_referencePowerArray[i].FormattedValue;
                if (m_widebandNoise.Value)
                {
                    if (Math.Abs(m_referencePowerArrayFor100kRbw[i].Value) != 999)
                    {
                        refCarrierPwr2 = m_referencePowerArrayFor100kRbw[i].FormattedValue;
                    }
                    if (Math.Abs(m_referencePowerArrayFor300kRbw[i].Value) != 999)
                    {
                        refCarrierPwr3 = m_referencePowerArrayFor300kRbw[i].FormattedValue;
                    }
                }
                else if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LA && m_multiCarrierLimitException.Value)
                {
                    if (Math.Abs(m_referencePowerArrayFor100kRbw[i].Value) != 999)
                    {
                        refCarrierPwr2 = m_referencePowerArrayFor100kRbw[i].FormattedValue;
                    }
                    refCarrierPwr3 = "";
                }
                else
                {
                    refCarrierPwr2 = "";
                    refCarrierPwr3 = "";
                }
                string originalOffsetFromRef = this.m_offsetFreqFromRef.FormatString;
                double offsetFromRef = m_frequencyParameterArray[i].Value - refCarrierFreq;
                this.m_offsetFreqFromRef.Value = offsetFromRef;
                string offsetFreq = this.m_offsetFreqFromRef.FormattedValue;
                this.m_offsetFreqFromRef.Value = m_centerFrequency.Value + offsetFromRef;
                string carrierFreq = this.m_offsetFreqFromRef.FormattedValue;
                this.m_offsetFreqFromRef.FormatString = originalOffsetFromRef;

                string pwrPresent = m_carrierPwrPresentArray[i].Value.ToString();
                orfsCarrierInfoRow[i].CarrierPwr = carrierPwr;
                orfsCarrierInfoRow[i].RefCarrierPwr = refCarrierPwr;
                orfsCarrierInfoRow[i].RefCarrierPwr2 = refCarrierPwr2;
                orfsCarrierInfoRow[i].RefCarrierPwr3 = refCarrierPwr3;
                orfsCarrierInfoRow[i].OffsetFreq = offsetFreq;
                orfsCarrierInfoRow[i].CarrierFreq = carrierFreq;
                orfsCarrierInfoRow[i].PwrPresent = pwrPresent;
                orfsCarrierInfoRow[i].CarrierPwrRefType = ((bool)isRefCarrierValidParam.Value && i == refCarrPowerParam.Value - 1) ? refType : "";
            }
            MetricsWindow.TitleLabelText = ((MeasType)m_measType.Value == MeasType.ExpectedVsSwitching) ? SoftpanelResources.SwitchingCarrierInfo : SoftpanelResources.ModulationCarrierInfo;
            MetricsWindow.AddCarrierInfo(orfsCarrierInfoRow);

            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.MC)
            {
                MetricsWindow.SelectItemInResultsTable(0);
            }
            else
            {
                MetricsWindow.SelectItemInResultsTable(m_refCarrier.Value - 1);
            }

            MetricsWindow.Invalidate();

            // let the presenter know we did it
            if (TraceRefreshed != null)
            { 
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
        #endregion    
        #region Private Functions


        /// <summary>
        /// Generate unit for display
        /// </summary>
        private void AddUnit(double inputValue, ref double outputValue, ref string unit, bool suffixNeeded)
        {
            const double K = 1.0e3, M = 1.0e6, G = 1.0e9, T = 1.0e12;
            if ((inputValue < M && inputValue >= K) || (inputValue > -M && inputValue <= -K))
            {
                outputValue = inputValue / K;
                unit = " k";
            }
            else if ((inputValue < G && inputValue >= M) || (inputValue > -G && inputValue <= -M))
            {
                outputValue = inputValue / M;
                unit = " M";
            }
            else if ((inputValue < T && inputValue >= G) || (inputValue > -T && inputValue <= -G))
            {
                outputValue = inputValue / G;
                unit = " G";
            }
            else
            {
                outputValue = inputValue;
                unit = " ";
            }
            if (suffixNeeded)
            {
                unit = unit + "Hz";
            }
        }

        /// <summary>
        /// Called when value of Dirty Marker parameter has changed.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            { 
                m_spectrumGraphControl.m_spectrumGraphWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_spectrumGraphControl.m_spectrumGraphWindow.Invalidate(false);
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                MetricsWindow.Invalidate();
            }));
        }

        /// <summary> 
        /// Called when value of any parameterused for annotation has changed.
        /// </summary>
        private void OnAnnotParams_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                SetSpectrumXRange();
            }));
        }

        /// <summary>
        /// Called when value of any public XScale's param has changed.
        /// </summary>
        private void OnXScaleParams_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                SetSpectrumXRange();
            }));
        }

        /// <summary>
        /// Called when value of any public YScale's param has changed.
        /// </summary>
        private void OnYScaleParams_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                SetSpectrumYRange();
            }));
        }

        /// <summary>
        /// Called when value of any public Radio Device's param has changed.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                UpdateTransmitPowerAndPclVisible();
            }));
        }

        /// <summary>
        /// Called when value of any public Meas Type's param has changed.
        /// </summary>
        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                UpdateTransmitPowerAndPclVisible();
            }));
        }

        /// <summary>
        /// Update Transmit Power and PCL visibility
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.BTS:   // fall through
                default:
                    MetricsWindow.PowerControlLevelVisible = false;
                    if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                    {
                        if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.MC || (MeasType)m_measType.Value == MeasType.ExpectedVsSwitching) // Expected vs Switching
                        {
                            MetricsWindow.MCBtsClassVisible = false;
                        }
                        else
                        {
                            MetricsWindow.MCBtsClassVisible = true;
                        }
                    }
                    else
                    {
                        MetricsWindow.MCBtsClassVisible = false;
                    }
                    break;
                case RadioDevice.MS:
                    MetricsWindow.PowerControlLevelVisible = true;
                    MetricsWindow.MCBtsClassVisible = false;
                    break;
            }
        }

        /// <summary>
        /// handle PCL/PlowRepetitionfactor result update
        /// </summary>
        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                UpdatePcl();
            }));
        }

        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = this.m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";    // PCL Hysteresis
        }

        /// <summary>
        /// handle total power result update
        /// </summary>
        private void TotalPower_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                UpdateTotalPower();
            }));
        }

        /// <summary>
        /// Show the total power in the metrics window
        /// </summary>
        private void UpdateTotalPower()
        {
            MetricsWindow.TotalPower = m_totalPower.Value;
        }

        /// <summary>
        /// Updates the spectrum window graph's x axis based on the current parameter values.
        /// </summary>
        private void SetSpectrumXRange()
        {
            double totalRange = m_xScalePerDiv.Value * 10;
            double start = 0, stop = 0;
            switch ((XRefPositionIQ)m_xRefPos.Value)
            {
                case XRefPositionIQ.Left:
                    start = m_xRefValue.Value;
                    stop = m_xRefValue.Value + totalRange;
                    break;
                case XRefPositionIQ.Center:
                default:
                    start = m_xRefValue.Value - totalRange / 2;
                    stop = m_xRefValue.Value + totalRange / 2;
                    break;
                case XRefPositionIQ.Right:
                    start = m_xRefValue.Value - totalRange;
                    stop = m_xRefValue.Value;
                    break;
            }
            m_spectrumGraphControl.m_spectrumGraphWindow.SetUpXRange(start, stop);
            m_spectrumGraphControl.m_spectrumGraphWindow.StartFreq = start;
            m_spectrumGraphControl.m_spectrumGraphWindow.StopFreq = stop;
            m_spectrumGraphControl.m_spectrumGraphWindow.Rbw = m_rbw.Value;
        }

        /// <summary>
        /// Updates the spectrum window graph's y axis based on the current parameter values.
        /// </summary>
        private void SetSpectrumYRange()
        {
            const double numDivisions = 10;
            double refValue = m_yRefValue.Value;

            switch ((YRefPosition)m_yRefPos.Value)
            {
                case YRefPosition.Center:
                    refValue = m_yRefValue.Value + m_yScalePerDiv.Value * numDivisions / 2;
                    break;
                case YRefPosition.Bottom:
                    refValue = m_yRefValue.Value + m_yScalePerDiv.Value * numDivisions;
                    break;
                case YRefPosition.Top:
                default:
                    break;
            }

            double min = refValue - m_yScalePerDiv.Value * numDivisions;
            m_spectrumGraphControl.m_spectrumGraphWindow.YRef.Value = m_yRefValue.Value;
            m_spectrumGraphControl.m_spectrumGraphWindow.SetUpYRange(min, refValue);
        }
        #endregion private functions

        #region Public Properties
        public OrfsCarrierInfoSweptDisplay MetricsWindow
        {
            get
            {
                return m_carrierInfoControl.MetricsWindow;
            }
        }

        public SemGraph SpectrumGraphWindow
        {
            get
            {
                return this.m_spectrumGraphControl.m_spectrumGraphWindow;
            }
        }
        #endregion
        #region GC

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion

        private delegate void MeasDataUpdate(EventArgs e);
    }
}
