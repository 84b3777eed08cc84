/*
 * Builds a soft panel of four keys bound to data dictionary parameters: start and stop carrier
 * number, which are shown but not user-editable, a user-editable PLP index, and a branch key that
 * opens ConstlnTypePanelInfo. The constructor stores the dictionary before InitializeComponent
 * reads every parameter through it, and the PLP index key becomes the panel's active function once
 * all keys are added.
 */
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// This class is used to establish the carriernumsetting panels properties of the Soft Keys
    /// </summary>
    public class CarrierNumSettingsPanelInfo : SoftPanelInfo
    {
        #region protected data

        private IDataDictionary m_data;
        protected IActiveFunctionSoftKeyInfo m_StartCarrNum;
        protected IActiveFunctionSoftKeyInfo m_StopCarrNum;
        protected IActiveFunctionSoftKeyInfo m_PLPIndex;
        protected IBranchSoftKeyInfo m_constlnType;
        #endregion protected data

        #region Constructor
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="data" type="IDataDictionary">
        ///     <para>
        /// input dacadictionary
        ///     </para>
        /// </param>
        public CarrierNumSettingsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // This assignment has to come before InitializeComponent, because every SafeGet there
            // goes through m_data and would hit a null reference otherwise.
            m_data = data;
            InitializeComponent();
        }

        #endregion //Constructors

        #region InitializeComponent
        /// <summary>
        /// This method defines the soft keys for each soft panel.
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager res = new ResourceManager(typeof(CarrierNumSettingsPanelInfo));
            this.HelpContext = 41513;

            m_StartCarrNum = SoftKeyInfoFactory.CreateInstance(m_StartCarrNum);
            m_StopCarrNum = SoftKeyInfoFactory.CreateInstance(m_StopCarrNum);
            m_PLPIndex = SoftKeyInfoFactory.CreateInstance(m_PLPIndex);
            m_constlnType = SoftKeyInfoFactory.CreateInstance(m_constlnType);
           
            // StartCarrNum button
            m_StartCarrNum.ButtonStyle = ActiveFunctionStyle.Normal;
            m_StartCarrNum.LabelText1 = res.GetString("StartCarrNumLabelText1");
            m_StartCarrNum.SelectedDataParameter = m_data.SafeGet<IIntParameter>("StartCarrNum");
            m_StartCarrNum.UserEnabled = false;
            m_StartCarrNum.Position = 0;
            m_StartCarrNum.HelpContext = 41514;
            // StopCarrNum button
            m_StopCarrNum.ButtonStyle = ActiveFunctionStyle.Normal;
            m_StopCarrNum.LabelText1 = res.GetString("StopCarrNumLabelText1");
            m_StopCarrNum.SelectedDataParameter = m_data.SafeGet<IIntParameter>("StopCarrNum");
            m_StopCarrNum.UserEnabled = false;
            m_StopCarrNum.Position = 1;
            m_StopCarrNum.HelpContext = 41515;

            m_PLPIndex.ButtonStyle = ActiveFunctionStyle.Normal;
            m_PLPIndex.LabelText1 = res.GetString("PLPIndexLabelText1");
            m_PLPIndex.SelectedDataParameter = m_data.SafeGet<IIntParameter>("PLPID");
            m_PLPIndex.UserEnabled = true;
            m_PLPIndex.Position = 2;
            m_PLPIndex.HelpContext = 41516;

            // constln button
            m_constlnType.ButtonStyle = BranchStyle.Normal;
            m_constlnType.LabelText1 = res.GetString("ConstlnTypeLabelText1");
            m_constlnType.UserEnabled = true;
            m_constlnType.Enabled = true;
            m_constlnType.BranchContext = new SoftPanelActivationInfo(
                typeof(ConstlnTypePanelInfo));
            m_constlnType.Position = 3;
            // Add all the buttons to the panel.
            this.Add(m_StartCarrNum);
            this.Add(m_StopCarrNum);
            this.Add(m_PLPIndex);
            this.Add(m_constlnType);

            this.Title = res.GetString("Title"); // This is Upper Left Corner Title
            this.Name = "Display Settings";  // This is for external automation

            //Make the PLP index softkey the active function
            if (m_PLPIndex != null)
            {
                this.ActiveFunction = m_PLPIndex;
            }
        }
        #endregion //InitializeComponent
    }
}
