/*
 * Builds the "Advanced" soft-key panel for the PvT measurement, binding its keys to named
 * parameters in the data dictionary and keeping them in step with those parameters. The
 * constructor looks up every parameter first and then creates the keys, so each key can be tied to
 * a parameter that was found; a lookup that yields null leaves its key unbound. ConnectEvents
 * subscribes to threshold-type and IF-gain changes and then refreshes the keys from current
 * values, and DisconnectEvents removes the same handlers. The threshold key swaps between an
 * absolute and a relative amplitude buffer as the threshold type changes, and the IF gain key
 * branches to a separate IF gain panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Keysight.SA.Instrument.FrontEnd;

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// Advanced panel for PvT.
    /// </summary>
    public class AltAdvancedPanelInfo : SoftPanelInfo
    {
        #region local variables

        /// <summary>
        /// Keys are kept as fields so the change handlers can update them after AddKeys has created
        /// and added them.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_ThresholdLvl_Btn;
        private IActiveFunctionSoftKeyInfo m_BurstSlopeThreshold_Btn;
        private IActiveFunctionSoftKeyInfo m_BurstSlopeDetectInterval_Btn;
        private IActiveFunctionSoftKeyInfo m_TimeRefOffset_Btn;
        private IAutoOneOfNSoftKeyInfo m_IFGain_Btn;
        private IActiveFunctionSoftKeyInfo m_HWVideoDecimation_Btn;
        private IActiveFunctionSoftKeyInfo m_PointsInResultTrace_Btn;

        /// <summary>
        /// Any of these may be null, because the `as` cast yields null when the bound object is not
        /// of the requested interface; AddKeys and ConnectEvents test for null before using them.
        /// </summary>
        private IEnumParameter m_ThresholdType;
        /// <summary>
        /// The threshold key edits one of these two buffers, chosen by m_ThresholdType in
        /// DoChange_ThresholdType.
        /// </summary>
        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
        private IDoubleParameter m_BurstSlopeThreshold;
        private ITimeParameter m_BUrstSlopeDetectPeriod;
        private ITimeParameter m_TimeRefOffset;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGain;
        private IIntParameter m_PointsInResultTrace;
        private IBooleanParameter m_HWVideoDecimationAuto;
        private IIntParameter m_HWVideoDecimation;

        #endregion local variables

        #region construction

        public AltAdvancedPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Parameters must be bound before the keys are built, because AddKeys attaches these
            // fields to the keys; with the order reversed every null check would skip and no key
            // would be bound.
            InitializeParams();
            AddKeys();
        }

        private void InitializeParams()
        {
            m_ThresholdType = DicUtil.SafeBind(_dataDictionary, "PvT_ThresholdType", typeof(IEnumParameter)) as IEnumParameter;
            m_AbsAmpThresholdInputBuffer = DicUtil.SafeBind(_dataDictionary, "PvT_AbsAmpThresholdInputBuffer", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_RelAmpThresholdInputBuffer = DicUtil.SafeBind(_dataDictionary, "PvT_RelAmpThresholdInputBuffer", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            m_BurstSlopeThreshold = DicUtil.SafeBind(_dataDictionary, "PvT_BurstSlopeThreshold", typeof(IDoubleParameter)) as IDoubleParameter;
            m_BUrstSlopeDetectPeriod = DicUtil.SafeBind(_dataDictionary, "PvT_BurstSlopeDetectPeriod", typeof(ITimeParameter)) as ITimeParameter;
            m_TimeRefOffset = DicUtil.SafeBind(_dataDictionary, "PvT_TimeRefOffset", typeof(ITimeParameter)) as ITimeParameter;
            m_IFGainAuto = DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            m_IFGain = DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
            m_HWVideoDecimationAuto = DicUtil.SafeBind(_dataDictionary, "PVT_HWVideoDecimationAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            m_HWVideoDecimation = DicUtil.SafeBind(_dataDictionary, "PVT_HWVideoDecimation", typeof(IIntParameter)) as IIntParameter;
            m_PointsInResultTrace = DicUtil.SafeBind(_dataDictionary, "PVT_PointsInResultTrace", typeof(IIntParameter)) as IIntParameter;
        }

        private void AddKeys()
        {
            Title = "Advanced";
            Name = "_advanced";

            m_ThresholdLvl_Btn = SoftKeyInfoFactory.CreateInstance(m_ThresholdLvl_Btn);
            m_ThresholdLvl_Btn.Name = "m_ThresholdLvl_Btn";
            m_ThresholdLvl_Btn.ButtonStyle = ActiveFunctionStyle.BinaryReadbackLabel;
            m_ThresholdLvl_Btn.LabelText1 = "Threshold Lvl";
            m_ThresholdLvl_Btn.BinaryLeftText = "Abs";
            m_ThresholdLvl_Btn.BinaryRightText = "Rel";
            if (m_ThresholdType != null)
            {
                // The enum parameter drives the Abs/Rel toggle; the amplitude value the key edits
                // is attached later by DoChange_ThresholdType.
                m_ThresholdLvl_Btn.SelectedEnumParameter = m_ThresholdType;
            }
            this.Add(m_ThresholdLvl_Btn);

            m_BurstSlopeThreshold_Btn = SoftKeyInfoFactory.CreateInstance(m_BurstSlopeThreshold_Btn);
            m_BurstSlopeThreshold_Btn.Name = "m_BurstSlopeThreshold_Btn";
            m_BurstSlopeThreshold_Btn.ButtonStyle = ActiveFunctionStyle.Metric;
            m_BurstSlopeThreshold_Btn.LabelText1 = "Burst Slope";
            m_BurstSlopeThreshold_Btn.LabelText2 = "Threshold";
            if (m_BurstSlopeThreshold != null)
            {
                m_BurstSlopeThreshold_Btn.SelectedDataParameter = m_BurstSlopeThreshold;
            }
            this.Add(m_BurstSlopeThreshold_Btn);

            m_BurstSlopeDetectInterval_Btn = SoftKeyInfoFactory.CreateInstance(m_BurstSlopeDetectInterval_Btn);
            m_BurstSlopeDetectInterval_Btn.Name = "m_BurstSlopeDetectInterval_Btn";
            m_BurstSlopeDetectInterval_Btn.ButtonStyle = ActiveFunctionStyle.Metric;
            m_BurstSlopeDetectInterval_Btn.LabelText1 = "Burst Slope";
            m_BurstSlopeDetectInterval_Btn.LabelText2 = "Detect Intvl";
            if (m_BUrstSlopeDetectPeriod != null)
            {
                m_BurstSlopeDetectInterval_Btn.SelectedDataParameter = m_BUrstSlopeDetectPeriod;
            }
            this.Add(m_BurstSlopeDetectInterval_Btn);

            m_PointsInResultTrace_Btn = SoftKeyInfoFactory.CreateInstance(m_PointsInResultTrace_Btn);
            m_PointsInResultTrace_Btn.Name = "m_PointsInResultTrace_Btn";
            m_PointsInResultTrace_Btn.ButtonStyle = ActiveFunctionStyle.Number;
            m_PointsInResultTrace_Btn.LabelText1 = "Points In Trace";
            // Created and bound but hidden, so it stays in the panel's key list without being
            // shown.
            m_PointsInResultTrace_Btn.Visible = false;
            if (m_PointsInResultTrace != null)
            {
                m_PointsInResultTrace_Btn.SelectedDataParameter = m_PointsInResultTrace;
            }
            this.Add(m_PointsInResultTrace_Btn);

            m_TimeRefOffset_Btn = SoftKeyInfoFactory.CreateInstance(m_TimeRefOffset_Btn);
            m_TimeRefOffset_Btn.Name = "m_TimeRefOffset_Btn";
            m_TimeRefOffset_Btn.ButtonStyle = ActiveFunctionStyle.Number;
            m_TimeRefOffset_Btn.LabelText1 = "Time Ref Offset";
            if (m_TimeRefOffset != null)
            {
                m_TimeRefOffset_Btn.SelectedDataParameter = m_TimeRefOffset;
            }
            this.Add(m_TimeRefOffset_Btn);

            m_IFGain_Btn = SoftKeyInfoFactory.CreateInstance(m_IFGain_Btn);
            m_IFGain_Btn.Name = "m_IFGain_Btn";
            // The rotary style value is cast to the branch style type that this key's ButtonStyle
            // takes.
            m_IFGain_Btn.ButtonStyle = (OneOfNBranchStyle)RotaryStyle.DoubleOneOfN;
            m_IFGain_Btn.LabelText1 = "IF Gain";
            // Initial text only; ConnectEvents replaces it with the text from
            // IfGainPanelInfo.GetReadback.
            m_IFGain_Btn.Readback1 = "Low Gain";
            // Pressing this key opens PvtIFGainPanelInfo rather than editing a value, so no data
            // parameter is bound; Auto and Readback1 are set by the IF gain handlers instead.
            m_IFGain_Btn.BranchContext = new SoftPanelActivationInfo(typeof(PvtIFGainPanelInfo));

            // Availability is read once here; nothing in this class changes Visible afterwards.
            m_IFGain_Btn.Visible = IoUtils.IFGainIsAvailable;
            this.Add(m_IFGain_Btn);

            m_HWVideoDecimation_Btn = SoftKeyInfoFactory.CreateInstance(m_HWVideoDecimation_Btn);
            m_HWVideoDecimation_Btn.Name = "m_HWVideoDecimation_Btn";
            m_HWVideoDecimation_Btn.ButtonStyle = ActiveFunctionStyle.OnOffUnknown;
            m_HWVideoDecimation_Btn.LabelText1 = "HW Decimation";
            // Hidden, and no parameter is bound to this key.
            m_HWVideoDecimation_Btn.Visible = false;
            this.Add(m_HWVideoDecimation_Btn);

            this.HelpContext = 20769;
            m_ThresholdLvl_Btn.HelpContext = 20742;
            m_BurstSlopeThreshold_Btn.HelpContext = 20743;
            m_BurstSlopeDetectInterval_Btn.HelpContext = 20744;
            m_TimeRefOffset_Btn.HelpContext = 20745;
            m_IFGain_Btn.HelpContext = 20746;
        }

        #endregion construction

        #region connect events

        protected override void ConnectEvents()
        {
            // The base class connects its own events first, then this panel adds its handlers.
            base.ConnectEvents();

            if (m_ThresholdType != null)
            {
                // Subscribe before the refresh calls below, so a change arriving after connection
                // is not missed.
                m_ThresholdType.AfterValueChanged += new EventHandler(OnThresholdType_ValueChanged);
                // The toggle is false only for Relative; any other threshold type sets it true.
                if ((AbsRelType)m_ThresholdType.Value == AbsRelType.Relative)
                {
                    m_ThresholdLvl_Btn.BinaryToggle = false;
                }
                else
                {
                    m_ThresholdLvl_Btn.BinaryToggle = true;
                }
            }

            if (m_IFGainAuto != null)
            {
                m_IFGainAuto.AfterValueChanged += new EventHandler(OnIFGainAuto_ValueChanged);
            }

            if (m_IFGain != null)
            {
                m_IFGain.AfterValueChanged += new EventHandler(OnIFGain_ValueChanged);
            }

            // Brings the keys up to date with values that may have changed while the panel was
            // disconnected, since no handler ran during that time.
            DoChange_ThresholdType();
            DoChange_IfGainAuto();
            DoChange_IFGain();
        }

        protected override void DisconnectEvents()
        {
            if (m_ThresholdType != null)
            {
                // Removing a newly created delegate works because delegates compare equal when
                // they share the same target and method.
                m_ThresholdType.AfterValueChanged -= new EventHandler(OnThresholdType_ValueChanged);
            }

            if (m_IFGainAuto != null)
            {
                m_IFGainAuto.AfterValueChanged -= new EventHandler(OnIFGainAuto_ValueChanged);
            }

            if (m_IFGain != null)
            {
                m_IFGain.AfterValueChanged -= new EventHandler(OnIFGain_ValueChanged);
            }

            // Handlers are removed before the base class disconnects, the reverse of the order in
            // ConnectEvents.
            base.DisconnectEvents();
        }

        #endregion connect events

        #region user input

        private void OnThresholdType_ValueChanged(object sender, EventArgs e)
        {
            DoChange_ThresholdType();
        }

        private void DoChange_ThresholdType()
        {
            // Only Absolute selects the absolute buffer; every other value selects the relative
            // one.
            if ((AbsRelType)m_ThresholdType.Value == AbsRelType.Absolute)
            {
                m_ThresholdLvl_Btn.SelectedDataParameter = m_AbsAmpThresholdInputBuffer;
                // If the threshold key is the active function, its entry is re-pointed too, so a
                // value typed next goes to the buffer matching the new type.
                if (ActiveFunction == m_ThresholdLvl_Btn)
                {
                    ActiveFunction.SelectedDataParameter = m_AbsAmpThresholdInputBuffer;
                }
            }
            else
            {
                m_ThresholdLvl_Btn.SelectedDataParameter = m_RelAmpThresholdInputBuffer;
                if (ActiveFunction == m_ThresholdLvl_Btn)
                {
                    ActiveFunction.SelectedDataParameter = m_RelAmpThresholdInputBuffer;
                }
            }

        }

        private void OnIFGainAuto_ValueChanged(object sender, EventArgs e)
        {
            DoChange_IfGainAuto();
            // The readback is recomputed as well as the Auto flag, so the key's text follows an
            // auto change and not just a gain change.
            DoChange_IFGain();
        }

        private void OnIFGain_ValueChanged(object sender, EventArgs e)
        {
            DoChange_IFGain();
        }

        private void DoChange_IfGainAuto()
        {
            // Mirrors the auto flag onto the key; this and DoChange_IFGain are called by both IF
            // gain handlers and by ConnectEvents.
            m_IFGain_Btn.Auto = m_IFGainAuto.Value;
        }

        private void DoChange_IFGain()
        {
            // The readback is built from the data dictionary by the shared IF gain panel, so this
            // key shows the same text as that panel.
            m_IFGain_Btn.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
        }


        #endregion user input
    }
}
