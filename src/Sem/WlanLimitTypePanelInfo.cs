/*
 * Builds the Limit Standard soft panel from eight one-of-N keys, each carrying one
 * WLANLimitStandard value as its ButtonData and returning to the previous panel when pressed. The
 * constructor first creates and configures the keys, then groups them in one list bound to the
 * LimitStandard enum parameter. That binding is what ties each key's ButtonData to a value of the
 * parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for WlanLimitTypePanelInfo.
    /// </summary>
    public class WlanLimitTypePanelInfo : SoftPanelInfo
    {
        #region Data Members
        //SoftKeys
        protected IOneOfNSelectionSoftKeyInfo _ieee;
        protected IOneOfNSelectionSoftKeyInfo _classA;
        protected IOneOfNSelectionSoftKeyInfo _classB;
        protected IOneOfNSelectionSoftKeyInfo _classC;
        protected IOneOfNSelectionSoftKeyInfo _classD;
        protected IOneOfNSelectionSoftKeyInfo _sch1;
        protected IOneOfNSelectionSoftKeyInfo _sch2;
        protected IOneOfNSelectionSoftKeyInfo _sch4;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public WlanLimitTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeComponent must run before BindData, because the list built in BindData
            // captures the key fields, which stay null until SoftKeyInfoFactory creates them.
            InitializeComponent();
            
            BindData();
        }
        #endregion
        private void InitializeComponent()
        {
            _ieee = SoftKeyInfoFactory.CreateInstance(_ieee);
            _classA = SoftKeyInfoFactory.CreateInstance(_classA);
            _classB = SoftKeyInfoFactory.CreateInstance(_classB);
            _classC = SoftKeyInfoFactory.CreateInstance(_classC);
            _classD = SoftKeyInfoFactory.CreateInstance(_classD);
            _sch1 = SoftKeyInfoFactory.CreateInstance(_sch1);
            _sch2 = SoftKeyInfoFactory.CreateInstance(_sch2);
            _sch4 = SoftKeyInfoFactory.CreateInstance(_sch4);


            //
            // _ieee
            //
           
            _ieee.ButtonStyle = ImmediateActionStyle.Normal;
            _ieee.HelpContext = 9118;
            _ieee.LabelText1 = "IEEE";
            _ieee.ButtonData = WlanSemMeasurement.WLANLimitStandard.IEEE;
            _ieee.KeyState = SoftKeyStates.Active;
            _ieee.UserEnabled = false;
            _ieee.BranchContext = ReturnToPrevious;
            //
            // _classA
            //
            
            _classA.ButtonStyle = ImmediateActionStyle.Normal;
            _classA.HelpContext = 9119;
            _classA.LabelText1 = SoftpanelResources.PowerClassA;
            _classA.ButtonData = WlanSemMeasurement.WLANLimitStandard.ClassA;
            _classA.KeyState = SoftKeyStates.Active;;
            _classA.UserEnabled = false;
            _classA.BranchContext = ReturnToPrevious;
            //
            // _classB
            //
            _classB.ButtonStyle = ImmediateActionStyle.Normal;
            _classB.HelpContext = 9120;
            _classB.LabelText1 = SoftpanelResources.PowerClassB;
            _classB.ButtonData = WlanSemMeasurement.WLANLimitStandard.ClassB;
            _classB.KeyState = SoftKeyStates.Active;;
            _classB.UserEnabled = false;
            _classB.BranchContext = ReturnToPrevious;
            //
            // _classC
            //
            _classC.ButtonStyle = ImmediateActionStyle.Normal;
            _classC.HelpContext = 9121;
            _classC.LabelText1 = SoftpanelResources.PowerClassC;
            _classC.ButtonData = WlanSemMeasurement.WLANLimitStandard.ClassC;
            _classC.KeyState = SoftKeyStates.Active;;
            _classC.UserEnabled = false;
            _classC.BranchContext = ReturnToPrevious;
            //
            // _classD
            //
            _classD.ButtonStyle = ImmediateActionStyle.Normal;
            _classD.HelpContext = 9122;
            _classD.LabelText1 = SoftpanelResources.PowerClassD;
            _classD.ButtonData = WlanSemMeasurement.WLANLimitStandard.ClassD;
            _classD.KeyState = SoftKeyStates.Active;
            _classD.UserEnabled = false;
            _classD.BranchContext = ReturnToPrevious;
            
            //
            _sch1.ButtonStyle = ImmediateActionStyle.Tall1_3;
            _sch1.HelpContext = 9123;
            _sch1.LabelText1 = "ETSI";
            _sch1.LabelText2 = "CCH SCH1/5/6";
            _sch1.ButtonData = WlanSemMeasurement.WLANLimitStandard.SCH_1_2_2;
            _sch1.KeyState = SoftKeyStates.Active;
            _sch1.UserEnabled = false;
            _sch1.BranchContext = ReturnToPrevious;
            _sch2.ButtonStyle = ImmediateActionStyle.Normal;
            _sch2.HelpContext = 9124;
            _sch2.LabelText1 = "ETSI SCH2/3";
            _sch2.ButtonData = WlanSemMeasurement.WLANLimitStandard.SCH_1_2;
            _sch2.KeyState = SoftKeyStates.Active;
            _sch2.UserEnabled = false;
            _sch2.BranchContext = ReturnToPrevious;
            _sch4.ButtonStyle = ImmediateActionStyle.Normal;
            _sch4.HelpContext = 9125;
            _sch4.LabelText1 = "ETSI SCH4";
            _sch4.ButtonData = WlanSemMeasurement.WLANLimitStandard.SCH_4;
            _sch4.KeyState = SoftKeyStates.Active;
            _sch4.UserEnabled = false;
            _sch4.BranchContext = ReturnToPrevious;
            //[0]--------Add SoftKeys-------
            Add(_ieee);
            Add(_classA);
            Add(_classB);
            Add(_classC);
            Add(_classD);
            Add(_sch1);
            Add(_sch2);
            Add(_sch4);
            //-------------------
            Title = SoftpanelResources.LimitStandard;
            Name = "Limit Standard";
            HelpContext = 9117;
            
        }

        /// <summary>
        /// Binds the data and soft keys
        /// </summary>
        private void BindData()
        {
            //[0]--------Create list-------
            OneOfNInfoList softKeyInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _ieee, _classA, _classB, _classC, _classD,
                                                                                                _sch1, _sch2 , _sch4});
            //-------------------

            //Add in the LimitStandard bind parameter
            softKeyInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("LimitStandard");
            //[1]--------Add to the OneOfNInfoListCollection-------
            OneOfNInfoListCollection.Add(softKeyInfoList);
        }
    }
}
