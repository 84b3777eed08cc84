/*
 * Builds a soft panel of three push keys that pick which transmitters the MISO display shows (Tx1
 * only, Tx2 only, or both), each returning to the previous panel when pressed, then groups them as
 * a one-of-N choice bound to the "MISODispType" enum parameter. The view type from the constructor
 * arguments only selects the help context, so it is read before InitializeComponent, and BindData
 * runs last because it needs the keys already created.
 */
using System;
using System.Resources; // For ResourceManager.

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;			// For parameter.
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    internal class MISODispTypePanelInfo : SoftPanelInfo
    {


        #region Local Variables


        private ViewType m_viewType;

        protected IOneOfNSelectionSoftKeyInfo m_Tx1Only;
        protected IOneOfNSelectionSoftKeyInfo m_Tx2Only;
        protected IOneOfNSelectionSoftKeyInfo m_Tx1Tx2;


        #endregion

        #region Constructor

        public MISODispTypePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Without arguments the view type keeps its default enum value.
            if (null != args && 0 < args.Length)
            {
                this.m_viewType = (ViewType)args[0];

            }
            InitializeComponent();
            this.BindData();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Instantiate and initialize the contained SoftInfo's.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager res_man = new ResourceManager(typeof(CIRPanelInfo));

            if (m_viewType.Equals(ViewType.Exploded))
            {
                this.HelpContext = 41574;
            }
            else
            {
                this.HelpContext = 41575;
            }

            this.m_Tx1Only = SoftKeyInfoFactory.CreateInstance(this.m_Tx1Only);
            this.m_Tx2Only = SoftKeyInfoFactory.CreateInstance(this.m_Tx2Only);
            this.m_Tx1Tx2 = SoftKeyInfoFactory.CreateInstance(this.m_Tx1Tx2);

            //-----------------------------------------------------------------
            // m_Tx1Only
            // 
            this.m_Tx1Only.ButtonStyle = ImmediateActionStyle.Push;
            this.m_Tx1Only.LabelText1 = res_man.GetString("Tx1OnlyLabelText1");
            this.m_Tx1Only.UserEnabled = false;
            ((IOneOfNSelectionInfo)m_Tx1Only).ButtonData = MISOModeEnum.Tx1Only;
            ((IBranchInfo)m_Tx1Only).BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Tx1Only.Position = 0;
            //-----------------------------------------------------------------
            // m_Tx2Only
            // 
            this.m_Tx2Only.ButtonStyle = ImmediateActionStyle.Push;
            this.m_Tx2Only.LabelText1 = res_man.GetString("Tx2OnlyLabelText1");
            this.m_Tx2Only.UserEnabled = false;
            ((IOneOfNSelectionInfo)m_Tx2Only).ButtonData = MISOModeEnum.Tx2Only;
            ((IBranchInfo)m_Tx2Only).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_Tx2Only).Position = 1;
            //-----------------------------------------------------------------
            // m_Tx1Tx2
            // 
            this.m_Tx1Tx2.ButtonStyle = ImmediateActionStyle.Push;
            this.m_Tx1Tx2.LabelText1 = res_man.GetString("Tx1Tx2LabelText1");
            this.m_Tx1Tx2.UserEnabled = false;
            ((IOneOfNSelectionInfo)m_Tx1Tx2).ButtonData = MISOModeEnum.Tx1Tx2;
            ((IBranchInfo)m_Tx1Tx2).BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Tx1Tx2.Position = 2;

            // Add contained SoftInfo's.
            this.Add(this.m_Tx1Only);
            this.Add(this.m_Tx2Only);
            this.Add(this.m_Tx1Tx2);

            // Set the panel title.
            this.Title = res_man.GetString("MISODispTypeTitle");
            this.Name = "MISO Display";
        }

        /// <summary>
        /// Create and bind the OneOfN
        /// </summary>
        private void BindData()
        {
            OneOfNInfoList oneOfNOutputPort = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Tx1Only, this.m_Tx2Only, this.m_Tx1Tx2 });

            oneOfNOutputPort.BindParameter = this._dataDictionary.SafeGet<IEnumParameter>("MISODispType");

            this.OneOfNInfoListCollection.Add(oneOfNOutputPort);
        }
        #endregion
    }
}
