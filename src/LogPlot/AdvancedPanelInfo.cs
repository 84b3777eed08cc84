/*
 * Builds the Log Plot Advanced soft panel, whose keys depend on platform capabilities and
 * licensing. The AM Rejection on/off rotary is always added. An AM rejection offset entry key is
 * added only when option CFP is licensed. A branch to the overdrive panel is added only when the
 * platform reports no RF input power ranging. The rotary's supplemental text follows the AM
 * rejection offset only when the LO can sweep, while the overdrive branch's text follows it
 * whenever that branch exists. Once events are connected, the rotary is enabled only while the
 * measurement type is Spur.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PhaseNoiseUtils;
using Keysight.SA.Data;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.LogPlot
{
    /// <summary>
    /// Advanced panel for Log Plot 
    /// </summary>
    public class AdvancedPanelInfo : SoftPanelInfo
    {
        // LPL AM Rejection.
        private IRotarySoftKeyInfo m_amRejection;
        private IActiveFunctionSoftKeyInfo _amRejectionOffset;
        private IBranchSoftKeyInfo m_overDriveMAtten;

        // LPL meas type
        private IEnumParameter m_measType;
        /// <summary>
        /// Holds the delegate so that DisconnectEvents removes the same handler that ConnectEvents
        /// added.
        /// </summary>
        private EventHandler m_measTypeChangedHandler;

        public AdvancedPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // AM Rejection rotary start
            Hashtable plaform = dic.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameter amRejectionOffset = dic.SafeGet<IFrequencyParameter>(NameStrings.AmRejectionOffset);
            this.m_amRejection = SoftKeyInfoFactory.CreateInstance(this.m_amRejection);
            this.m_amRejection.ButtonStyle = RotaryStyle.YesNo;
            this.m_amRejection.SetMultilineLabels(SoftpanelResources.AMRejection);

            // The value is unboxed directly, so the platform table must hold a boolean under this
            // key; a missing entry yields null, and the cast then throws.
            bool LOCanSweep = (bool)plaform["LOCanSweep"];
            if (LOCanSweep)
            {
                // Sets the text once now; the handler registered next rewrites it whenever the
                // offset value changes.
                this.m_amRejection.SetMultilineSupplemental(SoftPanelUtils.GetSupplementalTextForAmRejection(amRejectionOffset, SoftpanelResources.OffsetLessThanOrEqualTo1MHz));
                AddEventInfo(((Keysight.SA.Data.IDataObject)amRejectionOffset), delegate(object sender, EventArgs args) 
                { 
                    this.m_amRejection.SetMultilineSupplemental(SoftPanelUtils.GetSupplementalTextForAmRejection(amRejectionOffset, SoftpanelResources.OffsetLessThanOrEqualTo1MHz)); 
                }, "AfterValueChanged", true);
            }
            
            this.m_amRejection.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // The On/Off elements map onto this boolean parameter, so turning the rotary writes
            // EnableAMRejection.
            this.m_amRejection.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(NameStrings.EnableAMRejection);

            // UserEnabled stays true, while Enabled is switched separately by
            // MeasType_ValueChanged.
            this.m_amRejection.UserEnabled = true;

            this.m_amRejection.HelpContext = 19011; 

            base.Add(this.m_amRejection);

            if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
            {
                this._amRejectionOffset = SoftKeyInfoFactory.CreateInstance(this._amRejectionOffset);
                this._amRejectionOffset.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
                this._amRejectionOffset.SetMultilineLabels(SoftpanelResources.AmRejectionOffset);

                this._amRejectionOffset.SelectedDataParameter = amRejectionOffset;
                this._amRejectionOffset.HelpContext = 19090;
                
                base.Add(this._amRejectionOffset);
            }
            // AM Rejection rotary end
            
            // Overdrive/MAtten branch start
            bool rfInputPowerRanging = (bool)plaform["RFInputPowerRangingExists"];
            // The overdrive branch appears only on platforms without RF input power ranging.
            if (!rfInputPowerRanging)
            {
                m_overDriveMAtten = SoftKeyInfoFactory.CreateInstance(m_overDriveMAtten);

                this.m_overDriveMAtten.ButtonStyle = BranchStyle.Menu;
                this.m_overDriveMAtten.SetMultilineLabels(SoftpanelResources.OverdriveWithMechAtten);
                // Uses the same offset-based helper as the rotary, but with the greater-than-1-MHz
                // wording.
                this.m_overDriveMAtten.SetMultilineSupplemental(SoftPanelUtils.GetSupplementalTextForAmRejection(amRejectionOffset, SoftpanelResources.OffsetGreaterThan1MHz));

                this.m_overDriveMAtten.BranchContext = new SoftPanelActivationInfo(typeof(OverdrivePanelInfo));

                this.m_overDriveMAtten.HelpContext = 19081; 

                // This handler keeps the branch text in step with the offset after construction.
                AddEventInfo(((Keysight.SA.Data.IDataObject)amRejectionOffset), delegate(object sender, EventArgs args) 
                { 
                    this.m_overDriveMAtten.SetMultilineSupplemental(SoftPanelUtils.GetSupplementalTextForAmRejection(amRejectionOffset, SoftpanelResources.OffsetGreaterThan1MHz)); 
                }, "AfterValueChanged", true);

                base.Add(this.m_overDriveMAtten);        
            }

            // Overdrive/MAtten branch end

            this.Title = SoftpanelResources.AdvancedTitle;
            this.HelpContext = 19010;
        }

        #region Event handler binding
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The parameter is looked up on each connect rather than once in the constructor.
            m_measType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_measTypeChangedHandler = new EventHandler(this.MeasType_ValueChanged);
            m_measType.AfterValueChanged += m_measTypeChangedHandler;

            // Runs once right away so that the rotary's enabled state matches the current
            // measurement type without waiting for a change.
            MeasType_ValueChanged(m_measType, EventArgs.Empty); 
        }

        protected override void DisconnectEvents()
        {
            // m_measType stays null if DisconnectEvents runs before ConnectEvents ever has, so the
            // removal is skipped.
            if(m_measType != null)
            {
                m_measType.AfterValueChanged -= m_measTypeChangedHandler;
            }

            base.DisconnectEvents();
        }

        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            // For example, Spur enables the rotary and any other measurement type disables it.
            this.m_amRejection.Enabled = m_measType.Value.Equals(MeasType.Spur);
        }

        #endregion
    }
} // namespace Agilent.SA.Measurements.LogPlot
