/*
 * Shows the multi-carrier OBW metrics in one ObwResultDisplay that fills the control.
 * UpdateResults copies the latest values from the data dictionary into the display's text and
 * state fields, then repaints it. A separate change handler on the "DirtyMarker" boolean shows or
 * hides the display's dirty marker by itself.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppService;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.OccupiedBW;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.TM.FrameWork;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    /// <summary>
    /// This control displays a graph and the OBW Metrics Results Display.
    /// </summary>
    [DesignerCategory("")]
    class McObwMetricsResultControl : ResultControl
	{
        /// <summary>
        /// Created once in InitializeComponents and not replaced afterwards; callers reach the
        /// display through this property.
        /// </summary>
        internal ObwResultDisplay ResultMetrics {
            get;
            private set;
        }

        /********************* Constructors / Destructors ***************************/
        /// <summary>
        /// Constructor
        /// </summary>
        internal McObwMetricsResultControl(IDataDictionary dic)
            : base(dic)
        {
            // Must run before the handler is connected, because OnDirtyMarkerFlagChanged writes to
            // ResultMetrics.
            InitializeComponents();

            EventConnectionManager.Add(dic.SafeGet<IBooleanParameter>("DirtyMarker"), OnDirtyMarkerFlagChanged);
        }


        private void OnDirtyMarkerFlagChanged(object sender, EventArgs e)
        {
            var isShown = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            ResultMetrics.DirtyMarker.Visible = isShown.Value;
            // Passing false invalidates only the display itself, not its child controls.
            ResultMetrics.Invalidate(false);
        }

        /// <summary>  Initializes the components on the control release.</summary>
        void InitializeComponents()
        {
            this.SuspendLayout();

            ResultMetrics = new ObwResultDisplay();
            ResultMetrics.BackColor = System.Drawing.Color.Black;
            ResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(ResultMetrics);
            

            this.Name = "McObwMetricsResultControl";
            this.ResumeLayout();
        }

        internal void UpdateResults()
        {
            // Only element 3 of the results array is read here; its first value gives the carrier
            // count used below.
            SAListValue<double> results = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results")[3].Value;

            // An empty result list leaves every field showing its previous value, with no repaint.
            if (results.Length == 0)
            {
                return;
            }

            // Update Results first
            int carrierCount = (int)results[0];

            ResultMetrics.OccupiedBWText = _dataDictionary.SafeGet<IFrequencyParameter>("OccupiedBWResult").FormattedValue;
            ResultMetrics.TotalPowerText = _dataDictionary.SafeGet<IAmplitudeParameter>("TotalPowerResult").FormattedValue;

            // The frequency error is shown only for zero or one carrier; if results[0] is 2 or
            // more, the text becomes "---".
            if (carrierCount > 1)
            {
                ResultMetrics.TransmitFreqErrorText = "---";
            }
            else
            {
                ResultMetrics.TransmitFreqErrorText = _dataDictionary.SafeGet<IFrequencyParameter>("TransmitFrequencyErrorResult").FormattedValue;
            }

            ResultMetrics.XdBBandWidthText = _dataDictionary.SafeGet<IFrequencyParameter>("XdbBandwidthResult").FormattedValue;
            ResultMetrics.OBWPctPwrText = _dataDictionary.SafeGet<IDoubleParameter>("OBW Percent Pwr").FormattedValue;
            ResultMetrics.XdBText = _dataDictionary.SafeGet<IDoubleParameter>("x DB").FormattedValue;

            // These two flags are copied as raw booleans rather than formatted text, unlike the
            // fields above.
            ResultMetrics.MaxHoldOn = _dataDictionary.SafeGet<IBooleanParameter>("Max Hold").Value;
            ResultMetrics.AverageStateOn = _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value;

            //Update Power Ref
            object pwrRefObject = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type").Value;
            // Only TotalPower and ObwPower have cases; any other reference type leaves
            // PowerRefText as it was.
            switch ((PowerRef)pwrRefObject)
            {
                case PowerRef.TotalPower:
                    this.ResultMetrics.PowerRefText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TotalPower;
                    break;

                case PowerRef.ObwPower:
                    this.ResultMetrics.PowerRefText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.OBWPower;
                    break;
            }

            // One repaint covers all the fields set above, so they appear together.
            this.ResultMetrics.Invalidate();
        }
    }
}
