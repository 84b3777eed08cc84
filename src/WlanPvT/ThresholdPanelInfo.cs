/*
 * Builds a fixed threshold softpanel of four adjustable level keys, one each for the start and
 * stop levels of the ramp up and the ramp down, followed by two blank keys. Each level key is
 * bound once to a numeric parameter from the data dictionary. All setup happens in the constructor
 * and no events are wired, so nothing here changes the bindings or labels afterwards.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WlanPvT
{
    /// <summary>
    /// Threshold softpanel info for WLAN PvT
    /// </summary>
    public class ThresholdPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// One key per ramp edge and level, created and configured only in InitializePanel.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _UpStartLevel;
        private IActiveFunctionSoftKeyInfo _UpEndLevel;
        private IActiveFunctionSoftKeyInfo _DownStartLevel;
        private IActiveFunctionSoftKeyInfo _DownEndLevel;

        #endregion

        #region Constructors

        public ThresholdPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The keys are created, configured and added to the panel before the constructor
            // returns.
            this.InitializePanel();
        }

        #endregion

        #region Methods
        private void InitializePanel()
        {
            // The fields are still null here. Each factory call supplies the key object configured
            // below.
            this._UpStartLevel = SoftKeyInfoFactory.CreateInstance(this._UpStartLevel);
            this._UpEndLevel = SoftKeyInfoFactory.CreateInstance(this._UpEndLevel);
            this._DownStartLevel = SoftKeyInfoFactory.CreateInstance(this._DownStartLevel);
            this._DownEndLevel = SoftKeyInfoFactory.CreateInstance(this._DownEndLevel);
        
            this._UpStartLevel.ButtonStyle = ActiveFunctionStyle.AdjustAfterPress;
            this._UpStartLevel.Enabled = true;
            this._UpStartLevel.HelpContext = 46035;
            this._UpStartLevel.KeyState = SoftKeyStates.None;
            this._UpStartLevel.Name = "UpStartLevel Button";
            this._UpStartLevel.LabelText1 = "Ramp Up";
            this._UpStartLevel.LabelText2 = "Start  Level";

            // All four keys get UserEnabled false and Visible true. Their labels are literal
            // two-line text rather than catalog resources, unlike the panel title.
            this._UpStartLevel.UserEnabled = false;
            this._UpStartLevel.Visible = true;
            // SafeGet looks the parameter up by its key name and the result is cast to IParameter
            // for SelectedDataParameter. If SafeGet yields null, the key gets a null binding.
            this._UpStartLevel.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("PvT_UpStartLevel");

            this._UpEndLevel.ButtonStyle = ActiveFunctionStyle.AdjustAfterPress;
            this._UpEndLevel.Enabled = true;
            this._UpEndLevel.HelpContext = 46036;
            this._UpEndLevel.KeyState = SoftKeyStates.None;
            this._UpEndLevel.Name = "UpEndLevel Button";
            this._UpEndLevel.LabelText1 = "Ramp Up";
            this._UpEndLevel.LabelText2 = "Stop  Level";

            this._UpEndLevel.UserEnabled = false;
            this._UpEndLevel.Visible = true;
            this._UpEndLevel.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("PvT_UpEndLevel");

            this._DownStartLevel.ButtonStyle = ActiveFunctionStyle.AdjustAfterPress;
            this._DownStartLevel.Enabled = true;
            this._DownStartLevel.HelpContext = 46037;
            this._DownStartLevel.KeyState = SoftKeyStates.None;
            this._DownStartLevel.Name = "DownStartLevel Button";
            this._DownStartLevel.LabelText1 = "Ramp Down";
            this._DownStartLevel.LabelText2 = "Start  Level";
            this._DownStartLevel.UserEnabled = false;
            this._DownStartLevel.Visible = true;
            this._DownStartLevel.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("PvT_DownStartLevel");

            this._DownEndLevel.ButtonStyle = ActiveFunctionStyle.AdjustAfterPress;
            this._DownEndLevel.Enabled = true;
            this._DownEndLevel.HelpContext = 46038;
            this._DownEndLevel.KeyState = SoftKeyStates.None;
            this._DownEndLevel.Name = "DownEndLevel Button";
            this._DownEndLevel.LabelText1 = "Ramp Down";
            this._DownEndLevel.LabelText2 = "Stop  Level";
            this._DownEndLevel.UserEnabled = false;
            this._DownEndLevel.Visible = true;
            this._DownEndLevel.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("PvT_DownEndLevel");

            // The Add order sets the key order: ramp-up start and stop, then ramp-down start and
            // stop, then two blank keys.
            this.Add(this._UpStartLevel);
            this.Add(this._UpEndLevel);
            this.Add(this._DownStartLevel);
            this.Add(this._DownEndLevel);
            this.AddBlankKey();
            this.AddBlankKey();

            // Panel identity is set after the keys. Title comes from the resource catalog, while
            // Name is a literal.
            this.Title = ResourceCatalog.SoftpanelResources.Threshold;
            this.Name = "Threshold";
            this.HelpContext = 46034;
        }
        #endregion
    }
}
