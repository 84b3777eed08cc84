/*
 * Binds the shared X-scale keys to the code domain power scale parameters, which are integer
 * parameters, and hides the auto scaling key because no auto parameter is bound.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RlXScaleCdpPanelInfo : Rl1xevXScalePanelInfo
	{
		public RlXScaleCdpPanelInfo(IDataDictionary data) : base(data)
		{
			this.ScalePerDiv.SelectedDataParameter = data.SafeGet<IIntParameter>("XScaleDivCDP");
			this.RefValue.SelectedDataParameter = data.SafeGet<IIntParameter>("XScaleRefCDP");
			this.RefPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosCDP");
			this.AutoScaling.Visible = false;
			// The panel help ID is the same as in the EVM, magnitude and phase variants; only the
			// key help IDs differ.
			base.HelpContext = 28687;
			this.RefValue.HelpContext = 28692;
			this.ScalePerDiv.HelpContext = 28697;
			this.RefPosition.HelpContext = 28702;
			this.AutoScaling.HelpContext = 28707;
		}
	}
}
