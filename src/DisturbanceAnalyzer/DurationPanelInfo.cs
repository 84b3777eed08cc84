/*
 * Builds the Duration soft panel: three numeric entry keys for hours, minutes and seconds, each
 * bound to an integer parameter looked up by name in the data dictionary. The constructor fetches
 * a resource manager and then calls InitializePage. InitializePage creates the keys, places them,
 * and makes hours the active function, so a new panel starts by editing hours.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    #region Using directives

    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    #endregion

    /// <summary>
    /// Info for the Duration SoftPanel
    /// </summary>
    public class DurationPanelInfo : SoftPanelInfo
    {
        #region construction

        /// <summary>
        /// DurationPanelInfo constructor
        /// </summary>
        public DurationPanelInfo(IDataDictionary data)
            : base(data)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            // InitializePage reads _dataDictionary, which the base constructor stores from data,
            // so it can only run after base(data) has completed.
            InitializePage();
        }
        #endregion

        #region Private implementation

        /// <summary>
        /// Private method for construting initial page data
        /// </summary>
        private void InitializePage()
        {
            Name = "DurationPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Duration;
            this.HelpContext = 47059;
            m_hours = this.AddActiveFunctionKey(ActiveFunctionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Hours);
            // Binding SelectedDataParameter makes this key edit the named integer parameter in the
            // shared dictionary rather than a value kept by the panel.
            m_hours.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Hours);
            m_hours.KeyState = SoftKeyStates.Clicked;
            m_hours.HelpContext = 47060;
            // Positions 0, 1 and 2 put the keys in the order hours, minutes, seconds.
            m_hours.Position = 0;

            m_minutes = this.AddActiveFunctionKey(ActiveFunctionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Minutes);
            m_minutes.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Minutes);
            m_minutes.KeyState = SoftKeyStates.Clicked;
            m_minutes.HelpContext = 47061;
            m_minutes.Position = 1;

            m_seconds = this.AddActiveFunctionKey(ActiveFunctionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Seconds);
            m_seconds.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Seconds);
            m_seconds.KeyState = SoftKeyStates.Clicked;
            m_seconds.HelpContext = 47062;
            m_seconds.Position = 2;

            // Hours is made the active function so that entry goes to hours first, even though all
            // three keys are shown as clicked.
            this.ActiveFunction = m_hours;
        }
        #endregion

        #region Members

        IActiveFunctionSoftKeyInfo m_hours;
        IActiveFunctionSoftKeyInfo m_seconds;
        IActiveFunctionSoftKeyInfo m_minutes;

        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        #endregion
    }
}
