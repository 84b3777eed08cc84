/*
 * Extends the offset limits key panel for the DigitalVideoSEM mode. Its fail key opens
 * DerivedOffsetFailPanelInfo instead of the base fail panel, and the absolute and relative start
 * and stop limit keys plus the fail key are enabled only when LimitTypeForDigitalVideo is manual.
 * Event wiring mirrors the fail panel: ConnectEvents adds an AfterValueChanged handler on the
 * limit type parameter and DisconnectEvents removes it, both after the base calls.
 * UpdateContextWithBS applies the limit type gating, and UpdateContextWithMS enables all five
 * keys.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.DataSource;
using Agilent.SA.MAC;
using Agilent.SA.Graph.DataProvider;
using Agilent.SA.Instrument;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Trace;
using Agilent.SAL.FrameworkCommon;
using Agilent.SAI.Common;

using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Sem
{
	/// <summary>
	/// Panel for the offset limits keys.
	/// </summary>
	public class DerivedOffsetLimitsKeyPanelInfo : OffsetLimitsKeyPanelInfo
	{
        /// <summary>
        /// Holds the limit type parameter most recently looked up by ConnectEvents or
        /// DisconnectEvents.
        /// </summary>
        IEnumParameter               m_limitTypeForDigitalVideo;
  

		#region Constructor
		public DerivedOffsetLimitsKeyPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
			// The measurement is passed as the only activation argument, which matches the
			// (dictionary, object[]) constructor of DerivedOffsetFailPanelInfo.
			_fail.BranchContext = new SoftPanelActivationInfo( typeof( DerivedOffsetFailPanelInfo ), new object[]{_semMeas} );

		}
		#endregion//Constructor


		#region event handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Routes limit type changes into the base class's OnParameterChanged handler. No
            // subscription is made when the entry is missing.
            m_limitTypeForDigitalVideo = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
            if (m_limitTypeForDigitalVideo != null)
            {
                m_limitTypeForDigitalVideo.AfterValueChanged += new EventHandler(OnParameterChanged);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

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
                _absLimitStart.UserEnabled = true;
                _absLimitStop.UserEnabled  = true;
                _relLimitStart.UserEnabled = true;
                _relLimitStop.UserEnabled  = true;
                _fail.UserEnabled = true;

                IEnumParameter pAlphaLimType = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
                // Any value other than manual, such as non-critical or critical, greys out all
                // five keys. The keys stay user-enabled, so only Enabled changes.
                if ((enumLimitTypeForDVBTH)pAlphaLimType.Value != enumLimitTypeForDVBTH.LimitTypeManual)
                {
                    _absLimitStart.Enabled = false;
                    _absLimitStop.Enabled = false;
                    _relLimitStart.Enabled = false;
                    _relLimitStop.Enabled = false;
                    _fail.Enabled = false;
                }
                else
                {
                    _absLimitStart.Enabled = true;
                    _absLimitStop.Enabled  = true;
                    _relLimitStart.Enabled = true;
                    _relLimitStop.Enabled  = true;
                    _fail.Enabled = true;
                }
            }
        }

        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();

            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSEM)
            {
                // The limit type is not consulted here, so all five keys become enabled even for a
                // critical limit type.
                _absLimitStart.Enabled = true;
                _absLimitStop.Enabled  = true;
                _relLimitStart.Enabled = true;
                _relLimitStop.Enabled  = true;
                _fail.Enabled = true;
            }
        }

		#endregion literal renderers

	}
}
