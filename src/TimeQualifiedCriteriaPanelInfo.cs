/*
 * Builds a soft panel of five selection keys, one for each TimeQualifiedCriteria value, with
 * labels taken from EnumUtils.GetGuiName. All five go into one OneOfNInfoList bound to the enum
 * parameter whose name the caller gives, and each key's ButtonData holds its own enum value. Every
 * key branches back to the previous panel once pressed. TimeQualifiedPropertiesSubPanelInfo opens
 * this panel from its criteria key and passes the dictionary and parameter name as activation
 * arguments.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// panel for the servers as the software pane for the time qualified criteria related
    /// parameter.
    /// </summary>
    public class TimeQualifiedCriteriaPanelInfo : SoftPanelInfo
    {

        #region Constructors

        /// <summary>
        /// Given the name of an eumeration and a data dictionary, creat a soft panel which could be branched from a
        /// softkey for UI to mainpulate the time qualified criteria options.
        /// </summary>
        /// <param name="dic">data dictionary which could be used to pick
        ///     up the specified enumeration parameter. </param>
        /// <param name="parmName">the name of the enumeration parameter</param>
        public TimeQualifiedCriteriaPanelInfo(IDataDictionary dic, string parmName)
            : base(dic, new object[] { dic, parmName })
        {
            // The five keys below share one setup: create, set a normal button style, take the
            // enum's GUI name as label, store the enum value as ButtonData, return to the previous
            // panel and add to the panel in display order.
            m_disabled = SoftKeyInfoFactory.CreateInstance(m_disabled);
            m_disabled.ButtonStyle = ImmediateActionStyle.Normal;
            m_disabled.LabelText1 = EnumUtils.GetGuiName(TimeQualifiedCriteria.Disabled);
            m_disabled.ButtonData = TimeQualifiedCriteria.Disabled;
            // After a selection the panel closes and control goes back to the panel that branched
            // here.
            m_disabled.BranchContext =  SoftPanelInfo.ReturnToPrevious;
            m_disabled.HelpContext = 9999;
            Add(m_disabled);

            m_lessThanTD1 = SoftKeyInfoFactory.CreateInstance(m_lessThanTD1);
            m_lessThanTD1.ButtonStyle = ImmediateActionStyle.Normal;
            m_lessThanTD1.LabelText1 = EnumUtils.GetGuiName(TimeQualifiedCriteria.LessThanTD1);
            m_lessThanTD1.ButtonData = TimeQualifiedCriteria.LessThanTD1;
            m_lessThanTD1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_lessThanTD1.HelpContext = 9999;
            Add(m_lessThanTD1);

            m_moreThanTD1 = SoftKeyInfoFactory.CreateInstance(m_moreThanTD1);
            m_moreThanTD1.ButtonStyle = ImmediateActionStyle.Normal;
            m_moreThanTD1.LabelText1 = EnumUtils.GetGuiName(TimeQualifiedCriteria.MoreThanTD1);
            m_moreThanTD1.ButtonData = TimeQualifiedCriteria.MoreThanTD1;
            m_moreThanTD1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_moreThanTD1.HelpContext = 9999;
            Add(m_moreThanTD1);

            m_moreTD1lessTD2 = SoftKeyInfoFactory.CreateInstance(m_moreTD1lessTD2);
            m_moreTD1lessTD2.ButtonStyle = ImmediateActionStyle.Normal;
            m_moreTD1lessTD2.LabelText1 = EnumUtils.GetGuiName(TimeQualifiedCriteria.MoreTD1lessTD2);
            m_moreTD1lessTD2.ButtonData = TimeQualifiedCriteria.MoreTD1lessTD2;
            m_moreTD1lessTD2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_moreTD1lessTD2.HelpContext = 9999;
            Add(m_moreTD1lessTD2);

            m_lessTD1moreTD2 = SoftKeyInfoFactory.CreateInstance(m_lessTD1moreTD2);
            m_lessTD1moreTD2.ButtonStyle = ImmediateActionStyle.Normal;
            m_lessTD1moreTD2.LabelText1 = EnumUtils.GetGuiName(TimeQualifiedCriteria.LessTD1moreTD2);
            m_lessTD1moreTD2.ButtonData = TimeQualifiedCriteria.LessTD1moreTD2;
            m_lessTD1moreTD2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_lessTD1moreTD2.HelpContext = 9999;
            Add(m_lessTD1moreTD2);

            // Grouping the keys in one list bound to the named parameter makes them a single
            // one-of-N choice over that parameter's value.
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = dic.SafeGet<IEnumParameter>(parmName);

            // The list order matches the order in which the keys were added to the panel.
            list.Add(m_disabled);
            list.Add(m_lessThanTD1);
            list.Add(m_moreThanTD1);
            list.Add(m_moreTD1lessTD2);
            list.Add(m_lessTD1moreTD2);
            OneOfNInfoListCollection.Add(list);

            Title = SoftpanelResources.TimeQualCriteria;
            HelpContext = 9999;
        }
        #endregion //Constructors
        #region Private Data 

        /// <summary>
        /// One key per criteria value; each is assigned only in the constructor.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_disabled;
        IOneOfNSelectionSoftKeyInfo m_lessThanTD1;
        IOneOfNSelectionSoftKeyInfo m_moreThanTD1;
        IOneOfNSelectionSoftKeyInfo m_moreTD1lessTD2;
        IOneOfNSelectionSoftKeyInfo m_lessTD1moreTD2;

        #endregion //Private Data

    }//end of class TimeQualifiedCriteriaPanelInfo
}//end of namespace Agilent.SA.Measurements
