/*
 * Builds the "BW" panel with two keys. An Info BW key is bound to the "PVT_InfoBw" frequency
 * parameter. A Filter Type key is bound to "PVT_IFFilterType" and branches to FilterTypePanelInfo
 * with the same args. Help contexts depend on the first MeasMode found in args, which defaults to
 * IQ.
 */
using Agilent.SA.Application;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.PhysicsEnums;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.PvT
{
    internal class BWPanelInfo : SoftPanelInfo
    {
        #region Private Fields
        private IActiveFunctionSoftKeyInfo m_InfoBW_Btn;
        private IOneOfNBranchSoftKeyInfo m_FilterType_Btn;
        #endregion Private Fields

        #region Public Constructors

        public BWPanelInfo
        (IDataDictionary data,
        object[] args)
        : base(data, args)
        {
            InitializeComponent(args);
            this.BindData();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Any mode other than PvtMobileW, IQ or DQPSK leaves every help context unset.
        /// </summary>
        private void InitializeComponent(object[] args)
        {
            MeasMode measMode = MeasMode.IQ;
            AssertUtil.DebugAssert("args should have int for HelpID", (args != null) && (args.Length > 0), string.Empty, string.Empty, null);
            if ((args != null) && (args.Length > 0))
            {
                foreach (Object arg in args)
                {
                    if (arg is MeasMode)
                    {
                        measMode = (MeasMode)arg;
                        break;
                    }
                }
            }

            //--- Instance allocation : begin ---
            this.m_InfoBW_Btn = SoftKeyInfoFactory.CreateInstance(this.m_InfoBW_Btn);
            this.m_FilterType_Btn = SoftKeyInfoFactory.CreateInstance(this.m_FilterType_Btn);
            //--- Instance allocation : end ---

            //
            // m_InfoBW_Btn : IActiveFunctionSoftKeyInfo
            // 
            this.m_InfoBW_Btn.KeyState =
            Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_InfoBW_Btn.LabelText1 = "Info BW";
            this.m_InfoBW_Btn.Name = "m_InfoBW_Btn";
            this.m_InfoBW_Btn.UserEnabled = false;
            
            this.m_FilterType_Btn.KeyState =
            Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_FilterType_Btn.LabelText1 = "Filter Type";
            this.m_FilterType_Btn.Name = "m_FilterType_Btn";
            this.m_FilterType_Btn.UserEnabled = false;
            this.m_FilterType_Btn.BranchContext =
            new SoftPanelActivationInfo(typeof(FilterTypePanelInfo),
            args);
            this.m_FilterType_Btn.Position = 5;
            this.Add(this.m_InfoBW_Btn);
            this.Add(this.m_FilterType_Btn);

            this.Name = "BWPanel";
            this.Title = "BW";
            switch (measMode)
            {
                case MeasMode.PvtMobileW:
                    this.m_InfoBW_Btn.HelpContext = 15019;
                    this.m_FilterType_Btn.HelpContext = 15020;
                    this.HelpContext = 15005;
                    break;
                case MeasMode.IQ:
                    this.m_InfoBW_Btn.HelpContext = 20718;
                    this.m_FilterType_Btn.HelpContext = 20719;
                    this.HelpContext = 20765;
                    break;
                case MeasMode.DQPSK:
                    this.m_InfoBW_Btn.HelpContext = 11519;
                    this.m_FilterType_Btn.HelpContext = 11520;
                    this.HelpContext = 11505;
                    break;
            }
        }

        private void BindData()
        {
            // Must run after InitializeComponent, because the keys it binds are created there.
            this.m_InfoBW_Btn.SelectedDataParameter =
            this._dataDictionary
            .SafeGet<IFrequencyParameter>("PVT_InfoBw");
            this.m_FilterType_Btn.SelectedEnumParameter =
            this._dataDictionary
            .SafeGet<IEnumParameter>("PVT_IFFilterType");
        }

        #endregion Private Methods
    }
}
