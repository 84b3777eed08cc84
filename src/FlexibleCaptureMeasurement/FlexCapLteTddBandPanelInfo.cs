/*
 * Builds a soft-key panel for choosing the active LTE TDD radio band, or none, for the list
 * sequencer acquisition. InitialiseComponent creates fifteen keys, giving each a localized label,
 * a help context and a branch back to the previous panel. The constructor then groups the keys
 * into one exclusive list bound to the "List Seq Acq Active Band" enum parameter. It also assigns
 * each key the ListSequencerRadioBand value that the key writes. Choosing a key therefore sets
 * that parameter and leaves the panel.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    // A soft key that brings up a radio band panel
    internal class FlexCapLteTddBandPanelInfo : SoftPanelInfo
    {
        // The resource manager for all the strings
        private ResourceManager m_ResourceManager;

        // The menu keys
        IOneOfNSelectionSoftKeyInfo m_NoneBtn;
        /// <summary>
        /// There is one key per TDD band from 33 to 46. They are created in InitialiseComponent and
        /// grouped in the constructor.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_Band33Btn;
        IOneOfNSelectionSoftKeyInfo m_Band34Btn;
        IOneOfNSelectionSoftKeyInfo m_Band35Btn;
        IOneOfNSelectionSoftKeyInfo m_Band36Btn;
        IOneOfNSelectionSoftKeyInfo m_Band37Btn;
        IOneOfNSelectionSoftKeyInfo m_Band38Btn;
        IOneOfNSelectionSoftKeyInfo m_Band39Btn;
        IOneOfNSelectionSoftKeyInfo m_Band40Btn;
        IOneOfNSelectionSoftKeyInfo m_Band41Btn;
        IOneOfNSelectionSoftKeyInfo m_Band42Btn;
        IOneOfNSelectionSoftKeyInfo m_Band43Btn;
        IOneOfNSelectionSoftKeyInfo m_Band44Btn;
        IOneOfNSelectionSoftKeyInfo m_Band45Btn;
        IOneOfNSelectionSoftKeyInfo m_Band46Btn;
        #region Constructor
        // Constructor
        public FlexCapLteTddBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Label strings are looked up by key, such as "Band33", in the resources tied to this
            // type. Because of this, labels follow the current UI culture.
            m_ResourceManager = new ResourceManager(typeof(FlexCapLteTddBandPanelInfo));

            // Initialise the panel
            InitialiseComponent();

            OneOfNInfoList oneOfNSelectionInfoListA = new OneOfNInfoList(m_NoneBtn, m_Band33Btn,
                m_Band34Btn, m_Band35Btn, m_Band36Btn, m_Band37Btn, m_Band38Btn, m_Band39Btn, m_Band40Btn,
                m_Band41Btn, m_Band42Btn, m_Band43Btn, m_Band44Btn, m_Band45Btn, m_Band46Btn);
            // The as cast yields null when the dictionary entry is not an IEnumParameter, which
            // leaves the list with no bound parameter.
            oneOfNSelectionInfoListA.BindParameter = _dataDictionary["List Seq Acq Active Band"] as Keysight.SA.Data.IEnumParameter;
            OneOfNInfoListCollection.Add(oneOfNSelectionInfoListA);

            // Set button data
            m_NoneBtn.ButtonData = ListSequencerRadioBand.LLTE;
            // Each key's ButtonData is the value written to the bound parameter on selection. None
            // maps to LLTE rather than to a numbered TDD band. Each band key maps to the TDD value
            // that carries its band number, for example band 38 maps to LTDD2600_38.
            m_Band33Btn.ButtonData = ListSequencerRadioBand.LTDD1900_33;
            m_Band34Btn.ButtonData = ListSequencerRadioBand.LTDD2000_34;
            m_Band35Btn.ButtonData = ListSequencerRadioBand.LTDD1900_35;
            m_Band36Btn.ButtonData = ListSequencerRadioBand.LTDD1900_36;
            m_Band37Btn.ButtonData = ListSequencerRadioBand.LTDD1900_37;
            m_Band38Btn.ButtonData = ListSequencerRadioBand.LTDD2600_38;
            m_Band39Btn.ButtonData = ListSequencerRadioBand.LTDD1900P_39;
            m_Band40Btn.ButtonData = ListSequencerRadioBand.LTDD2300_40;
            m_Band41Btn.ButtonData = ListSequencerRadioBand.LTDD2500_41;
            m_Band42Btn.ButtonData = ListSequencerRadioBand.LTDD3500_42;
            m_Band43Btn.ButtonData = ListSequencerRadioBand.LTDD3700_43;
            m_Band44Btn.ButtonData = ListSequencerRadioBand.LTDD703_44;
            m_Band45Btn.ButtonData = ListSequencerRadioBand.LTDD1447_45;
            m_Band46Btn.ButtonData = ListSequencerRadioBand.LTDDLAA_46;

        }
        #endregion  

        #region InitialiseComponent
        /// <summary>
        /// Initialises all components of the LTE TDD band panel.
        /// </summary>
        public void InitialiseComponent()
        {
            // Every label in this method comes from a resource lookup. ResourceManager.GetString
            // returns null for a key it cannot find, so a missing entry gives an empty label
            // rather than an error.
            Title = m_ResourceManager.GetString("LTETDD");

            // Each key goes through the same steps. It is created, given the standard style, given
            // a label and set to ReturnToPrevious so that a press leaves this panel. It then
            // receives a help context and is added to the panel.
            m_NoneBtn = SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
            m_NoneBtn.ButtonStyle = ImmediateActionStyle.Standard;
            m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
            m_NoneBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Help contexts run from 37002 to 37013 in key order, from None through band 43.
            m_NoneBtn.HelpContext = 37002;
            Add(m_NoneBtn);

            // This block follows the None key's pattern. Only the field, the resource key and the
            // help context differ, and the same holds for every band key below.
            m_Band33Btn = SoftKeyInfoFactory.CreateInstance(m_Band33Btn);
            m_Band33Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band33Btn.LabelText1 = m_ResourceManager.GetString("Band33");
            m_Band33Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band33Btn.HelpContext = 37003;
            Add(m_Band33Btn);

            m_Band34Btn = SoftKeyInfoFactory.CreateInstance(m_Band34Btn);
            m_Band34Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band34Btn.LabelText1 = m_ResourceManager.GetString("Band34");
            m_Band34Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band34Btn.HelpContext = 37004;
            Add(m_Band34Btn);

            m_Band35Btn = SoftKeyInfoFactory.CreateInstance(m_Band35Btn);
            m_Band35Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band35Btn.LabelText1 = m_ResourceManager.GetString("Band35");
            m_Band35Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band35Btn.HelpContext = 37005;
            Add(m_Band35Btn);

            m_Band36Btn = SoftKeyInfoFactory.CreateInstance(m_Band36Btn);
            m_Band36Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band36Btn.LabelText1 = m_ResourceManager.GetString("Band36");
            m_Band36Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band36Btn.HelpContext = 37006;
            Add(m_Band36Btn);

            m_Band37Btn = SoftKeyInfoFactory.CreateInstance(m_Band37Btn);
            m_Band37Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band37Btn.LabelText1 = m_ResourceManager.GetString("Band37");
            m_Band37Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band37Btn.HelpContext = 37007;
            Add(m_Band37Btn);

            m_Band38Btn = SoftKeyInfoFactory.CreateInstance(m_Band38Btn);
            m_Band38Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band38Btn.LabelText1 = m_ResourceManager.GetString("Band38");
            m_Band38Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band38Btn.HelpContext = 37008;
            Add(m_Band38Btn);

            m_Band39Btn = SoftKeyInfoFactory.CreateInstance(m_Band39Btn);
            m_Band39Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band39Btn.LabelText1 = m_ResourceManager.GetString("Band39");
            m_Band39Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band39Btn.HelpContext = 37009;
            Add(m_Band39Btn);

            // Band 40 sits in the middle of the run. Its label resource key is "Band" followed by
            // the band number, as it is for each band key.
            m_Band40Btn = SoftKeyInfoFactory.CreateInstance(m_Band40Btn);
            m_Band40Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band40Btn.LabelText1 = m_ResourceManager.GetString("Band40");
            m_Band40Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band40Btn.HelpContext = 37010;
            Add(m_Band40Btn);

            m_Band41Btn = SoftKeyInfoFactory.CreateInstance(m_Band41Btn);
            m_Band41Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band41Btn.LabelText1 = m_ResourceManager.GetString("Band41");
            m_Band41Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band41Btn.HelpContext = 37011;
            Add(m_Band41Btn);

            m_Band42Btn = SoftKeyInfoFactory.CreateInstance(m_Band42Btn);
            m_Band42Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band42Btn.LabelText1 = m_ResourceManager.GetString("Band42");
            m_Band42Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band42Btn.HelpContext = 37012;
            Add(m_Band42Btn);

            m_Band43Btn = SoftKeyInfoFactory.CreateInstance(m_Band43Btn);
            m_Band43Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band43Btn.LabelText1 = m_ResourceManager.GetString("Band43");
            m_Band43Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band43Btn.HelpContext = 37013;
            Add(m_Band43Btn);

            m_Band44Btn = SoftKeyInfoFactory.CreateInstance(m_Band44Btn);
            m_Band44Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band44Btn.LabelText1 = m_ResourceManager.GetString("Band44");
            m_Band44Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Band 44 takes 37060, which lies outside the 37002–37013 run used by the keys above.
            m_Band44Btn.HelpContext = 37060;
            Add(m_Band44Btn);

            m_Band45Btn = SoftKeyInfoFactory.CreateInstance(m_Band45Btn);
            m_Band45Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band45Btn.LabelText1 = m_ResourceManager.GetString("Band45");
            m_Band45Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Bands 45 and 46 are given -1 instead of a value in that run.
            m_Band45Btn.HelpContext = -1;
            Add(m_Band45Btn);

            m_Band46Btn = SoftKeyInfoFactory.CreateInstance(m_Band46Btn);
            m_Band46Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_Band46Btn.LabelText1 = m_ResourceManager.GetString("Band46");
            m_Band46Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Band46Btn.HelpContext = -1;
            Add(m_Band46Btn);

            // The panel's own help context is set after all the keys are added. It is one below
            // the None key's value.
            this.HelpContext = 37001;
        }
        #endregion
    }
}
