/*
 * Builds the measurement's FFT start position menu: nine selectable soft keys, labelled 0/8
 * through 8/8, spread over two pages and tied to one enumerated parameter. The constructor first
 * creates and configures every key, then groups them into a one-of-N list whose bound parameter is
 * fetched from the data dictionary under "FFTStartPos". Each key carries one FFTStartPosEnum value
 * as its button data, so picking a key selects that value, and each key branches back to the
 * previous panel. The panel's title and the key labels come from the class's resources, while the
 * internal names are fixed strings.
 */
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Utility.ExtensionMethods;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Panel description over the shared data dictionary handed to the base class; it holds no
    /// state beyond its nine key fields.
    /// </summary>
    class FFTStartPosPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One field per selectable key, from 0/8 up to 8/8; BindData reads all nine, so each must
        /// be assigned before it runs.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_CP0of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP1of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP2of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP3of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP4of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP5of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP6of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP7of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP8of8;

        /// <summary>
        /// InitializeComponent must run before BindData, because BindData puts the key fields into
        /// the selection list and would otherwise capture unset references.
        /// </summary>
        public FFTStartPosPanelInfo (IDataDictionary data)
            : base(data)
        {
            // Creates, styles and orders the nine keys and sets the panel title and name.
            InitializeComponent();
            // Groups the keys and attaches the parameter they edit.
            BindData();
        }

        /// <summary>
        /// Every key gets the same style, a resource-based label, a fixed name, UserEnabled set to
        /// false, its own enum value as button data and a return-to-previous branch. Position is a
        /// slot within the key's page, not an index across the whole menu.
        /// </summary>
        private void InitializeComponent ()
        {
            // FFTStartPosPanelInfo

            ResourceManager resmgr = new ResourceManager(typeof(FFTStartPosPanelInfo));

            // Help topic for the panel as a whole.
            HelpContext = 40432;

            // CP0of8
            m_CP0of8 = SoftKeyInfoFactory.CreateInstance(m_CP0of8);
            ((IImmediateActionSoftKeyInfo)m_CP0of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP0of8).LabelText1 = resmgr.GetString("CP0of8LabelText1");
            ((ISoftKeyInfo)m_CP0of8).Name = "0/8";
            ((ISoftKeyInfo)m_CP0of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP0of8).ButtonData = FFTStartPosEnum.CpPosition0_of_8;
            ((IBranchInfo)m_CP0of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP0of8).Position = 0;

            // CP1of8
            m_CP1of8 = SoftKeyInfoFactory.CreateInstance(m_CP1of8);
            ((IImmediateActionSoftKeyInfo)m_CP1of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP1of8).LabelText1 = resmgr.GetString("CP1of8LabelText1");
            ((ISoftKeyInfo)m_CP1of8).Name = "1/8";
            ((ISoftKeyInfo)m_CP1of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP1of8).ButtonData = FFTStartPosEnum.CpPosition1_of_8;
            ((IBranchInfo)m_CP1of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP1of8).Position = 1;

            // CP2of8
            m_CP2of8 = SoftKeyInfoFactory.CreateInstance(m_CP2of8);
            ((IImmediateActionSoftKeyInfo)m_CP2of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP2of8).LabelText1 = resmgr.GetString("CP2of8LabelText1");
            ((ISoftKeyInfo)m_CP2of8).Name = "2/8";
            ((ISoftKeyInfo)m_CP2of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP2of8).ButtonData = FFTStartPosEnum.CpPosition2_of_8;
            ((IBranchInfo)m_CP2of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP2of8).Position = 2;

            // CP3of8
            m_CP3of8 = SoftKeyInfoFactory.CreateInstance(m_CP3of8);
            ((IImmediateActionSoftKeyInfo)m_CP3of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP3of8).LabelText1 = resmgr.GetString("CP3of8LabelText1");
            ((ISoftKeyInfo)m_CP3of8).Name = "3/8";
            ((ISoftKeyInfo)m_CP3of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP3of8).ButtonData = FFTStartPosEnum.CpPosition3_of_8;
            ((IBranchInfo)m_CP3of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP3of8).Position = 3;

            // CP4of8
            m_CP4of8 = SoftKeyInfoFactory.CreateInstance(m_CP4of8);
            ((IImmediateActionSoftKeyInfo)m_CP4of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP4of8).LabelText1 = resmgr.GetString("CP4of8LabelText1");
            ((ISoftKeyInfo)m_CP4of8).Name = "4/8";
            ((ISoftKeyInfo)m_CP4of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP4of8).ButtonData = FFTStartPosEnum.CpPosition4_of_8;
            ((IBranchInfo)m_CP4of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP4of8).Position = 4;

            // CP5of8
            m_CP5of8 = SoftKeyInfoFactory.CreateInstance(m_CP5of8);
            ((IImmediateActionSoftKeyInfo)m_CP5of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP5of8).LabelText1 = resmgr.GetString("CP5of8LabelText1");
            ((ISoftKeyInfo)m_CP5of8).Name = "5/8";
            ((ISoftKeyInfo)m_CP5of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP5of8).ButtonData = FFTStartPosEnum.CpPosition5_of_8;
            ((IBranchInfo)m_CP5of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP5of8).Position = 5;

            // CP6of8
            m_CP6of8 = SoftKeyInfoFactory.CreateInstance(m_CP6of8);
            ((IImmediateActionSoftKeyInfo)m_CP6of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP6of8).LabelText1 = resmgr.GetString("CP6of8LabelText1");
            ((ISoftKeyInfo)m_CP6of8).Name = "6/8";
            ((ISoftKeyInfo)m_CP6of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP6of8).ButtonData = FFTStartPosEnum.CpPosition6_of_8;
            ((IBranchInfo)m_CP6of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP6of8).Position = 0;

            // CP7of8
            m_CP7of8 = SoftKeyInfoFactory.CreateInstance(m_CP7of8);
            ((IImmediateActionSoftKeyInfo)m_CP7of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP7of8).LabelText1 = resmgr.GetString("CP7of8LabelText1");
            ((ISoftKeyInfo)m_CP7of8).Name = "7/8";
            ((ISoftKeyInfo)m_CP7of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP7of8).ButtonData = FFTStartPosEnum.CpPosition7_of_8;
            ((IBranchInfo)m_CP7of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP7of8).Position = 1;

            // CP8of8
            m_CP8of8 = SoftKeyInfoFactory.CreateInstance(m_CP8of8);
            ((IImmediateActionSoftKeyInfo)m_CP8of8).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HbarMin16Pix;
            ((IImmediateActionSoftKeyInfo)m_CP8of8).LabelText1 = resmgr.GetString("CP8of8LabelText1");
            ((ISoftKeyInfo)m_CP8of8).Name = "8/8";
            ((ISoftKeyInfo)m_CP8of8).UserEnabled = false;
            ((IOneOfNSelectionInfo)m_CP8of8).ButtonData = FFTStartPosEnum.CpPosition8_of_8;
            ((IBranchInfo)m_CP8of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((ISoftKeyInfo)m_CP8of8).Position = 2;

            // Add the keys
            Add(m_CP0of8);
            // The first page holds keys 0/8 through 5/8 in slots 0 to 5, matching the Position
            // values set above.
            Add(m_CP1of8);
            Add(m_CP2of8);
            Add(m_CP3of8);
            Add(m_CP4of8);
            Add(m_CP5of8);

            // Keys added after this break go on a second page, where slot numbering starts again
            // at 0.
            AddPageBreak();  // Start a new page

            // This is why 6/8, 7/8 and 8/8 were given Positions 0, 1 and 2 and not 6, 7 and 8.
            // Moving a key across the break means changing its Position too.
            Add(m_CP6of8);
            Add(m_CP7of8);
            Add(m_CP8of8);

            // The title shown to the user comes from resources, while Name stays a fixed string no
            // matter which label resources are loaded.
            Title = resmgr.GetString("FFTStartPosTitle");
            Name = "FFT Start Pos";
        }

        /// <summary>
        /// Links the nine keys to the FFT start position parameter so they act as one exclusive
        /// choice.
        /// </summary>
        private void BindData()
        {
            // Holds all nine keys in order from 0/8 to 8/8; a key left out of this array would not
            // take part in the selection.
            OneOfNInfoList selectionList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_CP0of8, m_CP1of8, m_CP2of8, m_CP3of8, m_CP4of8, m_CP5of8, m_CP6of8, m_CP7of8, m_CP8of8 });

            // The keys' ButtonData values are FFTStartPosEnum members, and the list matches them
            // against this enumerated parameter.
            selectionList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("FFTStartPos");

            // Registers the list with the panel's one-of-N collection so the grouping and binding
            // take effect.
            OneOfNInfoListCollection.Add(selectionList);
        }
    }
}
