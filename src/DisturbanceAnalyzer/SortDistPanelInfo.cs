/*
 * Builds the sort-disturbances panel: four one-of-N keys bound to the SortDisturbances enum, a
 * sort-order menu and an auto-sort On/Off rotary. The By Detector Amptd key both selects its sort
 * mode and branches to SortByDetectorPanelInfo. It shows the current detector as supplemental
 * text, which is refreshed whenever SortByDetectorAmptd changes. That refresh is queued through
 * the parent control rather than run directly in the change event.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using System;
    using System.Windows.Forms;

    public class SortDistPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionBranchSoftKeyInfo m_byDetAmptd;
        protected IOneOfNSelectionSoftKeyInfo m_byDuration;
        protected IOneOfNSelectionSoftKeyInfo m_byTime;
        protected IOneOfNSelectionSoftKeyInfo m_byTypeOfDist;
        protected IRotarySoftKeyInfo m_autoSort;
        protected IOneOfNMenuSoftKeyInfo m_sortOrder;

        public SortDistPanelInfo(IDataDictionary data)
            : base(data)
        {
            base.Name = "SortDistPanel";
            base.Title = SoftpanelResources.SortDistTitle;
            base.HelpContext = 47034;

            this.m_byDuration = base.AddOneOfnSelectionKey(ImmediateActionStyle.RightBranch, SoftpanelResources.ByDuration);
            this.m_byDuration.ButtonData = SortDisturbances.ByDuration;
            this.m_byDuration.HelpContext = 47035;
            this.m_byDuration.Position = SoftFunctionPosition.Position0;

            this.m_byDetAmptd = base.AddOneOfNSelBranchKey(BranchStyle.SelectionTopMultiline, SoftpanelResources.ByDetectorAmptd);
            this.m_byDetAmptd.ButtonData = SortDisturbances.ByDetectorAmptd;
            // The argument string must stay exactly "SortByDetectorAmptd". SortByDetectorPanelInfo
            // compares it to choose its help topic and to bind its selection to this same
            // parameter.
            this.m_byDetAmptd.BranchContext = new SoftPanelActivationInfo(typeof(SortByDetectorPanelInfo), "SortByDetectorAmptd");
            this.m_byDetAmptd.HelpContext = 47036;
            // This entry must exist when the panel is constructed, because the cast result is used
            // without a null check.
            IEnumParameter enumParameter = _dataDictionary[NameStrings.SortByDetectorAmptd] as IEnumParameter;
            this.m_byDetAmptd.SupplementalText = enumParameter.ToString();
            this.m_byDetAmptd.Position = SoftFunctionPosition.Position1;

            this.m_byTypeOfDist = base.AddOneOfnSelectionKey(ImmediateActionStyle.StayMultiline, SoftpanelResources.ByTypeOfDist);
            this.m_byTypeOfDist.ButtonData = SortDisturbances.ByTypeOfDist;
            this.m_byTypeOfDist.HelpContext = 47038;
            this.m_byTypeOfDist.Position = SoftFunctionPosition.Position2;

            this.m_byTime = base.AddOneOfnSelectionKey(ImmediateActionStyle.RightBranch, SoftpanelResources.ByTime);
            this.m_byTime.ButtonData = SortDisturbances.ByTime;
            this.m_byTime.HelpContext = 47039;
            this.m_byTime.Position = SoftFunctionPosition.Position3;

            // Grouping the four keys in one list makes them mutually exclusive. Selecting one
            // writes its SortDisturbances ButtonData into the bound SortDisturbances parameter.
            var specListInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_byDuration, m_byDetAmptd, m_byTypeOfDist, m_byTime});

            specListInfo.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SortDisturbances);
            base.OneOfNInfoListCollection.Add(specListInfo);

            // m_sortOrder is null when passed to the factory. Because it is created outside the
            // Add* helpers, it is added explicitly with base.Add after its entries are configured.
            this.m_sortOrder = SoftKeyInfoFactory.CreateInstance(this.m_sortOrder);
            this.m_sortOrder.SetMultilineLabels(SoftpanelResources.SortOrder);

            this.m_sortOrder.ButtonStyle = OneOfNBranchStyle.Multiline;
            this.m_sortOrder.MenuTitle = SoftpanelResources.SortOrder;
            this.m_sortOrder.Param = _dataDictionary[NameStrings.SortOrder] as IParameter;

            // Each menu entry maps a SortOrder value to its label, and the chosen value is written
            // to the SortOrder parameter.
            m_sortOrder.Add(Agilent.SA.Measurements.SortOrder.Ascending, SoftpanelResources.Ascending);
            m_sortOrder.Add(Agilent.SA.Measurements.SortOrder.Descending, SoftpanelResources.Descending);
            // Set as a plain integer rather than a SoftFunctionPosition value. Together with the
            // other keys this fills positions 0–4 and 6.
            this.m_sortOrder.Position = 4;
            this.m_sortOrder.HelpContext = 47040;
            base.Add(this.m_sortOrder);

            this.m_autoSort = base.AddRotaryKey(RotaryStyle.CircularBoolean, SoftpanelResources.AutoSort);
            this.m_autoSort.Position = SoftFunctionPosition.Position6;
            this.m_autoSort.HelpContext = 47041;
            this.m_autoSort.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoSort);
            this.m_autoSort.AddElement(SoftpanelResources.On, true);
            this.m_autoSort.AddElement(SoftpanelResources.Off, false);

            // Subscribes to the parameter's AfterValueChanged event, so a detector picked in the
            // branched panel updates this key's text.
            this.AddEventInfo(_dataDictionary[NameStrings.SortByDetectorAmptd], new EventHandler(this.OnSelectedDetAmptdChanged), "AfterValueChanged", true);
        }

        private void OnSelectedDetAmptdChanged(object sender, EventArgs e)
        {
            // The update is handed to ControlsHelper.SafeBeginInvoke with the parent control, so
            // the label change runs on that control's thread.
            ControlsHelper.SafeBeginInvoke((Control)base.ParentControl, new MethodInvoker(() =>
            {
                IEnumParameter enumParameter = _dataDictionary[NameStrings.SortByDetectorAmptd] as IEnumParameter;
                // Unlike the constructor, this path checks for a missing entry and leaves the text
                // unchanged in that case.
                if (enumParameter != null)                          
                {
                    m_byDetAmptd.SupplementalText = enumParameter.ToString();
                }
            }));
        }
    }
}
