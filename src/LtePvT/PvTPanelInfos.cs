/*
 * Defines two LTE PvT soft panels. The average-type panel offers RMS power averaging and log-power
 * (video) averaging as a one-of-N pair bound to the Average Type PvT parameter. Clicking either
 * key writes its enum value and then calls Previous. The burst-view display panel adds three
 * On/Off rotary keys at positions 1 to 3 for the trigger line, the burst line and the limit mask.
 * Each of these keys is bound to its own boolean dictionary entry.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using System;

using Agilent.SA.InstInterfaces;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Agilent.SA.Measurements.LtePvT
{
    internal class AvgTypePanelInfo : SoftPanelInfo
    {

        #region SoftKeys
        /// <summary>
        /// returns the SoftKeyInfo for the PWR AVG softkey
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_PwrAvg;
        /// <summary>
        /// returns the SoftKeyInfo of the LOG PWR AVG softkey
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_LogPwrAvg;
        #endregion
        
        /// <summary>
        /// Assigned only in ConnectEvents. Both click handlers dereference it, so they depend on
        /// ConnectEvents having run before either key is pressed.
        /// </summary>
        IEnumParameter m_AvgTypeValue;

        public AvgTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            this.Name = "AvgTypePanelInfo";
            this.Title = SoftpanelResources.AverageType;
            this.HelpContext = 40671;

            m_PwrAvg = SoftKeyInfoFactory.CreateInstance(m_PwrAvg);
            m_PwrAvg.SetMultilineLabels(SoftpanelResources.PwrAvgRms);
            // ButtonData carries the AverageTypePvT value this key stands for within the one-of-N
            // group.
            m_PwrAvg.ButtonData = AverageTypePvT.RMS;
            m_PwrAvg.Click = new EventHandler(PwrAvg_Clicked);
            m_PwrAvg.Position = 0;   // order
            this.Add(m_PwrAvg);

            m_LogPwrAvg = SoftKeyInfoFactory.CreateInstance(m_LogPwrAvg);
            m_LogPwrAvg.SetMultilineLabels(SoftpanelResources.LogPwrAvgVideoSupp);
            m_LogPwrAvg.ButtonData = AverageTypePvT.VIDEO;
            m_LogPwrAvg.Click = new EventHandler(LogPwrAvg_Clicked);
            m_LogPwrAvg.Position = 1;   // order
            this.Add(m_LogPwrAvg);

            // Groups the two keys as a one-of-N set whose bound parameter is the same dictionary
            // entry that the click handlers write.
            OneOfNInfoList listInfo = new OneOfNInfoList();
            listInfo.Add(m_PwrAvg);
            listInfo.Add(m_LogPwrAvg);
            listInfo.BindParameter = data.SafeGet<IParameter>("Average Type PvT");
            this.OneOfNInfoListCollection.Add(listInfo);

        }

        #region Callbacks
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Looks up the same Average Type PvT entry as the list's BindParameter, but typed as
            // an enum parameter so the handlers can assign AverageTypePvT values.
            m_AvgTypeValue = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");

        }
        #endregion
        /// <summary>
        /// Specifies the behavior when the Power Avg softkey is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PwrAvg_Clicked(object sender, EventArgs e)
        {
            m_AvgTypeValue.Value = AverageTypePvT.RMS;
            Previous();
        }

        /// <summary>
        /// Specifies the behavior when the Log Power Avg softkey is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LogPwrAvg_Clicked(object sender, EventArgs e)
        {
            m_AvgTypeValue.Value = AverageTypePvT.VIDEO;
            Previous();
        }
    }



    /// <summary>
    /// SoftPanelInfo for DisplaySet select
    /// </summary>
    public class PvTBurstViewDisplayPanelInfo : SoftPanelInfo
    {
        #region SoftKeys
        private Agilent.SA.Application.IRotarySoftKeyInfo _triggerLine;
        private Agilent.SA.Application.IRotarySoftKeyInfo _burstLine;
        private Agilent.SA.Application.IRotarySoftKeyInfo _limitMask;
        #endregion

        #region Constructors
        public PvTBurstViewDisplayPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            this.InitializePanel_1();
        }
        #endregion

        private void InitializePanel_1()
        {
            // All three keys are created first and configured afterwards, and each one is bound to
            // its boolean parameter before being added to the panel.
            _triggerLine = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_triggerLine);
            _limitMask = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_limitMask);


            _burstLine = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_burstLine);
            _triggerLine.Enabled = true;
            _triggerLine.HelpContext = 40693;
            _triggerLine.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _triggerLine.Name = "TriggerLine";
            _triggerLine.LabelText1 = LteAdvResources.TriggerLine;
            _triggerLine.UserEnabled = false;
            _triggerLine.Visible = true;
            _triggerLine.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Binary;
            _triggerLine.Position = 1;
            // The On/Off pair supplies the two element labels the binary key switches between for
            // its bound boolean.
            _triggerLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _triggerLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_TriggerLineState");
            
            _burstLine.Enabled = true;
            _burstLine.HelpContext = 40694;
            _burstLine.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _burstLine.Name = "BurstLine";
            _burstLine.LabelText1 = LteAdvResources.BurstLine;
            _burstLine.UserEnabled = false;
            _burstLine.Visible = true;
            _burstLine.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Binary;
            _burstLine.Position = 2;
            _burstLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _burstLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_BurstLineState");

            _limitMask.Enabled = true;
            _limitMask.HelpContext = 40722;
            _limitMask.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _limitMask.Name = "LimitMask";
            _limitMask.SetMultilineLabels(LteAdvResources.BurstTimingIndLine);
            _limitMask.UserEnabled = false;
            _limitMask.Visible = true;
            // Unlike the two line keys, this key uses the Aux rotary style and takes a multiline
            // label instead of LabelText1.
            _limitMask.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Aux;
            _limitMask.Position = 3;
            _limitMask.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _limitMask.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            

            // Keys are added in the same order as their Position values, 1, 2 and 3.
            this.Add(_triggerLine);
            this.Add(_burstLine);
            this.Add(_limitMask);
            this.Title = LteAdvResources.BurstView;
            this.Name = "BurstView";
            this.HelpContext = 40721;
        }

    }
}
