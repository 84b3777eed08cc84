/*
 * Trigger panel that shows the key of only one trigger source, chosen by the constructor, with a
 * blank key in every other source slot so each source keeps a fixed slot. It reuses
 * TriggerPanelInfoEx's construction and replaces only AddKeys. The LXI, baseband IQ, TV, Fmt and
 * auto holdoff keys are still added after the source slots.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for OnlyOneTriggerPannelInfoEx.
    /// </summary>
    public class OnlyOneTriggerPannelInfoEx : TriggerPanelInfoEx
    {
        #region Constructors
        /// <summary>
        /// Without an explicit source, the panel shows External 1.
        /// </summary>
        public OnlyOneTriggerPannelInfoEx(IDataDictionary data) : this(data,TriggerSource.Ext1)
        {
        }

        /// <summary>
        /// Field initializers run before the base constructor, so AddKeys sees Ext1 here unless it
        /// reads a source from ConstructorArgs.
        /// </summary>
        TriggerSource _trgSrc = TriggerSource.Ext1;

        // The chosen source is passed as constructor argument 6, after the entries that the base
        // classes read.
        public OnlyOneTriggerPannelInfoEx(IDataDictionary data,TriggerSource trgSrc) : base(data, new object[] { false, false, false, null, null, null, trgSrc })
        {
            _trgSrc = trgSrc;
        }

        /// <summary>
        /// Takes args as for TriggerPanelInfoEx. With no TriggerSource at index 6, AddKeys keeps
        /// the Ext1 default.
        /// </summary>
        public OnlyOneTriggerPannelInfoEx(IDataDictionary data,object[] args) : base (data, args)
        {
        }

        #endregion

        #region Operations

        protected override void AddKeys()
        {

            // The base constructor calls AddKeys before this constructor's body assigns _trgSrc,
            // so the source passed to the constructor is read from the constructor arguments.
            if (ConstructorArgs.Length > 6 && ConstructorArgs[6] is TriggerSource) _trgSrc = (TriggerSource)ConstructorArgs[6];
            // Each source slot holds its key only when that source was chosen, and a blank
            // otherwise. For example, choosing Line gives blank, blank, the Line key, blank,
            // blank, blank on the first page.
            if (_trgSrc == TriggerSource.FreeRun) AddFreeRunKey();else AddBlankKey();

            if (_trgSrc == TriggerSource.Video) AddVideoKey();else AddBlankKey();

            if (_trgSrc == TriggerSource.Line) AddLineKey();else AddBlankKey();
            
            if (_trgSrc == TriggerSource.Ext1) AddExternal1Key();     else AddBlankKey();
            
            if (_trgSrc == TriggerSource.Ext2) AddExternal2Key();     else AddBlankKey();

            if (_trgSrc == TriggerSource.RFBurst) AddRfBurstKey(m_isRfBurstRelAvailable);   else AddBlankKey();

            AddPageBreak();

            if (_trgSrc == TriggerSource.PeriodTimer) AddPeriodicTimerKey(); else AddBlankKey();

            AddLxiKey();
            AddBbiqKey();
            AddTvKey();
            if (m_measViewContainer != null)
            {
                SoftPanelActivationInfo exitInfo = new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] 
                    {
                        _dataDictionary, m_isRfBurstRelAvailable, m_measView
                    }
                    );
                _dataDictionary["FmtExitSoftPanel"] = exitInfo;
                AddFmtKey(m_measViewContainer);
            }
            AddAutoHoldoffKey();
            // A further page is added only when a third or fourth trigger exists. External 3 or 4
            // appears there only if it is both chosen and available.
            if (m_trig3Avail || m_trig4Avail)
            {
                AddPageBreak();

                if ((_trgSrc == TriggerSource.Ext3) && (m_trig3Avail) ) { AddExternal3Key(); }
                else { AddBlankKey(); }

                if ((_trgSrc == TriggerSource.Ext4) && (m_trig4Avail)) { AddExternal4Key();}
                else { AddBlankKey(); }
            }
        }

        #endregion
    }
}
