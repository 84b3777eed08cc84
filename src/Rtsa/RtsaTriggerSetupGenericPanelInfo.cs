/*
 * Specializes the generic trigger setup panel for RTSA. Three constructors chain into one, which
 * forwards to the base and then adds TQT keys to level panels when the platform database reports
 * them available. The two shorter constructors pass false for the slope flags, and the shortest
 * also passes null for the acquisitions-per-trigger and total-time names. Help ids are replaced
 * for the video trigger panel only.
 */
using System;
using System.Collections;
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
    internal class RtsaTriggerSetupGenericPanelInfo : TriggerSetupGenericPanelInfo
    {
        /// <summary>
        /// True only when the platform database holds a true "LevelTqtAvailable" entry; it decides
        /// whether the TQT keys are built.
        /// </summary>
        bool m_tqtAvailable = false;

        /// <summary>
        /// Shortest form: no slope flags and null names for acquisitions per trigger and total
        /// trigger time.
        /// </summary>
        public RtsaTriggerSetupGenericPanelInfo(IDataDictionary data, string panelTitle, string levelName, string slopeName,
												string delayName, string delayStateName, string zeroSpanDelayCompName,
                                                bool levelEnabled, bool levelVisible, bool delayEnabled, bool delayVisible, bool zeroSpanDelayCompEnabled, bool zeroSpanDelayCompVisible)
            : this(data, panelTitle, levelName, slopeName, delayName, delayStateName, zeroSpanDelayCompName,
                levelEnabled, levelVisible, delayEnabled, delayVisible, zeroSpanDelayCompEnabled,
                zeroSpanDelayCompVisible, false, false, null, null) // Default for compatibility with apps calling old version. 
        {
        }

        /// <summary>
        /// The form used by the Video key of RtsaTriggerPanelInfo, which supplies the
        /// acquisitions-per-trigger and total-time names.
        /// </summary>
        public RtsaTriggerSetupGenericPanelInfo(IDataDictionary data, string panelTitle, string levelName, string slopeName,
                                                string delayName, string delayStateName, string zeroSpanDelayCompName,
                                                bool levelEnabled, bool levelVisible, bool delayEnabled, bool delayVisible, bool zeroSpanDelayCompEnabled, bool zeroSpanDelayCompVisible, 
                                                string acqPerTriggerName, string totalTriggerTimeName)
            : this(data, panelTitle, levelName, slopeName, delayName, delayStateName, zeroSpanDelayCompName,
                    levelEnabled, levelVisible, delayEnabled, delayVisible, zeroSpanDelayCompEnabled,
                    zeroSpanDelayCompVisible, false, false, acqPerTriggerName, totalTriggerTimeName) // Default for compatibility with apps calling old version.
        {
        }

        /// <summary>
        /// Every other constructor ends here, so the TQT check below runs for all of them.
        /// </summary>
        public RtsaTriggerSetupGenericPanelInfo(IDataDictionary data, string panelTitle, string levelName, string slopeName,
												string delayName, string delayStateName, string zeroSpanDelayCompName, 
												bool levelEnabled, bool levelVisible, bool delayEnabled, bool delayVisible, bool zeroSpanDelayCompEnabled, bool zeroSpanDelayCompVisible, 
                                                bool slopeEnabled, bool slopeVisible,
                                                string acqPerTriggerName, string totalTriggerTimeName)
            : base(data, panelTitle, levelName, slopeName, delayName, delayStateName, zeroSpanDelayCompName, 
                    levelEnabled, levelVisible, delayEnabled, delayVisible, zeroSpanDelayCompEnabled, zeroSpanDelayCompVisible,
                    false, false, acqPerTriggerName, totalTriggerTimeName)
        {
            //Figure out if the TQT keys are available so we don't create widgets in the UI when they are not, ONLY if the title is Level
            Hashtable platDB = data.SafeGet<Hashtable>("PlatformDatabase");
            // ContainsKey is checked first so that a platform without the entry counts as
            // unavailable instead of reading a missing value.
            m_tqtAvailable = platDB.ContainsKey("LevelTqtAvailable") && Agilent.SA.Types.ExtensionMethods.SafeGet<bool>(platDB, "LevelTqtAvailable");
            // TQT keys are added only to panels whose title contains "Level"; a panel whose title
            // lacks that word gets none, even on a TQT-capable platform.
            if (panelTitle.Contains("Level") && (m_tqtAvailable))
            {
                AddTqtKeys("LevTqtTimeDuration1", "LevTqtTimeDuration2", "LevTqtCriteria");
            }

        }

        /// <summary>
        /// The base ids are set first so that the video-specific panel, level and delay ids below
        /// replace them.
        /// </summary>
        protected override void AddHelpIds()
        {
            base.AddHelpIds();
            // The match is exact, trailing space included; any other trigger name keeps the help
            // ids set by the base.
            if (m_trigName == "Video Trigger ")
            {
                this.HelpContext = 51045;
                Level.HelpContext = 51046;
                Delay.HelpContext = 51047;
            }
        }
    }
}
