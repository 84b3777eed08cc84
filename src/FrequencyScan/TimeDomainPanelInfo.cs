using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Creates the Time Domain setup panel info object.
    /// </summary>
    public class TimeDomainPanelInfo : SoftPanelInfo
    {
        private readonly IOneOfNSelectionSoftKeyInfo m_impulse;
        private readonly IOneOfNSelectionSoftKeyInfo m_cw;

        /// <summary>
        /// Constructor for the Time Domain Soft Key Panel Info.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public TimeDomainPanelInfo(IDataDictionary data) : base(data)
        {
            // Initialize panel info.
            Name = "TimeDomainPanelInfo";
            Title = SoftpanelResources.TDSetup;
            HelpContext = 33060;

            // Instantiate the 1 of n key.
            m_impulse = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Impulse);
            m_impulse.ButtonData = TimeDomainScanType.Impulse;
            m_impulse.Click = OnClick;
            m_impulse.Position = 0;
            m_cw = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.CW);
            m_cw.ButtonData = TimeDomainScanType.Cw;
            m_cw.Click = OnClick;
            m_cw.Position = 1;
            // Grouping Impulse and CW and binding the group to the TimeDomainScanType parameter
            // keeps exactly one key selected, matching the parameter value via each key's
            // ButtonData.
            var buttonGroup = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_impulse, m_cw });

            // Bind the 1 of n key to a param.
            var param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TimeDomainScanType);
            buttonGroup.BindParameter = param;
            OneOfNInfoListCollection.Add(buttonGroup);
        }

        /// <summary>
        /// Shared by both keys; the bound parameter is set by the group, so the handler only
        /// returns to the previous panel.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            //  After setting the TimeDomainScanType param, go back to previous panel.
            Previous();
        }
    }
}
