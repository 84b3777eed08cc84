/*
 * Builds a soft panel for choosing IF gain: an Auto key bound to the boolean parameter
 * "IFGainAuto", plus three one-of-N keys (autorange, low gain, high gain) that together set the
 * enum parameter "SPEC_IFGainState". The constructor must call CreateKeys before AddKeys and
 * before hooking DisabledClick, because the key fields stay null until the factory fills them.
 * Pressing the autorange key while it is disabled posts an advisory message instead of changing
 * the gain state.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.LTE.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class IFGainPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The order here matters: CreateKeys fills the key fields, AddKeys puts the non-null ones
        /// on the panel, and only then can the autorange key's event be hooked.
        /// </summary>
        public IFGainPanelInfo(IDataDictionary data) : base(data)
        {
            this.Name = "IFGainPanelInfo";
            this.Title = SoftpanelResources.IfGainTitle;

            this.HelpContext = 10026;

            CreateKeys();

            AddKeys();

            // CreateKeys has assigned the field by this point, so subscribing here does not
            // dereference null.
            _IFGainAutoRange_Button.DisabledClick += new EventHandler(AutorangeButton_DisabledClick);
        }

        private IAutoSoftKeyInfo _Auto_Button = null;
        
        private IOneOfNSelectionSoftKeyInfo _IFGainAutoRange_Button = null;
        
        private IOneOfNSelectionSoftKeyInfo _IFGainLowGain_Button = null;
        
        private IOneOfNSelectionSoftKeyInfo _IFGainHighGain_Button = null;

        private void CreateKeys()
        {
            // Each field is passed to the factory while it still holds its initial null, and the
            // returned instance replaces it; the same pattern repeats for the three gain keys.
            _Auto_Button = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(_Auto_Button);



            _IFGainAutoRange_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_IFGainAutoRange_Button);
            
            _IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_IFGainLowGain_Button);
            
            _IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_IFGainHighGain_Button);


            // The three gain keys share one list whose BindParameter is the IF gain state enum.
            // The ButtonData set on each key below is the enum value that key stands for, so the
            // list has a parameter and values to match against.
            OneOfNInfoList list = new OneOfNInfoList(_IFGainAutoRange_Button,
                                                    _IFGainLowGain_Button,
                                                    _IFGainHighGain_Button);

            list.BindParameter = (IEnumParameter)_dataDictionary.SafeGet("SPEC_IFGainState");
            this.OneOfNInfoListCollection.Add(list);


            _IFGainAutoRange_Button.ButtonData = AutoIfGainState.Enable;
            _IFGainLowGain_Button.ButtonData = AutoIfGainState.LowGain;
            _IFGainHighGain_Button.ButtonData = AutoIfGainState.HighGain;

            _Auto_Button.ButtonStyle = ImmediateActionStyle.LikeButton;
            _Auto_Button.KeyState = SoftKeyStates.SoftKeyIndicators;
            _Auto_Button.SetMultilineLabels(SoftpanelResources.Auto);
            _Auto_Button.Name = "m_Auto_Button";
            _Auto_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // The Auto key is tied to the separate boolean "IFGainAuto" rather than to the enum
            // list, so it is not one of the three gain choices.
            _Auto_Button.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _Auto_Button.SelectedKeyState = true;
            _Auto_Button.HelpContext = 10026;


            _IFGainAutoRange_Button.ButtonStyle = ImmediateActionStyle.Invisible;
            _IFGainAutoRange_Button.KeyState = SoftKeyStates.SoftKeyIndicators;
            _IFGainAutoRange_Button.SetMultilineLabels(SoftpanelResources.Autorange);
            _IFGainAutoRange_Button.SetMultilineSupplemental(SoftpanelResources.SlowerFollowsSignals);
            _IFGainAutoRange_Button.Name = "m_IFGainAutoRange_Button";
            _IFGainAutoRange_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainAutoRange_Button.HelpContext = 10026;

            
            _IFGainLowGain_Button.ButtonStyle = ImmediateActionStyle.Invisible;
            _IFGainLowGain_Button.KeyState = SoftKeyStates.SoftKeyIndicators;
            _IFGainLowGain_Button.SetMultilineLabels(SoftpanelResources.LowGain);
            _IFGainLowGain_Button.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            _IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            _IFGainLowGain_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainLowGain_Button.HelpContext = 10026;
        
            _IFGainHighGain_Button.ButtonStyle = (ImmediateActionStyle)3;
            _IFGainHighGain_Button.KeyState = SoftKeyStates.SoftKeyIndicators;
            _IFGainHighGain_Button.SetMultilineLabels(SoftpanelResources.HighGain);
            _IFGainHighGain_Button.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            _IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            _IFGainHighGain_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainHighGain_Button.HelpContext = 10026;
        }

        /// <summary>
        /// This is virtual and is called from the base constructor path of this class. An override
        /// in a subclass therefore runs before the subclass's own constructor body. The null checks
        /// skip any key CreateKeys did not create, and the order of the Add calls is the order the
        /// keys join the panel: Auto first, then autorange, low gain and high gain.
        /// </summary>
        protected virtual void AddKeys()
        {   
            if (_Auto_Button != null)
            {
                Add(_Auto_Button);
            }
            
            if (_IFGainAutoRange_Button != null)
            {
                Add((ISoftKeyInfo)_IFGainAutoRange_Button);
            }

            if (_IFGainLowGain_Button != null)
            {
                Add((ISoftKeyInfo)_IFGainLowGain_Button);
            }

            if (_IFGainHighGain_Button != null)
            {
                Add((ISoftKeyInfo)_IFGainHighGain_Button);
            }
        }

        /// <summary>
        /// Runs only when the autorange key is clicked while disabled. It fetches the message
        /// service from the instrument service provider and posts a fixed advisory text from the
        /// message resources; it does not change any parameter.
        /// </summary>
        void AutorangeButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            string strMsg;

            strMsg = MessageResource.Common_IFGainAutorangeWithDBus;

            msgService.PostAdvisoryMsg(strMsg);
        }
   }
}
