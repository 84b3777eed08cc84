/*
 * Offers the Gaussian and Flattop IF filter types as a one-of-N group bound to the
 * "PVT_IFFilterType" enum parameter. It is opened from BWPanelInfo's Filter Type key with that
 * panel's args. InitializeComponent must run first, because CreateButtonCollection groups keys it
 * creates. Each key has ReturnToPrevious as its branch context.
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
    internal class FilterTypePanelInfo : SoftPanelInfo
    {
        #region Private Fields
        private IOneOfNSelectionSoftKeyInfo m_Gaussian_Btn;
        private IOneOfNSelectionSoftKeyInfo m_Flattop_Btn;
        #endregion Private Fields
        
        #region Public Constructors

        public FilterTypePanelInfo
        (IDataDictionary data,
        object[] args)
        : base(data, args)
        {
            this.InitializeComponent(args);

            this.CreateButtonCollection();
        }

        #endregion Public Constructors

        #region Private Methods
        private void CreateButtonCollection()
        {
            OneOfNInfoList fIData = new OneOfNInfoList();
            fIData.Add(this.m_Gaussian_Btn);
            fIData.Add(this.m_Flattop_Btn);

            fIData.BindParameter =
            this._dataDictionary
            .SafeGet<IEnumParameter>("PVT_IFFilterType");

            this.OneOfNInfoListCollection.Add(fIData);
            
            // ButtonData holds the RBWType value each key stands for within the group.
            this.m_Gaussian_Btn.
            ButtonData = RBWType.RBWTypeGaussian;
            this.m_Flattop_Btn.
            ButtonData = RBWType.RBWTypeFlattop;
        }

        /// <summary>
        /// HelpID stays -1 for modes other than these three, so the panel and both keys get -1.
        /// </summary>
        private void InitializeComponent(object[] args)
        {
            int HelpID = -1;
            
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
            switch (measMode)
            {
                case MeasMode.PvtMobileW:
                    HelpID = 15020;
                    break;
                case MeasMode.IQ:
                    HelpID = 20719;
                    break;
                case MeasMode.DQPSK:
                    HelpID = 11520;
                    break;
            }

            //--- Instance allocation : begin ---
            this.m_Gaussian_Btn = SoftKeyInfoFactory.CreateInstance(this.m_Gaussian_Btn);
            this.m_Flattop_Btn = SoftKeyInfoFactory.CreateInstance(this.m_Flattop_Btn);
            //--- Instance allocation : end ---

            //
            // m_Gaussian_Btn : IImmediateActionSoftKeyInfo
            // 
            this.m_Gaussian_Btn.ButtonStyle =
            Agilent.SA.AppCommon.ImmediateActionStyle.ToggleTiedToGroup;
            this.m_Gaussian_Btn.
            BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_Gaussian_Btn.HelpContext = HelpID;
            this.m_Gaussian_Btn.KeyState =
            Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_Gaussian_Btn.LabelText1 = "Gaussian";
            this.m_Gaussian_Btn.Name = "m_Gaussian_Btn";
            this.m_Gaussian_Btn.SupplementalText = "(Normal)";
            this.m_Gaussian_Btn.UserEnabled = false;
            
            //
            // m_Flattop_Btn : IImmediateActionSoftKeyInfo
            // 
            this.m_Flattop_Btn.ButtonStyle =
            Agilent.SA.AppCommon.ImmediateActionStyle.ToggleControl;
            this.m_Flattop_Btn.BranchContext =
            SoftPanelInfo.ReturnToPrevious;
            this.m_Flattop_Btn.HelpContext = HelpID;
            this.m_Flattop_Btn.KeyState =
            Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_Flattop_Btn.LabelText1 = "Flattop";
            this.m_Flattop_Btn.Name = "m_Flattop_Btn";
            this.m_Flattop_Btn.UserEnabled = false;
            
            this.Add(this.m_Gaussian_Btn);
            this.Add(this.m_Flattop_Btn);
            this.HelpContext = HelpID;
            this.Name = "FilterTypePanel";
            this.Title = "Filter Type";
        }

        #endregion Private Methods
    }
}
