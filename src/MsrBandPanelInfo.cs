/*
 * Builds a soft-key panel titled "Band" with four keys. One is a branch key that opens the band
 * selection panel. The other three are Auto/Man keys bound to the operating-band start frequency,
 * stop frequency and band category parameters, all fetched from the data dictionary. The
 * constructor fetches the parameters, creates and initializes each key, places them at positions 0
 * through 3, and subscribes to the operating band parameter's AfterValueChanged event. On a
 * change, the handler posts an update to the parent control that shows the band's GUI name on the
 * Operating Band key.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements
{
    public class MsrBandPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo OperatingBandKey { get; set; }
        private IActiveFunctionSoftKeyInfo OBStartKey { get; set; }
        private IActiveFunctionSoftKeyInfo OBStopKey { get; set; }
        private IActiveFunctionSoftKeyInfo BandCategoryKey { get; set; }

        private IEnumParameter OperatingBand { get; set; }
        private IFrequencyParameter OBStartFreq { get; set; }
        private IBooleanParameter OBStartFreqAuto { get; set; }
        private IFrequencyParameter OBStopFreq { get; set; }
        private IBooleanParameter OBStopFreqAuto { get; set; }
        private IIntParameter BandCategory { get; set; }
        private IBooleanParameter BandCategoryAuto { get; set; }

        public MsrBandPanelInfo(IDataDictionary dic) : this(dic, null) { }

        public MsrBandPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
        {
            // With a null dictionary the constructor stops after the base call, so every key and
            // parameter property stays null, no keys are added and no event is hooked.
            if (dic == null)
            { return; }

            Title = "Band";
            HelpContext = 45044;

            // The string keys must match the dictionary entry names, because the FixedBinary keys
            // below bind directly to whatever is returned here.
            OperatingBand = dic.SafeGet<IEnumParameter>("OperatingBand");
            OBStartFreq = dic.SafeGet<IFrequencyParameter>("OBStartFreq");
            OBStartFreqAuto = dic.SafeGet<IBooleanParameter>("OBStartFreqAuto");
            OBStopFreq = dic.SafeGet<IFrequencyParameter>("OBStopFreq");
            OBStopFreqAuto = dic.SafeGet<IBooleanParameter>("OBStopFreqAuto");
            BandCategory = dic.SafeGet<IIntParameter>("BandCategory");
            BandCategoryAuto = dic.SafeGet<IBooleanParameter>("BandCategoryAuto");

            // Each result is cast to the interface its property declares, so the factory must
            // return a matching key type or the cast throws InvalidCastException.
            OperatingBandKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(OperatingBandKey);
            OBStartKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(OBStartKey);
            OBStopKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(OBStopKey);
            BandCategoryKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(BandCategoryKey);

            // Defaults are applied right after creation so that the per-key settings below
            // override them. Each key gets its own help context, separate from the panel's 45044.
            InitializeSofkeyInfo(OperatingBandKey, 45045);
            InitializeSofkeyInfo(OBStartKey, 45046);
            InitializeSofkeyInfo(OBStopKey, 45047);
            InitializeSofkeyInfo(BandCategoryKey, 45048);
            
            /////////////////////////////////////////////////////////////////
            // Operating Band

            OperatingBandKey.ButtonStyle = BranchStyle.Fixed;
            OperatingBandKey.LabelText1 = "Operating";
            OperatingBandKey.LabelText2 = "Band";
            OperatingBandKey.Position = 0;
            // Pressing this key opens MsrBandSelectionPanelInfo, identified only by its type.
            OperatingBandKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrBandSelectionPanelInfo));
            Add(OperatingBandKey);

            /////////////////////////////////////////////////////////////////
            // OB Start

            OBStartKey.ButtonStyle = ActiveFunctionStyle.FixedBinary;
            // The key shows the frequency from the data parameter, and its Auto/Man toggle drives
            // the paired boolean parameter.
            OBStartKey.SelectedDataParameter = OBStartFreq;
            OBStartKey.SelectedBooleanParameter = OBStartFreqAuto;
            OBStartKey.Position = 1;
            OBStartKey.LabelText1 = "OB Start Freq";
            OBStartKey.BinaryLeftText = "Auto";
            OBStartKey.BinaryRightText = "Man";
            Add(OBStartKey);

            /////////////////////////////////////////////////////////////////
            // OB Stop

            OBStopKey.ButtonStyle = ActiveFunctionStyle.FixedBinary;
            OBStopKey.SelectedDataParameter = OBStopFreq;
            OBStopKey.SelectedBooleanParameter = OBStopFreqAuto;
            OBStopKey.Position = 2;
            OBStopKey.LabelText1 = "OB Stop Freq";
            OBStopKey.BinaryLeftText = "Auto";
            OBStopKey.BinaryRightText = "Man";
            Add(OBStopKey);
            
            /////////////////////////////////////////////////////////////////
            // Band Category 

            BandCategoryKey.ButtonStyle = ActiveFunctionStyle.FixedBinary;
            // Band category uses the same Auto/Man pairing, with an integer rather than a
            // frequency as its value.
            BandCategoryKey.SelectedDataParameter = BandCategory;
            BandCategoryKey.SelectedBooleanParameter = BandCategoryAuto;
            BandCategoryKey.Position = 3;
            BandCategoryKey.LabelText1 = "Band Category";
            BandCategoryKey.BinaryLeftText = "Auto";
            BandCategoryKey.BinaryRightText = "Man";
            Add(BandCategoryKey);

            /////////////////////////////////////////////////////////////////
            // Handle events

            AddEventInfo(OperatingBand, OnOperatingBandChanged, "AfterValueChanged", true);
        }

        #region Event Handlers

        private void OnOperatingBandChanged(object sender, EventArgs args) 
        {
            // The update is queued on ParentControl's thread rather than run inline, so the key
            // text changes only from that control's thread.
            ControlsHelper.SafeBeginInvoke(this.ParentControl, UpdateOperatingBandKey);
        }

        private void UpdateOperatingBandKey()
        {
            // The enum parameter's Value must convert to Msr.OperatingBand, or this cast throws.
            OperatingBandKey.SupplementalText = EnumUtils.GetGuiName((Msr.OperatingBand)OperatingBand.Value);
        }

        #endregion

        /// <summary>
        /// Puts a key into an enabled, visible, unselected state with no key state flags and the
        /// given help context. Being static, it uses only its arguments and is shared by all four
        /// keys.
        /// </summary>
        private static void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext) 
        {
            info.KeyState = SoftKeyStates.None;
            info.HelpContext = helpContext;
            info.UserEnabled = true;
            info.Enabled = true;
            info.Visible = true;
            info.SelectedKeyState = false;
        }
    }
}
