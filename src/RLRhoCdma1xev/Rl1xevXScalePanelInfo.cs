/*
 * Replaces the X-scale panel's reference position key with a Left, Center and Right choice list.
 * The CDP, EVM, magnitude and phase X-scale panels derive from this class to share that key.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utility;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class Rl1xevXScalePanelInfo : XScalePanelInfo
	{
		public Rl1xevXScalePanelInfo(IDataDictionary data) : base(data)
		{
		}

		protected override void CreateAndInitRefPos()
		{
			this._refPosition = SoftKeyInfoFactory.CreateInstance(this._refPosition);
			this._refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
			this._refPosition.Enabled = true;
			this._refPosition.KeyState = SoftKeyStates.SoftKey_Normal;
			this._refPosition.Name = SoftpanelResources.ReferencePosition;
			// Visible and enabled, but with UserEnabled set to false.
			this._refPosition.UserEnabled = false;
			this._refPosition.Visible = true;
			this._refPosition.AddElement(SoftpanelResources.Left, XRefPosition.Left);
			this._refPosition.AddElement(SoftpanelResources.Center, XRefPosition.Center);
			this._refPosition.AddElement(SoftpanelResources.Right, XRefPosition.Right);
		}
	}
}
