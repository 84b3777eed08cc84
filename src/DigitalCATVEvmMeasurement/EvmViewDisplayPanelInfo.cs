/*
 * Builds the View/Display panel: six one-of-N keys, one per result view, bound as a single group
 * to the ViewSwitch enum parameter. The constructor lets the base panel set up first. It then
 * creates and configures the keys and sets help contexts on the panel and its Display. Only after
 * that does it bind the group, because the binding list is built from the key instances and would
 * get nulls if run earlier. Each key carries a ViewType value in ButtonData. The IQ polar key also
 * branches to a view settings panel, and the public properties hand out the same key objects.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class EvmViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IDataDictionary m_data;
        private IEnumParameter m_radioStd;

        protected IOneOfNSelectionBranchSoftKeyInfo _iqPolarViewBtn;
        protected IOneOfNSelectionSoftKeyInfo _iqErrorViewBtn;
        protected IOneOfNSelectionSoftKeyInfo _channelFreqResponseViewBtn;
        protected IOneOfNSelectionSoftKeyInfo _channelImpulseResponseViewBtn;
        protected IOneOfNSelectionSoftKeyInfo _BERViewBtn;
        protected IOneOfNSelectionSoftKeyInfo _NumericResultViewBtn;

        public EvmViewDisplayPanelInfo(IDataDictionary data, object[] args)
          : base(data, args)
        {
            m_data = data;
            m_radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");

            // Order matters: InitializePanelInfo1 assigns the key fields that BindData passes to
            // OneOfNInfoList, so swapping these calls would bind null entries.
            InitializePanelInfo1();
            Display.HelpContext = 0xD70;
            HelpContext = 0xA35B;
            BindData();
        }

        /// <summary>
        /// Creates the six keys from this type's resources and gives each a name, a position from
        /// 0x1 to 0x6 and a ViewType in ButtonData. It then adds them in position order and sets
        /// the title, panel name and active-context callback. Because the method is public, a
        /// second call would put new instances into every key field after the first ones have
        /// already been added and bound.
        /// </summary>
        public void InitializePanelInfo1()
        {
            ResourceManager rm = new ResourceManager(typeof(EvmViewDisplayPanelInfo));

            // The fields are still null here, so only each field's declared type reaches the
            // factory.
            _iqPolarViewBtn = SoftKeyInfoFactory.CreateInstance(_iqPolarViewBtn);
            _iqErrorViewBtn = SoftKeyInfoFactory.CreateInstance(_iqErrorViewBtn);
            _channelFreqResponseViewBtn = SoftKeyInfoFactory.CreateInstance(_channelFreqResponseViewBtn);
            _channelImpulseResponseViewBtn = SoftKeyInfoFactory.CreateInstance(_channelImpulseResponseViewBtn);
            _BERViewBtn = SoftKeyInfoFactory.CreateInstance(_BERViewBtn);
            _NumericResultViewBtn = SoftKeyInfoFactory.CreateInstance(_NumericResultViewBtn);

            // This is the only branch key of the six. Besides its place in the view group, it
            // carries a BranchContext that points at ViewSettingPanelInfo, and it uses two label
            // lines.
            _iqPolarViewBtn.ButtonStyle = BranchStyle.Style2B;
            _iqPolarViewBtn.LabelText1 = rm.GetString("IQPolarConstLabelText1");
            _iqPolarViewBtn.LabelText2 = rm.GetString("IQPolarConstLabelText2");
            _iqPolarViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _iqPolarViewBtn.SelectedKeyState = false;
            _iqPolarViewBtn.Name = "_iqPolarViewBtn";
            _iqPolarViewBtn.UserEnabled = false;
            _iqPolarViewBtn.Position = 0x1;
            _iqPolarViewBtn.ButtonData = ViewType.IQPolarConst;
            _iqPolarViewBtn.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingPanelInfo));
            _iqPolarViewBtn.HelpContext = 0xA35C;

            // This key has one label plus supplemental text, and it sets Enabled and Visible
            // explicitly, which the other view keys here leave unset.
            _iqErrorViewBtn.ButtonStyle = ImmediateActionStyle.Style4;
            _iqErrorViewBtn.LabelText1 = rm.GetString("IQErrorLabelText1");
            _iqErrorViewBtn.SupplementalText = rm.GetString("IQErrorSupplementalText");
            _iqErrorViewBtn.Enabled = true;
            _iqErrorViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _iqErrorViewBtn.SelectedKeyState = false;
            _iqErrorViewBtn.Name = "_iqErrorViewBtn";
            _iqErrorViewBtn.UserEnabled = false;
            _iqErrorViewBtn.Visible = true;
            _iqErrorViewBtn.Position = 0x2;
            _iqErrorViewBtn.ButtonData = ViewType.IQError;
            _iqErrorViewBtn.HelpContext = 0xA35E;

            // The frequency response and impulse response keys share Style3 and three label lines.
            // They differ only in resources, name, position, ButtonData and help context.
            _channelFreqResponseViewBtn.ButtonStyle = ImmediateActionStyle.Style3;
            _channelFreqResponseViewBtn.LabelText1 = rm.GetString("FreqRespLabelText1");
            _channelFreqResponseViewBtn.LabelText2 = rm.GetString("FreqRespLabelText2");
            _channelFreqResponseViewBtn.LabelText3 = rm.GetString("FreqRespLabelText3");
            _channelFreqResponseViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _channelFreqResponseViewBtn.SelectedKeyState = false;
            _channelFreqResponseViewBtn.Name = "_channelFreqResponseViewBtn";
            _channelFreqResponseViewBtn.UserEnabled = false;
            _channelFreqResponseViewBtn.Position = 0x3;
            _channelFreqResponseViewBtn.ButtonData = ViewType.ChannelFreqResponse;
            _channelFreqResponseViewBtn.HelpContext = 0xA35F;

            _channelImpulseResponseViewBtn.ButtonStyle = ImmediateActionStyle.Style3;
            _channelImpulseResponseViewBtn.LabelText1 = rm.GetString("ImpulseRespLabelText1");
            _channelImpulseResponseViewBtn.LabelText2 = rm.GetString("ImpulseRespLabelText2");
            _channelImpulseResponseViewBtn.LabelText3 = rm.GetString("ImpulseRespLabelText3");
            _channelImpulseResponseViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _channelImpulseResponseViewBtn.SelectedKeyState = false;
            _channelImpulseResponseViewBtn.Name = "_channelImpulseResponseViewBtn";
            _channelImpulseResponseViewBtn.UserEnabled = false;
            _channelImpulseResponseViewBtn.Position = 0x4;
            _channelImpulseResponseViewBtn.ButtonData = ViewType.ImpulseResponse;
            _channelImpulseResponseViewBtn.HelpContext = 0xA360;

            _BERViewBtn.ButtonStyle = ImmediateActionStyle.Style1;
            _BERViewBtn.LabelText1 = rm.GetString("BERViewBtnLabelText1");
            _BERViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _BERViewBtn.SelectedKeyState = false;
            _BERViewBtn.Name = "_BERViewBtn";
            // The BER key is the only one of the six with UserEnabled set to true.
            _BERViewBtn.UserEnabled = true;
            _BERViewBtn.Position = 0x5;
            _BERViewBtn.ButtonData = ViewType.BER;
            _BERViewBtn.HelpContext = 0xA361;

            _NumericResultViewBtn.ButtonStyle = ImmediateActionStyle.Style1;
            _NumericResultViewBtn.LabelText1 = rm.GetString("NumericResultLabelText");
            _NumericResultViewBtn.KeyState = SoftKeyStates.ShowTextOnly;
            _NumericResultViewBtn.SelectedKeyState = false;
            _NumericResultViewBtn.Name = "_NumericResultViewBtn";
            _NumericResultViewBtn.UserEnabled = false;
            _NumericResultViewBtn.Position = 0x6;
            _NumericResultViewBtn.ButtonData = ViewType.NumericResult;
            _NumericResultViewBtn.HelpContext = 0xA362;
            // The Add order follows positions 0x1 to 0x6.
            Add(_iqPolarViewBtn);
            Add(_iqErrorViewBtn);
            Add(_channelFreqResponseViewBtn);
            Add(_channelImpulseResponseViewBtn);
            Add(_BERViewBtn);
            Add(_NumericResultViewBtn);

            Title = rm.GetString("Title");
            Name = "View/Display";
            ActiveContext = OnActiveContext;            
        }

        public void InitializePanelInfo2()
        {
        }

        private void BindData()
        {
            // Groups all six keys into one OneOfNInfoList so they form a single one-of-N choice.
            // Each key's ButtonData is the ViewType it stands for within the ViewSwitch parameter
            // bound below.
            OneOfNInfoList allSelectionsList = new OneOfNInfoList(
                _iqPolarViewBtn, _iqErrorViewBtn,
                _channelFreqResponseViewBtn, _channelImpulseResponseViewBtn,
                _BERViewBtn, _NumericResultViewBtn);
            allSelectionsList.BindParameter = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            // The group goes into the collection held by the base panel. It is added once, from
            // the constructor.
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

        #endregion





        /// <summary>
        /// Read-only accessors for the keys. They return null if read before InitializePanelInfo1
        /// has run, and otherwise the same instances that were added and bound.
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo IQPolarViewButton
        {
            get { return _iqPolarViewBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo IQErrorViewButton
        {
            get { return _iqErrorViewBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo FreqRespViewButton
        {
            get { return _channelFreqResponseViewBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo ImpulseRespViewButton
        {
            get { return _channelImpulseResponseViewBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo BERResultViewBtn
        {
            get { return _BERViewBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo NumericResultViewBtn
        {
            get { return _NumericResultViewBtn; }
        }
        
    }
}
