using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog.files;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Softpanel informaiton for the gate delay setup
    /// </summary>
    class GateDelayCompensationPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_uncompensated;
        private IOneOfNSelectionSoftKeyInfo m_rbwSettled;
        private IOneOfNSelectionSoftKeyInfo m_rbwGroupDelay;

        public GateDelayCompensationPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            // create softkeys
            m_uncompensated = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_uncompensated);
            m_rbwSettled = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_rbwSettled);
            m_rbwGroupDelay = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_rbwGroupDelay);

            this.Title = Application.ResourceCatalog.SoftpanelResources.DelayCompTitle;
            this.HelpContext = 29882;

            // Set helpcontext for each soft key
            m_uncompensated.HelpContext = 0;
            m_rbwSettled.HelpContext = 0;
            m_rbwGroupDelay.HelpContext = 0;

            m_uncompensated.Name = "m_uncompensated";

            // uncompensated selection
            ((IImmediateActionSoftKeyInfo)m_uncompensated).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_uncompensated.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Uncompensated);
            m_uncompensated.Click = delegate(object sender, EventArgs e) { Previous(); };         // goes through base class
            // Add to the panel
            this.Add(m_uncompensated);


            // rbw settled selection
            m_rbwSettled.Name = "m_rbwSettled";
            ((IImmediateActionSoftKeyInfo)m_rbwSettled).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_rbwSettled.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.DelayUntilRBWSettled);
            m_rbwSettled.Click = delegate(object sender, EventArgs e) { Previous(); }; // goes through base class
            // Add to the panel
            this.Add(m_rbwSettled);


            // rbw group delay selection
            m_rbwGroupDelay.Name = "m_rbwGroupDelay";
            ((IImmediateActionSoftKeyInfo)m_rbwGroupDelay).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_rbwGroupDelay.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.CompensateForRBWGroupDelay);
            m_rbwGroupDelay.Click = delegate(object sender, EventArgs e) { Previous(); }; // goes through base class
            // Add to the panel
            this.Add(m_rbwGroupDelay);


            // Register with OneOfN infrastructure.
            m_uncompensated.ButtonData = GateDelayCompensation.Uncompensated;
            m_rbwSettled.ButtonData = GateDelayCompensation.RBWSettled;
            m_rbwGroupDelay.ButtonData = GateDelayCompensation.RBWGroupDelay;

            // Key order in this list matches the order the keys were added to the panel.
            OneOfNInfoList ol = new OneOfNInfoList(m_uncompensated, m_rbwSettled, m_rbwGroupDelay);
            // SafeGet is used for the lookup, so a measurement without a GateDelayCompensation
            // entry leaves the list unbound.
            ol.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("GateDelayCompensation");
            OneOfNInfoListCollection.Add(ol);
        }

    }
}
