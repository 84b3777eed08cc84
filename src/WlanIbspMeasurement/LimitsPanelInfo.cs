/*
 * Shows a "Limits" soft panel of four double-style active-function keys in positions 0 to 3: power
 * class and the ACLR limits for channel 1, channel 2 and channel 3 or higher. Each key is bound to
 * its own data-dictionary parameter ("PowerClass", "ACLRChannel1" to "ACLRChannel3") and is
 * enabled, user-enabled and visible from the start. The constructor builds and adds the keys first
 * and then sets the panel name, title and help context. The class has no access modifier, so it is
 * internal, but its key fields are protected for derived panels.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Serves as a soft panel to hold limits and 
    /// thresholds for various ACLR channels and
    /// power classes
    /// </summary>
    class LimitsPanelInfo : SoftPanelInfo
    {
        #region Private member variables

        protected IActiveFunctionSoftKeyInfo m_PowerClassButton;

        protected IActiveFunctionSoftKeyInfo m_ACLRChan1Button;

        protected IActiveFunctionSoftKeyInfo m_ACLRChan2Button;

        protected IActiveFunctionSoftKeyInfo m_ACLRChan3Button;

        /// <summary>
        /// The power-class parameter is kept as a field. The ACLR parameters are fetched inline as
        /// plain IParameter.
        /// </summary>
        private IIntParameter _pwrClass;

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dd"></param>
        public LimitsPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // Keys are created and added before the panel header is set.
            InitializeSoftkeys();

            #region Control Header

            this.Name = "LimitsPanel";

            this.Title = "Limits";

            #endregion

            // Help file
            this.HelpContext = 59032;
        }

        #endregion

        #region helper methods

        private void InitializeSoftkeys()
        {
            // Fetched before the keys exist, so it can be assigned directly when the power-class
            // key is configured.
            _pwrClass = _dataDictionary.SafeGet<IIntParameter>("PowerClass");

            #region create and initialize softkeys

            // Create instances of the SoftKeyInfos
            m_PowerClassButton = SoftKeyInfoFactory.CreateInstance(m_PowerClassButton);
            // Each field is passed into the factory while still null, and the returned instance
            // replaces it.
            m_ACLRChan1Button = SoftKeyInfoFactory.CreateInstance(m_ACLRChan1Button);
            m_ACLRChan2Button = SoftKeyInfoFactory.CreateInstance(m_ACLRChan2Button);
            m_ACLRChan3Button = SoftKeyInfoFactory.CreateInstance(m_ACLRChan3Button);

            // Property settings for each SoftKeyInfo.
            m_PowerClassButton.ButtonStyle = ActiveFunctionStyle.Double;
            m_PowerClassButton.Enabled = true;
            m_PowerClassButton.HelpContext = 59033;
            m_PowerClassButton.LabelText1 = "Power Class";
            m_PowerClassButton.Name = "m_PowerClassButton";
            m_PowerClassButton.Position = 0;
            m_PowerClassButton.SelectedDataParameter = _pwrClass;
            m_PowerClassButton.UserEnabled = true;
            m_PowerClassButton.Visible = true;

            m_ACLRChan1Button.ButtonStyle = ActiveFunctionStyle.Double;
            m_ACLRChan1Button.Enabled = true;
            m_ACLRChan1Button.HelpContext = 59034;
            m_ACLRChan1Button.LabelText1 = "ACLR in Chan 1";
            m_ACLRChan1Button.Name = "m_ACLRChan1Button";
            m_ACLRChan1Button.Position = 1;
            m_ACLRChan1Button.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ACLRChannel1");
            m_ACLRChan1Button.UserEnabled = true;
            m_ACLRChan1Button.Visible = true;

            m_ACLRChan2Button.ButtonStyle = ActiveFunctionStyle.Double;
            m_ACLRChan2Button.Enabled = true;
            m_ACLRChan2Button.HelpContext = 59035;
            m_ACLRChan2Button.LabelText1 = "ACLR in Chan 2";
            m_ACLRChan2Button.Name = "m_ACLRChan2Button";
            m_ACLRChan2Button.Position = 2;
            m_ACLRChan2Button.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ACLRChannel2");
            m_ACLRChan2Button.UserEnabled = true;
            m_ACLRChan2Button.Visible = true;

            m_ACLRChan3Button.ButtonStyle = ActiveFunctionStyle.Double;
            m_ACLRChan3Button.Enabled = true;
            m_ACLRChan3Button.HelpContext = 59036;
            // The ≥ label marks that this one limit covers channel 3 and every channel above it.
            m_ACLRChan3Button.LabelText1 = "ACLR in Chan ≥ 3";
            m_ACLRChan3Button.Name = "m_ACLRChan3Button";
            m_ACLRChan3Button.Position = 3;
            m_ACLRChan3Button.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ACLRChannel3");
            m_ACLRChan3Button.UserEnabled = true;
            m_ACLRChan3Button.Visible = true;

            // Added in the same order as their Position values 0 to 3.
            Add(m_PowerClassButton);
            Add(m_ACLRChan1Button);
            Add(m_ACLRChan2Button);
            Add(m_ACLRChan3Button);

            #endregion
        }

        #endregion
    }
}
