/*
 * Configures the gate softkey panel for the ACP measurement. The constructor passes its arguments
 * to the base both as the dictionary and as an object array, stores the measurement mode, and
 * subscribes to changes in the ACP measurement method. On each change the gate state key is
 * disabled for the ModCdma, ModEdge and FastAcp methods and enabled otherwise, except in FastAcpr
 * mode, where the handler does nothing.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using SA = Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.Acpr
{
	internal class AcprGatePanelInfo : GatePanelInfo
	{
        private MeasMode MeasurementMode { get; set; }
		public AcprGatePanelInfo(IDataDictionary data, bool gateDelayCompSupport, 
								 bool methodVisible, bool methodEnabled, SoftPanel sourcePanel, 
								 bool gvStartEnabled, bool gvSetupEnabled, MeasMode measurementMode)
			: base(data, new object[]{data, gateDelayCompSupport, methodVisible, methodEnabled,
				sourcePanel, gvStartEnabled, gvSetupEnabled, measurementMode})
		{
            // The mode is stored so that the method-change handler can skip FastAcpr mode.
            this.MeasurementMode = measurementMode;
			IEnumParameter methodParam = data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			
			AddEventInfo(methodParam, new EventHandler(this.OnMeasurementMethodChanged), "AfterValueChanged", true);
		}

		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
            // In FastAcpr mode the handler returns at once, leaving the gate key in whatever state
            // the base panel set.
            if ( this.MeasurementMode == MeasMode.FastAcpr )
            {
                return;
            }
            
            IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");			
			IEnumParameter methodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
			// The value is cast to AclrEnum.MeasurementMethod for each comparison; any value other
			// than the three listed re-enables the gate key.
			if (((AclrEnum.MeasurementMethod)methodParam.Value) ==  AclrEnum.MeasurementMethod.ModCdma
				 || ((AclrEnum.MeasurementMethod)methodParam.Value) == AclrEnum.MeasurementMethod.ModEdge
				 || ((AclrEnum.MeasurementMethod)methodParam.Value) == AclrEnum.MeasurementMethod.FastAcp) {

				m_gateState.Enabled = false;

			} else {
				m_gateState.Enabled = true;
			}
		}
	}
}
