/*
 * Builds a soft-key panel that offers three view choices (I/Q error, the I/Q measured polar graph,
 * and data bits) and tags each key with a ViewSelect value. The three keys are grouped into one
 * one-of-N list, which is bound to the "Current View" parameter from the dictionary. The
 * constructor must call InitializeMeasTypePanel first, because the key fields are only assigned
 * there. The two I/Q keys are branch keys that name a further settings panel type, while the data
 * bits key is an immediate-action key with no branch.
 */
namespace Agilent.SA.Measurements.GmskPfer
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Defines the <see cref="PanelInfoViewDisplay" /> class.
    /// </summary>
    public class PanelInfoViewDisplay : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Defines the m_iqErrorButton
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_iqErrorButton;

        /// <summary>
        /// Defines the m_iqPolarButton
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_iqPolarButton;

        /// <summary>
        /// Defines the m_dataBitsButton
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_dataBitsButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelInfoViewDisplay"/> class.
        /// </summary>
        /// <param name="dic">The dic<see cref="IDataDictionary"/>Parameter dictionary.</param>
        /// <param name="args">The args<see cref="object[]"/></param>
        public PanelInfoViewDisplay(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This must run before the ButtonData assignments below, since the three fields are
            // still null until it assigns them.
            this.InitializeMeasTypePanel();

            // Each key is given the ViewSelect value it stands for, so the selection list can be
            // matched to the bound parameter.
            this.m_iqErrorButton.ButtonData = ViewSelect.IQError;
            this.m_iqPolarButton.ButtonData = ViewSelect.IQPolarGraph;
            this.m_dataBitsButton.ButtonData = ViewSelect.DataBits;

            // The list order (polar, error, data bits) follows the order the keys are added to the
            // panel, not the order the fields are declared.
            OneOfNInfoList measTypeSkey = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_iqPolarButton, this.m_iqErrorButton, this.m_dataBitsButton });
            // The as cast gives null rather than throwing when the "Current View" entry is not an
            // IParameter.
            measTypeSkey.BindParameter = dic["Current View"] as IParameter;
            this.OneOfNInfoListCollection.Add(measTypeSkey);
        }

        /// <summary>
        /// The InitializeMeasTypePanel
        /// </summary>
        private void InitializeMeasTypePanel()
        {
            // Each field is still null when it is passed to the factory, and the returned instance
            // replaces it.
            this.m_iqErrorButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(this.m_iqErrorButton);
            this.m_iqPolarButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(this.m_iqPolarButton);
            this.m_dataBitsButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_dataBitsButton);

            // The SupplementalText style goes with the SupplementalText set below; the polar key
            // instead uses Normal style with a second label line.
            this.m_iqErrorButton.ButtonStyle = BranchStyle.SupplementalText;
            this.m_iqErrorButton.KeyState = SoftKeyStates.Normal;
            this.m_iqErrorButton.LabelText1 = "I/Q Error";
            this.m_iqErrorButton.SupplementalText = "(Quad View)";
            // The key's Name comes from the key's own ToString result rather than from a literal.
            this.m_iqErrorButton.Name = this.m_iqErrorButton.ToString();
            this.m_iqErrorButton.UserEnabled = false;
            // BranchContext names the settings panel type this key branches to; the data bits key
            // sets none because it is an immediate-action key.
            this.m_iqErrorButton.BranchContext = new SoftPanelActivationInfo(typeof(IqErrorViewSettingPanelInfo));
            this.m_iqErrorButton.HelpContext = 14516;
            this.m_iqPolarButton.ButtonStyle = BranchStyle.Normal;
            this.m_iqPolarButton.KeyState = SoftKeyStates.Normal;
            this.m_iqPolarButton.LabelText1 = "I/Q Measured";
            this.m_iqPolarButton.LabelText2 = "Polar Graph";
            this.m_iqPolarButton.Name = this.m_iqPolarButton.ToString();
            this.m_iqPolarButton.UserEnabled = false;
            this.m_iqPolarButton.BranchContext = new SoftPanelActivationInfo(typeof(IqPolarViewSettingPanelInfo));
            this.m_iqPolarButton.HelpContext = 14516;

            this.m_dataBitsButton.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_dataBitsButton.KeyState = SoftKeyStates.Normal;
            this.m_dataBitsButton.LabelText1 = "Data Bits";
            this.m_dataBitsButton.Name = this.m_dataBitsButton.ToString();
            this.m_dataBitsButton.UserEnabled = false;
            this.m_dataBitsButton.HelpContext = 14539;

            ////
            //// Meas View Panel
            ////
            this.Add(this.m_iqPolarButton);
            // The polar key is added before the error key, and the list in the constructor uses
            // the same order.
            this.Add(this.m_iqErrorButton);
            this.Add(this.m_dataBitsButton);

            // The display's help context is set separately from the panel's own help context.
            this.Display.HelpContext = 3440;
            this.HelpContext = 14514;
        }
    }
}
