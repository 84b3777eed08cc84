/*
 * Hosts a full-size ObwResultDisplay and fills its text fields from the data dictionary.
 * UpdateResults copies the latest result, setting and error-code parameters into the display and
 * repaints it. A DirtyMarker subscription made in the constructor toggles the display's
 * dirty-marker indicator separately.
 */
using System;

using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph.OccupiedBW;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.OccupiedBW
{
    class MsrObwMetricsResultControl : ResultControl
    {
        internal ObwResultDisplay ResultMetrics
        {
            get;
            private set;
        }

        internal MsrObwMetricsResultControl(IDataDictionary dic) : base(dic)
        {
            // Components are built before subscribing because the DirtyMarker handler dereferences
            // ResultMetrics.
            InitializeComponents();

            this.EventConnectionManager.Add(dic.SafeGet<IBooleanParameter>("DirtyMarker"), new EventHandler(OnDirtyMarkerFlagChanged));
        }

        private void OnDirtyMarkerFlagChanged(object sender, EventArgs e)
        {
            IBooleanParameter dirtyMarkerParam = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            this.ResultMetrics.DirtyMarker.Visible = dirtyMarkerParam.Value;
            // Invalidate(false) repaints the display itself without invalidating its child
            // controls.
            this.ResultMetrics.Invalidate(false);
        }


        private void InitializeComponents()
        {
            this.SuspendLayout();
            this.ResultMetrics = new Agilent.SA.Graph.OccupiedBW.ObwResultDisplay();
            this.ResultMetrics.BackColor = System.Drawing.Color.Black;
            this.ResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(ResultMetrics);
            this.Name = "MsrObwMetricsResultControl";
            this.ResumeLayout();
        }

        internal void UpdateResults()
        {
            var listArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
            // The fourth list in the results array is read as error codes, and only its first
            // entry is used.
            SAListValue<double> errorCodes = listArray[3].Value;
            // With no error code the method returns early, so the display keeps everything it last
            // showed.
            if (errorCodes.Length == 0)
                return; 

            // The cast truncates toward zero, so 1.9 becomes 1 and still shows the measured value.
            int errorCode = (int) errorCodes[0];

            this.ResultMetrics.OccupiedBWText = _dataDictionary.SafeGet<IFrequencyParameter>("OccupiedBWResult").FormattedValue;
            this.ResultMetrics.TotalPowerText = _dataDictionary.SafeGet<IAmplitudeParameter>("TotalPowerResult").FormattedValue;
            // Codes 0 and 1 show the transmit frequency error, while 2 and above replace it with
            // dashes. Every other field updates either way.
            if (errorCode > 1)       
                this.ResultMetrics.TransmitFreqErrorText = "---";
            else
                this.ResultMetrics.TransmitFreqErrorText = _dataDictionary.SafeGet<IFrequencyParameter>("TransmitFrequencyErrorResult").FormattedValue;
            this.ResultMetrics.XdBBandWidthText = _dataDictionary.SafeGet<IFrequencyParameter>("XdbBandwidthResult").FormattedValue;
            this.ResultMetrics.OBWPctPwrText = _dataDictionary.SafeGet<IDoubleParameter>("OBW Percent Pwr").FormattedValue;
            this.ResultMetrics.XdBText = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("x DB").FormattedValue;
            this.ResultMetrics.MaxHoldOn = _dataDictionary.SafeGet<IBooleanParameter>("Max Hold").Value;  
            this.ResultMetrics.AverageStateOn = _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value;
            
            // Reflect changes in the power reference
            object powerRef = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type").Value;
          
            // Values other than the two PowerRef cases leave PowerRefText unchanged.
            switch ((PowerRef)powerRef)
            {

                case PowerRef.TotalPower:
                    this.ResultMetrics.PowerRefText = SoftpanelResources.TotalPower;
                    break;
                case PowerRef.OBWPower:
                    this.ResultMetrics.PowerRefText = SoftpanelResources.OBWPower;
                    break;
            }

            this.ResultMetrics.Invalidate();
        }
    }
}
