/*
 * Builds the Limits soft panel, which has four amplitude-style keys for the upper and lower limits
 * of two sections. Each key edits a relative amplitude parameter fetched from the data dictionary
 * by name. The constructor creates the keys first, then gives each a help ID, then adds them to
 * the panel. The help ID steps dereference the keys, so they must follow key creation.
 */
using Agilent.SA.Application;
using Agilent.SA.Common.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;



namespace Agilent.SA.Measurements.SpectralFlatness
{
    internal class SpectralFlatnessLimitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One key per limit: A fields edit section 1 limits and B fields edit section 2 limits.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _UpperLimitA;
        protected IActiveFunctionSoftKeyInfo _LowerLimitA;
        protected IActiveFunctionSoftKeyInfo _UpperLimitB;
        protected IActiveFunctionSoftKeyInfo _LowerLimitB;

        /// <summary>
        /// The panel-level help context 45733 is the same value the Limits branch key in the Meas
        /// Setup panel uses.
        /// </summary>
        public SpectralFlatnessLimitsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "Limits";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Limits);
            HelpContext = 45733;

            // Order matters: InitializeHelpID sets properties on the key fields and would throw if
            // called before CreateKeys assigns them.
            CreateKeys();
            InitializeHelpID();
            AddKeys();
        }

        
        /// <summary>
        /// Keys are laid out by Position rather than creation order: upper and lower limit for
        /// section 1 take slots 0 and 1, and section 2 takes slots 2 and 3.
        /// </summary>
        protected void CreateKeys()
        {
            // Upper Limit A 
            _UpperLimitA = SoftKeyInfoFactory.CreateInstance(_UpperLimitA);
            _UpperLimitA.LabelText1 = "Upper Limit";
            _UpperLimitA.LabelText2 = "Section 1";
            _UpperLimitA.Position = 0;
            _UpperLimitA.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Amplitude;
            _UpperLimitA.Enabled = true;
            _UpperLimitA.Name = "UpperLimitA";
            // SafeGet looks the parameter up by its NameStrings key, so the key edits whatever
            // value is stored under that name in the shared dictionary.
            _UpperLimitA.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitA);
                // Upper Limit B
            _UpperLimitB = SoftKeyInfoFactory.CreateInstance(_UpperLimitB);
            _UpperLimitB.LabelText1 = "Upper Limit";
            _UpperLimitB.LabelText2 = "Section 2";
            _UpperLimitB.Position = 2;
            _UpperLimitB.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Amplitude;
            _UpperLimitB.Enabled = true;
            _UpperLimitB.Name = "UpperLimitB";
            _UpperLimitB.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitB);
                // Lower Limit A 
            _LowerLimitA = SoftKeyInfoFactory.CreateInstance(_LowerLimitA);
            _LowerLimitA.LabelText1 = "Lower Limit";
            _LowerLimitA.LabelText2 = "Section 1";
            _LowerLimitA.Position = 1;
            _LowerLimitA.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Amplitude;
            _LowerLimitA.Enabled = true;
            _LowerLimitA.Name = "LowerLimitA";
            _LowerLimitA.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitA);
                // Lower Limit B
            _LowerLimitB = SoftKeyInfoFactory.CreateInstance(_LowerLimitB);
            _LowerLimitB.LabelText1 = "Lower Limit";
            _LowerLimitB.LabelText2 = "Section 2";
            _LowerLimitB.Position = 3;
            _LowerLimitB.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Amplitude;
            _LowerLimitB.Enabled = true;
            _LowerLimitB.Name = "LowerLimitB";
            _LowerLimitB.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitB);
        }



 
        /// <summary>
        /// Gives each limit key its own help context, numbered consecutively after the panel's
        /// 45733.
        /// </summary>
        protected void InitializeHelpID()
        {
            _UpperLimitA.HelpContext = 45734;
            _LowerLimitA.HelpContext = 45735;
            _UpperLimitB.HelpContext = 45736;
            _LowerLimitB.HelpContext = 45737;
        }

        /// <summary>
        /// Keys are added in the order upper A, upper B, lower A, lower B, while their on-screen
        /// slots come from the Position values set in CreateKeys.
        /// </summary>
        protected void AddKeys()
        {
            if (_UpperLimitA != null) Add(_UpperLimitA);
            if (_UpperLimitB != null) Add(_UpperLimitB);
            if (_LowerLimitA != null) Add(_LowerLimitA);
            if (_LowerLimitB != null) Add(_LowerLimitB);
        }

        /// <summary>
        /// Adds no handlers of its own and only defers to the base class.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }


    }
}
