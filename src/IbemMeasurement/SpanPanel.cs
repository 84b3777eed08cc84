/*
 * Builds the X scale soft panel for the Ibem measurement and keeps its keys matched to the result
 * window shown by the view container passed in args[0]. Five keys are created hidden and added at
 * positions 0 to 4. WindowChanged then shows either the span key alone (window 3) or the X
 * reference, scale per division, reference position and auto scaling keys (window 1 and any
 * other), and picks the active function. ConnectEvents and DisconnectEvents attach and detach
 * WindowChanged on the container's ResultWindowChanged event, so the layout follows window
 * switches.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    public class SpanPanel : SoftPanelInfo
    {
        public SpanPanel(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // The explicit cast throws if args[0] is not an IbemMeasViewContainer. m_vc must be
            // set before InitializeKeys, because WindowChanged reads m_vc.CurrentWindow.
            m_vc = (IbemMeasViewContainer)args[0];
            InitializeKeys();

            // Provisional choice; the WindowChanged call inside InitializeKeys has already set
            // ActiveFunction for windows 1 and 3, and this line picks whichever of the span and
            // X reference keys is visible.
            this.ActiveFunction = m_spanKey.Visible ? m_spanKey : m_XRefLevelKey;

            this.Name = "SpanPanel";
            this.Title = SoftpanelResources.XScale;
            this.HelpContext = 0xA69D;
        }
        
        private void InitializeKeys()
        {
            // Keys for X Scale
            m_spanKey = SoftKeyInfoFactory.CreateInstance(m_spanKey);
            m_spanKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_spanKey.HelpContext = 0xA69E;
            m_spanKey.LabelText1 = SoftpanelResources.Span;
            m_spanKey.Name = "m_spanKey";
            m_spanKey.Position = 0;
            m_spanKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Span");
            // Every key starts hidden; the WindowChanged call at the end of InitializeKeys makes
            // the right set visible.
            m_spanKey.Visible = false;
            Add(m_spanKey);

            // Keys for XRefValue
            m_XRefLevelKey = SoftKeyInfoFactory.CreateInstance(m_XRefLevelKey);
            m_XRefLevelKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_XRefLevelKey.HelpContext = 0xA69F;
            m_XRefLevelKey.LabelText1 = IbemResources.XRefValueSoftkey;
            m_XRefLevelKey.Name = "m_XRefLevelKey";
            m_XRefLevelKey.Position = 1;
            m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue");
            m_XRefLevelKey.Visible = false;
            Add(m_XRefLevelKey);

            // Keys for X Scale Per Division
            m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);
            m_XScalePerDivKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_XScalePerDivKey.HelpContext = 0xA6A0;
            m_XScalePerDivKey.LabelText1 = IbemResources.XScalePerDivSoftkey;
            m_XScalePerDivKey.Name = "m_XScalePerDivKey";
            m_XScalePerDivKey.Position = 2;
            m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision");
            m_XScalePerDivKey.Visible = false;
            Add(m_XScalePerDivKey);

            // Key for X Scale Reference Position
            m_RefPosition_Btn = SoftKeyInfoFactory.CreateInstance(m_RefPosition_Btn);
            m_RefPosition_Btn.ButtonStyle = RotaryStyle.TwoElement;
            m_RefPosition_Btn.HelpContext = 0xA6A1;
            m_RefPosition_Btn.LabelText1 = SoftpanelResources.ReferencePosition;
            m_RefPosition_Btn.Name = "m_RefPosition";
            m_RefPosition_Btn.Position = 3;
            m_RefPosition_Btn.AddElement("Left", Measurements.BluetoothEnums.XRefPosition.Left);
            m_RefPosition_Btn.AddElement("Ctr", Measurements.BluetoothEnums.XRefPosition.Center);
            m_RefPosition_Btn.AddElement("Right", Measurements.BluetoothEnums.XRefPosition.Right);
            m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_RefPosition_Btn.Visible = false;
            Add(m_RefPosition_Btn);

            // Key for X Scale Auto Scaling
            m_AutoScaling_Btn = SoftKeyInfoFactory.CreateInstance(m_AutoScaling_Btn);
            m_AutoScaling_Btn.ButtonStyle = RotaryStyle.Normal;
            m_AutoScaling_Btn.LabelText1 = SoftpanelResources.AutoScaling;
            m_AutoScaling_Btn.HelpContext = 0xA6A2;
            m_AutoScaling_Btn.AddElement("On", true);
            m_AutoScaling_Btn.AddElement("Off", false);
            m_AutoScaling_Btn.Position = 4;
            m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_AutoScaling_Btn.Visible = false;
            Add(m_AutoScaling_Btn);

            // Calling the handler directly applies the layout for whichever window is current at
            // build time, without waiting for a ResultWindowChanged event.
            WindowChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// ConnectEvents and DisconnectEvents are paired, so the panel stops reacting to window
        /// switches while detached.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_vc.ResultWindowChanged += new EventHandler(WindowChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A new delegate still removes the earlier subscription, because delegates compare
            // equal when they share the same target and method.
            m_vc.ResultWindowChanged -= new EventHandler(WindowChanged);
        }

        /// <summary>
        /// Switches key visibility by window number. Only window 3 shows the span key; window 1 and
        /// every other number show the four X reference keys instead.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            switch (m_vc.CurrentWindow)
            {
                case 1:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;

                    // Setting ActiveFunction here keeps the active key among the visible ones
                    // after a switch to window 1.
                    ActiveFunction = m_XRefLevelKey;

                    break;
                case 3:
                    m_spanKey.Visible = true;
                    m_XRefLevelKey.Visible = false;
                    m_XScalePerDivKey.Visible = false;
                    m_RefPosition_Btn.Visible = false;
                    m_AutoScaling_Btn.Visible = false;

                    ActiveFunction = m_spanKey;

                    break;
                // Unlike windows 1 and 3, this branch sets no panel ActiveFunction. For window 2,
                // for example, only the container's active function is cleared.
                default:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    
                    // Needed to prevent window changed to this panel being informed of changes from the previous window
                    m_vc.ActiveFunction.Clear();
                    
                    break;
            }
        }

        #region Members
        /// <summary>
        /// Key fields start null and are filled by InitializeKeys. WindowChanged dereferences them,
        /// so the handler must not run before InitializeKeys has created them.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_spanKey = null;
        private IActiveFunctionSoftKeyInfo m_XScalePerDivKey = null;
        private IActiveFunctionSoftKeyInfo m_XRefLevelKey = null;
        private IRotarySoftKeyInfo m_RefPosition_Btn = null;
        private IRotarySoftKeyInfo m_AutoScaling_Btn = null;
        /// <summary>
        /// The view container from args[0]. Its CurrentWindow drives the layout, and its
        /// ResultWindowChanged event triggers a relayout.
        /// </summary>
        private IbemMeasViewContainer m_vc = null;
        #endregion
    }
}
