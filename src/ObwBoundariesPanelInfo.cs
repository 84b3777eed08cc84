/*
 * Builds a panel with one rotary key that chooses whether occupied-bandwidth boundary frequencies
 * are given as an offset or as absolute values. The key is bound to the "Boundary Frequency" enum
 * parameter, and it shares help context 6569 with the panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Dsp;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    class ObwBoundariesPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo _boundariesFrequencyKey;

        public ObwBoundariesPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            Title = SoftpanelResources.Boundaries;
            HelpContext = 6569;

            // The key is created before any property is set, because the assignment replaces the
            // field passed in.
            _boundariesFrequencyKey = SoftKeyInfoFactory.CreateInstance(_boundariesFrequencyKey);
            _boundariesFrequencyKey.ButtonStyle = RotaryStyle.Panel;
            _boundariesFrequencyKey.LabelText1 = SoftpanelResources.Frequency;
            _boundariesFrequencyKey.AddElement(SoftpanelResources.Offset, OccupiedBW.BoundaryFrequencyType.Offset); // boundary frequency type: Offset
            _boundariesFrequencyKey.AddElement(SoftpanelResources.Absolute, OccupiedBW.BoundaryFrequencyType.Absolute); // boundary frequency type: Absolute
                                                                                                                        // boundary frequency type binding
            _boundariesFrequencyKey.SelectedEnumParameter = dic.SafeGet<Keysight.SA.Data.IEnumParameter>("Boundary Frequency");
            _boundariesFrequencyKey.HelpContext = 6569;

            // Nothing else is added, so the panel holds only this key.
            Add(_boundariesFrequencyKey);
            
        }
    }
}
