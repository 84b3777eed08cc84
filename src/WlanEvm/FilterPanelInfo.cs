/*
 * Builds the Filter panel with three keys, each tied to a parameter from the data dictionary. The
 * first is a menu that picks the reference filter type. The second is an entry key for the
 * reference filter alpha/BT value. The third is a toggle that switches the measurement filter
 * between none and root-raised-cosine. The constructor names the panel and then builds and adds
 * all three keys in one pass.
 */
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Filter
    /// </summary>
    internal class FilterPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The keys are kept as fields and are created and configured in InitializeSoftkeys, which
        /// the constructor calls.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_RefFilterBtn;
        protected IActiveFunctionSoftKeyInfo m_AlphaBtBtn;
        protected IRotarySoftKeyInfo m_MeasFilterBtn;

        public FilterPanelInfo(IDataDictionary dd) : base(dd)
        {
            this.Name = "FilterPanelInfo";
            this.Title = "Filter";
            this.HelpContext = 46352;

            InitializeSoftkeys();
        }

        private void InitializeSoftkeys()
        {
            m_RefFilterBtn = SoftKeyInfoFactory.CreateInstance(m_RefFilterBtn);
            m_RefFilterBtn.Name = "m_RefFilterBtn";
            m_RefFilterBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Menu;
            m_RefFilterBtn.LabelText1 = "Reference";
            m_RefFilterBtn.LabelText2 = "Filter";
            m_RefFilterBtn.AutoReturn = 1;
            // The menu edits the RefFilterType enum parameter, and its entries are the three
            // filter types added next.
            m_RefFilterBtn.Param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.RefFilterType);
            // The entries are listed in this order, with Root Raised Cosine first, and
            // ApplyProperties is called only after the parameter and all entries are set.
            m_RefFilterBtn.Add(RefFilterType.RootRaisedCosine);
            m_RefFilterBtn.Add(RefFilterType.None);
            m_RefFilterBtn.Add(RefFilterType.Gaussian);
            m_RefFilterBtn.ApplyProperties();
            m_RefFilterBtn.HelpContext = 46353;
            m_AlphaBtBtn = SoftKeyInfoFactory.CreateInstance(m_AlphaBtBtn);
            m_AlphaBtBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            m_AlphaBtBtn.Enabled = true;
            m_AlphaBtBtn.HelpContext = 46354;
            m_AlphaBtBtn.LabelText1 = "Ref. Filter";
            m_AlphaBtBtn.LabelText2 = "Alpha/BT";
            m_AlphaBtBtn.Name = "m_AlphaBtBtn";
            // The Alpha/BT key edits the parameter named EqFilterAlpha, not a parameter named
            // after the reference filter.
            m_AlphaBtBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.EqFilterAlpha);
            m_AlphaBtBtn.UserEnabled = true;
            m_AlphaBtBtn.Visible = true;
            m_MeasFilterBtn = SoftKeyInfoFactory.CreateInstance(m_MeasFilterBtn);
            // The toggle has the two elements added below, None then RRC, and each maps its label
            // to a MeasFilterType value of the MeasFilterType parameter.
            m_MeasFilterBtn.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Toggle;
            m_MeasFilterBtn.LabelText1 = "Measurement";
            m_MeasFilterBtn.LabelText2 = "Filter";
            m_MeasFilterBtn.AddElement("None", MeasFilterType.None);
            m_MeasFilterBtn.AddElement("RRC", MeasFilterType.RootRaisedCosine);
            m_MeasFilterBtn.Name = "m_MeasFilterBtn";
            m_MeasFilterBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasFilterType);
            m_MeasFilterBtn.Visible = true;
            m_MeasFilterBtn.HelpContext = 46355;

            // The keys are added to the panel in this order: reference filter, alpha/BT, then
            // measurement filter.
            this.Add(m_RefFilterBtn);
            this.Add(m_AlphaBtBtn);
            this.Add(m_MeasFilterBtn);
        }
    }
}
