/*
 * Builds the gate source softpanel on top of the shared trigger panel base. Which source keys
 * appear depends on flags in the "PlatformDatabase" hashtable and on availability flags held by
 * the base. The constructor first settles m_gateSource, using the given parameter or else
 * "GateSource" from the data dictionary. It then creates the keys in AddKeys, points the periodic
 * timer key at its own setup panel and wires events. Only after that does it build the one-of-N
 * list, because the list adds the key objects that AddKeys produced. The list is bound to
 * m_gateSource, and the title and help context are set last.
 */
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The softpanel setup for the gate sourc
    /// </summary>
	class GateSourcePanelInfo : TriggerPanelBaseInfo
	{
        /// <summary>
        /// The trigger source parameter as set by this panel
        /// </summary>
        private IEnumParameter m_gateSource;

		/// <summary>
		/// The three bool flags are accepted but not used; only data and sourceOverride are
		/// forwarded to the two-argument constructor.
		/// </summary>
		public GateSourcePanelInfo(IDataDictionary data, bool isRfBurstRelAvailable, bool isRfBurstDefault, bool supportTriggerHoldoffType,  IEnumParameter sourceOverride)
			: this(data, sourceOverride)
		{
		}

        /// <summary>
        /// Gives the base a fixed argument array with all three flags false and the gate source
        /// last.
        /// </summary>
        public GateSourcePanelInfo(IDataDictionary data, IEnumParameter gateSource)
			: base(data, new object[]{ data, false, false, false, gateSource })
		{
            // Cleared before AddKeys runs and before the periodic timer branch context captures
            // it, so the value handed to the periodic timer setup panel is false.
            m_isTrigDelayAvailable = false;
            // A null argument falls back to the data dictionary's "GateSource" parameter.
            m_gateSource = gateSource != null ? gateSource : _dataDictionary.SafeGet<IEnumParameter>("GateSource");
			AddKeys();

            // Selectables don't have parameters (currently) so there's a contextual navigation action (either browse or branch)
            if (PeriodicTimer != null)
            {
                // Pressing the periodic timer key branches to its setup panel, which is built from
                // the data dictionary, the trigger-delay flag and true.
                PeriodicTimer.BranchContext = new SoftPanelActivationInfo(typeof(TriggerPeriodicTimerPanelInfo), new object[] { _dataDictionary, m_isTrigDelayAvailable, true });
            }
            AddEvents();

            // Must run after AddKeys, because it adds the key objects that AddKeys created.
            InitializeOneOfNInfoList();

            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.GateSourceTitle;
            HelpContext = 3304;
        }


        private void InitializeOneOfNInfoList()
        {
            OneOfNInfoList gateSourceOneOfNInfoList = new OneOfNInfoList();

            // Each lookup below casts directly, so the hashtable must hold a bool under every key
            // used; a missing entry makes the unboxing throw.
            Hashtable vars = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            gateSourceOneOfNInfoList.BindParameter = m_gateSource;

            //Video
            bool isGateSourceVideoAvail = (bool)vars["GateSourceVideoAvail"];
            if (isGateSourceVideoAvail)
            {
                // Video, Line and the three protocol events join the list under the same
                // conditions AddKeys used when creating their keys.
                gateSourceOneOfNInfoList.Add(Video);
            }


            //Line trigger
            bool isLineTriggerAvail = (bool)vars["Line Trigger Available"];
            if (isLineTriggerAvail)
            {
                gateSourceOneOfNInfoList.Add(Line);
            }


            //Channel Detection
            if (m_ProtocolChanDetEventAvail)
            {
                gateSourceOneOfNInfoList.Add(ProtocolChanDetEvent);
            }

            //Frame aligned
            if (m_ProtocolFrameAlignedEventAvail)
            {
                gateSourceOneOfNInfoList.Add(ProtocolFrameAlignedEvent);
            }

			//Protocol event
			if (m_ProtocolEventAvail)
			{
				gateSourceOneOfNInfoList.Add(ProtocolEvent);
			}

			//Extern 1
			gateSourceOneOfNInfoList.Add(Ext1);

            // These sources are added with no availability check, in this order, after Ext1.
            gateSourceOneOfNInfoList.Add(Ext2);
            gateSourceOneOfNInfoList.Add(RfBurst);
            gateSourceOneOfNInfoList.Add(PeriodicTimer);
            gateSourceOneOfNInfoList.Add(BasebandIQ);
            //TV Trigger
            gateSourceOneOfNInfoList.Add(Tv); 
            //PXI trigger
            if (m_PxiBackplaneAvail)
            {
                // PXI is offered only when the PXI backplane is available.
                gateSourceOneOfNInfoList.Add(Pxi);
            }


            OneOfNInfoListCollection.Add(gateSourceOneOfNInfoList);
        }

        protected virtual void AddKeys()
        {
            Hashtable vars = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            bool isLineTriggerAvail = (bool)vars["Line Trigger Available"];

            //If hardware doesn't support normal triggering disable the
            //normal trigger mode option
            bool isTrigAutoHoldoffAvail = (bool)vars["Trig Auto-Holdoff Available"];
            // Holds the negation of the "LOCanSweep" entry, so the page-break and auto-holdoff
            // tests below pass only when that entry reads false.
            bool loCanSweep = !vars.SafeGet<bool>("LOCanSweep");


            //Video
            bool isGateSourceVideoAvail = (bool)vars["GateSourceVideoAvail"];
            if (isGateSourceVideoAvail)
            {
                AddVideoKey();
            }


            //Channel detection
            if (m_ProtocolChanDetEventAvail)
            {
                AddProtocolChanDetEventKey();
            }

            if (isLineTriggerAvail)
            {
                AddLineKey();
            }


            //Frame aligned
            if (m_ProtocolFrameAlignedEventAvail)
            {
                AddProtocolFrameAlignedEventKey();
            }

            //Protocol event
            if (m_ProtocolEventAvail)
            {
                AddProtocolEventKey();
            }

            //External 1
            AddExternal1Key();

            //External 2
            AddExternal2Key();

            // Ext2 is shown only when trigger 2 output is available; the null check on the hide
            // path allows for there being no Ext2 key.
            if (m_trig2OutAvail)
            {
                Ext2.Visible = true;
            }
            else if (Ext2 != null)
            {
                Ext2.Visible = false;
            }

            //RF burst
            AddRfBurstKey(false, false);

            // Subsequent trigger keys start a new page
            if ((m_PeriodicTimerAvail) || (m_LxiVisible) || (m_supportsBbiq)
                || (m_enableTV.Value) || ((loCanSweep) && isTrigAutoHoldoffAvail) || (m_PxiBackplaneAvail) )
            {
                // The page break is added only when at least one of the later keys can appear, so
                // no empty second page is started.
                AddPageBreak();
            }

            //Periodic Timer
            AddPeriodicTimerKey();

            //LXI trigger
            AddLxiKey();

            //BBIQ
            AddBbiqKey();

            //TV Trigger
            AddTvKey();

            //PXI trigger
            if (m_PxiBackplaneAvail)
            {
                AddPxiKey();
            }

            //Auto holdoff
            if ((loCanSweep) && isTrigAutoHoldoffAvail && !InputOutputUtility.SteppedBucketsTriggerLimit(_dataDictionary))
            {
                // Besides the page-break conditions, auto holdoff also requires
                // InputOutputUtility.SteppedBucketsTriggerLimit to return false.
                AddAutoHoldoffKey();
            }
        }
	}
}
