/*
 * Base-station symbol analysis panel. The base constructor calls this class's AddKeys to create
 * the tDPCH, DTX/burst and Tx diversity keys, and this constructor then keeps the tDPCH key's text
 * in step with its Auto flag.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    #region Using Directives
    using System;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.DrawEngine;
    using Agilent.SA.PlatformDatabase;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    using Keysight.SA.Data;
    #endregion

    class SymbolAnalysisBsPanelInfo : SymbolAnalysisPanelInfo
    {
        public SymbolAnalysisBsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // m_keyTDpch and m_tDpchAuto are already set here, because the base constructor, which
            // runs first, looks up the parameter and calls AddKeys.
            AddEventInfo(m_tDpchAuto, tDpchAuto_ValueChanged, "AfterValueChanged", true);

            ActiveContext = delegate(object sender, System.EventArgs e)
            {
                tDpchAuto_ValueChanged(sender, e);
            };
        }

        /// <summary>
        /// Shows "---" while tDPCH is in Auto, otherwise the current manual value read from
        /// m_tDpch.
        /// </summary>
        void tDpchAuto_ValueChanged(object sender, System.EventArgs e)
        {
            if (((IParameter<Boolean>)(m_tDpchAuto)).Value)
            {
                m_keyTDpch.DataText = "---";
            }
            else
            {
                // Get the actual dataText here, since regular active function keys just
                // show "Auto" for the datatext when it is in "Auto".
                int iData = ((IParameter<Int32>)(m_tDpch)).Value;
                m_keyTDpch.DataText = iData.ToString();
            }
        }

        protected override void AddKeys()
        {
            AddTDpchKey();

            AddDtxBurstKey();

            AddTxDiversity();
        }
    }
}
