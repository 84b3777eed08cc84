/*
 * Builds the top-level bandwidth soft panel. It holds an active-function key bound to the "Info
 * BW" frequency parameter, three blank keys, and a branch key that opens BwControlPanelInfo. The
 * branch key's supplemental text follows the "Filter Type" parameter. It is refreshed when that
 * value changes and each time the panel is activated, the same way the control panel updates its
 * own key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using RBWType = Agilent.SA.MAC.PhysicsEnums.RBWType;

namespace Agilent.SA.Measurements.PowerStep
{
	class BwPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_infoBwBtn;
		private IBranchSoftKeyInfo        m_infoBwControlBtn;

		private IEnumParameter _ifFilterShape;

		public BwPanelInfo(IDataDictionary data)
			: base(data)
		{
			_ifFilterShape = data.SafeGet<IEnumParameter>("Filter Type");

			// AddKeys creates m_infoBwBtn and m_infoBwControlBtn, so it must run before the
			// handler hookup and before the ActiveFunction assignment.
			AddKeys();

			if (_ifFilterShape != null)
			{
				AddEventInfo(_ifFilterShape, OnIfFilterShapeChanged, "AfterValueChanged", true);
			}

			// Update labels when panel opens
			ActiveContext = (sender, e) => OnIfFilterShapeChanged(sender, e);

			// Makes Info BW the key that takes numeric entry when this panel is shown.
			this.ActiveFunction = m_infoBwBtn;
		}

		private void OnIfFilterShapeChanged(object sender, EventArgs e)
		{
			// This guard is needed because the activation callback runs even when no filter-type
			// parameter was found.
			if (_ifFilterShape == null)
			{
				return;
			}

			if (((RBWType)_ifFilterShape.Value) == RBWType.Gaussian)
			{
				m_infoBwControlBtn.SupplementalText = "[Gaussian]";
			}
			else //flattop
			{
				m_infoBwControlBtn.SupplementalText = "[Flattop]";
			}
		}

		private void AddKeys()
		{
			Title = ResourceCatalog.SoftpanelResources.BandWidth;
			Name = "_bw";
			HelpContext = (int)HelpIds.BandwidthOptions;

			// Key A - Active function
			m_infoBwBtn = SoftKeyInfoFactory.CreateInstance(m_infoBwBtn);
			m_infoBwBtn.Name = "m_infoBwBtn";
			m_infoBwBtn.ButtonStyle = ActiveFunctionStyle.NoSupplementalText;
			m_infoBwBtn.LabelText1 = ResourceCatalog.SoftpanelResources.InfoBw;
            m_infoBwBtn.HelpContext = (int)MeasCommon.HelpIds.InfoBwPhaseNoise;

            // Set up data binding only to get updated by other dialogs
			m_infoBwBtn.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IFrequencyParameter>("Info BW");

			Add(m_infoBwBtn);

			//3 blank keys
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();


			//Key B - Menu
			m_infoBwControlBtn = SoftKeyInfoFactory.CreateInstance(m_infoBwControlBtn);
			m_infoBwControlBtn.Name = "m_infoBwControlBtn";
			m_infoBwControlBtn.ButtonStyle = BranchStyle.RightArrowWithSupplementalText;
			m_infoBwControlBtn.LabelText1 = "Info BW Control"; 
			m_infoBwControlBtn.HelpContext = (int)HelpIds.BandwidthControl;
			m_infoBwControlBtn.SupplementalText = "[Flattop]"; 
			// Selecting this key opens BwControlPanelInfo, and that panel's own key leads on to
			// FilterTypePanelInfo.
			m_infoBwControlBtn.BranchContext = new SoftPanelActivationInfo(typeof(BwControlPanelInfo));

			Add(m_infoBwControlBtn);
		}
	}
}
