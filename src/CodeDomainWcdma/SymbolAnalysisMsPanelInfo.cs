/*
 * Mobile-station symbol analysis panel: the base constructor calls this AddKeys, which adds the
 * tHS-DPCCH, DTX/burst and Tx diversity keys, with no tDPCH key or extra handler.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    #region Using Directives

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.DrawEngine;
    using Agilent.SA.PlatformDatabase;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    #endregion

    class SymbolAnalysisMsPanelInfo : SymbolAnalysisPanelInfo
    {
        public SymbolAnalysisMsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
        }

        protected override void AddKeys()
        {
            AddThsDpchKey();

            AddDtxBurstKey();

            AddTxDiversity();
        }
    }
}
