/*
 * Builds a softkey panel for choosing the PvT average type from two keys whose properties are
 * loaded from resource strings. Both keys form a one-of-N list bound to the "Average Type PvT"
 * dictionary parameter, each carrying a ButtonData value. Help topics are chosen from the
 * measurement mode of the PvTMeasurement passed in args[0]. Clicking either key returns to the
 * previous panel.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Text;

using Agilent.CommonUI;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Attributes;
using Keysight.SA.Data;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PvT
{
    public class AvgTypePanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo _pwrAvg;
        protected IOneOfNSelectionSoftKeyInfo _LogPwrAvg;

        public AvgTypePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
		{
            // Must run before the one-of-N list is built, since the list takes the key instances
            // created there.
            InitializePanel();
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(
                _pwrAvg,
                _LogPwrAvg);
            // The as cast leaves BindParameter null when the dictionary entry is not an
            // IParameter.
            oneOfNInfoList.BindParameter = dic["Average Type PvT"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // args needs at least one element or indexing throws. When args[0] is not a
            // PvTMeasurement no help topics are assigned here; Power and Spectral modes get their
            // own topic, every other mode gets the general average type topic, applied to the
            // panel and both keys alike.
            PvTMeasurement meas = args[0] as PvTMeasurement;
            if (meas != null)
            {
                switch (meas.m_MeasMode)
                {
                    case MeasMode.Power:
                        HelpContext = (int)HelpTopics.meapvt_WiMax_AvgTypePwr;
                        _pwrAvg.HelpContext = (int)HelpTopics.meapvt_WiMax_AvgTypePwr;
                        _LogPwrAvg.HelpContext = (int)HelpTopics.meapvt_WiMax_AvgTypePwr;
                        break;
                    case MeasMode.Spectral:
                        HelpContext = (int)HelpTopics.meapvt_GSM_AvgTypePwr;
                        _pwrAvg.HelpContext = (int)HelpTopics.meapvt_GSM_AvgTypePwr;
                        _LogPwrAvg.HelpContext = (int)HelpTopics.meapvt_GSM_AvgTypePwr;
                        break;
                    default:
                        HelpContext = (int)HelpTopics.mea_Average_Type;
                        _pwrAvg.HelpContext = (int)HelpTopics.mea_Average_Type;
                        _LogPwrAvg.HelpContext = (int)HelpTopics.mea_Average_Type;
                        break;
                }
            }
        }

        private void InitializePanel()
        {
            // Load resources
            ResourceManager resMgr = new ResourceManager("Agilent.SA.MeasPresentation.PvT.PvTWimax.SoftpanelInfos.Resources.AvgTypePanelInfo", Assembly.GetExecutingAssembly());

            // Determine softkey Types
            _pwrAvg = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_pwrAvg);
            _LogPwrAvg = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_LogPwrAvg);

            // Initialize softkeys
            _pwrAvg.SetPropertiesFromResource("AvgType._pwrAvg.", resMgr);
            _LogPwrAvg.SetPropertiesFromResource("AvgType._LogPwrAvg.", resMgr);

            // Set key properties and click events
            _pwrAvg.ButtonStyle = ImmediateActionStyle.IA_ONE_OF_N;
            _pwrAvg.Enabled = true;
            _pwrAvg.KeyState = SoftKeyStates.Normal;
            _pwrAvg.Name = "_pwrAvg";
            _pwrAvg.UserEnabled = false;
            _pwrAvg.Visible = true;
            // These GSM-variant values are what the keys carry unless a derived panel replaces
            // them, as AltAvgTypePanelInfo does once this constructor has finished.
            _pwrAvg.ButtonData = AverageTypePvTGsm.PwrRms;
            _pwrAvg.Click = OnClick;
            _LogPwrAvg.ButtonStyle = ImmediateActionStyle.IA_ONE_OF_N;
            _LogPwrAvg.Enabled = true;
            _LogPwrAvg.KeyState = SoftKeyStates.Normal;
            _LogPwrAvg.Name = "_LogPwrAvg";
            _LogPwrAvg.UserEnabled = false;
            _LogPwrAvg.Visible = true;
            _LogPwrAvg.ButtonData = AverageTypePvTGsm.LogVideo;
            _LogPwrAvg.Click = OnClick;



            // Add softkeys to panel
            Add(_pwrAvg);
            Add(_LogPwrAvg);
            // Five blank keys follow the two selections, seven positions in all.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();

            // initialize panel
            Title = resMgr.GetString("AvgType.Title");
            Name = "AvgTypePanel";
        }

        /// <summary>
        /// Both keys share this handler, so any selection returns to the previous panel with no
        /// further work done here.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
