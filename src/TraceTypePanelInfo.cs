/*
 * Builds four one-press keys at Positions 1–4: Clear Write, Average, Max Hold and Min Hold. Each
 * key carries a TraceType ButtonData value. The keys are grouped in one OneOfNInfoList bound to
 * the "Trace Type" enum parameter. The constructor calls the virtual Initialize, then applies an
 * optional title, optional help ids and optional callbacks from its arguments.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using System;

namespace Agilent.SA.Measurements
{
    /// <summary>
    ///   Constructor args: either a single title, or
    ///   (help context) ClearWrite, Average, MaxHold, MinHold,
    ///   followed by event handlers that are invoked with this panel.
    /// </summary>
    public class TraceTypePanelInfo : SoftPanelInfo
    {
        #region variables
        private IOneOfNSelectionSoftKeyInfo m_ClearWrite;
        private IOneOfNSelectionSoftKeyInfo m_Average;
        private IOneOfNSelectionSoftKeyInfo m_MaxHold;
        private IOneOfNSelectionSoftKeyInfo m_MinHold;
        #endregion

        public TraceTypePanelInfo(IDataDictionary dic)
            : this(dic, null)
        { }

        /// <summary>
        /// Accepted layouts: exactly one string sets the title; otherwise 4 or more elements give
        /// four boxed-int help ids, followed by EventHandlers. Two or three elements, or a single
        /// non-string element, change nothing. For example, { 10, 11, 12, 13, h } sets the four
        /// help ids and calls h once with this panel.
        /// </summary>
        public TraceTypePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Initialize is virtual and called from this constructor, so an override runs before
            // the derived constructor's body.
            Initialize();
            if (args != null && args.Length == 1 && args[0] is string)
            {
                Title = (string)args[0];
            }
            if (args != null && args.Length > 3)
            {
                m_ClearWrite.HelpContext = (int)args[0];
                m_Average.HelpContext = (int)args[1];
                m_MaxHold.HelpContext = (int)args[2];
                m_MinHold.HelpContext = (int)args[3];
            }

            // Scanning starts at index 4, past the help ids; elements there that are not
            // EventHandlers are skipped.
            for (int i = 4; args != null && i < args.Length; i++)
            {
                if (args[i] is EventHandler)
                {
                    EventHandler eh = args[i] as EventHandler;
                    if (eh != null)
                    {
                        eh(this, EventArgs.Empty);
                    }
                }
            }
        }

        protected virtual void Initialize()
        {
            m_ClearWrite = SoftKeyInfoFactory.CreateInstance(m_ClearWrite);
            m_Average = SoftKeyInfoFactory.CreateInstance(m_Average);
            m_MaxHold = SoftKeyInfoFactory.CreateInstance(m_MaxHold);
            m_MinHold = SoftKeyInfoFactory.CreateInstance(m_MinHold);

            m_ClearWrite.ButtonData = TraceType.ClearWrite;
            m_ClearWrite.ButtonStyle = ImmediateActionStyle.OnePress;
            m_ClearWrite.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ClearWrite);
            m_ClearWrite.Name = "ClearWrite";
            // Positions start at 1; TraceDetectorPanelInfo adds its detector key at Position 5.
            m_ClearWrite.Position = 1;

            m_Average.ButtonData = TraceType.Average;
            m_Average.ButtonStyle = ImmediateActionStyle.OnePress;
            m_Average.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AverageTrace);
            m_Average.Name = "AverageTrace";
            m_Average.Position = 2;

            m_MaxHold.ButtonData = TraceType.MaxHold;
            m_MaxHold.ButtonStyle = ImmediateActionStyle.OnePress;
            m_MaxHold.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MaxHold);
            m_MaxHold.Name = "MaxHoldTrace";
            m_MaxHold.Position = 3;

            m_MinHold.ButtonData = TraceType.MinHold;
            m_MinHold.ButtonStyle = ImmediateActionStyle.OnePress;
            m_MinHold.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MinHold);
            m_MinHold.Name = "Min Hold";
            m_MinHold.Position = 4;

            Add(m_ClearWrite);
            Add(m_Average);
            Add(m_MaxHold);
            Add(m_MinHold);

            // The selection order matches the key Positions 1–4.
            OneOfNInfoList avgType = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_ClearWrite, m_Average, m_MaxHold, m_MinHold });
            avgType.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Trace Type");
            OneOfNInfoListCollection.Add(avgType);

            // This default title is replaced when the constructor gets a single string argument.
            Title = ResourceCatalog.SoftpanelResources.AvgHoldTypeTitle;
            Name = "AvgHoldType";
        }

        #region properties

        public IOneOfNSelectionSoftKeyInfo ClearWriteInfo
        {
            get { return m_ClearWrite; }
        }

        public IOneOfNSelectionSoftKeyInfo AverageInfo
        {
            get { return m_Average; }
        }

        public IOneOfNSelectionSoftKeyInfo MaxHoldInfo
        {
            get { return m_MaxHold; }
        }

        public IOneOfNSelectionSoftKeyInfo MinHoldInfo
        {
            get { return m_MinHold; }
        }

        #endregion
    }
}
