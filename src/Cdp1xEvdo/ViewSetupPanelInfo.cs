/*
 * Builds the View panel, which holds five branch keys at positions 1 to 5, one for each ViewSelect
 * value. The keys are grouped in a one-of-N list bound to the "ViewSwitch" enum parameter. For the
 * power-graph, quad and demod-bits keys, the branch target is chosen once, during construction.
 * The choice depends on the "IQCombined" value and on which window is current in the matching view
 * of the container passed as args[0]. When that window is not the expected one, the key branches
 * to ViewSetupBlankPanelInfo instead of a settings panel. Because these choices are made only
 * here, later changes to IQCombined or to the current windows do not update the targets.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using Agilent.SA.Application;
    using System.Text;
    using Agilent.SA.Application.Controls;
    using System.Resources;
    using System.Reflection;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;

    #region ViewSetupPanelInfo
    ///<summary>
    ///This Panel is provided For "View" in the Maintool.
    /// The button under "view" Maintool
    /// </summary>
    public class ViewSetupPanelInfo : ViewDisplayPanelInfo
    {
        #region private fields

        /// <summary>
        /// View container taken from args[0]; its views and their current windows decide the branch
        /// targets.
        /// </summary>
        private Cdp1xEvdoViewContainer m_theViewContainer;

        /// <summary>
        /// IQCombined is read only while the panel is being built.
        /// </summary>
        private IBooleanParameter m_Combined;
        private IOneOfNSelectionBranchSoftKeyInfo m_CdpandMetricsButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_MuxDataBitButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_CdpCdeButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_CdpQuadButton;

        private IOneOfNSelectionBranchSoftKeyInfo m_DemodBitsButton;


        ResourceManager _res;

        #endregion


        #region constructor

        public ViewSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // args must hold a Cdp1xEvdoViewContainer at index 0. A different type makes the cast
            // throw, and an empty array makes the index throw.
            m_theViewContainer = (Cdp1xEvdoViewContainer)args[0];
            m_Combined = _dataDictionary.SafeGet<IBooleanParameter>("IQCombined");
            InitializePanel_1xEvdo();
        }
        #endregion


        #region private methods

        private void InitializePanel_1xEvdo()
        {


            // All five keys are created before any of them is configured.
            m_CdpandMetricsButton = SoftKeyInfoFactory.CreateInstance(m_CdpandMetricsButton);
            m_MuxDataBitButton = SoftKeyInfoFactory.CreateInstance(m_MuxDataBitButton);
            m_CdpCdeButton = SoftKeyInfoFactory.CreateInstance(m_CdpCdeButton);
            m_CdpQuadButton = SoftKeyInfoFactory.CreateInstance(m_CdpQuadButton);
            m_DemodBitsButton = SoftKeyInfoFactory.CreateInstance(m_DemodBitsButton);

            //m_CdpandMetricsButton
            this.m_CdpandMetricsButton.SetMultilineLabels(_res.GetString("PowerGraphMetrics"));
            // ButtonData ties the key to its ViewSelect value within the one-of-N group bound to
            // "ViewSwitch" at the end.
            this.m_CdpandMetricsButton.ButtonData = ViewSelect.CdpGraphMetrics;
            // Default target, replaced below when the current window does not match.
            this.m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));
            //When we want to return PowerAndMetricsPanelInfo, We should to check the current result window whether it is
            //different to the new result window.

            if (m_Combined.Value == false)//If IQ Combined is off, user may go back to different windows.
            {
                // With IQCombined off, the default stays if the combined-off view is null or its
                // current window is CdpGraphIqPhase. For example, if that view exists and shows
                // any other window, the key branches to the blank panel.
                if (m_theViewContainer.CdpAndMetricsViewCombinedOff != null &&
                    m_theViewContainer.CdpAndMetricsViewCombinedOff.CurrentWindow != m_theViewContainer.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase)
                {
                    this.m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }

            }
            else
            {
                // With IQCombined on, the same test applies to the combined-on view, and the
                // expected window is CdpGraph.
                if (m_theViewContainer.CdpAndMetricsViewCombinedOn != null &&
                    m_theViewContainer.CdpAndMetricsViewCombinedOn.CurrentWindow != m_theViewContainer.CdpAndMetricsViewCombinedOn.CdpGraph)
                {
                    this.m_CdpandMetricsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }
            }

            this.m_CdpandMetricsButton.Position = 1;
            this.m_CdpandMetricsButton.HelpContext = 28258;

            //CdpCdeButton
            this.m_CdpCdeButton.SetMultilineLabels(_res.GetString("CDPGraphCDEGraph"));
            this.m_CdpCdeButton.ButtonData = ViewSelect.CdpGraphCdeGraph;
            // The CDP/CDE key always branches to PowerAndMetricsPanelInfo, whatever the IQCombined
            // value or current window.
            this.m_CdpCdeButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));
            this.m_CdpCdeButton.Position = 2;
            this.m_CdpCdeButton.HelpContext = 28259;
            //CdpQuad
            m_CdpQuadButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CodeDomain);
            // The quad key shows the CodeDomain label plus a supplemental line from the resources.
            m_CdpQuadButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));
            m_CdpQuadButton.ButtonStyle = AppCommon.BranchStyle.Aggregate;
            m_CdpQuadButton.ButtonData = ViewSelect.CdeGraph;
            this.m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));


            if (m_Combined.Value == false)//If IQ Combined is off, user may go back to different windows.
            {
                // Unlike the power-graph key, the quad key tests the current window by type, not
                // by comparing it with a window held in the view. Off expects
                // CodeDomainBarGraphIqPhase; on (below) expects CodeDomainBarGraph.
                if (m_theViewContainer.QuadViewIQCombineOff != null &&
                    !(m_theViewContainer.QuadViewIQCombineOff.CurrentWindow is CodeDomainBarGraphIqPhase))
                {
                    this.m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }

            }
            else
            {
                if (m_theViewContainer.QuadViewIQCombineOn != null &&
                    !(m_theViewContainer.QuadViewIQCombineOn.CurrentWindow is CodeDomainBarGraph))
                {
                    this.m_CdpQuadButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }
            }

            m_CdpQuadButton.Position = 3;
            this.m_CdpQuadButton.HelpContext = 28260;


            //m_DemodBitsButton
            this.m_DemodBitsButton.SetMultilineLabels(_res.GetString("DemodBits"));
            this.m_DemodBitsButton.ButtonData = ViewSelect.DemodBits;
            // Default for the demod-bits key. If the view is null or its current window matches
            // none of the three tests below, the key keeps this target.
            this.m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));

            if (m_Combined.Value == false)//If IQ Combined is off, user may go back to different windows.
            {
                // Three cases by window type. CodeDomainBarGraphIqPhase keeps
                // PowerAndMetricsPanelInfo, CdpChanDataBits selects DemodBitsPanelInfo with the
                // container as its argument, and SlotPowerGraph selects the blank panel. Each
                // branch repeats the null check, so a null view falls through to the default.
                if (m_theViewContainer.ChanBitsCombinedOff != null &&
                    m_theViewContainer.ChanBitsCombinedOff.CurrentWindow is CodeDomainBarGraphIqPhase)
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));
                }
                else if (m_theViewContainer.ChanBitsCombinedOff != null &&
                    m_theViewContainer.ChanBitsCombinedOff.CurrentWindow is CdpChanDataBits)
                {
                    // DemodBitsPanelInfo gets the container in its argument array, in the same way
                    // this panel receives it.
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(DemodBitsPanelInfo), new object[] { m_theViewContainer });
                }
                else if (m_theViewContainer.ChanBitsCombinedOff != null &&
                    m_theViewContainer.ChanBitsCombinedOff.CurrentWindow is SlotPowerGraph)
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }


            }
            else
            {
                // The same three cases applied to the combined-on view. Here, too,
                // CodeDomainBarGraphIqPhase is the type that keeps PowerAndMetricsPanelInfo.
                if (m_theViewContainer.ChanBitsCombinedOn != null &&
                    m_theViewContainer.ChanBitsCombinedOn.CurrentWindow is CodeDomainBarGraphIqPhase)
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo));
                }
                else if (m_theViewContainer.ChanBitsCombinedOn != null &&
                    m_theViewContainer.ChanBitsCombinedOn.CurrentWindow is CdpChanDataBits)
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(DemodBitsPanelInfo), new object[] { m_theViewContainer });
                }
                else if (m_theViewContainer.ChanBitsCombinedOn != null &&
                    m_theViewContainer.ChanBitsCombinedOn.CurrentWindow is SlotPowerGraph)
                {
                    m_DemodBitsButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo));
                }
            }
            m_DemodBitsButton.Position = 4;
            this.m_DemodBitsButton.HelpContext = 28261;

            //MuxDataBitButton
            this.m_MuxDataBitButton.SetMultilineLabels(_res.GetString("MuxDataDemodBits"));
            this.m_MuxDataBitButton.ButtonData = ViewSelect.MuxData;
            // The mux-data key always branches to DemodBitsPanelInfo with the container, without
            // checking any window.
            this.m_MuxDataBitButton.BranchContext = new SoftPanelActivationInfo(typeof(DemodBitsPanelInfo), new object[] { m_theViewContainer });
            m_MuxDataBitButton.Position = 5;
            this.m_MuxDataBitButton.HelpContext = 28262;


            // Keys are added in the same order as their Position values, 1 to 5.
            this.Add(this.m_CdpandMetricsButton);//1
            this.Add(this.m_CdpCdeButton);//2
            this.Add(this.m_CdpQuadButton);//3
            this.Add(this.m_DemodBitsButton);//4
            this.Add(this.m_MuxDataBitButton);//5


            // The five keys form one group, so they act as a single one-of-N selection.
            OneOfNInfoList infoList = new OneOfNInfoList(this.m_CdpandMetricsButton, this.m_CdpCdeButton, this.m_CdpQuadButton, this.m_DemodBitsButton, this.m_MuxDataBitButton);


            // Ties the group's selection to the "ViewSwitch" enum parameter.
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            // The group takes effect only once it is registered in the panel's collection.
            this.OneOfNInfoListCollection.Add(infoList);

            this.Name = ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            this.Title = ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            this.HelpContext = 28136;
        }

        #endregion

    }
    #endregion
}
