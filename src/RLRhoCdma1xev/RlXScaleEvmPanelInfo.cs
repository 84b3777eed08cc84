/*
 * Binds the shared X-scale keys to the EVM trace's scale, reference, reference position and auto
 * scaling parameters, all of which are read from the data dictionary.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RlXScaleEvmPanelInfo : Rl1xevXScalePanelInfo
	{
		public RlXScaleEvmPanelInfo(IDataDictionary data) : base(data)
		{
			// The EVM scale values are double parameters, unlike the integer parameters used by
			// the CDP variant.
			this.ScalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivEvm");
			this.RefValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefEvm");
			this.RefPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
			this.AutoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
			// The panel help ID is shared with the other X-scale variants, while each key has its
			// own ID.
			base.HelpContext = 28687;
			this.RefValue.HelpContext = 28691;
			this.ScalePerDiv.HelpContext = 28696;
			this.RefPosition.HelpContext = 28701;
			this.AutoScaling.HelpContext = 28706;
		}
	}
}
