#define MeasureVersion22

#if MeasureVersion22

using System;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.SCpiEngine.Frame1.Application;
using Agilent.SA.Frame1;
using Agilent.SA.Tm.Application;
using Agilent.SA.MAC.PowerStep;

using Agilent.SA.Measurements.Nr;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class CaptureIntervalPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_OneFrameBtn;
        private IOneOfNSelectionSoftKeyInfo m_TwoFrameBtn;
        private IOneOfNSelectionSoftKeyInfo m_FourFrameBtn;
        private IOneOfNSelectionSoftKeyInfo m_EightFrameBtn;
        private IDoubleParameter _captureIntvl;
        private IEnumParameter _measType;

        public CaptureIntervalPanelInfo(IDataDictionary data) : base(data)
        {
            _captureIntvl = data.SafeGet<IDoubleParameter>("Capture Interval");

            _measType = data.SafeGet<IEnumParameter>("Meas Type");

            AddKeys();

            if (null != _measType)
            {
                this.AddEventInfo(_measType, OnMeasTypeChanged, "AfterValueChanged", true);
            }

            this.ActiveContext = (sender, e) =>
            {
                OnMeasTypeChanged(sender, e);
            };
        }

        private void OnMeasTypeChanged(object sender, EventArgs e)
        {
            m_EightFrameBtn.Enabled = true;
            if ((MeasTypeEnum)_measType.Value == MeasTypeEnum.MEM_POWER_STEP)
            {
                m_EightFrameBtn.Enabled = false;
            }
        }

        private void AddKeys()
        {
            this.Title = "Capture Intvl";
            this.Name = "_captureInterval";
            this.HelpContext = (int)HelpContextIDs.CaptureIntervalMenu;

            // 1-frame column
            m_OneFrameBtn = AddOneOfN("m_OneFrameBtn", "1 Frame", 1.0);
            m_TwoFrameBtn = AddOneOfN("m_TwoFrameBtn", "2 Frames", 2.0);
            m_FourFrameBtn = AddOneOfN("m_FourFrameBtn", "4 Frames", 4.0);
            m_EightFrameBtn = AddOneOfN("m_EightFrameBtn", "8 Frames", 8.0);

            m_OneFrameBtn.ButtonData = 1.0;
            m_TwoFrameBtn.ButtonData = 2.0;
            m_FourFrameBtn.ButtonData = 4.0;
            m_EightFrameBtn.ButtonData = 8.0;

            m_OneFrameBtn.HelpContext = (int)HelpContextIDs.CaptureIntervalMenu;
            m_TwoFrameBtn.HelpContext = (int)HelpContextIDs.CaptureIntervalMenu;
            m_FourFrameBtn.HelpContext = (int)HelpContextIDs.CaptureIntervalMenu;
            m_EightFrameBtn.HelpContext = (int)HelpContextIDs.CaptureIntervalMenu;

            // bind the one-of-N soft keys together to a parameter
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_OneFrameBtn, m_TwoFrameBtn, 
                m_FourFrameBtn, m_EightFrameBtn });
            list.BindParameter = _captureIntvl;
            this.OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, double captureVal)
        {
            IOneOfNSelectionSoftKeyInfo one = null;
            //create a soft key of one-of-N type
            one = SoftKeyInfoFactory.CreateInstance(one);
            one.Name = name;
            one.LabelText1 = label;
            one.ButtonStyle = ImmediateActionStyle.Normal;

            //set the lambda function in the Click event of the soft key.
            one.Click = (sender, e) =>
            {
                if (_captureIntvl != null)
                {
                    _captureIntvl.Value = captureVal;
                }

                this.Previous();
            };

            //the Add() method will add the reference of the soft key info to the collection
            this.Add(one);
            return one;
        }//AddOneOfN

    }//CaptureIntervalPanelInfo
}//namespace Agilent.SA.Measurements.PowerStep
#endif
