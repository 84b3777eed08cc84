/*
 * Shared base for radio-standard transmit power panels. A subclass passes in four parameter names;
 * the base resolves them from the data dictionary and builds four keys at positions 0 to 3, for
 * digital IF bandwidth, filter type, filter bandwidth and filter alpha. The constructor calls
 * InitializeSoftkeys and then the abstract InitializeHelpContext, so subclasses assign help ids to
 * keys that already exist. The filter-type key shows the enum's formatted value as readback,
 * refreshed through ConnectEvents and its change handler.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal abstract class BasicTxPowerRadioStdSoftPanelInfoBase : SoftPanelInfo
    {
        protected ResourceManager m_ResourceManager;

        protected IFrequencyParameter m_DigitalIFBw;

        protected IEnumParameter m_FilterType;

        protected IFrequencyParameter m_FilterBw;

        protected IDoubleParameter m_FilterAlpha;

        protected IActiveFunctionSoftKeyInfo m_DigitalIFBwSoftKey;

        protected IOneOfNMenuSoftKeyInfo m_FilterTypeSoftKey;

        protected IActiveFunctionSoftKeyInfo m_FilterBwSoftKey;

        protected IActiveFunctionSoftKeyInfo m_FilterAlphaSoftKey;

        /// <summary>
        /// This is called from the base constructor, before the derived constructor body runs, so
        /// overrides may use only state set by this base class.
        /// </summary>
        protected abstract void InitializeHelpContext();

        public BasicTxPowerRadioStdSoftPanelInfoBase(IDataDictionary dd, string digitalIFBwNameString, string filterTypeNameString, string filterBwNameString, string filterAlphaNameString) : base(dd)
        {
            this.m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            // A null name leaves the matching field null. A name whose entry is not of the
            // expected type also yields null through the as cast.
            if (digitalIFBwNameString != null)
            {
                this.m_DigitalIFBw = (this._dataDictionary[digitalIFBwNameString] as IFrequencyParameter);
            }
            if (filterTypeNameString != null)
            {
                this.m_FilterType = (this._dataDictionary[filterTypeNameString] as IEnumParameter);
            }
            if (filterBwNameString != null)
            {
                this.m_FilterBw = (this._dataDictionary[filterBwNameString] as IFrequencyParameter);
            }
            if (filterAlphaNameString != null)
            {
                this.m_FilterAlpha = (this._dataDictionary[filterAlphaNameString] as IDoubleParameter);
            }
            // This must come before InitializeHelpContext, because the overrides set HelpContext
            // on the keys created here and would otherwise hit null fields.
            this.InitializeSoftkeys();
            this.InitializeHelpContext();
        }

        protected virtual void InitializeSoftkeys()
        {
            this.m_DigitalIFBwSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_DigitalIFBwSoftKey);
            this.m_DigitalIFBwSoftKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.IncDecButton;
            this.m_DigitalIFBwSoftKey.LabelText1 = this.m_ResourceManager.GetString("DigitalIFBW");
            this.m_DigitalIFBwSoftKey.SelectedDataParameter = this.m_DigitalIFBw;
            this.m_DigitalIFBwSoftKey.Position = 0;
            base.Add(this.m_DigitalIFBwSoftKey);
            this.m_FilterTypeSoftKey = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(this.m_FilterTypeSoftKey);
            this.m_FilterTypeSoftKey.ButtonStyle = OneOfNBranchStyle.Standard;
            this.m_FilterTypeSoftKey.LabelText1 = this.m_ResourceManager.GetString("FilterType");
            // This reads the filter type parameter, so the filter type name passed to the
            // constructor has to resolve to an IEnumParameter.
            this.m_FilterTypeSoftKey.Readback1 = this.m_FilterType.FormattedValue.ToString();
            IBranchInfo branchInfo = this.m_FilterTypeSoftKey;
            object[] array = new object[]
            {
                this.m_FilterType
            };
            // In this implementation the branch always opens BasicTxPowerNoneFilterTypePanelInfo,
            // passing the filter type parameter as its only constructor argument.
            branchInfo.BranchContext = new SoftPanelActivationInfo(typeof(BasicTxPowerNoneFilterTypePanelInfo), array);
            this.m_FilterTypeSoftKey.Position = 1;
            base.Add(this.m_FilterTypeSoftKey);
            this.m_FilterBwSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_FilterBwSoftKey);
            this.m_FilterBwSoftKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.IncDecButton;
            this.m_FilterBwSoftKey.LabelText1 = this.m_ResourceManager.GetString("FilterBW");
            this.m_FilterBwSoftKey.SelectedDataParameter = this.m_FilterBw;
            this.m_FilterBwSoftKey.Position = 2;
            base.Add(this.m_FilterBwSoftKey);
            this.m_FilterAlphaSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_FilterAlphaSoftKey);
            this.m_FilterAlphaSoftKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.IncDecButton;
            this.m_FilterAlphaSoftKey.LabelText1 = this.m_ResourceManager.GetString("FilterAlpha");
            this.m_FilterAlphaSoftKey.SelectedDataParameter = this.m_FilterAlpha;
            this.m_FilterAlphaSoftKey.Position = 3;
            base.Add(this.m_FilterAlphaSoftKey);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Only the filter type is observed; the other three keys have no handler here.
            this.m_FilterType.AfterValueChanged += new EventHandler(this.OnFilterTypeValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_FilterType.AfterValueChanged -= new EventHandler(this.OnFilterTypeValueChanged);
        }

        private void OnFilterTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(base.SoftPanel, delegate
            {
                // FormattedValue is read when the queued delegate runs, so the readback shows the
                // value current at that point.
                this.m_FilterTypeSoftKey.Readback1 = this.m_FilterType.FormattedValue.ToString();
            });
        }
    }
}
