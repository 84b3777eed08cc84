/*
 * Binds the shared X-scale keys to the magnitude error trace's scale, reference, reference
 * position and auto scaling parameters, all of which are read from the data dictionary.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RlXScaleMagPanelInfo : Rl1xevXScalePanelInfo
	{
		public RlXScaleMagPanelInfo(IDataDictionary data) : base(data)
		{
			// The magnitude error scale values are double parameters, and the auto scaling key
			// stays visible with its parameter bound.
			this.ScalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivMag");
			this.RefValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefMag");
			this.RefPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosMag");
			this.AutoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoMag");
			// The panel help ID is shared with the other X-scale variants, while each key has its
			// own ID.
			base.HelpContext = 28687;
			this.RefValue.HelpContext = 28689;
			this.ScalePerDiv.HelpContext = 28694;
			this.RefPosition.HelpContext = 28699;
			this.AutoScaling.HelpContext = 28704;
		}
	}
}
