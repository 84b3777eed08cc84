/*
 * Drives a three-key soft panel that chooses the IF gain setting: an Auto key and a Low/High pair.
 * Two boolean dictionary parameters hold the state. IFGainAuto says automatic versus manual, and
 * IFGain says high versus low. Each key click writes those parameters and then calls Previous(). A
 * value change on either parameter, or activation of the panel, repaints all three key lights
 * through UpdateKeyState, which is posted to the thread of the parent control.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class RLIfGainPanelInfo : SoftPanelInfo
    {

        private IImmediateActionSoftKeyInfo m_ifGainAuto = null;
        private IOneOfNSelectionSoftKeyInfo m_lowGain = null;
        private IOneOfNSelectionSoftKeyInfo m_highGain = null;
        private ResourceManager _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
        private IBooleanParameter _ifGainAutoMan;
        private IBooleanParameter _ifGainState;

        public RLIfGainPanelInfo(IDataDictionary dic) : base(dic)
        {
            // SyncDataObjectsToKey, UpdateKeyState and the event wiring all use these two
            // parameters without a null check.
            _ifGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _ifGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // This must run before the one-of-N group is built, because m_lowGain and m_highGain
            // stay null until InitializePanel assigns them.
            InitializePanel();

            // Low and High form a mutually exclusive pair bound to IFGain. Auto stays outside the
            // group because a separate parameter, IFGainAuto, drives it.
            OneOfNInfoList ifGainOneOfN = new OneOfNInfoList(m_lowGain, m_highGain);
            ifGainOneOfN.BindParameter = _dataDictionary.SafeGet<IParameter>("IFGain");
            OneOfNInfoListCollection.Add(ifGainOneOfN);

            HelpContext = 28573;
        }

        private void InitializePanel()
        {
            // Each key field starts out null, and the factory call supplies the instance that
            // every later line configures.
            m_ifGainAuto = SoftKeyInfoFactory.CreateInstance(m_ifGainAuto);
            m_lowGain = SoftKeyInfoFactory.CreateInstance(m_lowGain);
            m_highGain = SoftKeyInfoFactory.CreateInstance(m_highGain);
            
            m_ifGainAuto.SetMultilineLabels(SoftpanelResources.Auto);
            m_ifGainAuto.Enabled = true;
            m_ifGainAuto.HelpContext = 28477;
            // All keys start unlit here. UpdateKeyState sets the real lights once the panel is
            // activated or a parameter changes.
            m_ifGainAuto.KeyState = SoftKeyStates.Unlit_Up;
            m_ifGainAuto.Name = SoftpanelResources.Auto;
            m_ifGainAuto.UserEnabled = false;
            m_ifGainAuto.Visible = true;
            m_ifGainAuto.Click = OnClickAuto;
            m_ifGainAuto.Position = 0;

            m_lowGain.SetMultilineLabels(SoftpanelResources.LowGain);
            m_lowGain.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            m_lowGain.Enabled = true;
            m_lowGain.HelpContext = 28478;
            m_lowGain.KeyState = SoftKeyStates.Unlit_Up;
            m_lowGain.Name = SoftpanelResources.LowGain;
            m_lowGain.UserEnabled = false;
            m_lowGain.Visible = true;
            // ButtonData false matches the IFGain value that SyncDataObjectsToKey writes for the
            // Low key. The High key below uses true.
            m_lowGain.ButtonData = false;
            m_lowGain.Click = OnClickLowGain;
            m_lowGain.Position = 1;

            m_highGain.SetMultilineLabels(SoftpanelResources.HighGain);
            m_highGain.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            m_highGain.Enabled = true;
            m_highGain.HelpContext = 28478;
            m_highGain.KeyState = SoftKeyStates.Unlit_Up;
            m_highGain.Name = SoftpanelResources.HighGain;
            m_highGain.UserEnabled = false;
            m_highGain.Visible = true;
            m_highGain.ButtonData = true;
            m_highGain.Click = OnClickHighGain;
            m_highGain.Position = 2;

            Add(m_ifGainAuto);
            Add(m_lowGain);
            Add(m_highGain);

            Title = SoftpanelResources.IfGain;
            Name = SoftpanelResources.IfGain;

            // Activating the panel repaints the keys, so they show the current parameter values
            // even if no change event fired while the panel was hidden.
            ActiveContext = OnActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // One handler serves both parameters because UpdateKeyState recomputes every key from
            // both values. DisconnectEvents removes each subscription made here.
            _ifGainAutoMan.AfterValueChanged += IfGainStateAutoMan_ValueChanged;
            _ifGainState.AfterValueChanged += IfGainStateAutoMan_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _ifGainAutoMan.AfterValueChanged -= IfGainStateAutoMan_ValueChanged;
            _ifGainState.AfterValueChanged -= IfGainStateAutoMan_ValueChanged;
        }

        private void IfGainStateAutoMan_ValueChanged(object sender, EventArgs e)
        {
            // The repaint is posted to the thread of ParentControl rather than run on the thread
            // that raised the change.
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                UpdateKeyState();
            });
        }

        private void OnClickAuto(object sender, EventArgs e)
        {
            // The key codes are 1 for Auto, 2 for Low and 3 for High, and SyncDataObjectsToKey
            // decodes them.
            SyncDataObjectsToKey(1);
            Previous();
        }

        private void OnClickLowGain(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(2);
            Previous();
        }

        private void OnClickHighGain(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(3);
            Previous();
        }

        /// <summary>
        /// Translates a key code into parameter writes. Auto only sets IFGainAuto to true and
        /// leaves IFGain unchanged, so the earlier Low/High choice is kept. Low and High first
        /// switch to manual, then set IFGain. For example, code 3 gives IFGainAuto=false and
        /// IFGain=true. Any code other than 1, 2 or 3 takes the Auto path.
        /// </summary>
        private void SyncDataObjectsToKey(int keyData)
        {
            switch (keyData)
            {
                case 1:
                    _ifGainAutoMan.Value = true;
                    break;
                case 2:
                    _ifGainAutoMan.Value = false;
                    _ifGainState.Value = false;
                    break;
                case 3:
                    _ifGainAutoMan.Value = false;
                    _ifGainState.Value = true;
                    break;
                default:
                    _ifGainAutoMan.Value = true;
                    break;
            }
        }

        /// <summary>
        /// The Auto key is lit exactly when IFGainAuto is true. The Low/High lights follow IFGain
        /// in both modes, so under Auto the remembered gain choice stays lit. For example,
        /// IFGainAuto=true with IFGain=false lights Auto and Low and leaves High unlit.
        /// </summary>
        private void UpdateKeyState()
        {
            if (_ifGainAutoMan.Value)
            {
                m_ifGainAuto.KeyState = SoftKeyStates.Lit_Down;
                if (_ifGainState.Value)
                {
                    m_lowGain.KeyState = SoftKeyStates.Unlit_Up;
                    m_highGain.KeyState = SoftKeyStates.Lit_Down;
                }
                else
                {
                    m_lowGain.KeyState = SoftKeyStates.Lit_Down;
                    m_highGain.KeyState = SoftKeyStates.Unlit_Up;
                }
            }
            else
            {
                if (_ifGainState.Value)
                {
                    m_ifGainAuto.KeyState = SoftKeyStates.Unlit_Up;
                    m_lowGain.KeyState = SoftKeyStates.Unlit_Up;
                    m_highGain.KeyState = SoftKeyStates.Lit_Down;
                }
                else
                {
                    m_ifGainAuto.KeyState = SoftKeyStates.Unlit_Up;
                    m_lowGain.KeyState = SoftKeyStates.Lit_Down;
                    m_highGain.KeyState = SoftKeyStates.Unlit_Up;
                }
            }
        }
     }

}
