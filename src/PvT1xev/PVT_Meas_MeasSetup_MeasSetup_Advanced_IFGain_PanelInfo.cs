/*
 * Builds the IF gain soft-key panel, with an Auto key plus a Low and High pair, on top of two
 * boolean parameters. IFGainAuto selects automatic gain, and IFGain holds the gain level, false
 * for low and true for high. The constructor binds both parameters and creates the keys, then
 * groups Low and High into a one-of-N list bound to IFGain. Clicks write the parameters and call
 * Previous(). Changes to either parameter, and each panel activation, post UpdateKeyState to the
 * UI control to recompute which keys are Held.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Keysight.SA.Data;
using Agilent.SA.UI;
using Agilent.SA.Types;
using Agilent.SA.UIControls;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.DataUI;
using Agilent.SA.Types.StateString;
using Agilent.SA.Utils;

using Agilent.AcqFrame;


namespace Agilent.SA.Measurements.PvT1xev
{
    public class PVT_Meas_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Auto is an immediate-action key outside the one-of-N pair, so its Held state is set by
        /// hand in UpdateKeyState.
        /// </summary>
        private IImmediateActionSoftKeyInfo _ifGainAuto;
        private IOneOfNSelectionSoftKeyInfo _lowGain;
        private IOneOfNSelectionSoftKeyInfo _highGain;
        ResourceManager _res;
        /// <summary>
        /// The Low and High click handlers write both of these parameters; the Auto click writes
        /// only _ifGainAutoMan.
        /// </summary>
        private IBooleanParameter _ifGainAutoMan;
        private IBooleanParameter _ifGainState;
        

       public PVT_Meas_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo(IDataDictionary dic)
            : base(dic)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            _ifGainAutoMan = (IBooleanParameter)DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter));
			_ifGainState = (IBooleanParameter)DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter));

			// InitializePanel has to run before the OneOfNInfoList is built, because it creates
			// _lowGain and _highGain, which are null until then.
			InitializePanel();

            // Only the Low and High keys form the selection set bound to IFGain; Auto stays
            // outside it.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(_lowGain, _highGain);

            //Bind
            oneOfNInfoList.BindParameter =_dataDictionary.SafeGet<IParameter>("IFGain");
            OneOfNInfoListCollection.Add(oneOfNInfoList); 
        }

        private void InitializePanel()
        {
            _ifGainAuto = SoftKeyInfoFactory.CreateInstance(_ifGainAuto);
            _lowGain = SoftKeyInfoFactory.CreateInstance(_lowGain);
            _highGain = SoftKeyInfoFactory.CreateInstance(_highGain);

			#region _ifGainAuto
            _ifGainAuto.SetMultilineLabels(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto));
            _ifGainAuto.Enabled = true;
            _ifGainAuto.HelpContext = 28767;
            _ifGainAuto.KeyState = SoftKeyStates.Normal;
            _ifGainAuto.Name = ResourceCatalog.SoftpanelResources.Auto;
            _ifGainAuto.UserEnabled = false;
            _ifGainAuto.Visible = true;

            _ifGainAuto.Click += OnClickAuto;
            _ifGainAuto.Position = 0;
            #endregion
			#region _lowGain
            _lowGain.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LowGain);
            _lowGain.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestforLargeSignals);
            _lowGain.Enabled = true;
            _lowGain.HelpContext = 28768;
            _lowGain.KeyState = SoftKeyStates.Normal;
            _lowGain.Name = ResourceCatalog.SoftpanelResources.LowGain;
            _lowGain.UserEnabled = false;
            _lowGain.Visible = true;
            // ButtonData false matches the IFGain value OnClickLowGain writes; _highGain uses true
            // to match OnClickHighGain.
            _lowGain.ButtonData = false; 

            _lowGain.Click += OnClickLowGain;
            _lowGain.Position = 1;
            #endregion
			#region _highGain
            _highGain.SetMultilineLabels(ResourceCatalog.SoftpanelResources.HighGain);
            _highGain.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestNoiseLevelSupp);
            _highGain.Enabled = true;
            _highGain.HelpContext = 28768;
            _highGain.KeyState = SoftKeyStates.Normal;
            _highGain.Name = ResourceCatalog.SoftpanelResources.HighGain;
            _highGain.UserEnabled = false;
            _highGain.Visible = true;
            _highGain.ButtonData = true;

            _highGain.Click += OnClickHighGain;
            _highGain.Position = 2;
            #endregion

            Add(_ifGainAuto);
            Add(_lowGain);
            Add(_highGain);

            // Four blank keys follow the three real ones, giving seven key slots in total.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
            Name = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
            HelpContext = 28766;
            ActiveContext += OnActiveContext;

        }
        private void OnActiveContext(object sender, EventArgs e)
        {
            IfGainAutoManState_ValueChanged(null, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both parameters feed the same handler because the held keys depend on the pair of
            // values.
            _ifGainAutoMan.AfterValueChanged += IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged += IfGainAutoManState_ValueChanged;
        }
        private void IfGainAutoManState_ValueChanged(object sender, EventArgs e)
        {
            // Each queued refresh reads both parameters when it runs, so after the two writes in a
            // Low or High click the last refresh reflects the final pair.
            ControlsHelper.SafeBeginInvoke(ParentControl, () => UpdateKeyState());
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _ifGainAutoMan.AfterValueChanged -= IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged -= IfGainAutoManState_ValueChanged;
        }
        /// <summary>
        /// Only the auto flag is written. IFGain keeps its last value, which decides whether Low or
        /// High is shown Held next to Auto.
        /// </summary>
        private void OnClickAuto(object sender, EventArgs e)
        {
            //Turn on IF Gain, Auto

            _ifGainAutoMan.Value = true;
            Previous();
        }

        /// <summary>
        /// For manual selection, auto is turned off and IFGain is set to false; OnClickHighGain
        /// does the same with true.
        /// </summary>
        private void OnClickLowGain(object sender, EventArgs e)
        {
            //Turn off IF Gain, Auto.
            //Turn off IF Gain
            
            _ifGainAutoMan.Value = false;
           _ifGainState.Value = false;
            Previous();
        }

        private void OnClickHighGain(object sender, EventArgs e)
        {
            //Turn off IF Gain, Auto.
            //Turn on IF Gain

            _ifGainAutoMan.Value = false;
             _ifGainState.Value = true;
            Previous();
        }

        /// <summary>
        /// Auto is Held only when IFGainAuto is true, and in both branches exactly one of Low and
        /// High is Held, chosen by IFGain. For example, auto true with IFGain false gives Auto
        /// Held, Low Held, High Normal. Auto false with IFGain true gives Auto Normal, Low Normal,
        /// High Held.
        /// </summary>
        private void UpdateKeyState()
        {
            if (_ifGainAutoMan.Value)
            {
                _ifGainAuto.KeyState = SoftKeyStates.Held;
                if (_ifGainState.Value)
                {
                    _lowGain.KeyState = SoftKeyStates.Normal;
                    _highGain.KeyState = SoftKeyStates.Held;
                }
                else
                {
                    _lowGain.KeyState = SoftKeyStates.Held;
                    _highGain.KeyState =  SoftKeyStates.Normal;
                }
            }
            else
            {
                if (_ifGainState.Value)
                {
                    _ifGainAuto.KeyState = SoftKeyStates.Normal;
                    _lowGain.KeyState = SoftKeyStates.Normal;
                    _highGain.KeyState = SoftKeyStates.Held;
                  }
                else
                {
                    _ifGainAuto.KeyState = SoftKeyStates.Normal;
                    _lowGain.KeyState = SoftKeyStates.Held;
                    _highGain.KeyState = SoftKeyStates.Normal;
                }
            }
        }
    }
}
