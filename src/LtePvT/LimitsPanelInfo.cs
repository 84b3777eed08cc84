/*
 * Builds the Limits soft panel for the PvT measurement. The constructor stores the measurement
 * from args[0] and then calls InitializePanel. InitializePanel creates four value-entry keys
 * through the factory, sets up each one and binds it by key name to a numeric parameter in the
 * data dictionary. It then adds the keys to the panel in a fixed order, followed by two blank
 * keys. An extra transient-period key is added only when the measurement is an
 * LteAdvPvTMeasurement.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements.LtePvT
{
    public class LimitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Kept only so InitializePanel can test the measurement's concrete type; the panel reads
        /// it nowhere else.
        /// </summary>
        MeasurementBase _theMeas;
        #region members
        IActiveFunctionSoftKeyInfo _MaxRampUpTime;
        IActiveFunctionSoftKeyInfo _MaxRampDownTime;
        IActiveFunctionSoftKeyInfo _BTSOffPower;
        IActiveFunctionSoftKeyInfo _UEOffPower;
        #endregion

        public LimitsPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args must be non-null with at least one element. A non-null args[0] that is not a
            // MeasurementBase throws InvalidCastException. A null args[0] casts to null, so the
            // transient-period key is simply skipped.
            _theMeas = (MeasurementBase)args[0];
            // Must run after _theMeas is set, because InitializePanel reads it.
            InitializePanel();
        }

        void InitializePanel()
        {
            // Each field is still null here and the factory returns a new instance for it. All
            // four must be created before the property setup below, or the first setter would
            // throw NullReferenceException.
            _MaxRampDownTime = SoftKeyInfoFactory.CreateInstance(_MaxRampDownTime);
            _MaxRampUpTime = SoftKeyInfoFactory.CreateInstance(_MaxRampUpTime);
            _BTSOffPower = SoftKeyInfoFactory.CreateInstance(_BTSOffPower);
            _UEOffPower = SoftKeyInfoFactory.CreateInstance(_UEOffPower);
            // 
            //  RampDownTime
            // 
            this._MaxRampDownTime.ButtonStyle = ActiveFunctionStyle.ValueFunctionField;
            this._MaxRampDownTime.Enabled = true;
            this._MaxRampDownTime.HelpContext = 40676;
            this._MaxRampDownTime.KeyState = SoftKeyStates.Normal;
            this._MaxRampDownTime.Name = "_MaxRampDownTime";
            this._MaxRampDownTime.SetMultilineLabels(LteAdvResources.MaxRampDownTime);
            this._MaxRampDownTime.UserEnabled = false;
            this._MaxRampDownTime.Visible = true;
            // Binding SelectedDataParameter makes this key show and edit the "PvT_MaxRampDownTime"
            // numeric parameter. The three keys below bind to their own names in the same way.
            this._MaxRampDownTime.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PvT_MaxRampDownTime");
            // 
            //  RampUpTime
            // 
            this._MaxRampUpTime.ButtonStyle = ActiveFunctionStyle.ValueFunctionField;
            this._MaxRampUpTime.Enabled = true;
            this._MaxRampUpTime.HelpContext = 40675;
            this._MaxRampUpTime.KeyState = SoftKeyStates.Normal;
            this._MaxRampUpTime.Name = "_MaxRampUpTime";
            this._MaxRampUpTime.SetMultilineLabels(LteAdvResources.MaxRampUpTime);
            this._MaxRampUpTime.UserEnabled = false;
            this._MaxRampUpTime.Visible = true;
            this._MaxRampUpTime.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PvT_MaxRampUpTime");

            // The transient-period key exists only for the LteAdv variant. It is kept in a local,
            // so no other code in this class refers to it after setup.
            LteAdvPvTMeasurement meas = _theMeas as LteAdvPvTMeasurement;
            if (meas != null)
            {
                IActiveFunctionSoftKeyInfo _BtsTransient = AddActiveFunctionKey(ActiveFunctionStyle.ValueFunctionField, LteAdvResources.BTSTransPeriod);
                _BtsTransient.HelpContext = 40734;
                _BtsTransient.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PvT_BTSTransientPeriod");
                // Position 2 sets the slot this key takes, independent of the Add order used
                // below.
                _BtsTransient.Position = 2;
            }

            // 
            //  _BTSOffPower
            // 
            this._BTSOffPower.ButtonStyle = ActiveFunctionStyle.ValueFunctionField;
            this._BTSOffPower.Enabled = true;
            this._BTSOffPower.HelpContext = 40704;
            this._BTSOffPower.KeyState = SoftKeyStates.Normal;
            this._BTSOffPower.Name = "_BTSOffPower";
            this._BTSOffPower.SetMultilineLabels(LteAdvResources.BTSOffPower);
            this._BTSOffPower.UserEnabled = false;
            this._BTSOffPower.Visible = true;
            this._BTSOffPower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PvT_BTSOffPower");
            // 
            //  UEOffPower
            // 
            this._UEOffPower.ButtonStyle = ActiveFunctionStyle.ValueFunctionField;
            this._UEOffPower.Enabled = true;
            this._UEOffPower.HelpContext = 40705;
            this._UEOffPower.KeyState = SoftKeyStates.Normal;
            this._UEOffPower.Name = "_UEOffPower";
            this._UEOffPower.SetMultilineLabels(LteAdvResources.UEOffPower);
            this._UEOffPower.UserEnabled = false;
            this._UEOffPower.Visible = true;
            this._UEOffPower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PvT_UEOffPower");

            // The Add calls set the order of the keys: ramp-down first, then ramp-up, then the two
            // off-power keys, then two blank keys.
            Add(_MaxRampDownTime);
            Add(_MaxRampUpTime);
            Add(_BTSOffPower);
            Add(_UEOffPower);
            AddBlankKey();
            AddBlankKey();

            // The panel's title comes from the shared soft-panel resources, while its Name and
            // HelpContext are fixed values.
            this.Title = SoftpanelResources.Limits;
            this.Name = "Limits";
            this.HelpContext = 40706;
        }
    }
}
