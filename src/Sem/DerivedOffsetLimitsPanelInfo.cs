/*
 * Extends the offset limits panel so that its limits branch key opens
 * DerivedOffsetLimitsKeyPanelInfo. In the DigitalVideoSEM mode it also greys out the offset start
 * and stop frequency, sweep time, side, bandwidth, VBW and frequency define keys unless
 * LimitTypeForDigitalVideo is manual. This gating, in UpdateGrayoutKeysForDigitalVideo, runs at
 * three points: when events connect, when the limit type changes, and after each page turn.
 * Outside that mode the method leaves every key as the base set it.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.DataSource;
using Agilent.SA.Graph.DataProvider;
using Agilent.SA.Instrument;
using Agilent.SA.Trace;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SAL.FrameworkCommon;
using Agilent.SA.Measurements.Display;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Components;
using Agilent.SA.Data;
using Agilent.SA.Vsa;

using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Sem
{
	public class DerivedOffsetLimitsPanelInfo : OffsetLimitsPanelInfo
	{
		#region Constructors
		/// <summary>
		/// Both constructors set the same branch context, so the limits key panel receives the
		/// measurement whichever constructor builds this panel.
		/// </summary>
		public DerivedOffsetLimitsPanelInfo(IDataDictionary dict) : base(dict)
		{
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(DerivedOffsetLimitsKeyPanelInfo), new object[] { _semMeas });
		}

		public DerivedOffsetLimitsPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
		{
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(DerivedOffsetLimitsKeyPanelInfo), new object[] { _semMeas });
		}
		#endregion
        #region event handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter pAlphaLimType = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
            if (pAlphaLimType != null)
            {
                // Unlike the two derived key panels, this panel uses its own handler, which
                // applies the grayout directly instead of going through the base parameter change
                // path.
                pAlphaLimType.AfterValueChanged += new EventHandler(OnLimitTypeForDigitalVideoChanged);
            }

            // The grayout is applied right away so the keys match the current limit type as soon
            // as the panel connects, without waiting for a change event.
            UpdateGrayoutKeysForDigitalVideo();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter pAlphaLimType = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
            if (pAlphaLimType != null)
            {
                // A new delegate to the same instance method compares equal to the subscribed one,
                // so this removes it.
                pAlphaLimType.AfterValueChanged -= new EventHandler(OnLimitTypeForDigitalVideoChanged);
            }
        }

        public override void NextPage()
        {
            // The grayout is reapplied after the base page change so the gated key states still
            // hold on the newly shown page.
            base.NextPage();
            UpdateGrayoutKeysForDigitalVideo();
        }

        #endregion event handling

        #region literal renderers

        private void OnLimitTypeForDigitalVideoChanged(object sender, EventArgs e)
        {
            UpdateGrayoutKeysForDigitalVideo();
        }

        private void UpdateGrayoutKeysForDigitalVideo()
        {
            // UserEnabled is forced on for all nine keys so that Enabled alone decides their
            // state. A critical limit type disables all nine, and manual enables all nine.
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSEM)
            {
                _offsetStartFreq.UserEnabled = true;
                _offsetStopFreq.UserEnabled = true;
                _offsetSweepTime.UserEnabled = true;
                _offsetSide.UserEnabled = true;
                _offsetResBW.UserEnabled = true;
                _offsetMeasBW.UserEnabled = true;
                _offsetVbw.UserEnabled = true;
                _offsetVbwRbwRatio.UserEnabled = true;
                _offsetFreqDefine.UserEnabled = true;

                IEnumParameter pAlphaLimType = _dataDictionary.SafeGet("LimitTypeForDigitalVideo") as IEnumParameter;
                if ((enumLimitTypeForDVBTH)pAlphaLimType.Value != enumLimitTypeForDVBTH.LimitTypeManual)
                {
                    _offsetStartFreq.Enabled = false;
                    _offsetStopFreq.Enabled = false;
                    _offsetSweepTime.Enabled = false;
                    _offsetSide.Enabled = false;
                    _offsetResBW.Enabled = false;
                    _offsetMeasBW.Enabled = false;
                    _offsetVbw.Enabled = false;
                    _offsetVbwRbwRatio.Enabled = false;
                    _offsetFreqDefine.Enabled = false;
                }
                else
                {
                    _offsetStartFreq.Enabled = true;
                    _offsetStopFreq.Enabled = true;
                    _offsetSweepTime.Enabled = true;
                    _offsetSide.Enabled = true;
                    _offsetResBW.Enabled = true;
                    _offsetMeasBW.Enabled = true;
                    _offsetVbw.Enabled = true;
                    _offsetVbwRbwRatio.Enabled = true;
                    _offsetFreqDefine.Enabled = true;
                }
            }
        }
        #endregion
    }
}
