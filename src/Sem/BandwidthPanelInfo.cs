/*
 * Builds a bandwidth softpanel with one branch key at position 4 that opens the filter type panel.
 * While the panel's events are connected, that key is bound to the "SemRbwShape" enum parameter.
 * ConnectEvents sets the binding only when the lookup yields an IEnumParameter, and
 * DisconnectEvents clears it.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC;
using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Sem
{
    public class BandwidthPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo _filterType;

        public BandwidthPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            // The field is still null here; CreateInstance takes it and returns the key instance
            // that the following lines configure.
            _filterType = SoftKeyInfoFactory.CreateInstance(_filterType);
            _filterType.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo));
            _filterType.Enabled = true;
            _filterType.HelpContext = 7083;
            _filterType.KeyState = SoftKeyStates.None;
            _filterType.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FilterType);
            _filterType.Name = "_filterType";
            _filterType.Position = 4;
            _filterType.UserEnabled = true;
            _filterType.Visible = true;

            Add(_filterType);

            Name = "BandwidthPanel";
            Title = ResourceCatalog.SoftpanelResources.BandWidthTitle;
            HelpContext = 9061;
        }

        protected override void ConnectEvents()
        {
            var filterParam = _dataDictionary.SafeGet("SemRbwShape") as IEnumParameter;
            // If the entry is missing or is not an enum parameter, the key keeps whatever
            // parameter it already held.
            if (filterParam != null)
            {
                _filterType.SelectedDataParameter = filterParam;
            }
        }      

        protected override void DisconnectEvents()
        {
            // Cleared unconditionally, even if ConnectEvents never set a parameter.
            _filterType.SelectedDataParameter = null;
        }
    }
}
