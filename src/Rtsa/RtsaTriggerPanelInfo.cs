/*
 * Builds the RTSA trigger soft panel. The constructor first sets the fields that key creation
 * reads. It then adds the trigger source keys, a Video level key that branches to the generic
 * trigger setup panel, FMT keys when a view is given, and a Trigger Holdoff on/off key. Finally it
 * wires parameter events and groups the source keys into one one-of-N list bound to the trigger
 * source parameter. The holdoff key is enabled or disabled from the trigger source when the keys
 * are built and again on every later source change, and is disabled whenever the source is FMT.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.SA.Utils;
using Keysight.SA.Utils.Implementation;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.GPSA;
using Agilent.SA.Frequency;
using Agilent.SA.FrameworkPresentation;

namespace Agilent.SA.Measurements.Rtsa
{
    internal class RtsaTriggerPanelInfo : TriggerPanelBaseInfo
    {
        /// <summary>
        /// Created in AddHoldoffKey and used by OnTriggerSource_ValueChanged; that handler can rely
        /// on it because the constructor calls AddEvents after AddKeys.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_trigHoldoff;

        /// <summary>
        /// Short form, also used for the FMT exit panel in AddKeys; it passes false for RF burst
        /// default and holdoff type support, and null for the source override.
        /// </summary>
        public RtsaTriggerPanelInfo(IDataDictionary data, bool isRfBurstRelAvailable, MeasurementViewContainer theView)
            : this(data, isRfBurstRelAvailable, false, false, null, theView)
        {   // For compatibility reason, call the other constructor with default values
        }
        
        /// <summary>
        /// All six arguments also go to the base as an object array, alongside the data dictionary
        /// itself.
        /// </summary>
        public RtsaTriggerPanelInfo(IDataDictionary data, bool isRfBurstRelAvailable, bool isRfBurstDefault, bool supportTriggerHoldoffType, IEnumParameter sourceOverride, MeasurementViewContainer theView)
            : base(data, new object[] { data, isRfBurstRelAvailable, isRfBurstDefault, supportTriggerHoldoffType, sourceOverride, theView })
        {
            // These fields must be set before AddKeys, which reads m_measView to decide on the FMT
            // keys and m_isRfBurstRelAvailable for the RF burst key.
            m_measView = theView;
            m_supportTriggerHoldoffType = supportTriggerHoldoffType;
            m_isRfBurstRelAvailable = isRfBurstRelAvailable;
            AddKeys();
            AddEvents();

            // Runs after AddKeys, which adds the source keys this list groups.
            InitializeOneOfNInfoList();

            Title = SoftpanelResources.TriggerTitle;
            HelpContext = 3371;
        }

        /// <summary>
        /// Groups the trigger source keys into one one-of-N list bound to m_triggerSource, so they
        /// act as a single set of choices for that parameter.
        /// </summary>
        private void InitializeOneOfNInfoList()
        {
            OneOfNInfoList oneofn = new OneOfNInfoList();
            oneofn.BindParameter = m_triggerSource;
            oneofn.Add(FreeRun);
            oneofn.Add(Video);
            oneofn.Add(Line);
            oneofn.Add(Ext1);
            // External 2 joins the list only when m_trig2OutAvail is set, although AddKeys calls
            // AddExternal2Key in every case.
            if (m_trig2OutAvail)
                oneofn.Add(Ext2);
            oneofn.Add(RfBurst);
            oneofn.Add(PeriodicTimer);
            oneofn.Add(Fmt);

            OneOfNInfoListCollection.Add(oneofn);
        }

        /// <summary>
        /// Builds an on/off active function key that edits the "Trigger Holdoff" value and toggles
        /// it through "Trigger Holdoff State"; the Enabled value set here is overridden right
        /// afterwards in AddKeys, according to the trigger source.
        /// </summary>
        private void AddHoldoffKey()
        {
                m_trigHoldoff = SoftKeyInfoFactory.CreateInstance(m_trigHoldoff);
                m_trigHoldoff.ButtonStyle = ActiveFunctionStyle.OnOff;
                m_trigHoldoff.SetMultilineLabels(SoftpanelResources.TrigHoldoff);
                m_trigHoldoff.BinaryLeftText = SoftpanelResources.On;
                m_trigHoldoff.BinaryRightText = SoftpanelResources.Off;
                m_trigHoldoff.Enabled = true;
                m_trigHoldoff.KeyState = SoftKeyStates.Normal;
                m_trigHoldoff.Name = "_trigHoldoff";
                m_trigHoldoff.UserEnabled = true;
                m_trigHoldoff.Visible = true;
                m_trigHoldoff.Position = 5;
                m_trigHoldoff.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Trigger Holdoff");
                m_trigHoldoff.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
                m_trigHoldoff.HelpContext = 3437;
                Add(m_trigHoldoff);
        }

        /// <summary>
        /// Keys are added in display order; the page break separates the first group from the
        /// periodic timer, FMT and holdoff keys.
        /// </summary>
        private void AddKeys()
        {
            AddFreeRunKey();
            AddVideoKey(SoftpanelResources.LevelSetupTitle);
            Video.SetMultilineLabels("Level");
            Video.SetMultilineSupplemental("(Time Domain)");
            // The arguments match the fifteen-parameter RtsaTriggerSetupGenericPanelInfo
            // constructor: the video level, slope, delay and delay state parameter names, an empty
            // zero span compensation name, six enable and visible flags, then the
            // acquisitions-per-trigger and total-time parameter names.
            Video.BranchContext = new SoftPanelActivationInfo(typeof(RtsaTriggerSetupGenericPanelInfo), new object[] {
                                                                                                                    _dataDictionary,
                                                                                                                    SoftpanelResources.LevelSetupTitle,
	                                                                                                                "Video Trigger Level",
	                                                                                                                "Video Trigger Slope",
																													"Video Trigger Delay",
																													"Video Trigger Delay State",
                                                                                                                    "", // no zero span delay comp in Rtsa
                                                                                                                    true, // levelEnabled
                                                                                                                    true, // levelVisible
                                                                                                                    true, // delayEnabled
                                                                                                                    m_isTrigDelayAvailable, // delayVisible
                                                                                                                    false, // compEnabled
                                                                                                                    false, // compVisible
	                                                                                                                "VideoTriggerAcqPerTrigger",
	                                                                                                                "VideoTriggerTotalTime"
            });
            Video.HelpContext = 51045;
            AddLineKey();
            AddExternal1Key();
            AddExternal2Key();
            AddRfBurstKey(m_isRfBurstRelAvailable);
            AddPageBreak();
            AddPeriodicTimerKey();
            // The FMT keys need a measurement view, so a panel built without one gets neither the
            // FMT key nor the FMT editor key.
            if (m_measView != null)
            {
                // Stored in the dictionary so the FMT panels can return to a newly built trigger
                // panel; it uses the three-argument constructor, so that panel gets the default RF
                // burst default, holdoff type support and source override.
                SoftPanelActivationInfo exitPanelInfo = new SoftPanelActivationInfo(typeof(RtsaTriggerPanelInfo), new object[] { _dataDictionary, m_isRfBurstRelAvailable, m_measView });
                _dataDictionary["FmtExitSoftPanel"] = exitPanelInfo;
                AddFmtKey(m_measView);
                AddFmtEditorKey(m_measView);
            }
            AddHoldoffKey();
            // Sets the initial holdoff state: with the source at FMT the key starts disabled, and
            // with Video or Free Run it starts enabled; OnTriggerSource_ValueChanged applies the
            // same rule on later changes.
            if (m_triggerSource.Value.Equals(TriggerSource.Fmt))
                m_trigHoldoff.Enabled = false;
            else
                m_trigHoldoff.Enabled = true;
        }

        protected override void OnTriggerSource_ValueChanged(object sender, EventArgs e)
        {
            // Base handling runs first, then the holdoff key follows the new source by the same
            // rule used at the end of AddKeys.
            base.OnTriggerSource_ValueChanged(sender, e);
            IEnumParameter source = (IEnumParameter)sender;
            if (source.Value.Equals(TriggerSource.Fmt))
                m_trigHoldoff.Enabled = false;
            else
                m_trigHoldoff.Enabled = true;
        }

        protected override void AddEvents()
        {
            AddEventInfo(m_triggerSource, new EventHandler(OnTriggerSource_ValueChanged), "AfterValueChanged", true);
            AddEventInfo(m_inputPort, new EventHandler(OnInputPort_ValueChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["Periodic Timer Sync Source"], new EventHandler(OnPeriodicTimerSyncSource_ValueChanged), "AfterValueChanged", true);
            // One handler serves both holdoff parameters, so a change to either the value or its
            // on/off state takes the same path.
            EventHandler trigHoldoffHandler = new EventHandler(OnHoldoffParam_ValueChanged);
            AddEventInfo(_dataDictionary["Trigger Holdoff"], trigHoldoffHandler, "AfterValueChanged", false);
            AddEventInfo(_dataDictionary["Trigger Holdoff State"], trigHoldoffHandler, "AfterValueChanged", false);
            AddEventInfo(m_externalSourceState, new EventHandler(ExternalSourceState_ValueChanged), "AfterValueChanged", true);
            // The external source trigger shares ExternalSourceState_ValueChanged with the
            // external source state.
            AddEventInfo(m_externalSourceTrigger, new EventHandler(ExternalSourceState_ValueChanged), "AfterValueChanged", false);
        }
    }
}
