/*
 * Builds the ACP measurement-type soft panel with two mutually exclusive keys, a total-power
 * reference and a PSD reference. They are bound as a one-of-N group to the "AcpMeasurementType"
 * dictionary parameter when that entry is an enum parameter. While connected, the panel listens to
 * the measurement-method and PSD-unit parameters. Method changes turn both keys on or off
 * together, and unit changes rewrite the PSD key's supplemental label. Both handlers queue their
 * work through ControlsHelper.SafeBeginInvoke on ParentControl rather than touching the keys
 * inside the event.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.MAC;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    internal class MeasTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Kept as fields so the change handlers can toggle Enabled and update labels on the same
        /// key objects that were added to the panel.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _totalPwrRef;
        private IOneOfNSelectionBranchSoftKeyInfo _psdRef;
        /// <summary>
        /// Taken from args[0]; only OnMeasMethodChanged reads it, to decide key state under the
        /// ObsWLanZigBee method.
        /// </summary>
        private MeasMode m_measurementMode;

        public MeasTypePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args must be non-empty with a MeasMode first element, or the index or cast throws
            // before the panel is built.
            m_measurementMode = (MeasMode)args[0];
            this.InitializePanel();


            // Built after InitializePanel so the list holds the created keys; before that call
            // both fields are still null.
            OneOfNInfoList selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _totalPwrRef, _psdRef });
            IEnumParameter measurementTypeDict = _dataDictionary["AcpMeasurementType"] as IEnumParameter;
            // If the entry is missing or not an enum parameter, the group is still added but left
            // unbound.
            if (measurementTypeDict != null)
            {
                selections.BindParameter = measurementTypeDict;
            }
            this.OneOfNInfoListCollection.Add(selections);
        }

        void InitializePanel()
        {
            _totalPwrRef = SoftKeyInfoFactory.CreateInstance(_totalPwrRef);
            _psdRef = SoftKeyInfoFactory.CreateInstance(_psdRef);

            _totalPwrRef.ButtonData = MeasurementType.TotalPwrRef;
            _totalPwrRef.ButtonStyle = ImmediateActionStyle.Normal;
            // Unlike the PSD key, this key opens no sub-panel and branches back through
            // ReturnToPrevious.
            _totalPwrRef.BranchContext = ReturnToPrevious;
            _totalPwrRef.Enabled = true;
            _totalPwrRef.HelpContext = 7041;
            _totalPwrRef.KeyState = SoftKeyStates.Off;
            _totalPwrRef.SetMultilineLabels(SoftpanelResources.TotalPwrRef);
            _totalPwrRef.Name = "_totalPwrRef";
            _totalPwrRef.Position = 0;
            _totalPwrRef.UserEnabled = true;
            _totalPwrRef.Visible = true;

            // Selecting the PSD key opens a PsdUnitPanelInfo sub-panel.
            _psdRef.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo));

            _psdRef.ButtonData = MeasurementType.PsdRef;
            _psdRef.ButtonStyle = BranchStyle.OpenBranch | BranchStyle.Pulse;
            _psdRef.Enabled = true;
            _psdRef.HelpContext = 7041;
            _psdRef.KeyState = SoftKeyStates.Off;
            _psdRef.SetMultilineLabels(SoftpanelResources.PsdRef);
            _psdRef.Name = "_psdRef";
            _psdRef.Position = 1;
            _psdRef.UserEnabled = true;
            _psdRef.Visible = true;

            Add(_totalPwrRef);
            Add(_psdRef);

            Name = "MeasTypePanel";
            Title = SoftpanelResources.MeasTypeTitle;
            HelpContext = 7041;
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter prm = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (prm != null)
                prm.AfterValueChanged += OnMeasMethodChanged;

            IEnumParameter psdPrm = _dataDictionary["PSD Unit"] as IEnumParameter;
            if (psdPrm != null)
                psdPrm.AfterValueChanged += OnPsdUnitChanged;
            // Called once with null arguments so the PSD label matches the current unit before any
            // change event arrives; the handler reads neither sender nor e.
            OnPsdUnitChanged(this, null);
        }

        protected override void DisconnectEvents()
        {
            // Removes the same two handlers that ConnectEvents added, so a disconnected panel
            // stops reacting to parameter changes.
            base.DisconnectEvents();
            IEnumParameter prm = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (prm != null)
                prm.AfterValueChanged -= OnMeasMethodChanged;

            IEnumParameter psdPrm = _dataDictionary["PSD Unit"] as IEnumParameter;
            if (psdPrm != null)
                psdPrm.AfterValueChanged -= OnPsdUnitChanged;
        }

        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                IEnumParameter dictMethod = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
                if (dictMethod != null)
                {
                    Agilent.SA.MAC.AclrEnum.MeasurementMethod currentMethod = (Agilent.SA.MAC.AclrEnum.MeasurementMethod)dictMethod.Value;
                    switch (currentMethod)
                    {
                        // Leaves both keys as they are; any method not listed in this switch does
                        // the same.
                        case AclrEnum.MeasurementMethod.MModWLanZigBee:
                            break;
                        case AclrEnum.MeasurementMethod.Fft:
                        case AclrEnum.MeasurementMethod.Digital:
                        case AclrEnum.MeasurementMethod.Analog:
                        case AclrEnum.MeasurementMethod.Psd:
                            _totalPwrRef.Enabled = true;
                            _psdRef.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.ObsWLanZigBee:
                            // Starts from the panel's own mode; an AcprClass panel compares the
                            // radio standard instead. Because mode is an object, the Equals checks
                            // below can match either enum type.
                            object mode = m_measurementMode;
                            if (m_measurementMode == MeasMode.AcprClass)
                            {
                                mode = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                            }
                            // Example: an AcprClass panel whose radio standard is AcprIS136Class
                            // disables both keys. A mode that matches neither branch leaves the
                            // keys unchanged.
                            if (mode.Equals(MeasMode.AcpIsClass)
                                || mode.Equals(Agilent.SA.Types.RadioStandard.AcprIS136Class))
                            {
                                _totalPwrRef.Enabled = false;
                                _psdRef.Enabled = false;
                            }
                            else if (mode.Equals(MeasMode.EdgeClass)
                                || mode.Equals(Agilent.SA.Types.RadioStandard.EdgeClass))
                            {
                                _totalPwrRef.Enabled = true;
                                _psdRef.Enabled = true;
                            }
                            break;
                    }
                }
            });
        }

        private void OnPsdUnitChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                IEnumParameter prm = _dataDictionary["PSD Unit"] as IEnumParameter;
                if (prm != null)
                {
                    // Only dBm/Hz gets the DbmPerHz suffix; every other unit shows DbmPerMHz.
                    if ((Agilent.SA.Types.PowerSpectralDensityUnit)prm.Value == Agilent.SA.Types.PowerSpectralDensityUnit.dBmHz)
                    {
                        _psdRef.SetMultilineSupplemental(SoftpanelResources.DbmPerHz);
                    }
                    else
                    {
                        _psdRef.SetMultilineSupplemental(SoftpanelResources.DbmPerMHz);
                    }
                }
            });
        }
    }
}
