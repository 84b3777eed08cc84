using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Acts as the connection between the Alpha QPSK Panel in
    /// Mod Setup Configuration presentation and the Measurement's
    /// AlphaOfQpsk DataDictionary entry.  Responsible for constructing
    /// and initially configuring a panel.
    /// </summary>
    internal class AlphaQpskPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The key only displays and edits AlphaOfAlphaQpsk; the panel has no one-of-N group.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _alphaQpsk;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The data dictionary</param>
        public AlphaQpskPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        /// <summary>
        /// Panel initialization
        /// </summary>
        private void InitializePanel()
        {
            _alphaQpsk = SoftKeyInfoFactory.CreateInstance(_alphaQpsk);

            _alphaQpsk.ButtonStyle = AppCommon.ActiveFunctionStyle.DataOnly;
            // The cast gives null when the entry is not a double parameter, leaving the key
            // without data. Indexing is used here, not SafeGet.
            _alphaQpsk.SelectedDataParameter = _dataDictionary["AlphaOfAlphaQpsk"] as Keysight.SA.Data.IDoubleParameter;
            _alphaQpsk.Enabled = true;
            _alphaQpsk.KeyState = AppCommon.SoftKeyStates.None;
            // Name is a fixed internal identifier, not the localized label shown to the user.
            _alphaQpsk.Name = "_alphaQpsk";
            _alphaQpsk.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Alpha;

            Add(_alphaQpsk);

            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AlphaQPSK;
            // Name follows Title, so it takes the localized panel title.
            Name = this.Title;
        }
    }

    /// <summary>
    /// Acts as the connection between the AQPSK Alpha Panel in
    /// the Mod Setup Configuration presentation and the Measurement's
    /// TanAqpskAlpha DataDictionary entry.  Responsible for constructing
    /// and initially configuring a panel.
    /// </summary>
    internal class AtanAqpskAlphaPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Same layout as the Alpha QPSK panel, but bound to the TanAqpskAlpha entry.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _atanAqpskAlpha;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The data dictionary</param>
        public AtanAqpskAlphaPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        /// <summary>
        /// Panel initialization
        /// </summary>
        private void InitializePanel()
        {
            _atanAqpskAlpha = SoftKeyInfoFactory.CreateInstance(_atanAqpskAlpha);

            _atanAqpskAlpha.ButtonStyle = AppCommon.ActiveFunctionStyle.DataOnly;
            // As above, any entry that is not a double parameter leaves the key unbound.
            _atanAqpskAlpha.SelectedDataParameter = _dataDictionary["TanAqpskAlpha"] as Keysight.SA.Data.IDoubleParameter;
            _atanAqpskAlpha.Enabled = true;
            _atanAqpskAlpha.KeyState = AppCommon.SoftKeyStates.None;
            _atanAqpskAlpha.Name = "_atanAqpskAlpha";
            _atanAqpskAlpha.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AQPSKAlpha;

            Add(_atanAqpskAlpha);

            // The title and the key label share one resource.
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AQPSKAlpha;
            Name = this.Title;
        }
    }
}
