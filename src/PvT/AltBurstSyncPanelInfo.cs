/*
 * Narrows the burst sync panel to two keys, RF amplitude and none, bound to "PvT_BurstSync". The
 * base constructor calls these overrides through InitializePanel and SetupOneOfN, so they run
 * before this constructor sets help context. No training key is created, so _trainingSeq stays
 * null.
 */
namespace Agilent.SA.Measurements.PvT
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    using System.Resources;
    using GsmPvtAppCommon;
    using Agilent.SA.Utils;
    using Agilent.SA.MAC.PvT;

    #endregion

    public class AltBurstSyncPanelInfo : BurstSyncPanelInfo
    {
        #region Constructor

        public AltBurstSyncPanelInfo(IDataDictionary data, object[] args)
        : base(data, args)
        {
            this.HelpContext = 20724;
        }

        #endregion

        #region Protected Methods

        protected override void AddKeys(ResourceManager res)
        {
            AddRfAmptdKey(res);
            AddNoneKey(res);

            // Overwrites the GsmBurstSyncType values that the base key helpers assign with
            // BurstSyncType values.
            _rfAmptd.ButtonData = BurstSyncType.RfAmptd;
            _none.ButtonData = BurstSyncType.None;
        }

        protected override void SetupOneOfN()
        {
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _rfAmptd, _none });
            // The as cast leaves BindParameter null when SafeBind returns something that is not an
            // IEnumParameter.
            _selections.BindParameter = DicUtil.SafeBind(_dataDictionary, "PvT_BurstSync", typeof(IEnumParameter)) as IEnumParameter;
            this.OneOfNInfoListCollection.Add(_selections);
        }

        #endregion
    }
}
