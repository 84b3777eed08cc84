/*
 * Builds a panel of four selection keys that choose which segment the view shows: lowest, lower
 * adjacent, upper adjacent and highest. Each key's enabled state is read once, at construction,
 * from the matching entry of the region-state list. Each key's help topic depends on whether the
 * measurement format is TNG or the EDGE alternative. The four keys are grouped so that only one is
 * selected at a time. The group is bound to the view-selection parameter through each key's
 * ViewSelect ButtonData.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxSpur
{
    /// <summary>
    /// Expects constructorArgs to hold the measurement format at index 2. Expects the data
    /// dictionary to contain a region-state list with at least four boolean entries.
    /// </summary>
    public class PanelInfoViewDisplay : ViewDisplayPanelInfo
    {
        #region member vars
        protected IOneOfNSelectionSoftKeyInfo m_lowestSegButton;
        protected IOneOfNSelectionSoftKeyInfo m_lowAdjSegButton;
        protected IOneOfNSelectionSoftKeyInfo m_upAdjSegButton;
        protected IOneOfNSelectionSoftKeyInfo m_highestSegButton;
        private IListParameter m_regionStateList;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelInfoViewDisplay"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="constructorArgs">The constructor args.</param>
        public PanelInfoViewDisplay(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            MeasFormat format = (MeasFormat)constructorArgs[2];
            // The region-state list must be fetched before InitializeButtons runs, because that
            // method reads its first four entries to set each key's Enabled flag.
            m_regionStateList = (IListParameter)data.SafeGet("SetupSpurRegionState");
            InitializeButtons(format);
            // The list is built after InitializeButtons so that it captures the created keys
            // rather than unassigned fields. The array order matches the order in which the keys
            // are added to the panel.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { 
                    m_lowestSegButton, 
                    m_lowAdjSegButton, 
                    m_upAdjSegButton,
                    m_highestSegButton});

            // Choosing one of the keys ties the group's selection to ViewSelection through that
            // key's ViewSelect ButtonData value.
            oneOfNList.BindParameter = data["ViewSelection"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNList);            
        }

        private void InitializeButtons(MeasFormat format)
        {
            m_lowestSegButton = SoftKeyInfoFactory.CreateInstance(m_lowestSegButton);
            m_lowestSegButton.ButtonStyle = ImmediateActionStyle.Selection;
            m_lowestSegButton.LabelText1 = "Lowest";
            m_lowestSegButton.LabelText2 = "Segment";
            m_lowestSegButton.ButtonData = ViewSelect.Lowest;
            // Entries 0 to 3 map to the lowest, lower adjacent, upper adjacent and highest
            // segments. Each cast assumes the entry is a boxed bool, and this class never updates
            // the flag after construction.
            m_lowestSegButton.Enabled = (bool)(m_regionStateList.Value[0]);//lowestSeg
            m_lowestSegButton.HelpContext = (format == MeasFormat.TNG) ? HelpStrings.SetupLowestSegment:HelpStrings.EDGESetupLowestSegment;

            m_lowAdjSegButton = SoftKeyInfoFactory.CreateInstance(m_lowAdjSegButton);
            m_lowAdjSegButton.ButtonStyle = ImmediateActionStyle.Selection;
            m_lowAdjSegButton.LabelText1 = "Lower Adj";
            m_lowAdjSegButton.LabelText2 = "Segment";
            m_lowAdjSegButton.ButtonData = ViewSelect.LowAdj;
            m_lowAdjSegButton.Enabled = (bool)(m_regionStateList.Value[1]);//lowerAdjSeg
            m_lowAdjSegButton.HelpContext = (format == MeasFormat.TNG) ? HelpStrings.SetupLowerAdjSegment:HelpStrings.EDGESetupLowerAdjSegment;

            m_upAdjSegButton = SoftKeyInfoFactory.CreateInstance(m_upAdjSegButton);
            m_upAdjSegButton.ButtonStyle = ImmediateActionStyle.Selection;
            m_upAdjSegButton.LabelText1 = "Upper Adj";
            m_upAdjSegButton.LabelText2 = "Segment";
            m_upAdjSegButton.ButtonData = ViewSelect.UpAdj;
            m_upAdjSegButton.Enabled = (bool)(m_regionStateList.Value[2]);//upperAdjSeg
            m_upAdjSegButton.HelpContext = (format == MeasFormat.TNG) ? HelpStrings.SetupUpperAdjSegment:HelpStrings.EDGESetupUpperAdjSegment;

            m_highestSegButton = SoftKeyInfoFactory.CreateInstance(m_highestSegButton);
            m_highestSegButton.ButtonStyle = ImmediateActionStyle.Selection;
            m_highestSegButton.LabelText1 = "Highest";
            m_highestSegButton.LabelText2 = "Segment";
            m_highestSegButton.ButtonData = ViewSelect.Highest;
            m_highestSegButton.Enabled = (bool)(m_regionStateList.Value[3]);//highestSeg
            m_highestSegButton.HelpContext = (format == MeasFormat.TNG) ? HelpStrings.SetupHighestSegment : HelpStrings.EDGESetupHighestSegment;
          
            // Keys are added in the same order as the one-of-N array, so the panel lists them from
            // the lowest to the highest segment.
            Add(m_lowestSegButton);
            Add(m_lowAdjSegButton);
            Add(m_upAdjSegButton);
            Add(m_highestSegButton);
        }
    }    
}
