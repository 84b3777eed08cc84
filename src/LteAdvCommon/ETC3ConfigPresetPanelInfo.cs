/*
 * Builds the ETC3 preset soft panel, which holds a single bandwidth key bound to the ETC3 channel
 * bandwidth parameter and created through the shared base helper.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.BlockMemoryManager;
using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Keysight.SA.InstConf;
using KS = Keysight.SA;
using KT = Keysight.SPA.Types;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    #region ETC3 Config Softpanel

    internal class ETC3ConfigPresetPanelInfo : ETCConfigPresetPanelInfoBase
    {
        public ETC3ConfigPresetPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor. Adds SoftKeys.
        /// </summary>
        public ETC3ConfigPresetPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "ETC3";
            // The returned key is not kept because nothing in this panel changes its state later.
            AddBandwidthKey(dic.SafeGet<IEnumParameter>("ETC3ChannelBw"), 53046, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandWidth2);
        }
    }

    #endregion ETC3 Config Softpanel
}
