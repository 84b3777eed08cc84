/*
 * Builds the soft panel where the user picks the resolution bandwidth filter shape for the
 * adjacent channel power measurement, using two mutually exclusive keys, Gaussian and Flat Top.
 * The constructor creates and configures both keys, groups them into one OneOfN list, and binds
 * that list to the "Resolution Bandwidth Shape" parameter when the dictionary holds it. While
 * events are connected, the panel follows "AcpMeasurementMethod" and enables or disables both keys
 * together. The choice depends on the method and, for the filter method, on the radio standard,
 * which comes from the mode argument or the dictionary.
 */
using System;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using De = Agilent.SA.UIDataEngines;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.Data.LTE.Measurements;
using Agilent.SA.MeasCore;
using Agilent.SA.AppCommon.LTE.Measurements;

namespace Agilent.SA.Measurements.Acpr
{
    internal class FilterTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _gaussian;
        private IOneOfNSelectionSoftKeyInfo _flattop;
        /// <summary>
        /// Radio mode passed in by the creator. Unspecified means the radio standard is read from
        /// the dictionary each time the method changes.
        /// </summary>
        private readonly MeasMode m_measurementMode;

        public FilterTypePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args[0] must be a boxed MeasMode. An empty array or any other type throws here,
            // before any key exists.
            m_measurementMode = (MeasMode)args[0];
            // Must run before the list below is built, since the two key fields stay null until
            // InitializePanel creates them.
            InitializePanel();

            OneOfNInfoList channelFilter = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _gaussian, _flattop });
            IEnumParameter resolutionBandwidthShapeParam = _dataDictionary["Resolution Bandwidth Shape"] as IEnumParameter;
            // If the parameter is missing, the group is still added, but unbound.
            if (resolutionBandwidthShapeParam != null)
            {
                channelFilter.BindParameter = resolutionBandwidthShapeParam;
            }
            OneOfNInfoListCollection.Add(channelFilter);
        }

        private void InitializePanel()
        {
            #region Fields

            // CreateInstance is handed the still-unset field, and the instance it returns is the
            // one configured and added below.
            _gaussian = SoftKeyInfoFactory.CreateInstance(_gaussian);
            _flattop = SoftKeyInfoFactory.CreateInstance(_flattop);

            #endregion Fields
            #region Gaussian
            // ButtonData holds the FilterType value this key stands for within the bound group.
            _gaussian.ButtonData = FilterType.Gaussian;
            _gaussian.ButtonStyle = ImmediateActionStyle.OneOfN;
            _gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _gaussian.Enabled = true;
            _gaussian.HelpContext = 7012;
            _gaussian.KeyState = SoftKeyStates.Normal;
            _gaussian.SetMultilineLabels(SoftpanelResources.Gaussian);
            _gaussian.Name = "_gaussian";
            // Positions 0 and 1 put Gaussian first and Flat Top second on the panel.
            _gaussian.Position = 0;
            _gaussian.SetMultilineSupplemental(SoftpanelResources.NormalBraces);
            _gaussian.UserEnabled = true;
            _gaussian.Visible = true;

            #endregion Gaussian
            #region Flat Top
            _flattop.ButtonData = FilterType.Flattop;
            _flattop.ButtonStyle = ImmediateActionStyle.OneOfN;
            _flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _flattop.Enabled = true;
            _flattop.HelpContext = 7012;
            _flattop.KeyState = SoftKeyStates.Normal;
            _flattop.SetMultilineLabels(SoftpanelResources.Flattop);
            _flattop.Name = "_flattop";
            _flattop.Position = 1;
            _flattop.UserEnabled = true;
            _flattop.Visible = true;
            #endregion Flat Top
            #region SoftpanelInfo
            this.Add(_gaussian);
            this.Add(_flattop);
            Name = "FilterTypePanel";
            Title = SoftpanelResources.FilterTypeTitle;
            HelpContext = 7012;
            #endregion

        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // If the dictionary has no method parameter, no handler is attached, but the keys are
            // still set once below.
            IEnumParameter measureMethod = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;

            if (measureMethod != null)
            {
                measureMethod.AfterValueChanged += new EventHandler(OnMeasurementMethodChanged);
            }
            // Syncs the keys with the current method as soon as events connect, rather than
            // waiting for the first change. The null EventArgs is never read.
            OnMeasurementMethodChanged(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter measureMethod = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;

            if (measureMethod != null)
            {
                // A new delegate on the same instance method compares equal, so this detaches the
                // handler added in ConnectEvents.
                measureMethod.AfterValueChanged -= new EventHandler(OnMeasurementMethodChanged);
            }
        }

        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            // The key update runs in a delegate handed to SafeBeginInvoke with the parent control,
            // not directly in the event. The dictionary is read again inside the delegate, so it
            // sees the value at that time.
            ControlsHelper.SafeBeginInvoke(this.ParentControl, new MethodInvoker(() =>
            {
            // update the softpanel after the acp measurement method changed
            IEnumParameter measureMethod = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;

            if (measureMethod != null)
            {
                AclrEnum.MeasurementMethod measurementMethodEnum = (AclrEnum.MeasurementMethod)measureMethod.Value;

                switch (measurementMethodEnum)
                {
                    case AclrEnum.MeasurementMethod.Fast:
                    case AclrEnum.MeasurementMethod.Legacy:
                    // Fast, Legacy and TwelveHundred all leave the filter shape free to choose.
                    case AclrEnum.MeasurementMethod.TwelveHundred:
                        // 'fast' or 'legacy' or '1200' is selected, allow users to select RBW filter type
                        _gaussian.Enabled = true;
                        _flattop.Enabled = true;
                        break;
                    case AclrEnum.MeasurementMethod.MeasureFilter:
                        object radioStandardVal = m_measurementMode;
                        if (m_measurementMode == MeasMode.Unspecified)
                        {
                            // With no mode given, the radio standard parameter's value is used
                            // instead. For example, a standard of WCDMA would take the disabling
                            // branch below.
                            radioStandardVal = _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.RadioStandard).Value;
                        }

                        // Equals on a boxed enum is true only when both type and value match. Each
                        // test therefore checks both the MeasMode and the RadioStandard form,
                        // because the value may be either.
                        if (radioStandardVal.Equals(MeasMode.WCDMA)
                            || radioStandardVal.Equals(RadioStandard.WCDMA))
                        {
                            // filter type has to be root raised cosine, can NOT be changed
                            _gaussian.Enabled = false;
                            _flattop.Enabled = false;
                        }
                        else if (radioStandardVal.Equals(MeasMode.FDD)
                            || radioStandardVal.Equals(RadioStandard.LTE_FDD))
                        {
                            // allow users to select RBW filter type
                            _gaussian.Enabled = true;
                            _flattop.Enabled = true;
                        }
                        // Any other radio standard leaves both keys as they were before this
                        // change.
                        break;
                    case AclrEnum.MeasurementMethod.T3G:
                        // method does not need RBW filter type, disable softkey
                        _gaussian.Enabled = false;
                        _flattop.Enabled = false;
                        // Methods not listed in the switch also leave both keys unchanged.
                        break;
                }

                }
            }
			));
        }
    }
}
