/*
 * Defines the "Test Range" soft-key panel with Start Burst and Stop Burst keys. InitializePanel
 * creates and configures both keys with UserEnabled set to false and adds them to the panel.
 * BindData then binds the keys to the integer parameters "TxPowerStartBurst" and
 * "TxPowerStopBurst" from the data dictionary.
 */
using System;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    public class TxPowerTestRangePanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_startButton;
        IActiveFunctionSoftKeyInfo m_stopButton;


        public TxPowerTestRangePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // The order matters: BindData sets properties on the key objects that InitializePanel
            // creates. Swapping the two calls would dereference null fields.
            InitializePanel();
            BindData();
        }

        private void BindData()
        {
            // The casts throw InvalidCastException if a non-null entry holds a parameter of
            // another type.
            m_startButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxPowerStartBurst");
            m_stopButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxPowerStopBurst");
        }



        private void InitializePanel()
        {
            m_startButton = SoftKeyInfoFactory.CreateInstance(m_startButton);
            m_stopButton = SoftKeyInfoFactory.CreateInstance(m_stopButton);

            // Start Burst
            m_startButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.WithCheckbox;
            m_startButton.LabelText1 = "Start Burst";
            m_startButton.Name = "m_startButton";
            m_startButton.UserEnabled = false;
            m_startButton.HelpContext = -1;

            // Stop Burst
            m_stopButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.WithCheckbox;
            m_stopButton.LabelText1 = "Stop Burst";
            m_stopButton.Name = "m_stopButton";
            m_stopButton.UserEnabled = false;
            m_stopButton.HelpContext = -1;

            // add the buttons to the panel
            this.Add(m_startButton);
            this.Add(m_stopButton);

            // do any global initialization to get ready for pre/postInit
            this.Name = "TestRangePanelInfo";
            this.Title = "Test Range";
        }
    }
}
