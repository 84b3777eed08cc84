/*
 * Builds the view-selection panel for the reverse-link measurement: five branch keys (CDP and
 * metrics, CDP and CDE, IQ error quad, code domain quad, demod bits) in one one-of-N group bound
 * to the ViewSwitch parameter. The constructor takes the view container from args[0] and the
 * IQCombined flag, then InitializePanel_1xEvdo creates and configures each key. For three keys,
 * the sub-panel the key branches to depends on the IQCombined flag and on which window class the
 * matching container view currently shows. These branch choices are fixed when the panel is built.
 */
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.UserSurface;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Cdma1xEvdoRLAPI;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.TMApp;
using System.Reflection;
using System.Resources;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class RLViewSetupPanelInfo : ViewDisplayPanelInfo
    {
        CdpRL1xEvdoViewContainer m_theViewContainer;
        IBooleanParameter m_Combined;
        IOneOfNSelectionBranchSoftKeyInfo m_CdpandMetricsButton;
        IOneOfNSelectionBranchSoftKeyInfo m_IQErroeQuadViewButton;
        IOneOfNSelectionBranchSoftKeyInfo m_CdpCdeButton;
        IOneOfNSelectionBranchSoftKeyInfo m_CdpQuadButton;
        IOneOfNSelectionBranchSoftKeyInfo m_DemodBitsButton;
        private System.Resources.ResourceManager _res;

        public RLViewSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // args[0] must be a CdpRL1xEvdoViewContainer; its view properties are read during
            // initialization to choose branch targets.
            m_theViewContainer = (CdpRL1xEvdoViewContainer)args[0];
            // IQCombined decides which view of each pair (CombinedOn or CombinedOff) is examined
            // for the three state-dependent keys.
            m_Combined = _dataDictionary.SafeGet<IBooleanParameter>("IQCombined");

            InitializePanel_1xEvdo();
        }
        private void InitializePanel_1xEvdo()
        {
            m_CdpandMetricsButton = SoftKeyInfoFactory.CreateInstance(m_CdpandMetricsButton);
            m_IQErroeQuadViewButton = SoftKeyInfoFactory.CreateInstance(m_IQErroeQuadViewButton);
            m_CdpCdeButton = SoftKeyInfoFactory.CreateInstance(m_CdpCdeButton);
            m_CdpQuadButton = SoftKeyInfoFactory.CreateInstance(m_CdpQuadButton);
            m_DemodBitsButton = SoftKeyInfoFactory.CreateInstance(m_DemodBitsButton);
            // Populate the Soft Keys
            // CDP and Metrics
            m_CdpandMetricsButton.SetMultilineLabels(_res.GetString("PowerGraphMetrics"));
            m_CdpandMetricsButton.ButtonData = RLViewSelect.CDPAndMetricsView_1;
            m_CdpandMetricsButton.HelpContext = 28576;
            // RLPowerAndMetricsPanelInfo is the default branch target; the checks below can only
            // replace it.
            m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));
            // I and Q Combined and Separated
            if (!m_Combined.Value)
            {
                if ((m_theViewContainer.RLCdpAndMetricsViewCombinedOff != null) && !(m_theViewContainer.RLCdpAndMetricsViewCombinedOff.CurrentWindow is RLCDPBarGraphIQPh))
                {
                    m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }
            }
            else
            {
                if ((m_theViewContainer.RLCdpAndMetricsViewCombinedOn != null) && !(m_theViewContainer.RLCdpAndMetricsViewCombinedOn.CurrentWindow is RLCDPBarGraphIQCombined))
                {
                    m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }
            }
            // Positions are set separately from the add order: the IQ error quad key (Position 3)
            // is added last but sits between CDE (2) and code domain quad (4).
            m_CdpandMetricsButton.Position = 1;
            Add(m_CdpandMetricsButton);

            //                                                CDP and CDE
            m_CdpCdeButton.SetMultilineLabels(_res.GetString("CDPGraphCDEGraph"));
            m_CdpCdeButton.ButtonData = RLViewSelect.CDPView_2;
            // CDP and CDE always branches to RLPowerAndMetricsPanelInfo; no view state is checked.
            m_CdpCdeButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));
            m_CdpCdeButton.HelpContext = 28577;
            m_CdpCdeButton.Position = 2;
            Add(m_CdpCdeButton);

            //                                    Code Domain Quad
            m_CdpQuadButton.SetMultilineLabels(SoftpanelResources.CodeDomain);
            m_CdpQuadButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));
            m_CdpQuadButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Supplemental;
            m_CdpQuadButton.ButtonData = RLViewSelect.CodeDomainQuadView_4;
            m_CdpQuadButton.HelpContext = 28579;
            m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));

            // This follows the same pattern as CDP and metrics, but uses the quad views. A quad
            // view whose window is not that mode's bar graph sends the key to RLSymbolChipPower.
            if (!m_Combined.Value)
            {
                if ((m_theViewContainer.RLQuadViewIQCombineOff != null) && !(m_theViewContainer.RLQuadViewIQCombineOff.CurrentWindow is RLCDPBarGraphIQPh))
                {
                    m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(RLSymbolChipPower));
                }
            }
            else
            {
                if ((m_theViewContainer.RLQuadViewIQCombineOn != null) && !(m_theViewContainer.RLQuadViewIQCombineOn.CurrentWindow is RLCDPBarGraphIQCombined))
                {
                    m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(RLSymbolChipPower));
                }
            }
            m_CdpQuadButton.Position = 4;
            Add(m_CdpQuadButton);

            //                                       Bits
            m_DemodBitsButton.SetMultilineLabels(_res.GetString("DemodBits"));
            m_DemodBitsButton.ButtonData = RLViewSelect.DemodBitsView_5;
            m_DemodBitsButton.HelpContext = 28580;
            m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));

            // The first matching test wins. A bar graph in the chan-bits view keeps
            // RLPowerAndMetricsPanelInfo, RLCdpChanDataBits in that view gives
            // RLDemodBitsPanelInfo, and otherwise RLSymbolPowerInChipGraph in the quad view gives
            // RLSymbolChipPower. If none match, the default set above stays. For example, with IQ
            // separated, a null chan-bits view and the quad view showing RLSymbolPowerInChipGraph,
            // the key branches to RLSymbolChipPower.
            if (!m_Combined.Value)
            {
                if ((m_theViewContainer.RLChanBitsCombinedOff != null) && (m_theViewContainer.RLChanBitsCombinedOff.CurrentWindow is RLCDPBarGraphIQPh))
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));
                }

                else if ((m_theViewContainer.RLChanBitsCombinedOff != null) && (m_theViewContainer.RLChanBitsCombinedOff.CurrentWindow is RLCdpChanDataBits))
                {
                    // This is the only branch target in the panel that receives the view container
                    // as an activation argument.
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLDemodBitsPanelInfo), m_theViewContainer);
                }

                else if ((m_theViewContainer.RLQuadViewIQCombineOff != null) && (m_theViewContainer.RLQuadViewIQCombineOff.CurrentWindow is RLSymbolPowerInChipGraph))
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLSymbolChipPower));
                }
            }
            else
            {
                // The combined case mirrors the separated one, checking the CombinedOn views and
                // RLCDPBarGraphIQCombined instead.
                if ((m_theViewContainer.RLChanBitsCombinedOn != null) && (m_theViewContainer.RLChanBitsCombinedOn.CurrentWindow is RLCDPBarGraphIQCombined))
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo));
                }

                else if ((m_theViewContainer.RLChanBitsCombinedOn != null) && (m_theViewContainer.RLChanBitsCombinedOn.CurrentWindow is RLCdpChanDataBits))
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLDemodBitsPanelInfo), m_theViewContainer);
                }

                else if ((m_theViewContainer.RLQuadViewIQCombineOn != null) && (m_theViewContainer.RLQuadViewIQCombineOn.CurrentWindow is RLSymbolPowerInChipGraph))
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLSymbolChipPower));
                }
            }



            m_DemodBitsButton.Position = 5;
            Add(m_DemodBitsButton);

            // I and Q -- Error Quad 
            m_IQErroeQuadViewButton.SetMultilineLabels(_res.GetString("IQError"));
            m_IQErroeQuadViewButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));
            m_IQErroeQuadViewButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Supplemental;
            m_IQErroeQuadViewButton.ButtonData = RLViewSelect.IQErrorQuadView_3;
            // The IQ error quad key always branches to the blank panel, whatever the view state.
            m_IQErroeQuadViewButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
            m_IQErroeQuadViewButton.HelpContext = 28578;
            m_IQErroeQuadViewButton.Position = 3;
            Add(m_IQErroeQuadViewButton);

            // All five keys share one group bound to ViewSwitch, and each key's ButtonData is the
            // RLViewSelect value it stands for in that group.
            OneOfNInfoList viewOneOfN = new OneOfNInfoList();
            viewOneOfN.Add(m_CdpandMetricsButton);
            viewOneOfN.Add(m_CdpCdeButton);
            viewOneOfN.Add(m_IQErroeQuadViewButton);
            viewOneOfN.Add(m_CdpQuadButton);
            viewOneOfN.Add(m_DemodBitsButton);
            viewOneOfN.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            this.OneOfNInfoListCollection.Add(viewOneOfN);

            Name = SoftpanelResources.ViewDisplayTitle;
            Title = SoftpanelResources.ViewDisplayTitle;
            HelpContext = 28437;
            Display.HelpContext = 3440;
        }
    }
}
