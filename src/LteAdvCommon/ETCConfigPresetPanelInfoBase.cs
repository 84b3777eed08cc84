/*
 * Provides the shared base for the ETC preset panels, with a helper that builds a one-of-N
 * bandwidth key for a given enum parameter, help id and label. The helper adds the key to the
 * panel and returns it. Derived panels call it from their constructors.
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
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Keysight.SA.Data;
using Keysight.SA.InstConf;
using KS = Keysight.SA;
using KT = Keysight.SPA.Types;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    #region ETC PanelInfoBase

    internal class ETCConfigPresetPanelInfoBase : SoftPanelInfo
    {
        public ETCConfigPresetPanelInfoBase(IDataDictionary dic) : this(dic, null)
        {
        }

        public ETCConfigPresetPanelInfoBase(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }
        /// <summary>
        /// Add BandWidth Config Key
        /// </summary>
        /// <param name="param"></param>
        /// <param name="helpId"></param>
        /// <param name="keyLabel"></param>
        /// <returns></returns>
        protected IOneOfNMenuSoftKeyInfo AddBandwidthKey(IEnumParameter param, int helpId, string keyLabel)
        {
            IOneOfNMenuSoftKeyInfo bandWidthKey = null;

            bandWidthKey = SoftKeyInfoFactory.CreateInstance(bandWidthKey);
            bandWidthKey.ButtonStyle = OneOfNBranchStyle.Default;
            bandWidthKey.KeyState = SoftKeyStates.Default;

            bandWidthKey.SetMultilineLabels(keyLabel);
            // The branch opens a one-of-N menu panel that receives this same key as its argument,
            // so the menu lists the choices added below.
            bandWidthKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { bandWidthKey });
            // Every caller gets the same six fixed choices, from 1.4 to 20 MHz. Each choice uses
            // the same text for its label and its readback and has no supplemental text.
            bandWidthKey.Add(LteBWType.NSRB_1M4, Resources.LteAdvResources.B1M4, null, Resources.LteAdvResources.B1M4);
            bandWidthKey.Add(LteBWType.NSRB_3M, Resources.LteAdvResources.B3M, null, Resources.LteAdvResources.B3M);
            bandWidthKey.Add(LteBWType.NSRB_5M, Resources.LteAdvResources.B5M, null, Resources.LteAdvResources.B5M);
            bandWidthKey.Add(LteBWType.NSRB_10M, Resources.LteAdvResources.B10M, null, Resources.LteAdvResources.B10M);
            bandWidthKey.Add(LteBWType.NSRB_15M, Resources.LteAdvResources.B15M, null, Resources.LteAdvResources.B15M);
            bandWidthKey.Add(LteBWType.NSRB_20M, Resources.LteAdvResources.B20M, null, Resources.LteAdvResources.B20M);
            bandWidthKey.MenuTitle = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandWidth;
            bandWidthKey.Param = param;
            bandWidthKey.HelpContext = helpId;
            // The key is both added to this panel and returned, so callers can keep it for later
            // enabling, as the ETC2 panel does.
            Add(bandWidthKey);
            return bandWidthKey;
        }
    }

    #endregion ETC PanelInfoBase
}
