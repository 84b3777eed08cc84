/*
 * Builds the panel that chooses which trace the selected marker reads: RF Envelope average, max
 * hold, min hold, and hidden upper and lower mask keys, all in one one-of-N list. The constructor
 * subscribes to "AfterValueChanged" on the max-hold, min-hold and selected-marker parameters. The
 * ActiveContext delegate reruns those three handlers. Each hold key is enabled only while its
 * hold-state parameter is true. A marker change rebinds the list to that marker's entry in the
 * "MarkerTraceEnum" array.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.GpsaEngine;
using Agilent.TMFramework;
using Keysight.SA.Data;

using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Softkey panel selecting the trace read by the selected marker.
	/// </summary>
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        #region private fields
        private IOneOfNSelectionSoftKeyInfo m_averageTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_maxHoldTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_minHoldTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_upperLimitMaskBtn;
        private IOneOfNSelectionSoftKeyInfo m_lowerLimitMaskBtn;

        /// <summary>
        /// Each parameter is set once in the constructor; the hold handlers check for null before
        /// reading.
        /// </summary>
        private readonly IBooleanParameter m_maxHoldState;
        private readonly IBooleanParameter m_minHoldState;
		/// <summary>
		/// This holds a one-based marker number; OnSelectedMarkerChanged subtracts 1 from it to
		/// index the enum array.
		/// </summary>
		private readonly IIntParameter m_selectedMarker;
        #endregion
        #region constructor
        /// <summary>
        /// Initializes a new instance of the MarkerTracePanelInfo class.
        /// </summary>
        /// <param name="data">Interface that stores the collection of dates.</param>
        public MarkerTracePanelInfo(IDataDictionary  data)
            : base(data)
        {
			m_maxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
			this.AddEventInfo(
				m_maxHoldState,
				OnMaxHoldStateValueChanged,
				"AfterValueChanged",
				true);

			m_minHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
			this.AddEventInfo(
				m_minHoldState,
				OnMinHoldStateValueChanged,
				"AfterValueChanged",
				true);

			// setup a data objects reader and handler for the selected marker.
			m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
			this.AddEventInfo(
				m_selectedMarker,
				OnSelectedMarkerChanged,
				"AfterValueChanged",
				true);

			// Reruns all three handlers on every activation, so the enabled states and the list
			// binding reflect the current parameter values.
			this.ActiveContext = delegate(object sender, EventArgs e)
			{
				OnMaxHoldStateValueChanged(sender,EventArgs.Empty);
				OnMinHoldStateValueChanged(sender,EventArgs.Empty);
				OnSelectedMarkerChanged(sender,EventArgs.Empty);
			};

            // The handlers use the button fields and OneOfNInfoListCollection[0], and both of
            // these exist only after AddKeys runs.
            AddKeys();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Add keys used by the softpanel.
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTrace;
            Name = "_markerTrace";
            this.HelpContext = 40663;

            // Used as the single label of the average key and as the second label line of both
            // hold keys.
            string level0Label = "RF Envelope";

            m_averageTraceButton = AddOneOfn("m_AverageTraceButton", level0Label);
            m_upperLimitMaskBtn = AddOneOfn("m_UpperLimitMask_Btn", "Upper Mask");
            // The mask keys stay hidden but are still members of the one-of-N list.
            m_upperLimitMaskBtn.Visible = false;
            m_lowerLimitMaskBtn = AddOneOfn("m_LowerLimitMask_Btn", "Lower Mask");
            m_lowerLimitMaskBtn.Visible = false;
            // Passing a second label makes AddOneOfn switch these keys to the Small style.
            m_maxHoldTraceButton = AddOneOfn("m_MaxHoldTraceButton", SoftpanelResources.MaxHold, level0Label);
            m_minHoldTraceButton = AddOneOfn("m_MinHoldTraceButton", SoftpanelResources.MinHold, level0Label);

            // Each key carries a distinct MarkerTraceType as its ButtonData.
            m_averageTraceButton.ButtonData = MarkerTraceType.Average;
            m_maxHoldTraceButton.ButtonData = MarkerTraceType.MaxHold;
            m_minHoldTraceButton.ButtonData = MarkerTraceType.MinHold;
            m_upperLimitMaskBtn.ButtonData = MarkerTraceType.UpperLimitMask;
            m_lowerLimitMaskBtn.ButtonData = MarkerTraceType.LowerLimitMask;
            
            OneOfNInfoList oneOfNInfoList 
				= new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_averageTraceButton, 
                    m_upperLimitMaskBtn,
                    m_lowerLimitMaskBtn,
					m_maxHoldTraceButton,
					m_minHoldTraceButton
				}
			);
            // This is the only list added here, so OneOfNInfoListCollection[0] in
            // OnSelectedMarkerChanged refers to it.
            this.OneOfNInfoListCollection.Add(oneOfNInfoList);
        }
        /// <summary>
        /// Creates a Standard key, or a Small key when label2 is given, and adds it to the panel,
        /// so the order of calls sets the order of the keys.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfn(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.ButtonStyle = ImmediateActionStyle.Standard;
            keyInfo.Name = name;
            keyInfo.LabelText1 = label;
            if (null != label2)
            {
                keyInfo.LabelText2 = label2;
                keyInfo.ButtonStyle = ImmediateActionStyle.Small;
            }
            // The click only goes back to the previous panel; it writes no parameter itself.
            keyInfo.Click = delegate(object sender, EventArgs e)
            {
                this.Previous();
            };
            keyInfo.UserEnabled = true;
            this.Add(keyInfo);
            return keyInfo;
        }

		private void OnMaxHoldStateValueChanged(object sender, EventArgs e)
		{
			if (m_maxHoldState != null)
			{
				// The enabled state mirrors the parameter; for example, PVT_MaxHoldState=false
				// disables the max hold key.
				m_maxHoldTraceButton.Enabled = m_maxHoldState.Value;
			}
		}

		private void OnMinHoldStateValueChanged(object sender, EventArgs e)
		{
			if (m_minHoldState != null)
			{
				m_minHoldTraceButton.Enabled = m_minHoldState.Value;
			}
		}

		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			IEnumParameterArray param
				= _dataDictionary.SafeGet<IEnumParameterArray>(
					"MarkerTraceEnum");
			
			// For example, SelectedMarker=1 binds the list to param[0]. The marker value must be
			// at least 1 and "MarkerTraceEnum" must exist.
			OneOfNInfoListCollection[0].BindParameter = param[m_selectedMarker.Value - 1];
		}
		#endregion
	}
}
