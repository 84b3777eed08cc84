/*
 * Builds the X Scale soft panel for the ACP measurement and switches which keys it shows to match
 * the view container's current result window. The constructor takes the view container from args
 * and creates five keys, each bound by name to a data-dictionary parameter and each added hidden.
 * It then runs WindowChanged once to show the set for the current window. While the panel's events
 * are connected, each ResultWindowChanged from the container runs WindowChanged again, swapping
 * the span key with the four RfEnv keys.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.DataInterface;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Utils.EmbeddedResource;
using Agilent.SA.Utils.PopupNumberEntry;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    public class BTSpanPanelInfo : SoftPanelInfo
    {
        #region Local Data

        private IActiveFunctionSoftKeyInfo m_spanKey;
        private IActiveFunctionSoftKeyInfo m_XScalePerDivKey;
        private IActiveFunctionSoftKeyInfo m_XRefLevelKey;
        private IRotarySoftKeyInfo m_RefPosition_Btn;
        private IRotarySoftKeyInfo m_AutoScaling_Btn;
        /// <summary>
        /// View container taken from args[0]; its CurrentWindow decides which keys are visible, and
        /// its ResultWindowChanged event drives WindowChanged.
        /// </summary>
        AcpMeasViewContainer m_vc;

        #endregion

        #region Constructors

		public BTSpanPanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // args[0] must be an AcpMeasViewContainer, or the cast throws. It is stored before
            // InitializeKeys because the WindowChanged call there reads m_vc.CurrentWindow.
            m_vc = (AcpMeasViewContainer)args[0];
            InitializeKeys();
            // The WindowChanged call at the end of InitializeKeys has chosen the active key; the
            // span key is kept only where that call showed it.
            if (m_spanKey.Visible)
                ActiveFunction = m_spanKey;
            Name = "SpanPanel";
            Title = Application.ResourceCatalog.SoftpanelResources.XScale;
            HelpContext = 42150;
        }

        #endregion

        #region Code

        /// <summary>
        /// Creates the keys at positions 0 to 4 and adds every one hidden. The closing
        /// WindowChanged call needs all five fields set, because it writes Visible on each of them.
        /// </summary>
        private void InitializeKeys()
        {
            //Span
            m_spanKey = SoftKeyInfoFactory.CreateInstance(m_spanKey);
            m_spanKey.HelpContext = 42151;
            m_spanKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Span);
            m_spanKey.Name = "m_spanKey";
            m_spanKey.Position = 0;
            m_spanKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Span");
            m_spanKey.Visible = false;
            Add(m_spanKey);

            // X Ref level
            m_XRefLevelKey = SoftKeyInfoFactory.CreateInstance(m_XRefLevelKey);
            m_XRefLevelKey.HelpContext = 42152;
            m_XRefLevelKey.SetMultilineLabels( BtAcprResources.XRefValueSoftkey);
            m_XRefLevelKey.Name = "m_XRefLevelKey";
            m_XRefLevelKey.Position = 1;
            m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue");
            m_XRefLevelKey.Visible = false;
            Add(m_XRefLevelKey);

            // X per div
            m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);
            m_XScalePerDivKey.HelpContext = 42153;
            m_XScalePerDivKey.SetMultilineLabels(BtAcprResources.XScalePerDivSoftkey);
            m_XScalePerDivKey.Name = "m_XScalePerDivKey";
            m_XScalePerDivKey.Position = 2;
            m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision");
            m_XScalePerDivKey.Visible = false;
            Add(m_XScalePerDivKey);

            // RfEnv Ref value position Key
            m_RefPosition_Btn = SoftKeyInfoFactory.CreateInstance(m_RefPosition_Btn);
            m_RefPosition_Btn.HelpContext = 42154;
            m_RefPosition_Btn.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.ReferencePosition);
            m_RefPosition_Btn.Name = "m_RefPosition";
            m_RefPosition_Btn.Position = 3;
            // The three elements map their labels to the XRefPosition values of the bound
            // XRefPosition_RfEnv enum parameter.
            m_RefPosition_Btn.AddElement(Application.ResourceCatalog.SoftpanelResources.Left, BluetoothEnums.XRefPosition.Left);
            m_RefPosition_Btn.AddElement(Application.ResourceCatalog.SoftpanelResources.Center, BluetoothEnums.XRefPosition.Center);
            m_RefPosition_Btn.AddElement(Application.ResourceCatalog.SoftpanelResources.Right, BluetoothEnums.XRefPosition.Right);
            m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_RefPosition_Btn.Visible = false;
            Add(m_RefPosition_Btn);

            // RfEnv: Auto Scaling Key
            m_AutoScaling_Btn = SoftKeyInfoFactory.CreateInstance(m_AutoScaling_Btn);
            m_AutoScaling_Btn.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.AutoScaling);
            m_AutoScaling_Btn.HelpContext = 42155;
            // On maps to true and Off to false on the bound XAutoScale_RfEnv boolean parameter.
            m_AutoScaling_Btn.AddElement(Application.ResourceCatalog.SoftpanelResources.On, true);
            m_AutoScaling_Btn.AddElement(Application.ResourceCatalog.SoftpanelResources.Off, false);
            m_AutoScaling_Btn.Position = 4;
            m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_AutoScaling_Btn.Visible = false;
            Add(m_AutoScaling_Btn);

            // Applies the window logic once at build time, because ResultWindowChanged is
            // subscribed only later, in ConnectEvents.
            WindowChanged(this, EventArgs.Empty);

        }
        #region ConnectDisconnect

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The handler stays attached only while the panel is connected; DisconnectEvents
            // removes the same handler from the same container.
            m_vc.ResultWindowChanged += WindowChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_vc.ResultWindowChanged -= WindowChanged;
        }
 
        #endregion        
        /// <summary>
        /// Compares CurrentWindow with MeasViewType values cast to int. Example: RfSpec shows only
        /// the span key and makes it active; RfEnv hides the span key, shows the other four and
        /// makes the X ref level key active.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            switch (m_vc.CurrentWindow)
            {
                case (int)AcpMeasViewContainer.MeasViewType.RfEnv:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    ActiveFunction = m_XRefLevelKey;
                    break;
                case (int)AcpMeasViewContainer.MeasViewType.RfSpec:
                    m_spanKey.Visible = true;
                    m_XRefLevelKey.Visible = false;
                    m_XScalePerDivKey.Visible = false;
                    m_RefPosition_Btn.Visible = false;
                    m_AutoScaling_Btn.Visible = false;
                    ActiveFunction = m_spanKey;
                    break;
				// Any other window shows the same four keys as RfEnv but makes none of them
				// active; it clears the container's ActiveFunction instead of setting the panel's.
				default:
					m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
					m_vc.ActiveFunction.Clear();
                    break;
            }
        }

        #endregion
    }
}
