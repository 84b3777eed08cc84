/*
 * Tdscdma OBW view container. It supplies a TdscdmaMeasBar, hides the power result in the metrics
 * display, and opens fixed input/output and trigger panels for those keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
	/// <summary>
	/// The MeasurementViewContainer for OBW.
	/// </summary>
	public class TdscdmaObwViewContainer : ObwViewContainer
	{
		/********************* Constructors / Destructors ***************************/
		/// <summary>
		/// Default constructor
		/// </summary>
		public TdscdmaObwViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
		}

        /********************* Methods ***************************/
        protected override void CreateMeasBar(IEnumParameter measMode)
        {
            // Replaces the base measurement bar with a TdscdmaMeasBar bound to this measurement.
            m_measBar = new TdscdmaMeasBar(m_theMeasurement, true, true, true, true, false, true);
        }

	    protected override void AddDisplays()
	    {
            base.AddDisplays();
            // Runs after the base has built the metrics control, since that control must exist
            // before its power-result flag is cleared.
            ObwMetricResultControl.ResultMetrics.FlagDrawPowerResult = false;
	    }

        protected override void ProcessInputOutputKey()
        {
            // The IO panel receives this container, then one On state followed by four Off states.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, KeyState.On, KeyState.Off, KeyState.Off, KeyState.Off, KeyState.Off }));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
        }
    }
}
