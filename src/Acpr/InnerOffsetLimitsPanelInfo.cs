/*
 * Builds the soft panel that edits limits and settings for the inner offsets of the ACP
 * measurement. The constructor first takes the measurement from its arguments, then lays out keys
 * over three pages, overriding base-class key builders so they branch to inner-offset panels.
 * Property overrides point the base class at the inner-offset arrays in the data dictionary, each
 * with an MS and a BS variant. When the context is refreshed for BS or MS, the selected offset's
 * power-reference entry is bound to whichever power-ref key was built, and the measurement mode
 * decides which one that is. Errors during layout are only traced, so the panel can come up with
 * fewer keys.
 */
using System;
using System.Diagnostics;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
	/// <summary>
	/// Inner-offset form of the offset limits panel; the base class reads the overridden array
	/// properties below, so they decide which dictionary entries this panel edits.
	/// </summary>
	public class InnerOffsetLimitsPanelInfo : OffsetLimitsPanelInfoBase
	{
		#region variables
        /// <summary>
        /// Only one of these two keys is created, depending on SupportAutoPowerRefType when the
        /// panel is built; the other stays null, so any code that uses them must make the same
        /// check.
        /// </summary>
        private IRotarySoftKeyInfo _offsetPowerRefTypeKey;
        private IAutoOneOfNSoftKeyInfo _autoOffsetPowerRefTypeKey;
        #endregion

        #region Class constructor and initialization

		/// <summary>
		/// ExtractArgs runs before InitializePanel because SupportAutoPowerRefType and the
		/// bandwidth and limits keys read AcpMeas while the panel is built.
		/// </summary>
		public InnerOffsetLimitsPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
            ExtractArgs(args); 
            // Any exception thrown while building keys is written to the trace and swallowed, so
            // the panel keeps only the keys added before the failure.
            try
			{
				InitializePanel();
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
			}

            // In the two OFDMA ACPR modes the method key stays in the layout but is hidden.
            if (AcpMeas.MeasurementMode == MeasMode.MultiStandardOfdmacpr || AcpMeas.MeasurementMode == MeasMode.BasestationsOfdmacpr)
            {
                MethodKey.Visible = false;
            }
		}

        /// <summary>
        /// Takes the measurement from the first argument; a null or empty array, or a first element
        /// of another type, leaves AcpMeas as it was.
        /// </summary>
        private void ExtractArgs(object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return;
            }

            var meas = args[0] as AcprMeasurement;
            if (meas != null)
            {
                AcpMeas = meas;
            }
        }

		/// <summary>
		/// The order of the Add calls sets the order of keys on the panel, and each AddPageBreak
		/// starts a new page.
		/// </summary>
		private void InitializePanel()
		{
			Name = @"OffsetLimitsPanel";
            Title = SoftpanelResources.OffsetLimitsTitle;
            HelpContext = 7115;

            AddOffsetKey(7116);
            AddOffsetFrequencyKey(7117);
            AddOffsetIntegBwKey(7118);
            AddOffsetBwKey(7119);
            AddLimitBranchKey(7125);
            AddOffsetSideKey(7130);
            AddPageBreak();
            
            // Adds OffsetKey to the page that begins after the break, so the offset selector is
            // shown there as well.
            Add(OffsetKey);
            AddMethodKey(7131);

            // Both branches use help context 7133; the auto variant opens a sub-panel, while the
            // plain variant is a rotary key edited in place.
            if (SupportAutoPowerRefType)
            {
                AddAutoOffsetPowerRefTypeKey(7133);
            }
            else
            {
                AddOffsetPowerRefTypeKey(7133);
            }

            AddPageBreak();
            AddOffsetFreqDefineKey(7135);

            // Event handlers are registered last, after every key they update has been created.
            AddEventInfos();
		}

        /// <summary>
        /// After the base builds the key, the branch target is replaced so the offset panel gets
        /// the dictionary, help 7116 and the entry name "AcpSelectedInnerOffset", which makes it
        /// edit the inner-offset selection.
        /// </summary>
        protected override void AddOffsetKey(int helpContext)
        {
            base.AddOffsetKey(helpContext);
            OffsetKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo), new object[] { _dataDictionary, 7116, "AcpSelectedInnerOffset" });
            OffsetKey.LabelText1 = @"Select";
            OffsetKey.LabelText2 = @"Inner Offset";
            OffsetKey.HelpContext = helpContext;
        }

        protected override void AddOffsetBwKey(int helpContext)
        {
            OffsetBwKey = SoftKeyInfoFactory.CreateInstance(OffsetBwKey);
            // The bandwidth sub-panel gets the measurement as its only argument.
            OffsetBwKey.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetBwPanelInfo), new object[] { AcpMeas });
            OffsetBwKey.ButtonStyle = BranchStyle.Normal;
            OffsetBwKey.SetMultilineLabels(SoftpanelResources.OffsetBW);
            OffsetBwKey.HelpContext = helpContext;
            OffsetBwKey.Enabled = true;
            OffsetBwKey.KeyState = SoftKeyStates.Normal;
            OffsetBwKey.Name = @"_offsetBw";
            Add(OffsetBwKey);
        }

        protected override void AddLimitBranchKey(int helpContext)
        {
            LimitsBranchKey = SoftKeyInfoFactory.CreateInstance(LimitsBranchKey);
            // The limits sub-panel gets the measurement as its only argument, as the bandwidth key
            // does.
            LimitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetLimitKeyPanelInfo), new object[] { AcpMeas });
            LimitsBranchKey.ButtonStyle = BranchStyle.Normal;
            LimitsBranchKey.SetMultilineLabels(SoftpanelResources.Limits);
            LimitsBranchKey.HelpContext = helpContext;
            LimitsBranchKey.Enabled = true;
            LimitsBranchKey.KeyState = SoftKeyStates.Normal;
            LimitsBranchKey.Name = "_limitsBranchKey";
            Add(LimitsBranchKey);
        }

        /// <summary>
        /// Builds a one-of-N menu with six InnerOffsetFreqDefineType choices, all using the same
        /// help context.
        /// </summary>
        protected override void AddOffsetFreqDefineKey(int helpContext)
        {
            OffsetFreqDefineKey = SoftKeyInfoFactory.CreateInstance(OffsetFreqDefineKey);
            OffsetFreqDefineKey.ButtonStyle = OneOfNBranchStyle.Dynamic;
            OffsetFreqDefineKey.SetMultilineLabels(SoftpanelResources.OffsetFreqDefine);
            OffsetFreqDefineKey.HelpContext = helpContext;
            OffsetFreqDefineKey.Enabled = true;
            OffsetFreqDefineKey.KeyState = SoftKeyStates.Normal;

            var info = new OneOfNMenuInfo
            {
                HelpContext = helpContext,
                Title = SoftpanelResources.OffsetDefineTitle,
                StateObject = OffsetFreqDefine[(int)DeviceSelection.Value]
            };
            info.Add(InnerOffsetFreqDefineType.CarrierCenterToMeasBwCenter, SoftpanelResources.CarrierCenterToMeasBWCenter, null, null, helpContext);
            info.Add(InnerOffsetFreqDefineType.CarrierCenterToMeasBWEdge, SoftpanelResources.CarrierCenterToMeasBWEdge, null, null, helpContext);
            info.Add(InnerOffsetFreqDefineType.CarrierEdgeToMeasBwCenter, SoftpanelResources.CarrierEdgeToMeasBWCenter, null, null, helpContext);
            info.Add(InnerOffsetFreqDefineType.CarrierEdgeToMeasBWEdge, SoftpanelResources.CarrierEdgeToMeasBWEdge, null, null, helpContext);
            info.Add(InnerOffsetFreqDefineType.SubblockEdgeToMeasBwCenter, SoftpanelResources.SubblockEdgeToMeasBwCenter, null, null, helpContext);
            info.Add(InnerOffsetFreqDefineType.SubblockEdgeToMeasBwEdge, SoftpanelResources.SubblockEdgeToMeasBwEdge, null, null, helpContext);
            OffsetFreqDefineKey.OneOfNMenuInfo = info;
            // AutoExpandOneOfNMenu makes the key open its choice list directly instead of needing
            // a second press.
            OffsetFreqDefineKey.AutoExpandOneOfNMenu = true;
            OffsetFreqDefineKey.Name = @"_innerOffsetFreqDefine";
            Add(OffsetFreqDefineKey);
        }

        /// <summary>
        /// Rotary key offering Cumulative and Normal; it is bound to the BS or MS power-ref array
        /// entry in UpdateContextWithBS and UpdateContextWithMS, not here.
        /// </summary>
        protected virtual void AddOffsetPowerRefTypeKey(int helpContext)
        {
            _offsetPowerRefTypeKey = SoftKeyInfoFactory.CreateInstance(_offsetPowerRefTypeKey);
            _offsetPowerRefTypeKey.ButtonStyle = RotaryStyle.Normal;
            _offsetPowerRefTypeKey.AddElement(@"Cumulative", OffsetPowerRefType.Cumulative);
            _offsetPowerRefTypeKey.AddElement(@"Normal", OffsetPowerRefType.Normal);
            _offsetPowerRefTypeKey.LabelText1 = @"Power Ref Type";
            _offsetPowerRefTypeKey.HelpContext = helpContext;
            _offsetPowerRefTypeKey.Enabled = true;
            _offsetPowerRefTypeKey.KeyState = SoftKeyStates.Normal;
            _offsetPowerRefTypeKey.Name = "_offsetPowerRefType";
            Add(_offsetPowerRefTypeKey);
        }

        /// <summary>
        /// Auto variant: instead of cycling values it opens InnerOffsetAutoPowerRefTypePanelInfo
        /// with no arguments; its readback text and boolean binding are set in the UpdateContext
        /// methods.
        /// </summary>
        private void AddAutoOffsetPowerRefTypeKey(int helpContext)
        {
            _autoOffsetPowerRefTypeKey = SoftKeyInfoFactory.CreateInstance(_autoOffsetPowerRefTypeKey);
            _autoOffsetPowerRefTypeKey.LabelText1 = @"Power Ref Type";
            _autoOffsetPowerRefTypeKey.HelpContext = helpContext;
            _autoOffsetPowerRefTypeKey.Enabled = true;
            _autoOffsetPowerRefTypeKey.KeyState = SoftKeyStates.Normal;
            _autoOffsetPowerRefTypeKey.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetAutoPowerRefTypePanelInfo));
            _autoOffsetPowerRefTypeKey.Name = "_autoOffsetPowerRefType";
            Add(_autoOffsetPowerRefTypeKey);
        }

        #endregion

        #region method override
        /// <summary>
        /// The menu's state object is tied to one device index, so after the base handles the
        /// change it is pointed at the entry for the new device and the panel is redrawn to show
        /// that entry.
        /// </summary>
        protected override void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            base.OnRadioDeviceChanged(sender, e);
            OffsetFreqDefineKey.OneOfNMenuInfo.StateObject = OffsetFreqDefine[(int)DeviceSelection.Value];
            SoftPanel.Refresh();
        }
        #endregion

        #region
        /// <summary>
        /// Returns an untyped object; UpdateContextWithBS and UpdateContextWithMS cast it to
        /// IEnumParameter and stop if the cast fails.
        /// </summary>
        protected override object SelectedOffset
        {
            get
            {
                return _dataDictionary.SafeGet("AcpSelectedInnerOffset");
            }
        }

        /// <summary>
        /// This getter and the ones after it look up their dictionary entry by name on every read;
        /// nothing is cached in the panel.
        /// </summary>
        protected override IDoubleParameterArray OffsetFilterAlphaArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayMS");
            }
        }

        protected override IDoubleParameterArray OffsetFilterAlphaArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayBS");
            }
        }

        protected override IBooleanParameterArray OffsetMethodArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayMS");
            }
        }

        protected override IBooleanParameterArray OffsetMethodArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayBS");
            }
        }

        protected override IEnumParameterArray OffsetSideArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetSideArrayBS");
            }
        }

        protected override IFrequencyParameterArray OffsetIntegrationBwArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_BS");
            }
        }

        protected override IBooleanParameterArray OffsetFrequencyStateArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetFrequencyStateArrayBS");
            }
        }

        protected override IFrequencyParameterArray OffsetFrequencyArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_BS");
            }
        }

        protected override IEnumParameterArray OffsetSideArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetSideArrayMS");
            }
        }

        protected override IFrequencyParameterArray OffsetIntegrationBwArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_MS");
            }
        }

        protected override IBooleanParameterArray OffsetFrequencyStateArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetFrequencyStateArrayMS");
            }
        }

        protected override IFrequencyParameterArray OffsetFrequencyArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_MS");
            }
        }

        /// <summary>
        /// Gives InnerOffsetMethodPanelInfo as the method panel type, so the inner-offset method
        /// settings are shown rather than the base class's panel.
        /// </summary>
        protected override Type GetMethodPanelType()
        {
            return typeof(InnerOffsetMethodPanelInfo);
        }

        /// <summary>
        /// Not an override: used only in this class, by UpdateContextWithBS and AddEventInfos.
        /// </summary>
        protected IEnumParameterArray OffsetPowerRefTypeArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetPowerRefTypeArrayBS");
            }
        }

        protected IEnumParameterArray OffsetPowerRefTypeArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetPowerRefTypeArrayMS");
            }
        }

        /// <summary>
        /// A single array with no MS or BS split, indexed by device selection rather than by the
        /// selected offset.
        /// </summary>
        protected override IEnumParameterArray OffsetFreqDefine
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetFreqDefineArray"); }
        }   

        /// <summary>
        /// True only in the two OFDMA ACLR modes; these are different modes from the two OFDMA ACPR
        /// modes that hide the method key in the constructor.
        /// </summary>
        private bool SupportAutoPowerRefType
        {
            get
            {
                return AcpMeas.MeasurementMode == MeasMode.MultiStandardOfdmaaclr ||
                       AcpMeas.MeasurementMode == MeasMode.BasestationsOfdmaaclr;
            }
        }

        #endregion
        
        #region
        /// <summary>
        /// Boolean per-offset entries bound to the auto power-ref key; only read when
        /// SupportAutoPowerRefType is true.
        /// </summary>
        protected IBooleanParameterArray OffsetAutoPowerRefTypeArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayBS");
            }
        }

        protected IBooleanParameterArray OffsetAutoPowerRefTypeArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayMS");
            }
        }
        #endregion
        #region method override

        /// <summary>
        /// After the base update, the selected offset's value is used as the index into the BS
        /// arrays; for example, selected offset 2 reads OffsetPowerRefTypeArrayBS[2] and, in auto
        /// mode, OffsetAutoPowerRefTypeArrayBS[2].
        /// </summary>
        protected override void UpdateContextWithBS()
        {
            base.UpdateContextWithBS();
            var selected = SelectedOffset as IEnumParameter;
            if (selected == null)
            {
                return;
            }

            var refType = OffsetPowerRefTypeArrayBS[(int)selected.Value];
            if (SupportAutoPowerRefType)
            {
                // Only Normal shows "Normal"; every other value, Cumulative included, shows
                // "Cumulative".
                if ((OffsetPowerRefType)refType.Value == OffsetPowerRefType.Normal)
                {
                    _autoOffsetPowerRefTypeKey.SetMultilineReadback("Normal");
                }
                else
                {
                    _autoOffsetPowerRefTypeKey.SetMultilineReadback("Cumulative");
                }

                _autoOffsetPowerRefTypeKey.SelectedBooleanParameter = OffsetAutoPowerRefTypeArrayBS[(int) selected.Value];
            }
            else
            {
                // In the plain case the rotary key is bound straight to the enum entry, so it
                // shows and edits the value itself.
                _offsetPowerRefTypeKey.SelectedEnumParameter = refType;
            }
        }

        /// <summary>
        /// Same steps as UpdateContextWithBS, but reads the MS arrays.
        /// </summary>
        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();
            var selected = SelectedOffset as IEnumParameter;
            if (selected == null)
            {
                return;
            }

            var refType = OffsetPowerRefTypeArrayMS[(int)selected.Value];
            if (SupportAutoPowerRefType)
            {
                if ((OffsetPowerRefType)refType.Value == OffsetPowerRefType.Normal)
                {
                    _autoOffsetPowerRefTypeKey.SetMultilineReadback("Normal");
                }
                else
                {
                    _autoOffsetPowerRefTypeKey.SetMultilineReadback("Cumulative");
                }
                _autoOffsetPowerRefTypeKey.SelectedBooleanParameter = OffsetAutoPowerRefTypeArrayMS[(int) selected.Value];
            }
            else
            {
                _offsetPowerRefTypeKey.SelectedEnumParameter = refType;
            }
        }

        /// <summary>
        /// Adds OnParameterChanged handlers for both power-ref arrays on top of the base
        /// registrations, so a change to either array reaches this panel.
        /// </summary>
        protected override void AddEventInfos()
        {
            base.AddEventInfos();
            EventHandler eventHandler = OnParameterChanged;
            AddEventInfoForArrayParameter(OffsetPowerRefTypeArrayBS, eventHandler);
            AddEventInfoForArrayParameter(OffsetPowerRefTypeArrayMS, eventHandler);
        }
        #endregion
	}
}
