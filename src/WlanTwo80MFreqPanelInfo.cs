/*
 * Extends the base frequency panel with separate center-frequency keys for segment 1 and segment
 * 2. BindData ties them to the "CarrierFreqSegment1" and "CarrierFreqSegment2" frequency
 * parameters when the dictionary holds them. The "WLANRadioStd" enum read in the constructor
 * drives what is shown: for Dot11accac or Dot11acac the two segment keys show and the single
 * center-frequency key hides, and for any other standard it is the reverse. OnRadioChanged applies
 * that rule on each value change, subscribed in ConnectEvents and removed in DisconnectEvents.
 * OnActiveContext applies it again and also picks which key becomes the active function.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog.files.MeasPresentation.ProgramStrings;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using InstInterfaces = Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements
{
	public class WlanTwo80MFreqPanelInfo : FreqPanelInfo
	{
		//----------------------------------------------------------------------
		#region Construction/Initialization
		//----------------------------------------------------------------------
		public WlanTwo80MFreqPanelInfo(InstInterfaces.IDataDictionary data, object[] args)
			: base(data, args)
		{
            // Stays null when the dictionary holds no enum "WLANRadioStd"; event wiring and
            // OnActiveContext check for that.
            m_radioStd = data.SafeGet("WLANRadioStd") as IEnumParameter;
			Name = "WlanTwo80MFreqPanelInfo";
		}

		protected override void CreateKeys()
		{
			// The base keys are created first, so the inherited center-frequency key is touched
			// only afterwards; the two segment keys then take panel positions 2 and 3.
			base.CreateKeys();
			CenterFrequencyKey.UserEnabled = true;

			CenterFrequencySegment1Key = SoftKeyInfoFactory.CreateInstance(CenterFrequencySegment1Key);
			CenterFrequencySegment1Key.ButtonStyle = ActiveFunctionStyle.ParameterScroll;
			CenterFrequencySegment1Key.LabelText1 = "Center Freq";
			CenterFrequencySegment1Key.LabelText2 = "Segment 1";
			CenterFrequencySegment1Key.Position = 2;
			// HelpContext is assigned twice here, and the later assignment wins, so this key ends
			// with help context 45557.
			CenterFrequencySegment1Key.HelpContext = -1;
			CenterFrequencySegment1Key.UserEnabled = true;
			CenterFrequencySegment1Key.Enabled = true;
			CenterFrequencySegment1Key.HelpContext = 45557;


            CenterFrequencySegment2Key = SoftKeyInfoFactory.CreateInstance(CenterFrequencySegment2Key);
            CenterFrequencySegment2Key.ButtonStyle = ActiveFunctionStyle.ParameterScroll;
            CenterFrequencySegment2Key.LabelText1 = "Center Freq";
            CenterFrequencySegment2Key.LabelText2 = "Segment 2";
            CenterFrequencySegment2Key.Position = 3;
            CenterFrequencySegment2Key.HelpContext = -1;
            CenterFrequencySegment2Key.UserEnabled = true;
            CenterFrequencySegment2Key.Enabled = true;
            CenterFrequencySegment2Key.HelpContext = 45558;
		}

		protected override void AddKeys()
		{
			base.AddKeys();
			// Segment 1 is added before segment 2, after every key the base adds.
			Add(CenterFrequencySegment1Key);
            Add(CenterFrequencySegment2Key);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
            if (m_radioStd != null)
            {
                m_radioStd.AfterValueChanged += OnRadioChanged;
            }
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
            if (m_radioStd != null)
            {
                m_radioStd.AfterValueChanged -= OnRadioChanged;
            }
		}

        /// <summary>
        /// Reads the standard from m_radioStd and ignores both arguments, so callers may pass
        /// nulls. It is reached only when m_radioStd is set.
        /// </summary>
        private void OnRadioChanged(object sender, EventArgs e)
        {
            // The three flags always complement each other. For Dot11acac the center key hides and
            // both segment keys show; for any other standard only the center key shows.
            CenterFrequencyKey.Visible =
                (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Dot11accac && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Dot11acac;
            CenterFrequencySegment2Key.Visible = (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11accac || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11acac;
            CenterFrequencySegment1Key.Visible = (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11accac || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11acac;
        }


        /// <summary>
        /// The active function is chosen only for ActiveContextEventArgs with IsPrevious false. It
        /// is the segment 1 key for the two segmented standards, and otherwise the plain
        /// center-frequency key, also when no standard parameter exists.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            var ev = e as ActiveContextEventArgs;
            if (ev != null && ev.IsPrevious == false)
            {
                if (m_radioStd != null && ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11accac || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11acac))
                {                
                   ActiveFunction = CenterFrequencySegment1Key;
                }
                else
                {
                    ActiveFunction = CenterFrequencyKey;
                }
            }

            // Visibility is refreshed on every active-context event, whatever IsPrevious is, as
            // long as a standard parameter exists.
            if (m_radioStd != null)
                OnRadioChanged(null, null);
        }


		protected override void BindData()
		{
			base.BindData();
            // Each segment key is bound only when its name yields a frequency parameter; otherwise
            // its SelectedDataParameter is left as it was.
            var segment2CenterFreq = _dataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            if (segment2CenterFreq != null)
            {
                CenterFrequencySegment2Key.SelectedDataParameter = segment2CenterFreq;
            }

            var segment1CenterFreq = _dataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            if (segment1CenterFreq != null)
                CenterFrequencySegment1Key.SelectedDataParameter = segment1CenterFreq;
		}
		#endregion


		#region Properties

        public IActiveFunctionSoftKeyInfo CenterFrequencySegment1Key { get; private set; }
        public IActiveFunctionSoftKeyInfo CenterFrequencySegment2Key { get; private set; }
		#endregion
        #region Data
        private IEnumParameter m_radioStd;
        #endregion
	}
}
