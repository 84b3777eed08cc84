/*
 * In the digital video SEM mode, this fail panel ties four inherited keys (_absolute, _relative,
 * _and, _or) to the LimitTypeForISDBT parameter. ConnectEvents and DisconnectEvents attach and
 * detach the inherited OnParameterChanged handler on that parameter's AfterValueChanged event,
 * after the base wiring has run. UpdateContextWithBS enables the four keys only when the limit
 * type is Standard. UpdateContextWithMS enables them without looking at the limit type. In other
 * measurement modes nothing beyond the base behavior happens.
 */
using System;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Sem;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// FailPanel class
    /// </summary>
    public class ISDBTDerivedOffsetFailPanelInfo : OffsetFailPanelInfo
    {
        /// <summary>
        /// ISDBT Parameters
        /// </summary>
        protected Keysight.SA.Data.IEnumParameter m_limitTypeForISDBT;

        /// <summary>
        /// Constructor for ISDBT FailPanelInfo.  Use the parent class ctor, too.
        /// </summary>
        /// <param name="dic">IDataDictionary</param>
        /// <param name="args">Argument List</param>
        public ISDBTDerivedOffsetFailPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        /// <summary>
        /// The parameter is looked up by name. Because the result is cast with "as", a missing
        /// entry or one of another type gives null, and no handler is attached.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
            if (m_limitTypeForISDBT != null)
            {
                m_limitTypeForISDBT.AfterValueChanged +=
                    new EventHandler(this.OnParameterChanged);
            }
        }   // connect events end

        /// <summary>
        /// The parameter is looked up again by the same key, and a new delegate is removed. Removal
        /// still matches because delegates for the same method and target compare equal.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
            if (m_limitTypeForISDBT != null)
            {
                m_limitTypeForISDBT.AfterValueChanged -=
                    new EventHandler(this.OnParameterChanged);
            }
        }   // disconnect events end


        /// <summary>
        /// The base logic runs first, and the ISDBT adjustments are then applied on top of its
        /// result.
        /// </summary>
        protected override void UpdateContextWithBS()
        {
            // virtual function
            base.UpdateContextWithBS();

            // update grayed out keys for ISDBT
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSem)
            {
                // UserEnabled is set true for all four keys, and only Enabled is then decided by
                // the limit type.
                _absolute.UserEnabled = true;
                _relative.UserEnabled = true;
                _and.UserEnabled = true;
                _or.UserEnabled = true;

                Keysight.SA.Data.IEnumParameter limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
                // Value is cast to the LimitTypeForISDBT enum. For example, Standard takes the
                // else branch and all four keys become enabled, while any other value disables all
                // four.
                if ((LimitTypeForISDBT)limitTypeForISDBT.Value != LimitTypeForISDBT.Standard)
                {
                    // Disabled these four keys for ISDBT when in Slot Mask mode
                    _absolute.Enabled = false;
                    _relative.Enabled = false;
                    _and.Enabled = false;
                    _or.Enabled = false;
                }
                else
                {
                    // enable
                    _absolute.Enabled = true;
                    _relative.Enabled = true;
                    _and.Enabled = true;
                    _or.Enabled = true;
                }
            }
        } // UpdateContextWithBS

        /// <summary>
        /// In the MS context, the four keys are enabled in DigitalVideoSem mode whatever the limit
        /// type is, and UserEnabled is left as it was.
        /// </summary>
        protected override void UpdateContextWithMS()
        {
            // virtual function
            base.UpdateContextWithMS();

            // update grayed out keys for ISDBT
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSem)
            {
                _absolute.Enabled = true;
                _relative.Enabled = true;
                _and.Enabled = true;
                _or.Enabled = true;
            }
        }
    } // ISDBTDerivedOffsetFailPanelInfo class
} // end namespace
