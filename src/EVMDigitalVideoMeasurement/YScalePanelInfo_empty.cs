using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Empty Y scale panel used for measurements where this panel is not applicable.
    /// </summary>
    public class YScalePanelInfo_empty : SoftPanelInfo
    {
        #region Public Methods
        /// <summary>
        /// Constructor for YScalePanelInfo_empty
        /// </summary>
        /// <param name="data">Value obtained from CreateSoftpanel</param>
        public YScalePanelInfo_empty(IDataDictionary data)
            : this(data, null) { }

        /// <summary>
        /// Constructor for YScalePanelInfo_empty
        /// </summary>
        /// <param name="data">Value obtained from CreateSoftpanel</param>
        /// <param name="constructorArgs">Value obtained from CreateSoftpanel</param>
        public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Set helpcontext
            if (constructorArgs != null && constructorArgs.Length > 0 && ((int)constructorArgs[0]) > 0)
            {
                // constructorArgs[0] is cast to int, so it must be a boxed int. Zero or negative
                // values keep the base class help context.
                this.HelpContext = ((int)constructorArgs[0]);
            }

            // Adds no keys, so the panel shows only its title.
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the component
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = "Y Scale"; //should not be localized
            this.Name = "YScalePanelInfoEmpty";
        }
        #endregion
    }
}
