/*
 * Offers three mutually exclusive choices for how limit data appears in exported measurement
 * results: off, description and comment, or full data. It mirrors the amplitude-correction panel
 * key for key. The differences are that it binds the group to the limit mode enum parameter and
 * uses the limit help context throughout. Each click returns to the previous panel when the parent
 * is a soft panel container.
 */
using System;
using System.Linq;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasResultLimitPanelInfo:SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_off;
        private IOneOfNSelectionSoftKeyInfo m_name;
        private IOneOfNSelectionSoftKeyInfo m_data;

        public MeasResultLimitPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
	    {
            Name = "MeasResultLimitPanel";
	        Title = SoftpanelResources.Limits;
	        HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultLimit;

            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.Off);
            m_off.ButtonData = MeasResultLimitMode.Off;
            m_off.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultLimit;
            m_off.Position = 0;
            m_off.Click += OnClick;

            // The middle key uses the Select style, while the outer two are OneShot.
            m_name = AddOneOfnSelectionKey(ImmediateActionStyle.Select, SoftpanelResources.DescriptionComment);
            m_name.ButtonData = MeasResultLimitMode.DescriptionComment;
            m_name.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultLimit;
            m_name.Position = 1;
            m_name.Click += OnClick;

            m_data = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.FullData);
            m_data.ButtonData = MeasResultLimitMode.FullData;
            m_data.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultLimit;
            m_data.Position = 2;
            m_data.Click += OnClick;

            // Binding the group to the limit mode parameter is what lets the results panel's limit
            // key update its supplemental text after a choice here.
            OneOfNInfoList selectionKeysInfoList = new OneOfNInfoList(m_off, m_name, m_data);
            selectionKeysInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasResultLimitMode);
            OneOfNInfoListCollection.Add(selectionKeysInfoList);
        }

        /// <summary>
        /// With a parent that is not a SoftPanelContainer, the cast yields null and the click
        /// causes no navigation.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
	    {
	        var parent = ParentControl as SoftPanelContainer;
            if (parent != null)
                parent.Previous();
	    }
    }
}
