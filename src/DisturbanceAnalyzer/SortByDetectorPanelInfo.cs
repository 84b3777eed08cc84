/*
 * Builds a two-key detector chooser, Peak and Quasi Peak, whose title, help topic and bound
 * parameter depend on the first activation argument. SortDistPanelInfo opens it with
 * "SortByDetectorAmptd", which binds the choice to the SortByDetectorAmptd enum. Pressing either
 * key exits the menu and runs OnClick, which returns to the previous panel.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using System;

    public class SortByDetectorPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_qpd;
        protected IOneOfNSelectionSoftKeyInfo m_peak;
        protected IOneOfNSelectionSoftKeyInfo m_detector3;

        public SortByDetectorPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            base.Name = "SortByDetectorPanel";

            // args must hold at least one element, and args[0] must not be null, since it is also
            // dereferenced through ToString. A non-string argument gives a null title.
            base.Title = args[0] as string;

            // The string comparison is exact, so any other argument gets the alternate help topic.
            if (args[0].ToString() == "SortByDetectorAmptd")
            {
                base.HelpContext = 47037;
            }
            else
            {
                base.HelpContext = 32342;
            }

            this.m_peak = base.AddOneOfnSelectionKey(ImmediateActionStyle.ExitMenu, SoftpanelResources.Peak);
            this.m_peak.ButtonData = SelectDetector.Peak;
            this.m_peak.Position = SoftFunctionPosition.Position0;
            this.m_peak.Click = OnClick;

            this.m_qpd = base.AddOneOfnSelectionKey(ImmediateActionStyle.ExitMenu, SoftpanelResources.QuasiPeak);
            this.m_qpd.ButtonData = SelectDetector.Qpd;
            this.m_qpd.Position = SoftFunctionPosition.Position1;
            this.m_qpd.Click = OnClick;

            // Peak is listed before QuasiPeak. The ButtonData of the chosen key is the value
            // written to the bound parameter.
            var specListInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_peak, m_qpd });

            // Only the SortByDetectorAmptd case binds a parameter. For any other argument the
            // selection list stays unbound.
            if (args[0].ToString() == "SortByDetectorAmptd")
            {
                specListInfo.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SortByDetectorAmptd);
            }

            base.OneOfNInfoListCollection.Add(specListInfo);
        }

        /// <summary>
        /// Returns to the panel that branched here, so a selection closes this chooser.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            this.Previous();
        }
    }
}
