/*
 * Builds a one-page soft panel with two mutually exclusive keys, Peak and Quasi-Peak, for choosing
 * which imported trace is selected. The two keys are grouped in a OneOfNInfoList bound to the
 * DANImportSelectedTrace enum parameter, and each key's ButtonData holds the DANTraceWOAll value
 * it stands for. Pressing either key steps back to the previous panel through OnClick.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Panel info for Trace without average views.
    /// </summary>
    public class DanImportTracePanelInfo : SoftPanelInfo
    {
        #region data

        #region controls

        /// <summary>
        /// Trace Peak soft key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace1;

        /// <summary>
        /// Trace QPk soft key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace2;

        #endregion



        #endregion


        #region constructor

        /// <summary>
        /// Constructor for DanImportTracePanelInfo class.
        /// </summary>
        /// <param name="data">data dictionary for the data.</param>
        public DanImportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(DanImportDataPanelInfo));

            this.Name = "ImportTracePanel";
            this.Title = SoftpanelResources.Trace;

            // Create the soft buttons.
            m_trace1 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Peak);
            // ButtonData is the enum value that ties this key to one value of the bound parameter;
            // Quasi-Peak below carries DANQPEAK.
            m_trace1.ButtonData = DANTraceWOAll.DANPEAK;
            m_trace1.Position = 0;
            m_trace1.Click += new System.EventHandler(this.OnClick);

            m_trace2 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.QuasiPeak);
            m_trace2.ButtonData = DANTraceWOAll.DANQPEAK;
            m_trace2.Position = 1;
            m_trace2.Click += new System.EventHandler(this.OnClick);

            OneOfNInfoList charInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2 });
            // SafeGet's result is cast to IParameter because BindParameter takes that type, making
            // the two keys a single choice over the selected-trace parameter.
            charInfoList.BindParameter = (IParameter)this._dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANImportSelectedTrace);
            this.OneOfNInfoListCollection.Add(charInfoList);
        }
        #endregion

        #region function members

        /// <summary>
        /// Shared by both keys, so a single press both selects a trace and leaves the panel.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
        {
            base.Previous();
        }
        #endregion
    }
}
