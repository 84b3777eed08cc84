/*
 * Builds a view-settings soft panel with three keys: an On/Off rotary bound to the IQCombined
 * boolean parameter, and a branch key that opens CodeOrderPanelInfo. The third is an On/Off rotary
 * bound to the consolidated-marker boolean parameter. The CodeOrder enum parameter is watched
 * while events are connected. Each change, and each activation of the panel, is marshalled onto
 * the parent control's thread. There the code-order readback is rewritten and the
 * consolidated-marker key is enabled or disabled to match.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;
    using System.Resources;
    using System.Reflection;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstConfDisplay;
    using System.Windows.Forms;
    using System.Data;
    using Agilent.SA.Types;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    

    using Agilent.SA.InstInterfaces;
    public class RLPowerAndMetricsPanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_IQCombine = null;
        protected IOneOfNBranchSoftKeyInfo m_CodeOrder = null;  // enum
        protected IRotarySoftKeyInfo m_ConsolidatedMarker = null;

        ResourceManager _res;
        private IEnumParameter _CodeOrderValue;

        public RLPowerAndMetricsPanelInfo(IDataDictionary data) 		:
                                    base(data) 
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                Assembly.GetExecutingAssembly());

            // ConnectEvents, DisconnectEvents and the readback refresh all read this field, so it
            // is set here, before InitializePanel builds the keys.
            _CodeOrderValue = _dataDictionary.SafeGet<IEnumParameter>("CodeOrder");

            InitializePanel();
        }

        private void InitializePanel()
        {
            m_IQCombine = SoftKeyInfoFactory.CreateInstance(m_IQCombine);
            m_CodeOrder = SoftKeyInfoFactory.CreateInstance(m_CodeOrder);
            m_ConsolidatedMarker = SoftKeyInfoFactory.CreateInstance(m_ConsolidatedMarker);

            m_IQCombine.SetMultilineLabels(_res.GetString("IQCombinedPowerBar"));
            m_IQCombine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IQCombined");

            m_IQCombine.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            m_IQCombine.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            m_IQCombine.HelpContext = 28441;
            // Slots in use on this panel are 0 for code order, 1 for consolidated marker and 3 for
            // this key.
            m_IQCombine.Position = 3;
            this.Add(m_IQCombine);

            m_CodeOrder.SetMultilineLabels(_res.GetString("CodeOrder"));
            // Choosing this key opens a CodeOrderPanelInfo panel instead of changing a value
            // directly; its readback text is set only by ChangeCodeOrderValue.
            m_CodeOrder.BranchContext = new SoftPanelActivationInfo(typeof(CodeOrderPanelInfo));

            m_CodeOrder.Position = 0;
            m_CodeOrder.HelpContext = 28439;

            this.Add(m_CodeOrder);


            m_ConsolidatedMarker.SetMultilineLabels(_res.GetString("ConsolidatedMarker"));
            m_ConsolidatedMarker.SelectedBooleanParameter =
                                    _dataDictionary.SafeGet<IBooleanParameter>(RLNameStringDisplay.ConsolidatedMarker);

            m_ConsolidatedMarker.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            m_ConsolidatedMarker.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            m_ConsolidatedMarker.HelpContext = 28440;
            m_ConsolidatedMarker.Position = 1;
            this.Add(m_ConsolidatedMarker);


            this.Name = _res.GetString("ViewSetting");
            this.Title = _res.GetString("ViewSetting");
            // Activation triggers the same refresh as a value change, so the readback and the
            // marker key's enabled state are current when the panel is shown, not only after a
            // change event.
            this.ActiveContext += new EventHandler(OnActiveContext);
        }

        #region private DataParameter EventHandlers

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _CodeOrderValue.AfterValueChanged += new EventHandler(OnCodeOrderValueChanged);
         }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Removing with a new delegate instance works because C# delegates compare equal when
            // they share target and method.
            _CodeOrderValue.AfterValueChanged -= new EventHandler(OnCodeOrderValueChanged);

        }

        private void OnCodeOrderValueChanged(object sender, EventArgs e)
        {
		// The value is read inside the delegate, so the readback reflects the parameter at the
		// moment the delegate runs on the control's thread, not at the moment the event fired.
		Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke((Control)this.ParentControl,
			(MethodInvoker) delegate()
			{			
				ChangeCodeOrderValue((CodeOrder)_CodeOrderValue.Value);
			});
        }
        #endregion private DataParameter EventHandlers

        /// <summary>
        /// BitReverse shows the BitReverse readback and disables the consolidated-marker key; every
        /// other CodeOrder value falls to the else branch, showing Hadamard and enabling it.
        /// </summary>
        private void ChangeCodeOrderValue(CodeOrder val)
        {
            if (val == CodeOrder.BitReverse)
            {
                m_CodeOrder.SetMultilineReadback(_res.GetString("BitReverse"));
                m_ConsolidatedMarker.Enabled = false;
            }
            else
            {
                m_CodeOrder.SetMultilineReadback(_res.GetString("Hadamard"));
                m_ConsolidatedMarker.Enabled = true;
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            //to refresh readbacks when user is in this panel.
            OnCodeOrderValueChanged(null, EventArgs.Empty);
        }
    }
}
