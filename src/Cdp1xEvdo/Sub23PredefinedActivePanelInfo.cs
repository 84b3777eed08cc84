/*
 * Builds the Sub23 predefined soft panel. It has five Boolean rotary keys tied to Sub23 channel
 * parameters and one branch key that opens Sub23DataChanPanelInfo, where the Data channel setting
 * is chosen. The branch key has no parameter of its own. Its readback text follows the
 * Sub23DataChan enum parameter held in _s23dc. ConnectEvents subscribes to that parameter's
 * AfterValueChanged and DisconnectEvents removes the subscription. Each change, and each
 * ActiveContext call, runs Sub23DataChan_ValueChanged, which queues ChangeDataValue through
 * BeginInvoke on the parent control to turn the enum into a readback string.
 */
using System;
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Agilent.SA.MeasCommon;
using Agilent.SA.MeasPresentationCommon;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Sub23 predefine shortcut
    /// </summary>
    public class Sub23PredefinedActivePanelInfo : SoftPanelInfo
    {
        #region member variables

        // Button IDs
        protected IRotarySoftKeyInfo m_ACKDSCChan;
        protected IRotarySoftKeyInfo m_PilotChan;
        protected IOneOfNBranchSoftKeyInfo m_DataChan;
        protected IRotarySoftKeyInfo m_DRCChan;
        protected IRotarySoftKeyInfo m_RRIChan;
        protected IRotarySoftKeyInfo m_APilotChan;

        /// <summary>
        /// Unlike the other panels, this _res is read after construction: ChangeDataValue looks up
        /// readback strings in it on every refresh.
        /// </summary>
        ResourceManager _res;

        #endregion


        /// <summary>
        /// Holds the Sub23DataChan enum parameter, the same name that Sub23DataChanPanelInfo
        /// writes. It is fetched once here and read on every change and every activation to refresh
        /// the DataChan readback.
        /// </summary>
        IEnumParameter _s23dc;
        


        public Sub23PredefinedActivePanelInfo(IDataDictionary dict) : base(dict)
        {
            // Find our executing assembly, and get the file we need to retrieve strings from
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            _s23dc = _dataDictionary.SafeGet<IEnumParameter>(ParameterNames.Sub23DataChan);
            // Initialize the panel's properties
            Name = _res.GetString("Predefined");
            Title = _res.GetString("Predefined");
            HelpContext = 28571;
            // Lets OnActiveContext fill the DataChan readback from the current value, even when no
            // change event has fired.
            ActiveContext = new EventHandler(OnActiveContext);

			// Initialize Buttons
            
            //PilotChan
            m_PilotChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PilotChan);
            m_PilotChan.SetMultilineLabels(_res.GetString("PilotChan"));
            m_PilotChan.SetMultilineSupplemental(_res.GetString("W160ISupp"));
            m_PilotChan.ButtonStyle = RotaryStyle.Boolean;
            m_PilotChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.Sub23PilotChan);
            m_PilotChan.AddElement(SoftpanelResources.On, true);
            m_PilotChan.AddElement(SoftpanelResources.Off, false);
            m_PilotChan.HelpContext = 28459;
            m_PilotChan.Position = 0;
            Add(m_PilotChan);

            //ACKDSCChan
            m_ACKDSCChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_ACKDSCChan);
            m_ACKDSCChan.SetMultilineLabels(_res.GetString("ACKDSCChan"));
            m_ACKDSCChan.SetMultilineSupplemental(_res.GetString("W3212ISupp"));
            m_ACKDSCChan.ButtonStyle = RotaryStyle.Boolean;
            m_ACKDSCChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.Sub23ACKDSCChan);
            m_ACKDSCChan.AddElement(SoftpanelResources.On, true);
            m_ACKDSCChan.AddElement(SoftpanelResources.Off, false);
            m_ACKDSCChan.HelpContext = 28464;
            // Add order (Pilot, ACKDSC, DRC, Data, RRI, AuxPilot) differs from Position order
            // (Pilot 0, DRC 1, RRI 2, ACKDSC 3, AuxPilot 4, Data 5), so placement is edited
            // through Position.
            m_ACKDSCChan.Position = 3;
            Add(m_ACKDSCChan);

            //DRCChan
            m_DRCChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_DRCChan);
            m_DRCChan.SetMultilineLabels(_res.GetString("DRCChan"));
            m_DRCChan.SetMultilineSupplemental(_res.GetString("W168QSupp"));
            m_DRCChan.ButtonStyle = RotaryStyle.Boolean;
            m_DRCChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.Sub23DRCChan);
            m_DRCChan.AddElement(SoftpanelResources.On, true);
            m_DRCChan.AddElement(SoftpanelResources.Off, false);
            m_DRCChan.HelpContext = 28460;
            m_DRCChan.Position = 1;
            Add(m_DRCChan);

            //DataChan
            m_DataChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_DataChan);
            m_DataChan.SetMultilineLabels(_res.GetString("DataChan"));
          
            // BranchContext names the panel type this key opens. The key gets no supplemental text
            // because ChangeDataValue sets its readback instead.
            m_DataChan.BranchContext = new SoftPanelActivationInfo(typeof(Sub23DataChanPanelInfo));
            m_DataChan.HelpContext = 28466;
            m_DataChan.Position = 5;
            Add(m_DataChan);

            //RRIChan
            m_RRIChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_RRIChan);
            m_RRIChan.SetMultilineLabels(_res.GetString("RRIChan"));
            m_RRIChan.SetMultilineSupplemental(_res.GetString("W164ISupp"));
            m_RRIChan.ButtonStyle = RotaryStyle.Boolean;
            m_RRIChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.Sub23RRIChan);
            m_RRIChan.AddElement(SoftpanelResources.On, true);
            m_RRIChan.AddElement(SoftpanelResources.Off, false);
            m_RRIChan.HelpContext = 28463;
            m_RRIChan.Position = 2;
            Add(m_RRIChan);

            //AuxPilotChan
            m_APilotChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_APilotChan);
            m_APilotChan.SetMultilineLabels(_res.GetString("AuxPilotChan"));
            m_APilotChan.SetMultilineSupplemental(_res.GetString("W3228ISupp"));
            m_APilotChan.ButtonStyle = RotaryStyle.Boolean;
            m_APilotChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.Sub23AuxPilotChan);
            m_APilotChan.AddElement(SoftpanelResources.On, true);
            m_APilotChan.AddElement(SoftpanelResources.Off, false);
            m_APilotChan.HelpContext = 28465;
            m_APilotChan.Position = 4;
            Add(m_APilotChan);
        }

     
        #region database
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The handler uses _s23dc, so the parameter must have been found in the constructor
            // before events are connected.
            _s23dc.AfterValueChanged += new EventHandler(Sub23DataChan_ValueChanged);   
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a freshly built delegate still works: delegates on the same instance and
            // method compare equal, so this unhooks the one added in ConnectEvents.
            _s23dc.AfterValueChanged -= new EventHandler(Sub23DataChan_ValueChanged);
        }

        /// <summary>
        /// Ignores both arguments, which lets OnActiveContext call it with a null sender.
        /// </summary>
        void Sub23DataChan_ValueChanged(object obj, EventArgs arg)
        {
            // The delegate reads _s23dc.Value only when it runs. Several quick changes each queue
            // an update, but every update shows the value current at run time. The cast to Control
            // throws if ParentControl is not a Control.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeDataValue((DataPreDefine)_s23dc.Value);  }));
        }


        #endregion

        /// <summary>
        /// Maps each DataPreDefine value to a readback resource key. For example, MAC, which the Q4
        /// key writes, shows the string stored under Q4W42, and B4 shows the one under B4W42Q.
        /// </summary>
        private void ChangeDataValue(DataPreDefine val)
        {
            switch (val)
            {
                case DataPreDefine.B4:
                    m_DataChan.SetMultilineReadback(_res.GetString("B4W42Q"));
                    
                    break;
                case DataPreDefine.E4E2:
                    m_DataChan.SetMultilineReadback(_res.GetString("E4E2W42W21"));
                    break;
                case DataPreDefine.Q2:
                    m_DataChan.SetMultilineReadback(_res.GetString("Q2W21"));
                    break;
                case DataPreDefine.MAC:
                    m_DataChan.SetMultilineReadback(_res.GetString("Q4W42"));
                    break;
                case DataPreDefine.Q4Q2:
                    m_DataChan.SetMultilineReadback(_res.GetString("Q4Q2W42W21"));
                    break;
                // OFF and any value outside the five named cases both show the common Off string,
                // so an unexpected enum value reads as Off rather than throwing.
                case DataPreDefine.OFF:
                    m_DataChan.SetMultilineReadback(SoftpanelResources.Off);
                    break;
                default:
                    m_DataChan.SetMultilineReadback(SoftpanelResources.Off);
                    break;
            }
        }
         /// <summary>
         /// Reuses the change path with empty arguments, so activation and value changes refresh
         /// the readback the same way.
         /// </summary>
         private void OnActiveContext(object sender, EventArgs e)
        {
            Sub23DataChan_ValueChanged(null, EventArgs.Empty);
        }
    }
}
