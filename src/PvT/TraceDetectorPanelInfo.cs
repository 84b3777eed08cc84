/*
 * Builds the Trace/Detector soft-key panel with two On/Off rotary keys bound to the
 * PVT_MaxHoldState and PVT_MinHoldState boolean parameters. The help contexts of the panel and its
 * keys are chosen from a MeasMode passed as the first constructor argument.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT
{
    public class TraceDetectorPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_MaxHoldTrace_Btn;
        private IRotarySoftKeyInfo m_MinHoldTrace_Btn;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;
        private MeasMode _measMode;


		public TraceDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");

            // With null args, _measMode keeps the enum's default value. Otherwise args[0] is
            // unboxed as a MeasMode, so it must hold one.
            if (args != null)
            {
                _measMode = (MeasMode)args[0];
            }

            // AddKeys reads _measMode and the two state parameters, so they are set before it
            // runs.
            AddKeys();
		}

        private void AddKeys()
        {
            this.Title = "Trace/Detector";
            this.Name = "_tracedetector";

            m_MaxHoldTrace_Btn = SoftKeyInfoFactory.CreateInstance(m_MaxHoldTrace_Btn);
            m_MaxHoldTrace_Btn.Name = "m_MaxHoldTrace_Btn";
            m_MaxHoldTrace_Btn.ButtonStyle = RotaryStyle.LeftRightChoice;
            m_MaxHoldTrace_Btn.LabelText1 = "Max Hold Trace";
            // The element values are true for On and false for Off, which matches the boolean
            // parameter bound below.
            m_MaxHoldTrace_Btn.AddElement("On", true);
            m_MaxHoldTrace_Btn.AddElement("Off", false);
            m_MaxHoldTrace_Btn.SelectedBooleanParameter = m_MaxHoldState;
            this.Add(m_MaxHoldTrace_Btn);

            m_MinHoldTrace_Btn = SoftKeyInfoFactory.CreateInstance(m_MinHoldTrace_Btn);
            m_MinHoldTrace_Btn.Name = "m_MinHoldTrace_Btn";
            m_MinHoldTrace_Btn.ButtonStyle = RotaryStyle.LeftRightChoice;
            m_MinHoldTrace_Btn.LabelText1 = "Min Hold Trace";
            m_MinHoldTrace_Btn.AddElement("On", true);
            m_MinHoldTrace_Btn.AddElement("Off", false);
            m_MinHoldTrace_Btn.SelectedBooleanParameter = m_MinHoldState;
            this.Add(m_MinHoldTrace_Btn);

            // Only PvT, PvTWimax and PvTGprs set help contexts. For example, PvTWimax gives the
            // panel 15003 and the max and min keys 15017 and 15018; any other mode leaves them
            // unset here.
            switch (_measMode)
            {
                case MeasMode.PvT:
                    this.HelpContext = 20764;
                    this.m_MaxHoldTrace_Btn.HelpContext = 20716;
                    this.m_MinHoldTrace_Btn.HelpContext = 20717;
                    break;
                case MeasMode.PvTWimax:
                    this.HelpContext = 15003;
                    this.m_MaxHoldTrace_Btn.HelpContext = 15017;
                    this.m_MinHoldTrace_Btn.HelpContext = 15018;
                    break;
                case MeasMode.PvTGprs:
                    this.HelpContext = 11503;
                    this.m_MaxHoldTrace_Btn.HelpContext = 11517;
                    this.m_MinHoldTrace_Btn.HelpContext = 11518;
                    break;
            }
        }
    }
}
