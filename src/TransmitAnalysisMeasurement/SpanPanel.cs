/*
 * Builds the X Scale soft panel for the transmit-analysis view from five keys: span, reference
 * value, scale per division, reference position and auto scaling. All five are created hidden and
 * are shown by WindowChanged. WindowChanged reads the view container's current result window. For
 * window 1, window 2 or any unlisted number, it shows the four X keys and rebinds them to the RF
 * or demod parameter set; window 3 shows only the span key, and window 4 shows none. While events
 * are connected, it reruns whenever the result window, RadioMode or DetectPacketType changes, so
 * visibility follows the latest window and radio standard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TransmitAnalysisMeasurement;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>               
    /// Class to group the X scale softkeys (span, reference value, scale per division,
    /// reference position and auto scaling) for the selected result window.  
    /// </summary>
    public class SpanPanel : SoftPanelInfo
    {
        #region private members
        private IActiveFunctionSoftKeyInfo m_spanKey;
        private IActiveFunctionSoftKeyInfo m_XScalePerDivKey;
        private IActiveFunctionSoftKeyInfo m_XRefLevelKey;
        private IRotarySoftKeyInfo m_RefPosition_Btn;
        private IRotarySoftKeyInfo m_AutoScaling_Btn;

        private TransmitAnalysisMeasViewContainer m_vc;

        // to show/hide the Span key
        private IEnumParameter m_PacketType;
        private IEnumParameter m_RadioStd;

        #endregion

        #region Constructor/Initialization
        /// <summary>
        /// Constructor for SpanPanel.
        /// </summary>
        /// <param name="dd">Dictionary mapping strings to the SCPI Object they represent.</param>
        /// <param name="args">View Container is passed in args[0].</param>
        public SpanPanel(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // args[0] must be the TransmitAnalysisMeasViewContainer, because WindowChanged reads
            // its CurrentWindow and ConnectEvents subscribes to its ResultWindowChanged.
            m_vc = (TransmitAnalysisMeasViewContainer)args[0];
            // ConnectEvents subscribes to both parameters, so both dictionary entries have to be
            // IEnumParameter values. Only RadioMode is read by WindowChanged; a DetectPacketType
            // change just triggers the same re-evaluation.
            m_PacketType = _dataDictionary["DetectPacketType"] as IEnumParameter;
            m_RadioStd = _dataDictionary["RadioMode"] as IEnumParameter;
            InitializeKeys();
            // InitializeKeys has already run WindowChanged, which may have chosen m_XRefLevelKey.
            // This line then makes the span key the active function, and it stays so until
            // WindowChanged next runs.
            base.ActiveFunction = m_spanKey;

            Name = "SpanPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.XScale;       //"X Scale";
            HelpContext = (int)HelpContextMap.SpanPanel;
        }

        private void InitializeKeys()
        {
            #region span key
            // Positions 0 to 4 order the keys as span, X reference value, scale per division,
            // reference position and auto scaling.
            m_spanKey = SoftKeyInfoFactory.CreateInstance(m_spanKey);
            m_spanKey.HelpContext = (int)HelpContextMap.Span;
            m_spanKey.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Span);
            m_spanKey.Name = "m_spanKey";
            m_spanKey.Position = 0;
            m_spanKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Span");
            m_spanKey.Visible = false;
            Add(m_spanKey);
            #endregion

            #region XRef Level Key
            m_XRefLevelKey = SoftKeyInfoFactory.CreateInstance(m_XRefLevelKey);
            m_XRefLevelKey.HelpContext = (int)HelpContextMap.XRefLevelKey;
            m_XRefLevelKey.SetMultilineLabels(TaResources.XRefValueSoftkey);
            m_XRefLevelKey.Name = "m_XRefLevelKey";
            m_XRefLevelKey.Position = 1;
            // The keys start out bound to the _Demod parameters. WindowChanged switches all four X
            // keys to the _RF set for window 1 and unlisted windows, and back to _Demod for window
            // 2.
            m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue_Demod");
            m_XRefLevelKey.Visible = false;
            Add(m_XRefLevelKey);
            #endregion
            #region XScalePerDiv Key
            m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);
            m_XScalePerDivKey.HelpContext = (int)HelpContextMap.XScalePerDivKey;
            m_XScalePerDivKey.SetMultilineLabels(TaResources.XScalePerDivSoftkey);
            m_XScalePerDivKey.Name = "m_XScalePerDivKey";
            m_XScalePerDivKey.Position = 2;
            m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision_Demod");
            m_XScalePerDivKey.Visible = false;
            Add(m_XScalePerDivKey);
            #endregion

            #region RefPosition
            m_RefPosition_Btn = SoftKeyInfoFactory.CreateInstance(m_RefPosition_Btn);
            m_RefPosition_Btn.HelpContext = (int)HelpContextMap.RefPosition;
            m_RefPosition_Btn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ReferencePosition); //"Ref Position"
            m_RefPosition_Btn.Name = "m_RefPosition";
            m_RefPosition_Btn.Position = 3;
            m_RefPosition_Btn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Left, XRefPosition.Left);//"Left"
            m_RefPosition_Btn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Center, XRefPosition.Center);//"Center"
            m_RefPosition_Btn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Right, XRefPosition.Right);//"Right"
            m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_Demod");
            m_RefPosition_Btn.Visible = false;
            Add(m_RefPosition_Btn);
            #endregion

            #region AutoScaling
            m_AutoScaling_Btn = SoftKeyInfoFactory.CreateInstance(m_AutoScaling_Btn);
            m_AutoScaling_Btn.HelpContext = (int)HelpContextMap.AutoScaling;
            m_AutoScaling_Btn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AutoScaling);
            // On stands for true and Off for false.
            m_AutoScaling_Btn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On, true);//"On"
            m_AutoScaling_Btn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off, false);//"Off"
            m_AutoScaling_Btn.Position = 4;
            m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_Demod");
            m_AutoScaling_Btn.Visible = false;
            Add(m_AutoScaling_Btn);
            #endregion

            // This runs before events are connected, so the first display already matches the
            // current window instead of leaving every key hidden.
            WindowChanged(this, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Three sources can each trigger WindowChanged for one change. It only sets
            // visibility, bindings and the active function from the current state, so repeated
            // runs give the same result.
            m_vc.ResultWindowChanged += WindowChanged;
            m_RadioStd.AfterValueChanged += WindowChanged;
            m_PacketType.AfterValueChanged += WindowChanged;
        }

        protected override void DisconnectEvents()
        {
            // Each subscription made in ConnectEvents is removed with the same handler, so a
            // disconnected panel stops reacting to window and mode changes.
            base.DisconnectEvents();
            m_vc.ResultWindowChanged -= WindowChanged;
            m_RadioStd.AfterValueChanged -= WindowChanged;
            m_PacketType.AfterValueChanged -= WindowChanged;
        }
       
        private void WindowChanged(object sender, EventArgs e)
        {
            switch (m_vc.CurrentWindow)
            {
                // Window 1 uses the RF set: the span key is hidden, the four X keys are shown and
                // bound to the _RF parameters, and the reference value key is active.
                case 1:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    base.ActiveFunction = m_XRefLevelKey;
                    m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue_RF");
                    m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision_RF");
                    m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RF");
                    m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RF");
                    break;
                case 2:
                    m_spanKey.Visible = false;
                    // Example: in window 2 with BLE_1M or BLE_2M, the four X keys appear; with any
                    // other standard, they and the span key are all hidden. Either way the keys
                    // are bound to the _Demod set and the reference value key becomes the active
                    // function.
                    if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BLE_1M||
                        (BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BLE_2M)
                    {
                        m_XRefLevelKey.Visible = true;
                        m_XScalePerDivKey.Visible = true;
                        m_RefPosition_Btn.Visible = true;
                        m_AutoScaling_Btn.Visible = true;
                    }
                    else
                    {
                        m_XRefLevelKey.Visible = false;
                        m_XScalePerDivKey.Visible = false;
                        m_RefPosition_Btn.Visible = false;
                        m_AutoScaling_Btn.Visible = false;
                    }
                    base.ActiveFunction = m_XRefLevelKey;
                    m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue_Demod");
                    m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision_Demod");
                    m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_Demod");
                    m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_Demod");
                    break;
                // Window 3 shows only the span key and makes it active. The hidden X keys keep
                // whatever bindings the last window gave them.
                case 3:
                    m_spanKey.Visible = true;
                    m_XRefLevelKey.Visible = false;
                    m_XScalePerDivKey.Visible = false;
                    m_RefPosition_Btn.Visible = false;
                    m_AutoScaling_Btn.Visible = false;
                    base.ActiveFunction = m_spanKey;
                    break;
                // Window 4 hides all five keys and changes neither the active function nor any
                // binding.
                case 4:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = false;
                    m_XScalePerDivKey.Visible = false;
                    m_RefPosition_Btn.Visible = false;
                    m_AutoScaling_Btn.Visible = false;
                    break;
                // Any other window number, for example 0 or 5, is handled exactly like window 1.
                default:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    base.ActiveFunction = m_XRefLevelKey;
                    m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue_RF");
                    m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision_RF");
                    m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RF");
                    m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RF");
                    break;
            }
        }
        #endregion
    }
}
