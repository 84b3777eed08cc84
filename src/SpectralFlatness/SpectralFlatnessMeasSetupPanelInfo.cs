/*
 * Builds the Meas Setup soft panel, which holds averaging, search-length and preset keys plus
 * branch keys that open the Limits and Advanced panels. The constructor runs two create, help-ID
 * and add passes in a row. The first pass covers the keys that edit or act directly, and the
 * second covers the branch keys. Every key reads its parameter or sub-panel from the data
 * dictionary and args given to the constructor. Slots 0 to 5 are shared between the two groups, so
 * the Position values, not the add order, set the final layout.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.FPGALoader;
using Agilent.SA.Common.UI;
using Agilent.SA.Common.Resources;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    internal class SpectralFlatnessMeasSetupPanelInfo : SoftPanelInfo
    {
        // Softkeys
        protected IActiveFunctionSoftKeyInfo _AvgNumber;
        /// <summary>
        /// Rotary key that cycles through the averaging mode enum values.
        /// </summary>
        protected IRotarySoftKeyInfo _AvgMode;
        protected IActiveFunctionSoftKeyInfo _SearchLength;
        protected IGreenSoftKeyInfo _MeasPreset;

        /// <summary>
        /// Branch keys that open the Advanced and Limits sub-panels.
        /// </summary>
        protected IBranchSoftKeyInfo _Advanced;
        protected IBranchSoftKeyInfo _FormatLimits;

        /// <summary>
        /// Holds the same dictionary that the constructor receives.
        /// </summary>
        protected IDataDictionary m_data;

        public SpectralFlatnessMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;

            this.Name = "MeasSetup";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasSetup);
            this.HelpContext = 45721;

            // Each pass must create its keys before setting their help IDs, because the help ID
            // methods dereference the fields without null checks.
            CreateKeys(args);
            InitializeHelpID();
            AddKeys(args);

            CreateKeys2(args);
            InitializeHelpID2();
            AddKeys2(args);
        }

        /// <summary>
        /// Creates the keys for slots 0, 1, 2 and 5. Slots 3 and 4 are left for the branch keys
        /// made in CreateKeys2.
        /// </summary>
        protected void CreateKeys(object[] args)
        {

            // Average Number 
            _AvgNumber = SoftKeyInfoFactory.CreateInstance(_AvgNumber);
            _AvgNumber.LabelText1  = "Avg Number";
            _AvgNumber.Position = 0;
            // One key drives two parameters: the numeric average count and the on/off average
            // state. The NumBinary style shows both, with On and Off as the binary labels.
            _AvgNumber.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
            _AvgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _AvgNumber.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
            _AvgNumber.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
            _AvgNumber.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumBinary;


            // Average Mode  
            _AvgMode = SoftKeyInfoFactory.CreateInstance(_AvgMode);
            _AvgMode.LabelText1  = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgMode);
            _AvgMode.Position = 1;
            _AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            _AvgMode.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            // Each element pairs a localized label with an ExpRepeat value, so choosing "Exp" or
            // "Repeat" sets the Average Mode enum parameter to Expon or Repet.
            _AvgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Exp), Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Expon);
            _AvgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Repeat), Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Repet);

 
            // Search Length
            _SearchLength = SoftKeyInfoFactory.CreateInstance(_SearchLength);
            _SearchLength.ButtonStyle = ActiveFunctionStyle.Standard;
            _SearchLength.Position = 2;
            _SearchLength.Enabled = true;
            _SearchLength.LabelText1 = "Search Length";
            _SearchLength.Name = " _SearchLength";
            // The search length is a time/frequency parameter fetched under the
            // NameStrings.TimeSearchLength key.
            _SearchLength.SelectedDataParameter = _dataDictionary.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength);

                // Meas Preset key is added at last position in Meas Setup Panel
            _MeasPreset = SoftKeyInfoFactory.CreateInstance(_MeasPreset);
            _MeasPreset.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasPreset);
            _MeasPreset.Position = 5;
            // The preset key has no bound parameter. Its only effect comes from the click handler.
            _MeasPreset.Click += OnMeasPresetButtonClicked;
        }


        protected void InitializeHelpID()
        {
            _AvgNumber.HelpContext        = 45722;
            _AvgMode.HelpContext          = 45723;
            _SearchLength.HelpContext     = 45724;
            _MeasPreset.HelpContext       = 45725;
        }
        protected void AddKeys(object[] args)
        {
            if (_AvgNumber != null) Add(_AvgNumber);
            if (_AvgMode != null) Add(_AvgMode);
            if (_SearchLength != null) Add(_SearchLength);
            if (_MeasPreset != null) Add(_MeasPreset);
        }

        /// <summary>
        /// handler for Meas Preset button
        /// </summary>
        protected void OnMeasPresetButtonClicked(object sender, EventArgs e)
        {
            // When AppHelpProvider.State is true the click does nothing. Otherwise it looks up the
            // state manager and presets the measurement mode. If no IStateManager service is
            // registered, the preset is silently skipped.
            if (!AppHelpProvider.State)
            {
                IStateManager selService = InstrumentServiceProvider.GetService<IStateManager>();
                if (selService != null)
                    selService.Preset(PresetType.MeasurementMode);
            }
        }


        /// <summary>
        /// The args passed to the constructor are forwarded to each SoftPanelActivationInfo, so the
        /// sub-panels are built with the same arguments as this panel.
        /// </summary>
        protected void CreateKeys2(object[] args)
        {
            // Advanced
            _Advanced = SoftKeyInfoFactory.CreateInstance(_Advanced);
            _Advanced.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Advanced);
            _Advanced.Position = 4;
            _Advanced.ButtonStyle =  Agilent.SA.AppCommon.BranchStyle.BranchText;
            _Advanced.BranchContext = new SoftPanelActivationInfo(typeof(SpectralFlatnessAdvancedPanelInfo), args);

            // Format Limits
            _FormatLimits = SoftKeyInfoFactory.CreateInstance(_FormatLimits);
            _FormatLimits.LabelText1 = "Limits";
            _FormatLimits.Position = 3;
            _FormatLimits.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchText;
            _FormatLimits.BranchContext = new SoftPanelActivationInfo(typeof(SpectralFlatnessLimitsPanelInfo), args);
        }



        protected void InitializeHelpID2()
        {
            _Advanced.HelpContext = 45725;
            _FormatLimits.HelpContext = 45733;
        }
        /// <summary>
        /// Adding these after the first group does not affect placement, because they take slots 3
        /// and 4 by Position.
        /// </summary>
        protected void AddKeys2(object[] args)
        {
            if (_Advanced != null) Add(_Advanced);
            if (_FormatLimits != null) Add(_FormatLimits);
        }
    }
 }
