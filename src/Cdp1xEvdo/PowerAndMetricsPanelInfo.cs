/*
 * Builds the view-setting soft panel that holds two keys: a rotary On/Off key bound to the
 * "IQCombined" boolean, and a branch key that opens CodeOrderPanelInfo and shows the current code
 * order as its readback. The readback follows the "CodeOrder" enum parameter in two ways. While
 * events are connected, each AfterValueChanged of that parameter queues a refresh on the UI
 * thread. Each time the panel becomes active it refreshes again, which covers changes made while
 * the handler was detached. ViewSetupBlankPanelInfo is a panel with only a name and title and no
 * keys.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;
    using Agilent.SA.Application;
    using System.Text;
    using System.Resources;
    using System.Reflection;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;

    #region PowerAndMetricsPanelInfo
    /// <summary>
    /// View setting panel holding the IQ combined power bar and code order keys.
    /// </summary>
    public class PowerAndMetricsPanelInfo : SoftPanelInfo
    {
        #region fields
        /// <summary>
        /// Rotary key bound to the "IQCombined" boolean; its On element maps to true and its Off
        /// element to false.
        /// </summary>
        protected IRotarySoftKeyInfo m_IQCombine;
        //
        // Soft key for this code order .
        protected IOneOfNBranchSoftKeyInfo m_CodeOrder;
        /// <summary>
        /// Source of the panel's label strings; it must exist before InitializePanel runs, because
        /// every label is read from it.
        /// </summary>
        private ResourceManager _res;
        /// <summary>
        /// The "CodeOrder" enum parameter, looked up once; ConnectEvents and DisconnectEvents
        /// attach and detach the readback handler on it.
        /// </summary>
        private IEnumParameter _CodeOrderValue;
        #endregion fields
        #region constructor

        /// <summary>
        /// Defines the constructor used to create this object.
        /// </summary>
        /// <param name="data">The data dictionary that contains the objects that make up the measurement.</param>
        public PowerAndMetricsPanelInfo(IDataDictionary data)
            : base(data)
        {

            // Created before InitializePanel is called, since that method reads label strings from
            // it.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // Fetched before InitializePanel so that the parameter is ready when ConnectEvents
            // subscribes to it.
            _CodeOrderValue = _dataDictionary.SafeGet<IEnumParameter>("CodeOrder");
            InitializePanel();
        }
        #endregion constructor

        #region initialize
        private void InitializePanel()
        {
            // Both keys come from the factory before any property is set on them.
            this.m_IQCombine = SoftKeyInfoFactory.CreateInstance(m_IQCombine);
            this.m_CodeOrder = SoftKeyInfoFactory.CreateInstance(m_CodeOrder);
            this.m_IQCombine.SetMultilineLabels(_res.GetString("IQCombinedPowerBar"));
            this.m_IQCombine.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("IQCombined");
            // AddElement order sets the rotary order: On (true) first, then Off (false).
            this.m_IQCombine.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            this.m_IQCombine.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            this.m_IQCombine.Position = 3;
            this.m_IQCombine.HelpContext = 28140;
            base.Add(this.m_IQCombine);

            this.m_CodeOrder.SetMultilineLabels(_res.GetString("CodeOrder"));
            // Pressing the code-order key branches to CodeOrderPanelInfo.
            this.m_CodeOrder.BranchContext = new SoftPanelActivationInfo(typeof(CodeOrderPanelInfo));
            this.m_CodeOrder.Position = 0;
            this.m_CodeOrder.HelpContext = 28139;

            base.Add(this.m_CodeOrder);
            base.Name = this._res.GetString("ViewSetting");
            base.Title = this._res.GetString("ViewSetting");
            // On each activation, OnActiveContext rewrites the code-order readback from the
            // parameter's current value.
            base.ActiveContext = OnActiveContext;


        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Paired with the removal in DisconnectEvents; without it the parameter's event would
            // keep calling into this panel after it is disconnected.
            _CodeOrderValue.AfterValueChanged += OnCodeOrderValueChanged;

        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _CodeOrderValue.AfterValueChanged -= OnCodeOrderValueChanged;

        }
        #endregion initialize

        #region event handler
        private void OnCodeOrderValueChanged(object sender, EventArgs e)
        {
            // The change event may arrive off the UI thread, so the readback update is queued on
            // ParentControl's thread. The lambda reads the value when it runs, so it shows the
            // latest value rather than the one at the time of the event.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(ParentControl, () => this.ChangeCodeOrderValue((CodeOrder)_CodeOrderValue.Value));
        }
        /// <summary>
        /// BitReverse shows the "BitReverse" string; every other CodeOrder value shows "Hadamard".
        /// </summary>
        private void ChangeCodeOrderValue(CodeOrder val)
        {
            if (val == CodeOrder.BitReverse)
            {
                this.m_CodeOrder.SetMultilineReadback(_res.GetString("BitReverse"));
            }
            else
            {
                this.m_CodeOrder.SetMultilineReadback(_res.GetString("Hadamard"));
            }

        }
        #region OnActiveContext
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Reuses the change handler with a null sender, so activation takes the same queued
            // path as a real value change.
            this.OnCodeOrderValueChanged(null, EventArgs.Empty);
        }
        #endregion OnActiveContext
        #endregion event handler


    }
    #endregion

    #region ViewSetupBlankPanelInfo
    /// <summary>
    /// This Panel used for ViewSetupPanelInfo
    /// </summary>
    public class ViewSetupBlankPanelInfo : SoftPanelInfo
    {
        #region private fields
        /// <summary>
        /// Unlike PowerAndMetricsPanelInfo, this panel creates its resource manager inside
        /// InitializePanel, just before it reads the name string.
        /// </summary>
        private ResourceManager _res;


        #endregion

        #region consturctor
        /// <summary>
        /// ViewSetupPanelInfo uses this panel as a branch target when the current result window
        /// does not match the one that the pressed view key expects.
        /// </summary>
        public ViewSetupBlankPanelInfo(IDataDictionary data)
            : base(data)
        {

            InitializePanel();
        }


        #endregion
        #region private method
        private void InitializePanel()
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            base.Name = this._res.GetString("ViewSetting");
            base.Title = this._res.GetString("ViewSetting");

        }
        #endregion
    }
    #endregion ViewSetupBlankPanelInfo
}
