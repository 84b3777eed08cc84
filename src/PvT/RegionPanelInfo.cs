/*
 * Builds the Region soft-key panel: twelve one-of-N keys labelled A to L, each carrying the
 * matching PvTRegion value as its button data, grouped into one list bound to the
 * PvT_RegionSelection enum parameter. The constructor creates the key list and fetches the
 * parameter before building the keys, because AddKeys both fills that list and binds that
 * parameter.
 */
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PvT
{
    public class RegionPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_RegionA_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionB_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionC_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionD_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionE_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionF_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionG_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionH_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionI_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionJ_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionK_Btn;
        private IOneOfNSelectionSoftKeyInfo m_RegionL_Btn;
        /// <summary>
        /// Holds the keys in the order they were added, so the one-of-N list gets A through L in
        /// the same order as the panel.
        /// </summary>
        private List<IOneOfNSelectionSoftKeyInfo> _keys;

        /// <summary>
        /// The fail-condition panels read this same dictionary name and use its integer value as an
        /// index into their fail-condition arrays.
        /// </summary>
        private IEnumParameter m_RegionSelection;
        
        public RegionPanelInfo(IDataDictionary data)
            : base(data)
        {
            _keys = new List<IOneOfNSelectionSoftKeyInfo>();
            m_RegionSelection = data.SafeGet<IEnumParameter>("PvT_RegionSelection");

            AddKeys();
        }

        private void AddKeys()
        {
            this.Title = "Region";
            // Every region key reuses this help context.
            this.HelpContext = 20726;

            m_RegionA_Btn = AddOneOfN("m_RegionA_Btn", "A", PvTRegion.A, 20726);
            m_RegionB_Btn = AddOneOfN("m_RegionB_Btn", "B", PvTRegion.B, 20726);
            m_RegionC_Btn = AddOneOfN("m_RegionC_Btn", "C", PvTRegion.C, 20726);
            m_RegionD_Btn = AddOneOfN("m_RegionD_Btn", "D", PvTRegion.D, 20726);
            m_RegionE_Btn = AddOneOfN("m_RegionE_Btn", "E", PvTRegion.E, 20726);
            m_RegionF_Btn = AddOneOfN("m_RegionF_Btn", "F", PvTRegion.F, 20726);
            m_RegionG_Btn = AddOneOfN("m_RegionG_Btn", "G", PvTRegion.G, 20726);
            m_RegionH_Btn = AddOneOfN("m_RegionH_Btn", "H", PvTRegion.H, 20726);
            m_RegionI_Btn = AddOneOfN("m_RegionI_Btn", "I", PvTRegion.I, 20726);
            m_RegionJ_Btn = AddOneOfN("m_RegionJ_Btn", "J", PvTRegion.J, 20726);
            m_RegionK_Btn = AddOneOfN("m_RegionK_Btn", "K", PvTRegion.K, 20726);
            m_RegionL_Btn = AddOneOfN("m_RegionL_Btn", "L", PvTRegion.L, 20726);

            // The list is built only after all twelve keys exist, because ToArray copies _keys as
            // it stands at this point. A key added later would not belong to the selection group.
            OneOfNInfoList _regionSelection = new OneOfNInfoList(_keys.ToArray());
            _regionSelection.BindParameter = m_RegionSelection;
            this.OneOfNInfoListCollection.Add(_regionSelection);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, object buttondata, int helpId)
        {
            IOneOfNSelectionSoftKeyInfo newKey = null;
            // newKey is still null here; the object returned by the factory is the one the rest of
            // the method configures and registers.
            newKey = SoftKeyInfoFactory.CreateInstance(newKey);
            newKey.Name = name;
            newKey.ButtonStyle = ImmediateActionStyle.Plain;
            newKey.ButtonData = buttondata;
            newKey.LabelText1 = label;
            newKey.HelpContext = helpId;
            // Clicking any region key calls Previous on this panel.
            newKey.Click = (sender, e) => { this.Previous(); };

            this.Add(newKey);
            _keys.Add(newKey);
            return newKey;
        }
    }
}
