using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using ControlsHelper = Agilent.SA.Utils.ControlsHelper;
using DicUtil = Agilent.SA.Utils.DicUtil;
using Enum=System.Enum;
using IoUtils = Agilent.SA.Utils.IoUtils;

namespace Agilent.SA.Measurements
{
    public class BbiqRangePanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo _rangeAutoButton;
        private IBranchSoftKeyInfo _iRangeButton;
        private IBranchSoftKeyInfo _qRangeButton;
        private IOnOffParameter _rangeAutoData;
        private IOnOffParameter _rangeAutoShadowData;
        private IBooleanParameter _rangeAutoSupportedData;
        private IEnumParameter _iRangeData;
        private IEnumParameter _qRangeData;
        private IOnOffParameter _qSameAsIData;
        private string _qSameAsIText;

        public BbiqRangePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Data fields must be bound first, because InitializeComponent reads the
            // auto-supported value and the shadow default to set the keys' initial gray state.
            InitializeDataFields();
            InitializeComponent();
        }

        private void InitializeDataFields()
        {
            if (_dataDictionary != null)
            {
                // With no dictionary every field stays null; the event and update code checks each
                // one before use.
                _rangeAutoData = DicUtil.SafeBind(_dataDictionary, "BBIQ Range Auto", typeof(IOnOffParameter)) as IOnOffParameter;
                _rangeAutoShadowData = DicUtil.SafeBind(_dataDictionary, "BBIQ Range Auto Shadow", typeof(IOnOffParameter)) as IOnOffParameter;
                _rangeAutoSupportedData = DicUtil.SafeBind(_dataDictionary, "BBIQ Range Auto Supported", typeof(IBooleanParameter)) as IBooleanParameter;
                _iRangeData = DicUtil.SafeBind(_dataDictionary, "BBIQ I Range", typeof(IEnumParameter)) as IEnumParameter;
                _qRangeData = DicUtil.SafeBind(_dataDictionary, "BBIQ Q Range", typeof(IEnumParameter)) as IEnumParameter;
                _qSameAsIData = DicUtil.SafeBind(_dataDictionary, "BBIQ Range QSameAsI", typeof(IOnOffParameter)) as IOnOffParameter;
            }
        }


        private void InitializeComponent()
        {
            ResourceManager res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.AmplitudeYScalePanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            _qSameAsIText = res.GetString("BbiqRange.QSameAsI.Readback");

            #region _rangeAutoButton
            _rangeAutoButton = SoftKeyInfoFactory.CreateInstance(_rangeAutoButton) as IRotarySoftKeyInfo;
            _rangeAutoButton.SetPropertiesFromResource("BbiqRange.RangeAuto.", res);
            _rangeAutoButton.ButtonStyle = RotaryStyle.Detent;
            _rangeAutoButton.Enabled = (_rangeAutoSupportedData != null) && _rangeAutoSupportedData.Value;
            _rangeAutoButton.HelpContext = 29881; // <HelpID>29881</HelpID>
            _rangeAutoButton.KeyState = SoftKeyStates.None;
            _rangeAutoButton.Name = "_rangeAutoButton";
            _rangeAutoButton.Position = 0;
            _rangeAutoButton.UserEnabled = false;
            _rangeAutoButton.Visible = true;

            _rangeAutoButton.AddElement("Auto", OnOffValue.On);
            _rangeAutoButton.AddElement("Man", OnOffValue.Off);

		    // To allow the operator to control the offset value, one of the ranges need to be enabled, even
		    // if the auto range is disabled (e.g. by MultiAnalyzer).
		    bool isIqRangeControlSupported = _rangeAutoButton.Enabled || (_rangeAutoShadowData == null) || (OnOffValue)_rangeAutoShadowData.DefaultValue != OnOffValue.On;
            #endregion _rangeAutoButton

            #region _iRangeButton
            _iRangeButton = SoftKeyInfoFactory.CreateInstance(_iRangeButton) as IBranchSoftKeyInfo;
            _iRangeButton.SetPropertiesFromResource("BbiqRange.IRange.", res);
            _iRangeButton.ButtonStyle = BranchStyle.CascadedBranch;
            _iRangeButton.HelpContext = 29883; // <HelpID>29883</HelpID>
		_iRangeButton.Enabled = isIqRangeControlSupported;
            _iRangeButton.KeyState = SoftKeyStates.None;
            _iRangeButton.Name = "_iRangeButton";
            _iRangeButton.UserEnabled = false;
            _iRangeButton.Visible = true;

		    _iRangeButton.BranchContext = new SoftPanelActivationInfo(typeof(BbiqIRangePanelInfo));
            _iRangeButton.Position = 1;
            #endregion

            #region _qRangeButton
            _qRangeButton = SoftKeyInfoFactory.CreateInstance(_qRangeButton) as IBranchSoftKeyInfo;
            _qRangeButton.SetPropertiesFromResource("BbiqRange.QRange.", res);
            _qRangeButton.ButtonStyle = BranchStyle.CascadedBranch;
            _qRangeButton.HelpContext = 29884; // <HelpID>29884</HelpID>
		_qRangeButton.Enabled = isIqRangeControlSupported;
            _qRangeButton.KeyState = SoftKeyStates.None;
            _qRangeButton.Name = "_qRangeButton";
            _qRangeButton.UserEnabled = false;
            _qRangeButton.Visible = true;

		    _qRangeButton.BranchContext = new SoftPanelActivationInfo(typeof(BbiqQRangePanelInfo));
            _qRangeButton.Position = 2;
            #endregion

            Add(_rangeAutoButton);
            Add(_iRangeButton);
            Add(_qRangeButton);

            Name = GetType().Name;
            Title = res.GetString("BbiqRange.Title"); // <PanelTitle>Range</PanelTitle>
            HelpContext = 29880; // <HelpID>29880</HelpID>
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_iRangeData != null)
            {
                _iRangeData.AfterValueChanged += OnIRange_ValueChanged;
            }
            if (_qRangeData != null)
            {
                _qRangeData.AfterValueChanged += OnQRange_ValueChanged;
            }
            if (_qSameAsIData != null)
            {
                _qSameAsIData.AfterValueChanged += OnQSameAsI_ValueChanged;
            }
            
            // Create the softkey
            _rangeAutoButton.SelectedEnumParameter = _rangeAutoData; 
            // Bind the parameter before creating the softkey so that the new key starts on the
            // bound Auto/Man value.
            if(_rangeAutoButton.SoftKey == null)
            {
                _rangeAutoButton.CreateSoftKey();
            }
            if (_rangeAutoButton.SoftKey != null)
            {
                _rangeAutoButton.SoftKey.EnabledChanged += OnRangeAuto_EnabledChanged;

                // Some enum items may have been grayed before events were connected.  Now force an update.
                OnRangeAuto_EnabledChanged(this, EventArgs.Empty);
            }
            // Fill the range readbacks now, because no value-change event fires on connect.
            UpdateBbiqIRangeKey();
            UpdateBbiqQRangeKey();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_iRangeData != null)
            {
                _iRangeData.AfterValueChanged -= OnIRange_ValueChanged;
            }
            if (_qRangeData != null)
            {
                _qRangeData.AfterValueChanged -= OnQRange_ValueChanged;
            }
            if (_qSameAsIData != null)
            {
                _qSameAsIData.AfterValueChanged -= OnQSameAsI_ValueChanged;
            }
            if (_rangeAutoButton.SoftKey != null)
            {
                _rangeAutoButton.SoftKey.EnabledChanged -= OnRangeAuto_EnabledChanged;
            }
            // Unhooked after the handler so the rotary key no longer tracks the parameter while
            // the panel is inactive.
            _rangeAutoButton.SelectedEnumParameter = null;
           }


        private void OnIRange_ValueChanged(object sender, EventArgs e)
        {
            // Invoke before doing any work
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                // The Q readback is refreshed too, so it stays current when Q follows I.
                UpdateBbiqIRangeKey();
                UpdateBbiqQRangeKey();
            }); 
        }

        private void OnQRange_ValueChanged(object sender, EventArgs e)
        {
            // Invoke before doing any work
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdateBbiqQRangeKey();
            });
        }

        private void OnQSameAsI_ValueChanged(object sender, EventArgs e)
        {
            // Invoke before doing any work
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdateBbiqQRangeKey();
            });
        }


        /// <summary>
        /// The underlying rotary button may be changing its gray state during this program's scope.  Thus, the rotary manual
        /// and separate iq range buttons need to track it.
        /// </summary>
        private void OnRangeAuto_EnabledChanged(object sender, EventArgs e)
        {
		    // Range Auto button plays two roles.  First, it is the rotary button where more information is conveyed by its
		    // gray condition, which must track the instrument's data-driven capability for Range Auto.
		    if (_rangeAutoSupportedData != null && _rangeAutoButton.Enabled != _rangeAutoSupportedData.Value)
		    {
			    // The rotary key's gray state follows the instrument's range-auto capability,
			    // whatever it was set to before.
			    _rangeAutoButton.Enabled = _rangeAutoSupportedData.Value;
		    }

		    // Second, it is a virtual detent button where the gray condition must track the overall state, which includes
            // whether or not the operator is authorized to manually set I/Q range offset.  (When auto range is disabled, the
            // operator may use instrument commands to set offset.  In any case, the operator must have instrument panel control
            // of iqbb to change range.)
		    if (!_rangeAutoButton.Enabled && _rangeAutoButton.SoftKey.Enabled)
		    {
			    // The softkey is grayed whenever the info object is, without undoing a gray
			    // state it already has for other reasons.
			    _rangeAutoButton.SoftKey.Enabled = _rangeAutoButton.Enabled;
		    }
        }

        protected void UpdateBbiqIRangeKey()
        {
			if (_iRangeData != null)
			{
				_iRangeButton.SupplementalText = _iRangeData.FormattedValue;
			}
			else
			{
				_iRangeButton.SupplementalText = "";
			}
        }

        protected void UpdateBbiqQRangeKey()
        {
			if (_qRangeData != null)
			{
			    string formattedValue = _qRangeData.FormattedValue;

				// When Q is tied to I, the Q key shows the fixed same-as-I text instead of its own
				// value.
				if ((_qSameAsIData != null) && (_qSameAsIData.Value == OnOffValue.On))
				{
					formattedValue = _qSameAsIText;
				}

				// Q readback is bracketed, so a formatted value of "1 V" shows as "[1 V]".
				_qRangeButton.SupplementalText = "[" + formattedValue + "]";
			}
			else
			{
				_qRangeButton.SupplementalText = "";
			}
        }
    }
}
