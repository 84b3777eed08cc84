/*
 * Builds a two-key panel for choosing the interleave level, with both keys bound as one group to
 * the InterleaverLevel enum parameter. The constructor creates and configures the keys before
 * BindData, since the binding list is built from those key instances. Clicking either key calls
 * the base Previous(). The protected properties expose the two key fields under other names.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class InterleaveLevelPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;
        private IOneOfNSelectionSoftKeyInfo _level1Btn;
        private IOneOfNSelectionSoftKeyInfo _level2Btn;


        public InterleaveLevelPanelInfo(IDataDictionary data)
            : base(data) // pass data to Base so it can get to IMeasurement.
        {
            m_data = data;

            InitializePanelInfo1();
            BindData();
        }

        /// <summary>
        /// Both keys share one style and the same settings. They differ in label, name, position 0
        /// or 1, ButtonData Level1 or Level2, and click handler. Both are added before Title, Name
        /// and ActiveContext are set.
        /// </summary>
        public void InitializePanelInfo1()
        {
            ResourceManager rm = new ResourceManager(typeof(InterleaveLevelPanelInfo));

            _level1Btn = SoftKeyInfoFactory.CreateInstance(_level1Btn);
            _level2Btn = SoftKeyInfoFactory.CreateInstance(_level2Btn);

            _level1Btn.ButtonStyle = ImmediateActionStyle.Style1;
            _level1Btn.LabelText1 = rm.GetString("_level1BtnLabelText1");
            _level1Btn.KeyState = SoftKeyStates.ShowTextOnly;
            _level1Btn.SelectedKeyState = false;
            _level1Btn.Name = "_level1Btn";
            _level1Btn.UserEnabled = false;
            _level1Btn.Enabled = true;
            _level1Btn.Visible = true;
            _level1Btn.Position = 0;
            _level1Btn.ButtonData = enumInterleaveLevel.Level1;
            _level1Btn.Click = Level1Btn_Clicked;

            _level2Btn.ButtonStyle = ImmediateActionStyle.Style1;
            _level2Btn.LabelText1 = rm.GetString("_level2BtnLabelText1");
            _level2Btn.KeyState = SoftKeyStates.ShowTextOnly;
            _level2Btn.SelectedKeyState = false;
            _level2Btn.Name = "_level2Btn";
            _level2Btn.UserEnabled = false;
            _level2Btn.Enabled = true;
            _level2Btn.Visible = true;
            _level2Btn.Position = 1;
            _level2Btn.ButtonData = enumInterleaveLevel.Level2;
            _level2Btn.Click = Level2Btn_Clicked;

            Add(_level1Btn);
            Add(_level2Btn);

            Title = rm.GetString("Title");
            Name = "Interleave Level";
            ActiveContext = OnActiveContext;

        }


        /// <summary>
        /// This method binds the soft keys to the parameters
		/// </summary>
        private void BindData()
        {
            // Ties the two keys into a single one-of-N group on InterleaverLevel, each standing
            // for the enumInterleaveLevel value stored in its ButtonData.
            OneOfNInfoList allSelectionsList = new OneOfNInfoList(
                _level1Btn, _level2Btn);
            allSelectionsList.BindParameter = m_data.SafeGet<IEnumParameter>("InterleaverLevel");
            base.OneOfNInfoListCollection.Add(allSelectionsList);
        }


        #region Event Handling

        

        /// <summary>
        /// Callback method for the active context.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">window argument</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both click handlers do the same thing and never read which level was chosen. The level
        /// comes from the key's ButtonData in the bound group.
        /// </summary>
        void Level1Btn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }

        void Level2Btn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion

        /// <summary>
        /// The setter only replaces the field. The key objects already passed to Add and to the
        /// OneOfNInfoList in the constructor are not replaced by this class, and no Click handler
        /// is attached to a new key.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo BeforeRSBtn
        {
            get { return _level1Btn; }
            set { _level1Btn = value; }
        }
        protected IOneOfNSelectionSoftKeyInfo AfterRSBtn
        {
            get { return _level2Btn; }
            set { _level2Btn = value; }
        }
    }
}
