/*
 * Builds the Timing View Setup panel that the View/Display panel's Timing key branches to. It
 * holds one rotary key, Connect Points, which toggles TIM_ConnectDisplayPoints between On and Off.
 * Init creates and adds the key, then sets the panel's title and name.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EtcTiming.SoftPanelInfos
{
	public class TimingViewSetupPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
        protected IRotarySoftKeyInfo m_ConnectPoints;
		public TimingViewSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) 
            : base(data)
		{
            Init();
		}

        public void Init()
        {
            this.HelpContext = 43512;
            // Connect Points
            this.m_ConnectPoints = SoftKeyInfoFactory.CreateInstance(this.m_ConnectPoints);
            this.m_ConnectPoints.ButtonStyle = RotaryStyle.SolidDivBox;
            this.m_ConnectPoints.LabelText1 = "Connect Points";
            this.m_ConnectPoints.AddElement("On", OnOffValue.On);
            this.m_ConnectPoints.AddElement("Off", OnOffValue.Off);
            // The as cast leaves the key unbound if the entry is not an IOnOffParameter.
            this.m_ConnectPoints.SelectedEnumParameter = _dataDictionary["TIM_ConnectDisplayPoints"] as IOnOffParameter; 
            this.m_ConnectPoints.Position = 0;
            this.m_ConnectPoints.HelpContext = 43513;
            this.Add(this.m_ConnectPoints);
            //softpanel
            base.Title = "Timing View Setup";
            base.Name = "Timing View Setup";
        }
        /// <summary>
        /// StartCarrNumButton accessor
        /// </summary>
        public IRotarySoftKeyInfo StartCarrNumButton
        {
            // Returns the Connect Points key.
            get { return m_ConnectPoints; }
        }
    }
}
