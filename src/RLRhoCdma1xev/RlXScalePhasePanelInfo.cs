/*
 * Binds the shared X-scale keys to the phase error trace's scale, reference, reference position
 * and auto scaling parameters, all of which are read from the data dictionary.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RlXScalePhasePanelInfo : Rl1xevXScalePanelInfo
	{
		public RlXScalePhasePanelInfo(IDataDictionary data) : base(data)
		{
			// The phase error scale values are double parameters, and the auto scaling key stays
			// visible with its parameter bound.
			this.ScalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivPhase");
			this.RefValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefPhase");
			this.RefPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
			this.AutoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
			// The panel help ID is shared with the other X-scale variants, while each of the four
			// keys has its own ID.
			base.HelpContext = 28687;
			this.RefValue.HelpContext = 28690;
			this.ScalePerDiv.HelpContext = 28695;
			this.RefPosition.HelpContext = 28700;
			this.AutoScaling.HelpContext = 28705;
		}
	}
}
