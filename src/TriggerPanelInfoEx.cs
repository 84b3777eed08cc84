/*
 * Builds the main trigger source panel, with one key per trigger source the platform supports,
 * spread over up to three pages. Every constructor overload packs its settings into one object
 * array and passes it to the array constructor. That constructor reads its own entries, then calls
 * AddKeys, AddEvents and InitializeOneOfNInfoList in that order. AddKeys decides which keys appear
 * from platform database flags and availability fields, while InitializeOneOfNInfoList groups the
 * source keys over m_triggerSource. Derived classes override these two methods to change the
 * layout.
 */
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for TriggerPanelInfoEx.
    /// </summary>
    public class TriggerPanelInfoEx : TriggerPanelBaseInfo
    {
        #region Constructors

        /// <summary>
        /// Array layout used by the overloads: [0] RF burst relative available, [1] RF burst
        /// default, [2] holdoff type support, [3] source override parameter, [5] measurement view
        /// container. Index 4 is set to null only in the view overload.
        /// </summary>
        public TriggerPanelInfoEx(IDataDictionary data) : this(data, new object[] { false, false, false, null }) { }
        public TriggerPanelInfoEx(IDataDictionary data, bool isRfBurstRelAvailable) : this(data, new object[] { isRfBurstRelAvailable, false, false, null }) { }
        public TriggerPanelInfoEx(IDataDictionary data, bool isRfBurstRelAvailable, MeasurementViewContainer theView) : this(data, new object[] { isRfBurstRelAvailable, false, false, null, null, theView }) { }
        public TriggerPanelInfoEx(IDataDictionary data, bool isRfBurstRelAvailable, bool isRfBurstDefault) : this(data, new object[] { isRfBurstRelAvailable, isRfBurstDefault, false, null }) { }
        public TriggerPanelInfoEx(IDataDictionary data, bool isRfBurstRelAvailable, bool isRfBurstDefault, bool supportTriggerHoldoffType) : this(data, new object[] { isRfBurstRelAvailable, isRfBurstDefault, supportTriggerHoldoffType, null }) { }
        public TriggerPanelInfoEx(IDataDictionary data, bool isRfBurstRelAvailable, bool isRfBurstDefault, bool supportTriggerHoldoffType, IEnumParameter sourceOverride) : this(data, new object[] { isRfBurstRelAvailable, isRfBurstDefault, supportTriggerHoldoffType, sourceOverride }) { }
        public TriggerPanelInfoEx(IDataDictionary data, object[] args): base(data, args)
        {
            // Only indexes 0, 2 and 5 are read here, and the whole array also goes to the base
            // constructor. A null or empty array leaves these fields unchanged.
            if (args != null && args.Length >= 1)
            {
                m_isRfBurstRelAvailable = (bool)args[0];
                if (args.Length >= 3) { m_supportTriggerHoldoffType = (bool)args[2]; }
                // Pass MeasurementViewContainer through param array instead of adding to existing signature
                if (args.Length >= 6) { m_measViewContainer = (MeasurementViewContainer)args[5]; }
            }

            // AddKeys runs after the fields above are set because it reads m_isRfBurstRelAvailable
            // and m_measViewContainer. As a virtual call from the constructor, an override runs
            // before its own class's constructor body.
            AddKeys();
            AddEvents();
            InitializeOneOfNInfoList();

            Title = SoftpanelResources.TriggerTitle;
            HelpContext = 3371;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Called from the constructor to create the OneOfInfoList
        /// used to process events. Can be overridden to add application
        /// unique triggers (e.g. Volts, Pwr, Spectrum Analyzer).
        /// </summary>
        protected virtual void InitializeOneOfNInfoList()
        {
            OneOfNInfoList list = new OneOfNInfoList();
            // All source keys are grouped over the trigger source parameter, and optional ones
            // join only when their availability flag is set.
            list.BindParameter = m_triggerSource;
            list.Add(FreeRun);
            list.Add(Video);
            list.Add(Line);
            if (m_ProtocolChanDetEventAvail)
            {
                list.Add(ProtocolChanDetEvent);
            }
            if (m_ProtocolFrameAlignedEventAvail)
            {
                list.Add(ProtocolFrameAlignedEvent);
            }
            list.Add(Ext1);
            if (m_trig2OutAvail)
            {
                list.Add(Ext2);
            }
            list.Add(RfBurst);
            list.Add(PeriodicTimer);
            list.Add(BasebandIQ);
            list.Add(Tv);
            if (m_ProtocolEventAvail)
            {
                list.Add(ProtocolEvent);
            }

            if (m_trig3Avail)
            {
                list.Add(Ext3);
            }
            if (m_trig4Avail)
            {
                list.Add(Ext4);
            }
            if (m_PxiBackplaneAvail)
            {
                list.Add(Pxi);
            }
            if (m_InternalAvail)
            {
                list.Add(Internal);
            }

            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Called from the constructor to create trigger keys for
        /// the soft panel. Can be overridden to add application 
        /// unique triggers (e.g. Volts, Pwr, Spectrum Analyzer).
        /// </summary>
        protected virtual void AddKeys()
        {
            Hashtable pdbTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Each flag is unboxed directly, so the platform database must hold a bool under every
            // one of these names.
            bool isVideoAvailable = (bool)pdbTable["Video Trigger Available"];
            bool isLineAvailable = (bool)pdbTable["Line Trigger Available"];
            bool isExternal1Available = (bool)pdbTable["External1 Trigger Available"];
            bool isExternal2Available = (bool)pdbTable["External2 Trigger Available"];
            bool isRfBurstAvailable = (bool)pdbTable["RFBurst Trigger Available"];
            bool isPeriodicTimerAvailable = (bool)pdbTable["Periodic Timer Available"];
            bool isAutoHoldoffAvailable = (bool)pdbTable["Trig Auto-Holdoff Available"];
            bool isPxiBackplaneAvailable = (bool)pdbTable["Pxi Backplane Trigger Available"];

            AddFreeRunKey();

            // The video slot falls back to the protocol channel-detect key when video is
            // unavailable. The line and External 2 slots below fall back in the same way to the
            // frame-aligned and protocol event keys.
            if (isVideoAvailable)
            {
                AddVideoKey();
            }
            else if (m_ProtocolChanDetEventAvail)
            {
                AddProtocolChanDetEventKey();
            }

            if (isLineAvailable)
            {
                AddLineKey();
            }
            else if (m_ProtocolFrameAlignedEventAvail)
            {
            AddProtocolFrameAlignedEventKey();
        }
            if (isExternal1Available)
            {
                AddExternal1Key();
            }

            if (isExternal2Available)
            {
                AddExternal2Key();
            }
            else if(m_ProtocolEventAvail)
            {
                AddProtocolEventKey();
            }

            if (isRfBurstAvailable)
            {
                AddRfBurstKey(m_isRfBurstRelAvailable);
            }

            // Adds a page break only when at least one of the listed conditions holds. For
            // example, with no periodic timer, LXI, baseband IQ, TV, Fmt, auto holdoff or PXI, no
            // break is added here.
            if (isPeriodicTimerAvailable || m_LxiVisible || m_supportsBbiq || m_enableTV.Value || m_fmtAvail.Value || isAutoHoldoffAvailable || m_PxiBackplaneAvail)
            {
                AddPageBreak();
            }
            if (isPeriodicTimerAvailable)
            {
                AddPeriodicTimerKey();
            }

            AddLxiKey();
            AddBbiqKey();
            AddTvKey();
            if (m_measViewContainer != null)
            {
                // Stores, under "FmtExitSoftPanel", how to re-create this panel with the same view
                // container, before the Fmt key is added.
                SoftPanelActivationInfo exitInfo = new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] 
                    {
                        _dataDictionary, m_isRfBurstRelAvailable, m_measViewContainer
                    }
                    );
                _dataDictionary["FmtExitSoftPanel"] = exitInfo;
                AddFmtKey(m_measViewContainer);
            }
            if (m_PxiBackplaneAvail) { AddPxiKey(); }
            // Auto holdoff also needs SteppedBucketsTriggerLimit to be false for the current
            // dictionary.
            if (isAutoHoldoffAvailable && !InputOutputUtility.SteppedBucketsTriggerLimit(_dataDictionary))
            {
                AddAutoHoldoffKey();
            }
			// The External 3, External 4 and internal keys go on a further page only when at least
			// one of them exists.
			if (m_trig3Avail || m_trig4Avail || m_InternalAvail)
            {
				AddPageBreak();
				if (m_trig3Avail) { AddExternal3Key(); }
				if (m_trig4Avail) { AddExternal4Key(); }
                if(m_InternalAvail){AddInternalKey();}
			}
        }

        #endregion
    }
}
