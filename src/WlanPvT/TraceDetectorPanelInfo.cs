/*
 * Builds a trace detector softpanel with two rotary On/Off keys, max hold and min hold, each bound
 * to a boolean parameter from the data dictionary. A ViewSwitch change event and the panel's
 * active context both route to OnViewChanged. That method enables both keys for the RF envelope
 * and rise-and-fall views and leaves them unchanged for any other view.
 */
namespace Agilent.SA.Measurements.WlanPvT
{
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using System;
    using System.Windows.Forms;

	/// <summary>
    /// Trace detector softpanel info for WLAN PvT.
    /// </summary>
    internal class TraceDetectorPanelInfo : SoftPanelInfo
    {
        #region private fields

        private IRotarySoftKeyInfo m_maxHold;
        private IRotarySoftKeyInfo m_minHold;
       
        /// <summary>
        /// The ViewSwitch parameter is read once in the constructor and may be null, in which case
        /// OnViewChanged does nothing.
        /// </summary>
        private readonly IEnumParameter m_viewSelect;
		
        #endregion //private fields

        /// <summary>
        ///  Initializes a new instance of the <see cref="TraceDetectorPanelInfo"/> class.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public TraceDetectorPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_viewSelect = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            // Registers OnViewChanged for the parameter's AfterValueChanged event through the base
            // panel's event bookkeeping.
            AddEventInfo(m_viewSelect, new EventHandler(this.OnViewChanged), "AfterValueChanged", true);

            this.InitializePanelInfo(data);
            // Assigned after InitializePanelInfo because OnViewChanged dereferences both keys,
            // which must already exist when it runs.
            this.ActiveContext = (sender, e) =>
            {
                this.OnViewChanged(sender, e);
            };
        }

        private void OnViewChanged(object sender, EventArgs e)
        {
            if (this.m_viewSelect != null)
            {
                // Both handled views set the same state. Any other value matches no case and
                // leaves Enabled as it was.
                switch ((ViewSelect)this.m_viewSelect.Value)
                {
                    case ViewSelect.RFEnvelope:
                        this.m_maxHold.Enabled = true;
                        this.m_minHold.Enabled = true;
                        break;
                    case ViewSelect.RiseAndFall:
                        this.m_maxHold.Enabled = true;
                        this.m_minHold.Enabled = true;
                        break;
                }
            }
        }

        private void InitializePanelInfo(IDataDictionary dict)
        {
            this.m_maxHold = SoftKeyInfoFactory.CreateInstance(this.m_maxHold);
            this.m_minHold = SoftKeyInfoFactory.CreateInstance(this.m_minHold);

            this.m_maxHold.ButtonStyle = RotaryStyle.AdjustAfterPress;
            // The two rotary choices are On and Off.
            this.m_maxHold.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            this.m_maxHold.Enabled = true;
            this.m_maxHold.Position = 0;
            this.m_maxHold.Name = this.m_maxHold.ToString();
            this.m_maxHold.Visible = true;
            this.m_maxHold.LabelText1 = ResourceCatalog.SoftpanelResources.MaxHoldTrace;
            // The result is cast with as, so a missing or non-boolean parameter leaves the key
            // with a null binding.
            this.m_maxHold.SelectedBooleanParameter = dict.SafeGet("PVT_MaxHoldState") as IBooleanParameter;
       
            this.m_minHold.ButtonStyle = RotaryStyle.AdjustAfterPress;
            this.m_minHold.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            this.m_minHold.Enabled = true;
            this.m_minHold.Position = 1;
            this.m_minHold.Name = this.m_minHold.ToString();
            this.m_minHold.Visible = true;
            this.m_minHold.LabelText1 = ResourceCatalog.SoftpanelResources.MinHoldTrace;
            this.m_minHold.SelectedBooleanParameter = dict.SafeGet("PVT_MinHoldState") as IBooleanParameter;

            this.Add(this.m_maxHold);
            this.Add(this.m_minHold);

            this.Title = ResourceCatalog.SoftpanelResources.TraceDetectorTitle;
            this.Name = "TraceDetectorPanel";
            this.HelpContext = 40686;

            this.m_maxHold.HelpContext = 40687;
            this.m_minHold.HelpContext = 40688;
        }
    }
}
