using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements.Acpr {
    /// <summary>
    /// Inner Offset Auto Power Ref Type panel infomation class
    /// </summary>
    internal class InnerOffsetAutoPowerRefTypePanelInfo : SoftPanelInfo {
        /// <summary>
        /// Auto is a plain soft key, not part of the one-of-N set, so its latched state is set by
        /// hand in OnActiveContext.
        /// </summary>
        private IAutoSoftKeyInfo _auto;
        private IOneOfNSelectionSoftKeyInfo _cumulative;
        private IOneOfNSelectionSoftKeyInfo _normal;
        private OneOfNInfoList _powerRefTypeSet;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public InnerOffsetAutoPowerRefTypePanelInfo(IDataDictionary data)
            : base(data) {
            // The factory takes the still-null field only to pick the soft key type; each key must
            // exist before any property is set on it.
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _cumulative = SoftKeyInfoFactory.CreateInstance(_cumulative);
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);

            _auto.LabelText1 = SoftpanelResources.Auto;
            // The key's own ToString text is used as its name so sequence recording can identify
            // it.
            _auto.Name = _auto.ToString(); //for seq recording
            _auto.BranchContext = ReturnToPrevious;
            _auto.HelpContext = 7133;
            _auto.Click = AutoClick;
            Add(_auto);

            _normal.LabelText1 = SoftpanelResources.Normal;
            _normal.Name = _normal.ToString(); //for seq recording
            // ButtonData must match the values of the bound per-offset enum parameter, or the
            // one-of-N set will not latch either key.
            _normal.ButtonData = OffsetPowerRefType.Normal;
            _normal.BranchContext = ReturnToPrevious;
            _normal.HelpContext = 7133;
            Add(_normal);

            _cumulative.LabelText1 = LteAdvResources.Cumulative;
            _cumulative.Name = _cumulative.ToString(); //for seq recording
            _cumulative.ButtonData = OffsetPowerRefType.Cumulative;
            _cumulative.BranchContext = ReturnToPrevious;
            _cumulative.HelpContext = 7133;
            Add(_cumulative);

            // Title reads "Power Reference Type", built from two resources joined by a space.
            Title = SoftpanelResources.PowerRefTitle + " " + SoftpanelResources.Type; // Power Reference Type
            HelpContext = 7133;

            // Bind one-of-N soft keys to the  parameter.
            // This insures the correct state is displayed for Power Ref Type normal or cumulative
            OneOfNInfoList buttonSet_InactivePort = new OneOfNInfoList(new IOneOfNSelectionSoftKeyInfo[] { _normal, _cumulative });
            // The binding picks the array element for the device and offset selected at
            // construction time; OnActiveContext rebinds it to follow a later change of offset or
            // device.
            buttonSet_InactivePort.BindParameter = (IParameter)GetParameter(false);
            this.OneOfNInfoListCollection.Add(buttonSet_InactivePort);
            _powerRefTypeSet = buttonSet_InactivePort;
            ActiveContext = OnActiveContext;
        }

#region parameters

        /// <summary>
        /// Selected Offset
        /// </summary>
        private IEnumParameter SelectedOffset {
            get { return _dataDictionary.SafeGet<IEnumParameter>("AcpSelectedInnerOffset"); }
        }

        /// <summary>
        /// Selected Device
        /// </summary>
        private IEnumParameter<RadioDevice> SelectedDevice {
            get { return _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"); }
        }

        /// <summary>
        /// Array of Booleans indicating if Auto ref type for current Offset BS
        /// </summary>
        private IBooleanParameterArray AutoPowerRefTypeArrayBS {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayBS"); }
        }

        /// <summary>
        /// Array of Booleans indicating if Auto ref type for current Offset MS
        /// </summary>
        private IBooleanParameterArray AutoPowerRefTypeArrayMS {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayMS"); }
        }

        /// <summary>
        /// Array of Power Ref Type for current Offset BS
        /// </summary>
        private IEnumParameterArray PowerRefTypeArrayBS {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetPowerRefTypeArrayBS"); }
        }

        /// <summary>
        /// Array of Power Ref Type for current Offset MS
        /// </summary>
        private IEnumParameterArray PowerRefTypeArrayMS {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetPowerRefTypeArrayMS"); }
        }

        /// <summary>
        /// Gets the current State parameter according to device and offset
        /// </summary>
        /// <param name="autoParam"></param>
        /// <returns></returns>
        private object GetParameter(bool autoParam) {
            // The selected offset enum value is used directly as the array index; both the auto
            // and type arrays must hold an element for every offset value.
            int offset = (int)SelectedOffset.Value;
            object param = null;
            // Any device other than MS, including BS, reads the BS arrays.
            switch (SelectedDevice.Value) {
                case RadioDevice.MS:
                    if (autoParam == true) param = AutoPowerRefTypeArrayMS[offset];
                    else param = PowerRefTypeArrayMS[offset];
                    break;
                case RadioDevice.BS:
                default:
                    if (autoParam == true) param = AutoPowerRefTypeArrayBS[offset];
                    else param = PowerRefTypeArrayBS[offset];
                    break;
            }
            return param;
        }
#endregion

        /// <summary>
        /// Auto Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoClick(object sender, EventArgs e) {
            // Choosing Auto only sets the auto flag; the stored Normal or Cumulative type is left
            // as it was.
            IBooleanParameter param = (IBooleanParameter)GetParameter(true);
            param.Value = true;
            (ParentControl as Agilent.SA.AppCommon.SoftPanelContainer).Previous();
        }

        /// <summary>
        /// Sets the Auto soft key state based on the auto param.
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void OnActiveContext(object sender, EventArgs e) {
            // Runs each time the panel becomes active, so the Auto key shows the auto flag for the
            // offset and device selected at that moment.
            _powerRefTypeSet.BindParameter = (IParameter)GetParameter(false);
            IBooleanParameter param = (IBooleanParameter)GetParameter(true);
            if (param.Value == true) _auto.KeyState = SoftKeyStates.Latched | SoftKeyStates.Enabled;
            else _auto.KeyState = SoftKeyStates.Normal;
        }
    }
}
