/*
 * Builds the advanced settings panel, with keys for active set threshold, filter alpha, chip rate,
 * IF gain, frequency error tolerance and symbol EVM compensation, each using one of slots 0 to 5.
 * The numeric keys bind straight to their parameters. The IF gain and frequency error tolerance
 * keys show readbacks that this class keeps up to date. ConnectEvents and DisconnectEvents add and
 * remove AfterValueChanged handlers on three parameters, and each handler posts its update to
 * ParentControl through ControlsHelper.SafeBeginInvoke. On activation both handlers run once, so
 * the readbacks are current even if values changed while events were disconnected.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using System.Reflection;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Summary description for RLAdvancePanelInfo.
    /// </summary>
    public class RLAdvancePanelInfo : SoftPanelInfo
    {
        #region fields

        protected IActiveFunctionSoftKeyInfo m_ActiveSetTh;
        protected IActiveFunctionSoftKeyInfo m_FilterAlpha;
        protected IActiveFunctionSoftKeyInfo m_ChipRate;
        protected IOneOfNBranchSoftKeyInfo m_FreqErrorRange;
        protected IBranchSoftKeyInfo m_SymEvmCompensation;
        protected IAutoOneOfNSoftKeyInfo m_IFGain;

        private ResourceManager _res = new ResourceManager ("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly ());
        /// <summary>
        /// These three parameters drive the readbacks. They are fetched once in the constructor, so
        /// the same instances are subscribed and unsubscribed.
        /// </summary>
        private IBooleanParameter _ifGainAutoMan;
        private IBooleanParameter _ifGainState;
        private IEnumParameter _FreqErrorRangeValue;

        #endregion fields

        #region constructors

        public RLAdvancePanelInfo(IDataDictionary data) : base(data)
		{
			_ifGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			_ifGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
			_FreqErrorRangeValue = _dataDictionary.SafeGet<IEnumParameter>("FreqErrTolerance");
			
			this.InitializePanel();
		}

        private void InitializePanel()
        {
            //Active Threshold
            m_ActiveSetTh = SoftKeyInfoFactory.CreateInstance(m_ActiveSetTh);
            m_ActiveSetTh.SetMultilineLabels(_res.GetString ("ActiveSetTh"));
            // Pairs the numeric threshold with the "ActiveThresholdAuto" boolean, labelled Auto on
            // the left and Man on the right.
            m_ActiveSetTh.ButtonStyle = ActiveFunctionStyle.TwoState;
            m_ActiveSetTh.BinaryLeftText = SoftpanelResources.Auto;
            m_ActiveSetTh.BinaryRightText = SoftpanelResources.Man;
            m_ActiveSetTh.BinaryToggle = true;
            m_ActiveSetTh.SelectedDataParameter = this._dataDictionary.SafeGet<INumericParameter>("ActiveSetThreshold");
            m_ActiveSetTh.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("ActiveThresholdAuto");
            m_ActiveSetTh.HelpContext = 28473;
            m_ActiveSetTh.Position = 1;
            Add(m_ActiveSetTh);

            //Filter Alpha
            m_FilterAlpha = SoftKeyInfoFactory.CreateInstance(m_FilterAlpha);
            m_FilterAlpha.SetMultilineLabels(SoftpanelResources.FilterAlpha);
            m_FilterAlpha.SelectedDataParameter = this._dataDictionary.SafeGet<INumericParameter>("FilterAlpha");
            m_FilterAlpha.HelpContext = 28476;
            m_FilterAlpha.Position = 4;
            Add(m_FilterAlpha);

            //Chip rate
            m_ChipRate = SoftKeyInfoFactory.CreateInstance(m_ChipRate);
            m_ChipRate.SetMultilineLabels(_res.GetString ("ChipRate"));
            m_ChipRate.SelectedDataParameter = this._dataDictionary.SafeGet<INumericParameter>("ChipRate");
            m_ChipRate.HelpContext = 28475;
            m_ChipRate.Position = 3;
            Add(m_ChipRate);

            //IF gain
            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
            m_IFGain.SetMultilineLabels(SoftpanelResources.IfGain);
            // This is the same "IFGainAuto" parameter held in _ifGainAutoMan. The readback is set
            // in ChangeIfGain, and the key is hidden when IoUtils.IFGainIsAvailable is false.
            m_IFGain.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(RLIfGainPanelInfo));
            m_IFGain.HelpContext = 28573;
            m_IFGain.Position = 5;
            m_IFGain.Visible = IoUtils.IFGainIsAvailable;
            Add(m_IFGain);

            // FrequencyErrorTolerancemax
            m_FreqErrorRange = SoftKeyInfoFactory.CreateInstance(m_FreqErrorRange);
            m_FreqErrorRange.SetMultilineLabels(_res.GetString ("FreqErrorTolRange"));
            m_FreqErrorRange.BranchContext = new SoftPanelActivationInfo(typeof(FreqErrorRangePanelInfo));
            m_FreqErrorRange.HelpContext = 28474;
            m_FreqErrorRange.Position = 2;
            Add(m_FreqErrorRange);

            //Symbol EVM Compensation
            m_SymEvmCompensation = SoftKeyInfoFactory.CreateInstance(m_SymEvmCompensation);
            m_SymEvmCompensation.SetMultilineLabels(_res.GetString ("SymbolEVMCompensation"));
            m_SymEvmCompensation.BranchContext = new SoftPanelActivationInfo(typeof(SymEvmCompensationPanelInfo));
            m_SymEvmCompensation.HelpContext = 28471;
            m_SymEvmCompensation.Position = 0;
            Add(m_SymEvmCompensation);

            Name = SoftpanelResources.AdvancedTitle;
            Title = SoftpanelResources.AdvancedTitle;
            HelpContext = 28550;

            // Assigned rather than added with +=, so this handler replaces any delegate set on
            // ActiveContext before.
            ActiveContext = new EventHandler(this.OnActiveContext);
        }

        protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Both IF gain parameters share one handler because the readback depends on both
			// values together.
			_ifGainAutoMan.AfterValueChanged += new EventHandler(OnIfGainChanged);
			_ifGainState.AfterValueChanged += new EventHandler(OnIfGainChanged);
			_FreqErrorRangeValue.AfterValueChanged += new EventHandler(OnFreqErrorRangeChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// A new delegate built from the same method and target compares equal, so -= removes
			// the handler added in ConnectEvents.
			_ifGainAutoMan.AfterValueChanged -= new EventHandler(OnIfGainChanged);
			_ifGainState.AfterValueChanged -= new EventHandler(OnIfGainChanged);
			_FreqErrorRangeValue.AfterValueChanged -= new EventHandler(OnFreqErrorRangeChanged);
        }

        private void OnIfGainChanged(object sender, EventArgs e)
        {
            // The parameter values are read inside the lambda, so the readback uses their values
            // when the posted call runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                ChangeIfGain(_ifGainAutoMan.Value, _ifGainState.Value);
            });
        }

        private void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            // A true state shows high gain and false shows low gain, while the Auto flag just
            // mirrors isAuto. For example, (true, false) gives a low gain readback with Auto set.
            if (isHighGain)
            {
                m_IFGain.SetMultilineReadback(SoftpanelResources.HighGain);
            }
            else
            {
                m_IFGain.SetMultilineReadback(SoftpanelResources.LowGain);
            }

            if (isAuto)
            {
                m_IFGain.Auto = true;
            }
            else
            {
                m_IFGain.Auto = false;
            }
        }

        private void OnFreqErrorRangeChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(ParentControl, () =>
			{
				// The enum parameter's value is cast to RLFreqTolerance before the readback is
				// chosen.
				ChangeFreqErrorRangeValue((RLFreqTolerance)_FreqErrorRangeValue.Value);
			});
		}

		void ChangeFreqErrorRangeValue(RLFreqTolerance val)
		{
			switch (val)
			{
				// default shares the Narrow branch, so NARROW and any value not listed both show
				// Narrow.
				case RLFreqTolerance.FREQ_ERROR_TOLERANCE_NARROW:
				default:
					m_FreqErrorRange.SetMultilineReadback(SoftpanelResources.Narrow);
					break;
				case RLFreqTolerance.FREQ_ERROR_TOLERANCE_NORMAL:
					m_FreqErrorRange.SetMultilineReadback(SoftpanelResources.Normal);
					break;
				case RLFreqTolerance.FREQ_ERROR_TOLERANCE_WIDE:
					m_FreqErrorRange.SetMultilineReadback(SoftpanelResources.Wide);
					break;
			}
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Calls both handlers with a null sender, which they ignore, to refresh the readbacks
			// when the panel becomes active.
			this.OnIfGainChanged(null, EventArgs.Empty);
			this.OnFreqErrorRangeChanged(null, EventArgs.Empty);
		}
        #endregion constructors

        #region properties



        #endregion properties

        #region methods


        #endregion methods


    }
}
