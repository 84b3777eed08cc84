/*
 * Builds a soft panel with two one-of-N keys, power averaging (RMS) and log-power averaging
 * (video), both tied to the "Average Type PvT" enum parameter. Each key carries its enum value as
 * ButtonData, and the shared OneOfNInfoList binds that parameter to the pair. A click writes the
 * key's value through m_avgTypeValue and steps back to the previous panel. That field is assigned
 * only in ConnectEvents, so clicks rely on events having been connected first.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.WlanPvT
{
    class AvgTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_pwrAvg;
        private IOneOfNSelectionSoftKeyInfo m_logPwrAvg;

        /// <summary>
        /// Fetched in ConnectEvents rather than the constructor; both click handlers write the
        /// chosen AverageTypePvT value through it.
        /// </summary>
        private IEnumParameter m_avgTypeValue;

        public AvgTypePanelInfo(IDataDictionary data) : base(data)
        {
            this.Name = "AvgTypePanelInfo";
            this.Title = SoftpanelResources.AverageTypeTitle;

            this.m_pwrAvg = SoftKeyInfoFactory.CreateInstance(this.m_pwrAvg);
            this.m_pwrAvg.ButtonStyle = ImmediateActionStyle.LabelAndReadback;
            this.m_pwrAvg.LabelText1 = SoftpanelResources.PwrAvg;
            this.m_pwrAvg.SupplementalText = SoftpanelResources.Rms;
            this.m_pwrAvg.ButtonData = AverageTypePvT.Power;
            this.m_pwrAvg.Click = this.PwrAvgClicked;
            this.m_pwrAvg.Position = 0;
            this.m_pwrAvg.HelpContext = 0xB3CB;
            this.Add(this.m_pwrAvg);

            m_logPwrAvg = SoftKeyInfoFactory.CreateInstance(m_logPwrAvg);
            this.m_logPwrAvg.ButtonStyle = ImmediateActionStyle.LabelAndReadback;
            this.m_logPwrAvg.LabelText1 = SoftpanelResources.LogPwrAvg;
            this.m_logPwrAvg.SupplementalText = SoftpanelResources.Video;
            this.m_logPwrAvg.ButtonData = AverageTypePvT.Logarithmic;
            this.m_logPwrAvg.Click = this.LogPwrAvgClicked;
            this.m_logPwrAvg.Position = 1;
            this.m_logPwrAvg.HelpContext = 0xB3CB;
            this.Add(this.m_logPwrAvg);

            // Listing both keys together makes them one exclusive group bound to the same
            // parameter that the click handlers write.
            OneOfNInfoList infoList = new OneOfNInfoList();
            infoList.Add(m_pwrAvg);
            infoList.Add(m_logPwrAvg);
            infoList.BindParameter = data.SafeGet<IParameter>("Average Type PvT");
            this.OneOfNInfoListCollection.Add(infoList);
            this.HelpContext = 0xB3CB;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_avgTypeValue = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");
        }
        private void PwrAvgClicked(object sender, EventArgs e)
        {
            this.m_avgTypeValue.Value = Agilent.SA.Measurements.WlanPvT.AverageTypePvT.Power;
            // Returns to the panel that opened this one once the choice is made; the log-power
            // handler below does the same.
            this.Previous();
        }
        private void LogPwrAvgClicked(object sender, EventArgs e)
        {
            this.m_avgTypeValue.Value = Agilent.SA.Measurements.WlanPvT.AverageTypePvT.Logarithmic;
            this.Previous();
        }
    }
}
