/*
 * Builds the "Info BW Control" soft panel, which has one branch key that opens the filter-type
 * choice panel. That key's supplemental text shows the current "Filter Type" value. The text is
 * refreshed when the parameter changes and again whenever the panel becomes active.
 */
using System;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using RBWType = Agilent.SA.MAC.PhysicsEnums.RBWType;

namespace Agilent.SA.Measurements.PowerStep
{
	class BwControlPanelInfo : SoftPanelInfo
	{
		private IBranchSoftKeyInfo _filterTypeKey;
		private IEnumParameter _ifFilterShape;

		public BwControlPanelInfo(IDataDictionary data) : base(data)
		{
			// SafeGet can return null when the dictionary has no "Filter Type" entry, and the
			// event hookup below is then skipped.
			_ifFilterShape = data.SafeGet<IEnumParameter>("Filter Type");

			// The keys must exist before the change handler can run, because the handler writes to
			// _filterTypeKey.
			AddKeys();

			if (_ifFilterShape != null)
			{
				AddEventInfo(_ifFilterShape, OnIfFilterShapeChanged, "AfterValueChanged", true);
			}

			// Update labels when panel opens
			ActiveContext = (sender, e) => OnIfFilterShapeChanged(sender, e);

		}

		private void OnIfFilterShapeChanged(object sender, EventArgs e)
		{
			// Every value other than Gaussian is labelled as flattop.
			if (((RBWType)_ifFilterShape.Value) == RBWType.Gaussian)
			{
				_filterTypeKey.SupplementalText = ResourceCatalog.SoftpanelResources.Gaussian;
			}
			else //flattop
			{
				_filterTypeKey.SupplementalText = ResourceCatalog.SoftpanelResources.Flattop; 
			}
		}

		private void AddKeys()
		{
			Title = "Info BW Control";
			Name = "_infobwctl";
			HelpContext = (int)HelpIds.BandWidthFilterType;

			//Key A - Branch
			_filterTypeKey = SoftKeyInfoFactory.CreateInstance(_filterTypeKey);
			_filterTypeKey.Name = "_filterTypeKey";
			_filterTypeKey.ButtonStyle = BranchStyle.RightArrowWithSupplementalText;
			_filterTypeKey.LabelText1 = ResourceCatalog.SoftpanelResources.FilterType; 
			_filterTypeKey.HelpContext = (int)HelpIds.BandWidthFilterType;
			// Initial text, shown until the first refresh from the parameter replaces it.
			_filterTypeKey.SupplementalText = ResourceCatalog.SoftpanelResources.Flattop;
			_filterTypeKey.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo));
			
			Add(_filterTypeKey);
		}
	}
}
