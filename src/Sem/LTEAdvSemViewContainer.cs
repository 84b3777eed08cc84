/*
 * Specializes the multi-carrier SEM view for LTE-Advanced. It also reacts to changes of the
 * CarrierAllocation parameter, and it reads the center frequency from the
 * LteAdvRFBWCenterFrequency parameter instead of the base one.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements.LTE;
using System.ComponentModel;

namespace Agilent.SA.Measurements.Sem
{
    [DesignerCategory("")]
	public class LteAdvSemViewContainer : McSemViewContainer
	{
        
        public LteAdvSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode, SoftPanelActivationInfo freqPanelActiveInfo)
			: base(theMeas, parentView, measMode, freqPanelActiveInfo)
		{
			_carrierAllocation = base.DataDictionary.SafeGet<IEnumParameter>("CarrierAllocation");
			// Allocation changes go to the base DataObjectReferences_ValueChanged handler, the
			// same one the base uses for its other referenced data objects.
			base.EventConnectionManager.Add(_carrierAllocation, DataObjectReferences_ValueChanged);
		}

		/// <summary>
		/// Virtual dispatch sends every base read of CenterFrequency here, and SafeGet runs on each
		/// read, so nothing is cached.
		/// </summary>
		protected override IFrequencyParameter CenterFrequency
		{
			get
			{
				return base.DataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
			}
		}
	}
}
