/*
 * Builds the Analog Demod tune-and-listen top panel as four one-of-N keys, AM, FM, PM and Off,
 * grouped and bound to the DemodType enum parameter so the selected key follows its value. The
 * constructor builds the keys, binds the group, then applies help IDs and the FM sub-panel from
 * constructor arguments.
 */
namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.Types;

    using AppCommon = Agilent.SA.AppCommon;

    /// <summary>
    /// This class is used for top softpanel for Analog Demod
    /// </summary>
    public class AnalogDemodTLPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_am;
        /// <summary>
        /// FM is the only branch key; AssignHelpID sets its branch target to the FM demod
        /// sub-panel.
        /// </summary>
        protected IOneOfNSelectionBranchSoftKeyInfo m_fm;
        protected IOneOfNSelectionSoftKeyInfo m_pm;
        protected IOneOfNSelectionSoftKeyInfo m_off;

        public AnalogDemodTLPanelInfo( IDataDictionary data, 
                                       object[] args )
            : base( data, args )
        {
            InitializePanel();
            BindData();
            AssignHelpID();
        }

        private void InitializePanel()
        {
            m_am = AddOneOfnSelectionKey( AppCommon.ImmediateActionStyle.Simple, SoftpanelResources.AM );
            m_am.ButtonData = DemodType.AmDemod;
            m_am.Position = 0;

            m_fm = AddOneOfNSelBranchKey( AppCommon.BranchStyle.Normal, SoftpanelResources.FM, null, null );
            m_fm.ButtonData = DemodType.FmDemod;
            m_fm.Position = 1;

            m_pm = AddOneOfnSelectionKey( AppCommon.ImmediateActionStyle.Simple, SoftpanelResources.PM );
            m_pm.ButtonData = DemodType.PmDemod;
            m_pm.Position = 2;

            m_off = AddOneOfnSelectionKey( AppCommon.ImmediateActionStyle.Simple, SoftpanelResources.Off );
            m_off.ButtonData = DemodType.None;
            m_off.Position = 3;

            Title = SoftpanelResources.AnalogDemodTuneListen;
        }

        private void BindData()
        {
            // Each key's ButtonData is the DemodType value the bound group maps to that key.
            var OneOfNInfoListFreq =
                new OneOfNInfoList( new IOneOfNSelectionInfo[] { m_am, m_fm, m_pm, m_off } );
            OneOfNInfoListFreq.BindParameter = _dataDictionary.SafeGet<IEnumParameter>( "DemodType" );

            this.OneOfNInfoListCollection.Add( OneOfNInfoListFreq );
        }

        private void AssignHelpID()
        {
            // Needs at least two arguments that are both int arrays, or neither help IDs nor the
            // FM branch are set. The first array needs at least five entries: index 0 for the
            // panel, then AM, FM, PM and Off.
            if ( ConstructorArgs != null && ConstructorArgs.Length > 1 && ConstructorArgs[0] is int[] && ConstructorArgs[1] is int[] )
            {
                int[] mapIds = (int[])ConstructorArgs[0];
                if ( mapIds != null && mapIds.Length > 4 )
                {
                    HelpContext = mapIds[0];
                    m_am.HelpContext = mapIds[1];
                    m_fm.HelpContext = mapIds[2];
                    m_pm.HelpContext = mapIds[3];
                    m_off.HelpContext = mapIds[4];
                }

                // The second array goes to the FM sub-panel activation even when the help ID array
                // was too short.
                m_fm.BranchContext = new SoftPanelActivationInfo( typeof( FMDemodPanelInfo ), (int[])ConstructorArgs[1] );
            }
        }

    }


}
