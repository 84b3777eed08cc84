/*
 * Builds the "Std Setup" soft-key panel for choosing an LTE radio standard. The panel holds a
 * rotary Device key and six radio-button keys, one per bandwidth. The constructor first calls
 * InitializePanel to create and configure every key and add them to the panel. Only then does it
 * group the six bandwidth keys into a one-of-N list bound to the RadioStandard enum parameter from
 * the data dictionary, so that grouping depends on the keys already existing.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    public class RadioStandardForLtePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Rotary key bound to the "Radio Device" parameter when the data dictionary has one;
        /// otherwise it is shown disabled.
        /// </summary>
        private IRotarySoftKeyInfo _deviceButton;
        /// <summary>
        /// Bandwidth keys, each carrying one RadioStandard value as ButtonData and grouped together
        /// in the constructor.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _lte1_4MSoftKeyInfo;
        IOneOfNSelectionSoftKeyInfo _lte3MSoftKeyInfo;
        IOneOfNSelectionSoftKeyInfo _lte5MSoftKeyInfo;
        private IOneOfNSelectionSoftKeyInfo _lte10MSoftKeyInfo;
        private IOneOfNSelectionSoftKeyInfo _lte15MSoftKeyInfo;
        private IOneOfNSelectionSoftKeyInfo _lte20MSoftKeyInfo;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic"></param>
        public RadioStandardForLtePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
		public RadioStandardForLtePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must run before the one-of-N list below is built, because that list reads the key
            // fields, which are null until InitializePanel assigns them.
            InitializePanel();

			#region title
			Title = "Std Setup";
			// The panel's Name is the same string as its Title.
			Name = Title;
			HelpContext = 4002;
			#endregion

            // The array order, 1.4 MHz up to 20 MHz, matches the order in which InitializePanel
            // adds the keys to the panel.
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lte1_4MSoftKeyInfo, _lte3MSoftKeyInfo, _lte5MSoftKeyInfo, _lte10MSoftKeyInfo, _lte15MSoftKeyInfo, _lte20MSoftKeyInfo });
            // The `as` cast yields null if the entry under Names.RadioStandard is not an
            // IEnumParameter, and that value is assigned to BindParameter as it is.
            IEnumParameter radioStandard = _dataDictionary[Names.RadioStandard] as IEnumParameter;
            infoList.BindParameter = radioStandard;
            OneOfNInfoListCollection.Add(infoList);
        }
        #endregion

        #region InitializePanel
        private void InitializePanel()
		{
            // The field is still unassigned here; it is passed so the generic factory can infer
            // from its declared type which kind of soft-key info to create.
            _deviceButton = SoftKeyInfoFactory.CreateInstance(_deviceButton);
            _deviceButton.LabelText1 = "Device";
            _deviceButton.HelpContext = 4005;
            // Looked up by the literal key "Radio Device", unlike the radio standard, which uses a
            // Names constant.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if (radioDevice != null)
            {
                _deviceButton.SelectedEnumParameter = radioDevice;
                // Only BTS and UE are offered as choices on the rotary key.
                _deviceButton.AddElement(RadioDevice.BTS, RadioDevice.UE);
            }
            else
            {
                // Without the parameter the key still gets added to the panel, but disabled and
                // with no elements.
                _deviceButton.Enabled = false;
            }

            // Each bandwidth key uses the same radio-button setup; only ButtonData, the two label
            // texts and Name differ, and the supplemental text shows its RB count.
            _lte1_4MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte1_4MSoftKeyInfo);
            _lte1_4MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte1_4MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD1_4MHz;
            _lte1_4MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte1_4MSoftKeyInfo.LabelText1 = "1.4 MHz";
            _lte1_4MSoftKeyInfo.SupplementalText = "(6 RB)";
            _lte1_4MSoftKeyInfo.Name = "_lte1_4MSoftKeyInfo";
            _lte1_4MSoftKeyInfo.Visible = true;

            // Every bandwidth key sets this branch context to ReturnToPrevious; the Device key
            // sets none.
            _lte1_4MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Same setup as the 1.4 MHz key, for 3 MHz (15 RB).
            _lte3MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte3MSoftKeyInfo);
            _lte3MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte3MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD3_0MHz;
            _lte3MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte3MSoftKeyInfo.LabelText1 = "3 MHz";
            _lte3MSoftKeyInfo.SupplementalText = "(15 RB)";
            _lte3MSoftKeyInfo.Name = "_lte3MSoftKeyInfo";
            _lte3MSoftKeyInfo.Visible = true;

            _lte3MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _lte5MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte5MSoftKeyInfo);
            _lte5MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte5MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD5MHz;
            _lte5MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte5MSoftKeyInfo.LabelText1 = "5 MHz";
            _lte5MSoftKeyInfo.SupplementalText = "(25 RB)";
            _lte5MSoftKeyInfo.Name = "_lte5MSoftKeyInfo";
            _lte5MSoftKeyInfo.Visible = true;

            _lte5MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Same setup as the 1.4 MHz key, for 10 MHz (50 RB).
            _lte10MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte10MSoftKeyInfo);
            _lte10MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte10MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD10MHz;
            _lte10MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte10MSoftKeyInfo.LabelText1 = "10 MHz";
            _lte10MSoftKeyInfo.SupplementalText = "(50 RB)";
            _lte10MSoftKeyInfo.Name = "_lte10MSoftKeyInfo";
            _lte10MSoftKeyInfo.Visible = true;

            _lte10MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _lte15MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte15MSoftKeyInfo);
            _lte15MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte15MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD15MHz;
            _lte15MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte15MSoftKeyInfo.LabelText1 = "15 MHz";
            _lte15MSoftKeyInfo.SupplementalText = "(75 RB)";
            _lte15MSoftKeyInfo.Name = "_lte15MSoftKeyInfo";
            _lte15MSoftKeyInfo.Visible = true;

            _lte15MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Same setup as the 1.4 MHz key, for the widest bandwidth, 20 MHz (100 RB).
            _lte20MSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_lte20MSoftKeyInfo);
            _lte20MSoftKeyInfo.ButtonStyle = ImmediateActionStyle.RadioButton;
            _lte20MSoftKeyInfo.ButtonData = RadioStandard.LTEFDD20MHz;
            _lte20MSoftKeyInfo.KeyState = SoftKeyStates.Enabled;
            _lte20MSoftKeyInfo.LabelText1 = "20 MHz";
            _lte20MSoftKeyInfo.SupplementalText = "(100 RB)";
            _lte20MSoftKeyInfo.Name = "_lte20MSoftKeyInfo";
            _lte20MSoftKeyInfo.Visible = true;

            _lte20MSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Keys are added with Device first, then bandwidths from narrowest to widest.
            this.Add(_deviceButton);
            this.Add(_lte1_4MSoftKeyInfo);
            this.Add(_lte3MSoftKeyInfo);
            this.Add(_lte5MSoftKeyInfo);
            this.Add(_lte10MSoftKeyInfo);
            this.Add(_lte15MSoftKeyInfo);
            this.Add(_lte20MSoftKeyInfo);
        }
        #endregion
    }
}
