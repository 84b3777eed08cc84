/*
 * Builds the Frequency soft-key panel. The constructor names the panel, and CreateKeys builds six
 * keys bound to entries in the shared data dictionary. AddKeys then adds them in a fixed order and
 * puts a blank key in place of any that is null, so later keys keep their slots. Center frequency
 * becomes the panel's active function. The auto-tune key binds no parameter; clicking it looks up
 * an ImmediateAction in the dictionary and runs its callback directly.
 */
using System;
using System.Threading;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared.MeasurementTables;


namespace Agilent.SA.Measurements.Toi
{
    class FrequencyPanelAuto : SoftPanelInfo
    {
        #region Initializers
        
        /// <summary>
        /// Delegates with an empty argument array, which CreateKeys and AddKeys receive unchanged.
        /// </summary>
        public FrequencyPanelAuto(IDataDictionary data) : this(data, new object[0])
        {

        }
        
        public FrequencyPanelAuto(IDataDictionary data, object[] args) : base(data,args)
        {
            Name = "Frequency";
            Title = SoftpanelResources.Frequency;

            // Order matters because AddKeys reads the fields that CreateKeys fills. Both are
            // virtual and run inside this base constructor, so a subclass override runs before the
            // subclass's own constructor body.
            CreateKeys(args);            
            AddKeys(args);


            HelpContext = ((int)Ids.FrequencyPanel);
        }
        
        #endregion
   
        #region KeyCreation


        /// <summary>
        /// Each key field is filled by CreateKeys and read by AddKeys. They are protected so a
        /// subclass overriding either method can replace or reuse them.
        /// </summary>
        protected IImmediateActionSoftKeyInfo _AutoTune;
        protected IActiveFunctionSoftKeyInfo _CenterFrequencyUI;
        protected IActiveFunctionSoftKeyInfo _LowerTone;
        protected IActiveFunctionSoftKeyInfo _UpperTone;
		protected IActiveFunctionSoftKeyInfo _CenterFrequencyStep;
		protected IActiveFunctionSoftKeyInfo _FrequencyOffset;


        protected virtual void CreateKeys(object[] args)
        {
            _AutoTune = SoftKeyInfoFactory.CreateInstance(_AutoTune);
            _AutoTune.ButtonStyle = ImmediateActionStyle.Automatic;
            _AutoTune.SetMultilineLabels(SoftpanelResources.AutoTune);
            _AutoTune.HelpContext = ((int)Ids.AutoTuneKey);
            IImmediateActionSoftKeyInfo inst = _AutoTune;
            // A click runs AutoTune_Click, which invokes the callback stored under the
            // dictionary's auto-tune entry.
            inst.Click += new EventHandler(AutoTune_Click);

            _CenterFrequencyUI = SoftKeyInfoFactory.CreateInstance(_CenterFrequencyUI);
            _CenterFrequencyUI.ButtonStyle = ActiveFunctionStyle.Automatic;
            _CenterFrequencyUI.SetMultilineLabels(SoftpanelResources.CenterFreq);
            _CenterFrequencyUI.HelpContext = ((int)Ids.CenterFrequencyUIKey);
            // The 'as' cast gives null when the entry is not an INumericParameter, and the key is
            // then left without a bound value.
            _CenterFrequencyUI.SelectedDataParameter = _dataDictionary["Center Frequency UI"] as INumericParameter;
            // Center frequency is the active function as soon as the panel is built, before any
            // key is pressed.
            this.ActiveFunction = _CenterFrequencyUI;

			_LowerTone = SoftKeyInfoFactory.CreateInstance(_LowerTone);
			_LowerTone.ButtonStyle = ActiveFunctionStyle.BinaryElement;
			_LowerTone.LabelText1 = SoftpanelResources.LowerTone;
			_LowerTone.HelpContext = ((int)Ids.LowerToneKey);
			_LowerTone.SelectedDataParameter = _dataDictionary["Lower Tone"] as INumericParameter;
            // causes lower freq to sense/manual
            _LowerTone.SelectedBooleanParameter = _dataDictionary["Lower Tone Auto"] as IBooleanParameter;
			// These texts label the two states of the binary element driven by the Lower Tone Auto
			// boolean.
			_LowerTone.BinaryLeftText = "Sense";
			_LowerTone.BinaryRightText = "Manual";

            _UpperTone = SoftKeyInfoFactory.CreateInstance(_UpperTone);
            _UpperTone.ButtonStyle = ActiveFunctionStyle.BinaryElement;
            _UpperTone.LabelText1 = SoftpanelResources.UpperTone;
            _UpperTone.HelpContext = ((int)Ids.UpperToneKey);
            _UpperTone.SelectedDataParameter = _dataDictionary["Upper Tone"] as INumericParameter;

            // causes Upper freq to sense/manual
            _UpperTone.SelectedBooleanParameter = _dataDictionary["Upper Tone Auto"] as IBooleanParameter;
            _UpperTone.BinaryLeftText = "Sense";
            _UpperTone.BinaryRightText = "Manual";

            _CenterFrequencyStep = SoftKeyInfoFactory.CreateInstance(_CenterFrequencyStep);
            _CenterFrequencyStep.LabelText1 = SoftpanelResources.CFStep;
            _CenterFrequencyStep.HelpContext = ((int)Ids.CenterFrequencyStepKey);
            _CenterFrequencyStep.SelectedDataParameter = _dataDictionary["Center Frequency Step"] as INumericParameter;
            // Here the Auto/Man texts come from resource strings, unlike the literal Sense/Manual
            // texts on the tone keys.
            _CenterFrequencyStep.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _CenterFrequencyStep.BinaryLeftText = SoftpanelResources.Auto;
            _CenterFrequencyStep.BinaryRightText = SoftpanelResources.Man;
            _CenterFrequencyStep.ButtonStyle = ActiveFunctionStyle.BinaryElement;

			// The offset key sets no ButtonStyle, so it keeps whatever style the created instance
			// starts with.
			_FrequencyOffset = SoftKeyInfoFactory.CreateInstance(_FrequencyOffset);
			_FrequencyOffset.SetMultilineLabels(SoftpanelResources.FreqOffset);
			_FrequencyOffset.HelpContext = ((int)Ids.FrequencyOffsetKey);
			_FrequencyOffset.SelectedDataParameter = _dataDictionary["Frequency Offset"] as INumericParameter;
            		
		}
        
        /// <summary>
        /// Adds keys in the order auto tune, center, lower tone, upper tone, CF step, offset. A
        /// null key is replaced by a blank, so each slot is still filled. For example, if an
        /// override leaves _LowerTone null, the upper tone still lands in the fourth slot.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {


            if (null != _AutoTune)
            {
                this.Add(_AutoTune);
            }
            else
            {
                AddBlankKey();
            }

            if (null != _CenterFrequencyUI)
            {
                this.Add(_CenterFrequencyUI);
            }
            else
            {
                AddBlankKey();
            }


 
            if (null != _LowerTone)
            {
                this.Add(_LowerTone);
            }
            else
            {
                AddBlankKey();
            }

            if (null != _UpperTone)
            {
                this.Add(_UpperTone);
            }
            else
            {
                AddBlankKey();
            }


            if (null != _CenterFrequencyStep)
            {
                this.Add(_CenterFrequencyStep);
            }
            else
            {
                AddBlankKey();
            }

			if (null != _FrequencyOffset)
			{
				this.Add(_FrequencyOffset);
			}
			else
			{
				AddBlankKey();
			}

            
           
            
        }

        #endregion
        #region EventHandlers
        //AutoTune Softkey hanlder
        void AutoTune_Click(object sender, EventArgs e)
        {
            // The ImmediateAction's delegate is cast to ThreadStart and invoked at once, so the
            // action runs synchronously inside the click handler.
            ImmediateAction imAction = _dataDictionary["m_autoTune"] as ImmediateAction;
            ((ThreadStart)(imAction.CallbackDelegate))();
            
        }
        #endregion
    }
}
