/*
 * Extends the span softkey panel for the ACP measurement with an X auto-scaling key and with
 * enabling rules driven by the measurement method. CreateSoftKeys builds the extra key and
 * InitializePanel adds it to the panel. ConnectEvents binds that key to the "XAutoScaling"
 * boolean, subscribes to method changes and applies the current method at once, while
 * DisconnectEvents undoes both. The span keys are re-enabled for the Ncdma, Nedge, ModCdma and
 * FastAcp methods. For ModEdge they are disabled only when the effective mode or radio standard is
 * a CDMA BC class N or NADC case.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using SA = Agilent.SA.Application;
using Agilent.SA.MAC;
using Agilent.SA.Measurements; 

namespace Agilent.SA.Measurements.Acpr
{
    public class AcprSpanPanelInfo : SpanPanelInfo
    {
        /// <summary>
        /// Created in CreateSoftKeys and bound to its parameter only between ConnectEvents and
        /// DisconnectEvents.
        /// </summary>
        private IRotarySoftKeyInfo _xAutoScaling;

        public AcprSpanPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {

        }

        #region protected override methods

        protected override void CreateSoftKeys()
        {
            base.CreateSoftKeys();
            CreateXAutoScaling();
        }


        protected override void InitializePanel()
        {
            base.InitializePanel();
            // This adds the key built in CreateSoftKeys, so it relies on CreateSoftKeys having run
            // first.
            this.Add(this._xAutoScaling);
        }

        protected override void AssignHelpID()
        {
            this.HelpContext = 7076;
            this.Span.HelpContext = 7000;
            this.FullSpan.HelpContext = 7001;
            this.LastSpan.HelpContext = 7002;

        }

        #endregion

        #region Create methods

        private void CreateXAutoScaling()
        {
            _xAutoScaling = SoftKeyInfoFactory.CreateInstance(this._xAutoScaling);

            this._xAutoScaling.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Plain;
            this._xAutoScaling.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.AutoScaling);
            this._xAutoScaling.Enabled = true;
            this._xAutoScaling.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unpressed;
            this._xAutoScaling.Name = "_xAutoScaling";
            // The key is placed at position 6 of the panel.
            this._xAutoScaling.Position = 6;
            this._xAutoScaling.UserEnabled = false;
            this._xAutoScaling.Visible = true;
            // The On element maps to true and the Off element to false, which is how the rotary
            // key drives the bound boolean parameter.
            this._xAutoScaling.AddElement(Application.ResourceCatalog.SoftpanelResources.On, true);
            this._xAutoScaling.AddElement(Application.ResourceCatalog.SoftpanelResources.Off, false);
        }

        #endregion

        #region DataChanged event handler

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_xAutoScaling != null)
            {
                // The null check covers a panel whose keys were never created; DisconnectEvents
                // clears the binding again.
                _xAutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScaling");
            }

            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (methodParam != null)
            {
                methodParam.AfterValueChanged += new EventHandler(OnMeasurementMethodChanged);
            }

            // The immediate call applies the current method's enabling rules when events are
            // connected.
            OnMeasurementMethodChanged(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_xAutoScaling != null)
            {
                _xAutoScaling.SelectedBooleanParameter = null;
            }

            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (methodParam != null)
            {
                // Unsubscribing with a new delegate works because delegates compare equal by
                // target and method.
                methodParam.AfterValueChanged -= new EventHandler(OnMeasurementMethodChanged);
            }
        }

        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            IEnumParameter enumParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (enumParam != null)
            {
                // Any method except ModEdge and those listed leaves the keys as they are.
                switch ((AclrEnum.MeasurementMethod)enumParam.Value)
                {
                    case AclrEnum.MeasurementMethod.Ncdma:
                    case AclrEnum.MeasurementMethod.Nedge:
                    case AclrEnum.MeasurementMethod.ModCdma:
                    case AclrEnum.MeasurementMethod.FastAcp:
                        this.Enabled = true;
                        Span.Enabled = true;
                        FullSpan.Enabled = true;
                        LastSpan.Enabled = true;
                        break;
                    // Under ModEdge, a panel with no view container or a non-ACP measurement keeps
                    // its current state.
                    case AclrEnum.MeasurementMethod.ModEdge:
                        if (this.ViewContainer != null)
                        {
                            AcprMeasurement measurement = this.ViewContainer.Measurement as AcprMeasurement;
                            if (measurement != null)
                            {
                                object measMode = measurement.MeasurementMode;
                                // In generic Acpr mode, the radio standard parameter replaces the
                                // measurement mode for the check below; example: mode Acpr with
                                // standard Nadc gives measMode = RadioStandard.Nadc, which
                                // disables the keys.
                                if (measurement.MeasurementMode == MeasMode.Acpr)
                                {
                                    IEnumParameter param = _dataDictionary.SafeGet(Names.RadioStandard) as IEnumParameter;
                                    if (param != null)
                                    {
                                        measMode = param.Value;
                                    }
                                }
                                // Equals on the boxed value compares both type and value, so the
                                // MeasMode and RadioStandard members are tested separately; any
                                // other ModEdge combination leaves the keys unchanged.
                                if (measMode.Equals(MeasMode.CdmaBCClassN) || measMode.Equals(RadioStandard.Cdma2kBCClassN)
                                    || measMode.Equals(MeasMode.NadcAcpr) || measMode.Equals(RadioStandard.Nadc))
                                {
                                    this.Enabled = false;
                                    Span.Enabled = false;
                                    FullSpan.Enabled = false;
                                    LastSpan.Enabled = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
