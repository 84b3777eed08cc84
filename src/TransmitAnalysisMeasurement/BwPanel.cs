/*
 * Builds a bandwidth soft panel with two keys. An active-function key at position 0 is bound to
 * the "InfoBw" parameter. A one-of-N filter-type key at position 4 is bound to "IFFilterType" and
 * offers Gaussian (shown as Normal) and Pentagonal.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.PhysicsEnums;
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    public class BwPanel : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_bw;
        private IOneOfNMenuSoftKeyInfo m_filterTypeButton;

        public BwPanel(IDataDictionary dd)
            : base(dd)
        {
            InitializeKeys();
            // m_bw stays null until InitializeKeys has created it, so the keys must be built
            // before the bandwidth key becomes the panel's active function.
            ActiveFunction = m_bw;

            Name = "BwPanel";
            Title = SoftpanelResources.BandWidth;
            HelpContext = 36367;
        }
        private void InitializeKeys()
        {
            m_bw = SoftKeyInfoFactory.CreateInstance(m_bw);
            m_bw.ButtonStyle = ActiveFunctionStyle.ActiveFunctionStyle;
            m_bw.HelpContext = 36368;
            m_bw.LabelText1 = SoftpanelResources.InfoBw;
            m_bw.Position = 0;
            m_bw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("InfoBw");
            Add(m_bw);

            m_filterTypeButton = SoftKeyInfoFactory.CreateInstance(m_filterTypeButton);
            m_filterTypeButton.Name = "filterTypeButton ";
            m_filterTypeButton.ButtonStyle = OneOfNBranchStyle.Style;
            m_filterTypeButton.LabelText1 = "Filter Type";
            m_filterTypeButton.Position = 4;
            m_filterTypeButton.HelpContext = 36369;
            m_filterTypeButton.AutoReturn = 1;
            m_filterTypeButton.Param = _dataDictionary.SafeGet<IEnumParameter>("IFFilterType");
            // Adds the choices in menu order, each with its own help context. ApplyProperties is
            // called only after both are added.
            m_filterTypeButton.Add(RBWType.Gaussian, "Gaussian", "(Normal)", 36370);
            m_filterTypeButton.Add(RBWType.Pentagonal, 36371);
            m_filterTypeButton.ApplyProperties();
        }
    }
}
