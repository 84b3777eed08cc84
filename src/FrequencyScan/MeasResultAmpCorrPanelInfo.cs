/*
 * Offers three mutually exclusive choices for how amplitude corrections appear in exported
 * measurement results: off, description and comment, or full data. The keys form one list bound to
 * the amplitude-correction mode enum parameter. The results panel subscribes to that parameter and
 * mirrors it in its own key's supplemental text. Clicking any key steps back to the previous
 * panel.
 */
using System;
using System.Linq;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasResultAmpCorrPanelInfo:SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_off;
        private IOneOfNSelectionSoftKeyInfo m_name;
        private IOneOfNSelectionSoftKeyInfo m_data;

        public MeasResultAmpCorrPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
	    {
            Name = "MeasResultAmpCorrPanel";
	        Title = SoftpanelResources.AmptdCorr;
	        HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultAmpCorr;

            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.Off);
            m_off.ButtonData = MeasResultAmpCorrMode.Off;
            m_off.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultAmpCorr;
            m_off.Position = 0;
            m_off.Click += OnClick;

            // Unlike the keys on either side of it, this key uses the Select action style rather
            // than OneShot.
            m_name = AddOneOfnSelectionKey(ImmediateActionStyle.Select, SoftpanelResources.DescriptionComment);
            m_name.ButtonData = MeasResultAmpCorrMode.DescriptionComment;
            m_name.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultAmpCorr;
            m_name.Position = 1;
            m_name.Click += OnClick;

            m_data = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.FullData);
            m_data.ButtonData = MeasResultAmpCorrMode.FullData;
            m_data.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultAmpCorr;
            m_data.Position = 2;
            m_data.Click += OnClick;

            // List order matches positions 0 to 2. ButtonData ties each key to its
            // MeasResultAmpCorrMode value in the bound parameter.
            OneOfNInfoList selectionKeysInfoList = new OneOfNInfoList(m_off, m_name, m_data);
            selectionKeysInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasResultAmpCorrMode);
            OneOfNInfoListCollection.Add(selectionKeysInfoList);
        }

        /// <summary>
        /// Steps back only when the panel sits in a SoftPanelContainer. With any other parent, or
        /// none, the cast yields null and the handler does nothing.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
	    {
	        var parent = ParentControl as SoftPanelContainer;
            if (parent != null)
                parent.Previous();
	    }
    }
}
