/*
 * Builds the ADC dither softpanel with three keys: an Auto key tied to the SPEC_AdcDitherAuto
 * boolean, and On and Off keys that form a one-of-N group bound to the SPEC_AdcDitherState
 * boolean. The constructor sets the panel's name, title and help context. It then creates the
 * keys, adds them to the panel, and only after that groups On and Off. Subclasses that override
 * CreateKeys or AddKeys therefore run before the grouping step.
 */
using System.Xml.Schema;

using Keysight.SA.Data;
using Keysight.SA.Utilities.Xml;
using Keysight.SA.InstrumentInterface.SignalPath;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using RC = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.Application.Extensions;
using Agilent.SA.Measurements.Presentation;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.Database;
using Agilent.SA.Graph.Database.View;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    #region Softpanel Adc Dither

    public class AdcDitherPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo _Auto_Button;
        private IOneOfNSelectionSoftKeyInfo _DitherON_Button; 
        private IOneOfNSelectionSoftKeyInfo _DitherOFF_Button;

        private IBooleanParameter m_adcDitherautoMan;

        public AdcDitherPanelInfo(IDataDictionary data) : base(data)
        {
            Name = "AdcDitherPanelInfo";
            Title = RC.AdcDitherTitle;
            HelpContext = 10024;

            m_adcDitherautoMan = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto");

            // The keys must exist before they are added here and before ConfigureOneOfNSelections
            // references them, so this order is required.
            CreateKeys();
            AddKeys();

            ConfigureOneOfNSelections();
        }

        protected virtual void CreateKeys()
        {
            _Auto_Button = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(_Auto_Button);
            _DitherON_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_DitherON_Button);
            _DitherOFF_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_DitherOFF_Button);

            // Auto is a momentary action key, while On and Off use the OneOfN style so they act as
            // a pair of exclusive choices.
            _Auto_Button.ButtonStyle = ImmediateActionStyle.Momentary;
            _Auto_Button.KeyState = SoftKeyStates.AlwaysEnabled;
            _Auto_Button.SetMultilineLabels(RC.Auto);
            _Auto_Button.Name = "m_Auto_Button";
            _Auto_Button.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto");
            _Auto_Button.SelectedKeyState = true; 
            _Auto_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Auto_Button.HelpContext = 10024;

            _DitherON_Button.ButtonStyle = ImmediateActionStyle.OneOfN;
            _DitherON_Button.KeyState = SoftKeyStates.AlwaysEnabled;
            _DitherON_Button.SetMultilineLabels(RC.On);
            _DitherON_Button.SetMultilineSupplemental(RC.BestLogAccy);
            _DitherON_Button.Name = "m_DitherON_Button";
            _DitherON_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _DitherON_Button.HelpContext = 10025;

            _DitherOFF_Button.ButtonStyle = ImmediateActionStyle.OneOfN;
            _DitherOFF_Button.KeyState = SoftKeyStates.AlwaysEnabled;
            _DitherOFF_Button.SetMultilineLabels(RC.Off);
            _DitherOFF_Button.SetMultilineSupplemental(RC.BestNoise);
            _DitherOFF_Button.Name = "m_DitherOFF_Button";
            _DitherOFF_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _DitherOFF_Button.HelpContext = 10025;

        }

        /// <summary>
        /// Expects CreateKeys to have set both the On and Off fields, because they are used here
        /// without null checks.
        /// </summary>
        private void ConfigureOneOfNSelections()
        {

            // The array order puts On first and Off second.
            OneOfNInfoList selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _DitherON_Button, _DitherOFF_Button });
            selections.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherState");
            OneOfNInfoListCollection.Add(selections);

            // ButtonData gives each key its boolean: On pairs with true and Off with false,
            // matching the bound SPEC_AdcDitherState parameter.
            _DitherON_Button.ButtonData = true;
            _DitherOFF_Button.ButtonData = false;
        }

        protected virtual void AddKeys()
        {
            // The null checks skip any key that an overriding CreateKeys left unset. Keys are
            // added in Auto, On, Off order.
            if (_Auto_Button != null) { Add(_Auto_Button); }
            if (_DitherON_Button != null) { Add(_DitherON_Button); }
            if (_DitherOFF_Button != null) { Add(_DitherOFF_Button); }
        }
    }
    #endregion
}
