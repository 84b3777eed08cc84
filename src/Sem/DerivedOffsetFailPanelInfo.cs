/*
 * Extends the offset fail panel so that, in the DigitalVideoSEM measurement mode, its absolute,
 * relative, and and or keys follow the LimitTypeForDigitalVideo parameter. ConnectEvents
 * subscribes to that parameter's AfterValueChanged after the base subscriptions, and
 * DisconnectEvents removes the same handler. UpdateContextWithBS enables the four keys only for
 * the manual limit type, while UpdateContextWithMS enables them whatever the limit type is. In
 * other modes only the base behaviour applies.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.DataSource;
using Agilent.SA.Graph.DataProvider;
using Agilent.SA.Instrument;
using Agilent.SA.Trace;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SAL.FrameworkCommon;
using Agilent.SA.Measurements;

using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
	public class DerivedOffsetFailPanelInfo : OffsetFailPanelInfo
	{
        protected IEnumParameter m_limitTypeForDigitalVideo;


		#region constructor

        public DerivedOffsetFailPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
		{
		}

        #endregion constructor

		#region event handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The handler is the base class's OnParameterChanged, so a limit type change takes the
            // same path as the panel's other parameter changes. No subscription is made when the
            // dictionary has no such entry.
            m_limitTypeForDigitalVideo = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
            if (m_limitTypeForDigitalVideo != null)
            {
                m_limitTypeForDigitalVideo.AfterValueChanged += new EventHandler(OnParameterChanged);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The parameter is looked up again rather than read from the field. A new delegate to
            // the same method on this instance compares equal to the one added in ConnectEvents,
            // so -= removes it.
            m_limitTypeForDigitalVideo = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
            if (m_limitTypeForDigitalVideo != null)
            {
                m_limitTypeForDigitalVideo.AfterValueChanged -= new EventHandler(OnParameterChanged);
            }
        }

		#endregion event handling

		#region literal renderers

        protected override void UpdateContextWithBS()
        {
            base.UpdateContextWithBS();

            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSEM)
            {
                // UserEnabled is forced on first so that Enabled alone decides the key state. For
                // example, Critical disables all four keys and Manual enables them.
                _absolute.UserEnabled = true;
                _relative.UserEnabled = true;
                _and.UserEnabled = true;
                _or.UserEnabled = true;
                
                IEnumParameter pAlphaLimType = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
                if ((enumLimitTypeForDVBTH)pAlphaLimType.Value != enumLimitTypeForDVBTH.LimitTypeManual)
                {
                    _absolute.Enabled = false;
                    _relative.Enabled = false;
                    _and.Enabled = false;
                    _or.Enabled = false;
                }
                else
                {
                    _absolute.Enabled = true;
                    _relative.Enabled = true;
                    _and.Enabled = true;
                    _or.Enabled = true;
                }
            }
        }

        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();

            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSEM)
            {
                _absolute.Enabled = true;
                _relative.Enabled = true;
                _and.Enabled = true;
                _or.Enabled = true;
            }
        }

		#endregion literal renderers
	}
}
