/*
 * Binds the limit-properties soft panel to APD limits and changes it from the common limit panel.
 * The constructor points the select-limit key at the APD selector. It hides the common test-trace,
 * fixed/relative and interpolation keys. It adds its own test-trace key, bound to the trace-type
 * entry of the currently selected limit. AddHelpMapID then gives the remaining keys their help
 * contexts.
 */
using MeasCoreLibrary;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    public class ApdLimitPropertiesPanelInfo : LimitPropertiesPanelInfo
    {
        IIntParameter m_selectedLimit;
        IEnumParameterArray m_limitTrace;
        protected IOneOfNMenuSoftKeyInfo m_trace;

        public ApdLimitPropertiesPanelInfo(IDataDictionary data, object[] args)
          : base(data, args)
        {
            m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            m_limitTrace = _dataDictionary.SafeGet<IEnumParameterArray>("Limit Trace Type");
            // Branches to the APD-specific limit selector instead of the one set up by the base
            // panel.
            m_selectLimit.BranchContext = new SoftPanelActivationInfo(
                typeof(ApdSelectLimitPanelInfo)
            );

            // These three inherited keys stay in the panel but are hidden; m_testTrace is still
            // used below as the template for the replacement key.
            m_testTrace.Visible = false;
            m_fixedRelative.Visible = false;
            m_interpolation.Visible = false;



            m_trace = SoftKeyInfoFactory.CreateInstance(m_testTrace);
            m_trace.AutoReturn = 1;
            m_trace.ButtonStyle = OneOfNBranchStyle.Execute; ;
            m_trace.MenuTitle = "Test Trace";
            m_trace.LabelText1 = "Test Trace";
            m_trace.Name = "m_testTrace";
            // SelectedLimit is 1-based, so limit 1 binds element 0 of the trace-type array. Within
            // this class the binding is made only here, at construction.
            m_trace.Param = m_limitTrace[m_selectedLimit.Value - 1];
            m_trace.Add(TraceType.FromTrace1, SoftpanelResources.Measured, null, SoftpanelResources.Measured, -1, null);
            m_trace.Add(TraceType.FromTrace2, SoftpanelResources.Measured2, null, SoftpanelResources.Measured2, -1, null);
            m_trace.Position = 1;

            m_trace.HelpContext = 48070;

            Add(m_trace);
        }

        /// <summary>
        /// Assigns help contexts to the panel and to the inherited keys it keeps visible; the new
        /// trace key gets its help context in the constructor.
        /// </summary>
        protected override void AddHelpMapID()
        {
            HelpContext = 48068;

            this.m_selectLimit.HelpContext = 48069;

            this.m_description.HelpContext = 48071;

            this.m_comment.HelpContext = 48072;
        }
    }
}
