/*
 * Builds a soft panel of three selection keys that let the user pick alpha 1, 2 or 4 for the
 * "Alpha" enum parameter in the data dictionary. The constructor creates and configures the keys,
 * then binds them as one one-of-N group to that parameter. Each time the panel becomes active, the
 * keys for 2 and 4 are enabled or disabled from the "Transmission" boolean. Pressing any key
 * returns to the previous panel.
 */
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    using System;
    using System.Resources;

    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;

    using Keysight.SA.Data;

    internal class AlphaPanelInfo : Application.SoftPanelInfo
    {
        /// <summary>
        /// Selection key for Alpha = 1 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_Alpha1;
        /// <summary>
        /// Selection key for Alpha = 2 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_Alpha2;
        /// <summary>
        /// Selection key for Alpha = 4 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_Alpha4;

        /// <summary>
        /// Constructor of the Alpha panel.
        /// </summary>
        public AlphaPanelInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeComponent must run before BindData, because BindData puts the key fields
            // that InitializeComponent creates into the bound list; in the reverse order the list
            // would hold null references.
            InitializeComponent();
            BindData();
        }

        /// <summary>
        /// Initializes the Alpha panel.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res = new  System.Resources.ResourceManager(typeof(AlphaPanelInfo));
            HelpContext = 31117;

            m_Alpha1 = Application.SoftKeyInfoFactory.CreateInstance(m_Alpha1);
            m_Alpha2 = Application.SoftKeyInfoFactory.CreateInstance(m_Alpha2);
            m_Alpha4 = Application.SoftKeyInfoFactory.CreateInstance(m_Alpha4);

            m_Alpha1.ButtonStyle = ImmediateActionStyle.Key;
            m_Alpha1.LabelText1 = res.GetString("Alpha1LabelText1");
            m_Alpha1.Name = "Alpha = 1";
            m_Alpha1.UserEnabled = true;
            m_Alpha1.ButtonData = enumAlpha.Alpha1;
            m_Alpha1.Click = Key_Clicked;
            m_Alpha1.Position = 0;


            m_Alpha2.ButtonStyle = ImmediateActionStyle.Key;
            m_Alpha2.LabelText1 = res.GetString("Alpha2LabelText1");
            m_Alpha2.Name = "Alpha = 2";
            m_Alpha2.UserEnabled = true;
            m_Alpha2.ButtonData = enumAlpha.Alpha2;
            m_Alpha2.Click = Key_Clicked;
            m_Alpha2.Position = 1;

            m_Alpha4.ButtonStyle = ImmediateActionStyle.Key;
            m_Alpha4.LabelText1 = res.GetString("Alpha4LabelText1");
            m_Alpha4.Name = "Alpha = 4";
            m_Alpha4.UserEnabled = true;
            m_Alpha4.ButtonData = enumAlpha.Alpha4;
            m_Alpha4.Click = Key_Clicked;
            m_Alpha4.Position = 2;


            // Now add these to this soft panel info
            this.Add( m_Alpha1);
            this.Add( m_Alpha2);
            this.Add( m_Alpha4);

            Title = res.GetString("Title");
            Name = "Alpha";
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Binds the selection keys to the Alpha parameter.
        /// </summary>
        private void BindData()
        {
            // Each key's ButtonData, an enumAlpha value, pairs it with one value of the bound
            // "Alpha" parameter inside this group.
            Application.OneOfNInfoList infoList = new Application.OneOfNInfoList(new Application.IOneOfNSelectionInfo[] { m_Alpha1, m_Alpha2, m_Alpha4 });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Alpha");
            base.OneOfNInfoListCollection.Add(infoList);
        }
        /// <summary>
        /// Returns the MeasSetup-Advanced-Alpha=1.
        /// </summary>
        public Application.IOneOfNSelectionSoftKeyInfo Alpha1Button
        {
            get
            {
                return m_Alpha1;
            }
        }
        /// <summary>
        /// Returns the MeasSetup-Advanced-Alpha=2.
        /// </summary>
        public Application.IOneOfNSelectionSoftKeyInfo Alpha2Button
        {
            get
            {
                return m_Alpha2;
            }
        }
        /// <summary>
        /// Returns the MeasSetup-Advanced-Alpha=4.
        /// </summary>
        public Application.IOneOfNSelectionSoftKeyInfo Alpha4Button
        {
            get
            {
                return m_Alpha4;
            }
        }

        private void OnActiveContext(Object sender, EventArgs e)
        {
            DemodState_ValueChanged();
        }
        /// <summary>
        /// Reads only the "Transmission" boolean: when it is false, alpha 2 and 4 are disabled and
        /// alpha 1 is the only enabled choice; when it is true, both are enabled again. Within this
        /// class it is called only from OnActiveContext.
        /// </summary>
        private void DemodState_ValueChanged()
        {
            if (!_dataDictionary.SafeGet<IBooleanParameter>("Transmission").Value)
            {
                this.m_Alpha2.Enabled = false;
                this.m_Alpha4.Enabled = false;
            }
            else
            {
                this.m_Alpha2.Enabled = true;
                this.m_Alpha4.Enabled = true;
            }
        }

        /// <summary>
        /// Shared Click handler for all three keys; after a choice, Previous() leaves this panel.
        /// </summary>
        private void Key_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
