/*
 * Builds a soft panel of one-of-N keys that choose the Y axis amplitude unit, and enables or
 * disables those keys from the antenna factor state. The constructor creates and labels the keys,
 * groups them into a one-of-N list bound to the "Y Axis Unit" parameter, and looks up the
 * "AmpcorAntennaFactorState" enum parameter. While events are connected, each change of that state
 * sets the dBuA key's data and queues an update that recomputes which keys are enabled. Picking a
 * unit returns to the previous panel, and pressing a disabled key posts an advisory message.
 */
using System;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;

using AntAmpUnits = Keysight.SA.Data.AntennaAmplitudeUnit;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// SoftPanelInfo for the Y axis units panel
    /// </summary>
    public class YUnitsPanelInfo : SoftPanelInfo
    {
        #region Instance Variables
        private IOneOfNSelectionSoftKeyInfo m_dbmKey;
        private IOneOfNSelectionSoftKeyInfo m_dbmvKey;
        private IOneOfNSelectionSoftKeyInfo m_dbmaKey;
        private IOneOfNSelectionSoftKeyInfo m_wKey;
        private IOneOfNSelectionSoftKeyInfo m_vKey;
        private IOneOfNSelectionSoftKeyInfo m_aKey;
        private IOneOfNSelectionSoftKeyInfo m_dbuvKey;
        private IOneOfNSelectionSoftKeyInfo m_dbuaKey;
        private IOneOfNSelectionSoftKeyInfo m_dbuvmKey;
        private IOneOfNSelectionSoftKeyInfo m_dbuamKey;
        private IOneOfNSelectionSoftKeyInfo m_dbptKey;
        private IOneOfNSelectionSoftKeyInfo m_dbgKey;
        private IOneOfNSelectionSoftKeyInfo m_dBpWButton;

        /// <summary>
        /// Groups the unit keys so that selecting one sets the bound Y axis unit parameter; it is
        /// also registered in OneOfNInfoListCollection.
        /// </summary>
        private OneOfNInfoList _oneofnList;

        /// <summary>
        /// Stays null if the data dictionary has no such enum parameter; ConnectEvents and
        /// DisconnectEvents then skip the subscription and no antenna-based enabling is applied.
        /// </summary>
        private IEnumParameter m_antennaFactorState = null;
        #endregion

        #region Constructor
        public YUnitsPanelInfo(DataDictionary data) : base(data)
        {
            // The keys must exist before the list below is built, because the array takes the
            // field values as they are at this point.
            InitializeComponent();

            // connect the oneofn selections to the Y Axis Unit parameter
            _oneofnList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_dbmKey, m_dbmvKey, m_dbmaKey, m_wKey, m_vKey, m_aKey, m_dbuvKey, m_dbuaKey, m_dBpWButton, m_dbuvmKey,m_dbuamKey,m_dbptKey,m_dbgKey});

            OneOfNInfoListCollection.Add(_oneofnList);

            // If the entry is missing or is not an IAmplitudeUnitParameter, the as-cast leaves the
            // binding null.
            _oneofnList.BindParameter = _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;

            m_antennaFactorState = _dataDictionary["AmpcorAntennaFactorState"] as IEnumParameter;
        }
        #endregion

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (m_antennaFactorState != null)
            {
                m_antennaFactorState.AfterValueChanged += OnAntennaFactorStateChanged;
                // Runs the handler once right away, so the dBuA data and key enabling match the
                // current state and not only later changes.
                OnAntennaFactorStateChanged(this, System.EventArgs.Empty);
            }

        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (m_antennaFactorState != null)
            {
                // Removes the same handler added in ConnectEvents, so a disconnected panel no
                // longer reacts to state changes.
                m_antennaFactorState.AfterValueChanged -= OnAntennaFactorStateChanged;
               
            }

        }

        #region Component Designer generated code
        /// <summary>
        /// Label texts come from resource strings; the dBpW key is instead made by
        /// AddOneOfnSelectionKey, uses BranchContext ReturnToPrevious, and gets no click handlers
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            base.HelpContext = 3021;
            ResourceManager resources = new ResourceManager(typeof(YUnitsPanelInfo));
            base.Title = resources.GetString("yunits.Title");
            this.Name = "_yunits";
            // 
            // _dbmKey
            // 
            m_dbmKey = SoftKeyInfoFactory.CreateInstance(m_dbmaKey);
            m_dbmKey.Name = "_dbmKey";
            m_dbmKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbmKey.ButtonData = AntAmpUnits.dbm;
            m_dbmKey.LabelText1 = resources.GetString("yunits.dbm.Label");
            m_dbmKey.HelpContext = 3022;
            m_dbmKey.Click += OnUnitsSelected;
            m_dbmKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbmKey);
            // 
            // _dbmvKey
            // 
            m_dbmvKey = SoftKeyInfoFactory.CreateInstance(m_dbmvKey);
            m_dbmvKey.Name = "_dbmvKey";
            m_dbmvKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbmvKey.ButtonData = AntAmpUnits.dBmV;
            m_dbmvKey.LabelText1 = resources.GetString("yunits.dbmv.Label");
            m_dbmvKey.HelpContext = 3023;
            m_dbmvKey.Click += OnUnitsSelected;
            m_dbmvKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbmvKey);
            // 
            // _dbmaKey
            // 
            m_dbmaKey = SoftKeyInfoFactory.CreateInstance(m_dbmaKey);
            m_dbmaKey.Name = "_dbmaKey";
            m_dbmaKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbmaKey.ButtonData = AntAmpUnits.dBmA;
            m_dbmaKey.LabelText1 = resources.GetString("yunits.dmba.Label");
            m_dbmaKey.HelpContext = 3024;
            m_dbmaKey.Click += OnUnitsSelected;
            m_dbmaKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbmaKey);
            // 
            // _wkey
            // 
            m_wKey = SoftKeyInfoFactory.CreateInstance(m_wKey);
            m_wKey.Name = "_wkey";
            m_wKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_wKey.ButtonData = AntAmpUnits.W;
            m_wKey.LabelText1 = resources.GetString("yunits.w.Label");
            m_wKey.HelpContext = 3025;
            m_wKey.Click += OnUnitsSelected;
            m_wKey.DisabledClick += OnYAxisDisableClick;
            Add(m_wKey);
            // 
            // _vkey
            // 
            m_vKey = SoftKeyInfoFactory.CreateInstance(m_vKey);
            m_vKey.Name = "_vkey";
            m_vKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_vKey.ButtonData = AntAmpUnits.V;
            m_vKey.LabelText1 = resources.GetString("yunits.v.Label");
            m_vKey.HelpContext = 3026;
            m_vKey.Click += OnUnitsSelected;
            m_vKey.DisabledClick += OnYAxisDisableClick;
            Add(m_vKey);
            // 
            // _akey
            // 
            m_aKey = SoftKeyInfoFactory.CreateInstance(m_aKey);
            m_aKey.Name = "_akey";
            m_aKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_aKey.ButtonData = AntAmpUnits.A;
            m_aKey.LabelText1 = resources.GetString("yunits.a.Label");
            m_aKey.HelpContext = 3027;
            m_aKey.Click += new System.EventHandler(this.OnUnitsSelected);
            m_aKey.DisabledClick += OnYAxisDisableClick;
            Add(m_aKey);
            // 
            // _dbuvKey
            // 
            m_dbuvKey = SoftKeyInfoFactory.CreateInstance(m_dbuvKey);
            m_dbuvKey.Name = "_dbuvKey";
            m_dbuvKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbuvKey.ButtonData = AntAmpUnits.dBuV;
            m_dbuvKey.LabelText1 = resources.GetString("yunits.dbuv.Label");
            m_dbuvKey.HelpContext = 3028;
            m_dbuvKey.Click += OnUnitsSelected;
            m_dbuvKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbuvKey);
            // 
            // _dbuaKey
            // 
            m_dbuaKey = SoftKeyInfoFactory.CreateInstance(m_dbuaKey);
            m_dbuaKey.Name = "_dbuakey";
            m_dbuaKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbuaKey.ButtonData = AntAmpUnits.dBuA;
            m_dbuaKey.LabelText1 = resources.GetString("yunits.dbua.Label");
            m_dbuaKey.HelpContext = 3029;
            m_dbuaKey.Click += OnUnitsSelected;
            m_dbuaKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbuaKey);
            // 
            // _dBpWButton
            // 
            m_dBpWButton = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Default, "dBpW");
            m_dBpWButton.ButtonData = AntAmpUnits.dBpW;
            m_dBpWButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_dBpWButton.HelpContext = -1;
            // 
            // _dbuvmKey
            // 
            m_dbuvmKey = SoftKeyInfoFactory.CreateInstance(m_dbuvmKey);
            m_dbuvmKey.Name = "_dbuvmkey";
            m_dbuvmKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbuvmKey.ButtonData = AntAmpUnits.dBuVm;
            m_dbuvmKey.LabelText1 = resources.GetString("yunits.dbuvm.Label");
            m_dbuvmKey.HelpContext = 3030;
            m_dbuvmKey.Click += OnUnitsSelected;
            m_dbuvmKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbuvmKey);
            // 
            // _dbuamKey
            // 
            m_dbuamKey = SoftKeyInfoFactory.CreateInstance(m_dbuamKey);
            m_dbuamKey.Name = "_dbuamkey";
            m_dbuamKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbuamKey.ButtonData = AntAmpUnits.dBuAm;
            m_dbuamKey.LabelText1 = resources.GetString("yunits.dbuam.Label");
            m_dbuamKey.HelpContext = 3031;
            m_dbuamKey.Click += OnUnitsSelected;
            m_dbuamKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbuamKey);
            // 
            // _dbptKey
            // 
            m_dbptKey = SoftKeyInfoFactory.CreateInstance(m_dbptKey);
            m_dbptKey.Name = "_dbptkey";
            m_dbptKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbptKey.ButtonData = AntAmpUnits.dBpT;
            m_dbptKey.LabelText1 = resources.GetString("yunits.dbpt.Label");
            m_dbptKey.HelpContext = 3032;
            m_dbptKey.Click += OnUnitsSelected;
            m_dbptKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbptKey);
            // 
            // _dbgKey
            // 
            m_dbgKey = SoftKeyInfoFactory.CreateInstance(m_dbgKey);
            m_dbgKey.Name = "_dbgkey";
            m_dbgKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_dbgKey.ButtonData = AntAmpUnits.dBg;
            m_dbgKey.LabelText1 = resources.GetString("yunits.dbg.Label");
            m_dbgKey.HelpContext = 3033;
            m_dbgKey.Click += OnUnitsSelected;
            m_dbgKey.DisabledClick += OnYAxisDisableClick;
            Add(m_dbgKey);
        }
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Called when a Y axis unit is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnitsSelected(object sender, EventArgs e)
        {
            // already in a oneofn selection so all we do is return to the last panel
            SoftPanelContainer parentSoftPanelContainer = ParentControl as SoftPanelContainer;
           
            // Only a panel hosted in a SoftPanelContainer navigates back; otherwise the click has
            // no further effect here.
            if (parentSoftPanelContainer != null)
            {
                parentSoftPanelContainer.Previous();
            }
        }
        /// <summary>
        /// With the antenna state None, posts the unit parameter's general disabled message; with
        /// any other state, posts the disabled message stored on the A enum member instead.
        /// </summary>
        private void OnYAxisDisableClick(object sender, EventArgs e)
        {
            IMessageService mServ = InstrumentServiceProvider.GetService<IMessageService>();
            IAmplitudeUnitParameter yAxisUnit= _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;

            AntennaUnit setUnit = (AntennaUnit)m_antennaFactorState.Value;
            if (setUnit == AntennaUnit.None)
                mServ.PostAdvisoryMsg(yAxisUnit.DisabledErrorMessage);
            else
                mServ.PostAdvisoryMsg(yAxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.A).DisabledErrorMessage);
            

        }
        private void OnAntennaFactorStateChanged(object sender, EventArgs ea)
        {
            AntennaUnit antennaState = (AntennaUnit)m_antennaFactorState.Value;
            // Under V_per_m the dBuA key carries dBuA_Antenna, so selecting it writes that unit;
            // in every other state it writes plain dBuA.
            if (antennaState == AntennaUnit.V_per_m)
            {
                m_dbuaKey.ButtonData = AntAmpUnits.dBuA_Antenna;
            }
            else
            {
                m_dbuaKey.ButtonData = AntAmpUnits.dBuA;
            }
            // The enabling is queued through ControlsHelper.SafeBeginInvoke on ParentControl
            // instead of running inline, so it takes effect after this handler returns.
            System.Windows.Forms.MethodInvoker mi = EnableAntennaUnits;
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }
        private void EnableAntennaUnits()
        {
            AntennaUnit antennaState = (AntennaUnit)m_antennaFactorState.Value;
            // None enables the A, dBmA, dBm, dBmV, W, V, dBpW, dBuA and dBuV keys and disables
            // dBg, dBpT, dBuAm and dBuVm.
            if (antennaState == AntennaUnit.None)
            {
                m_aKey.Enabled = true;
                m_dbmaKey.Enabled = true;
                m_dbmKey.Enabled = true;
                m_dbmvKey.Enabled = true;
                m_wKey.Enabled = true;
                m_vKey.Enabled = true;
                m_dBpWButton.Enabled = true;
                m_dbuaKey.Enabled = true;
                m_dbuvKey.Enabled = true;
                m_dbgKey.Enabled = false;
                m_dbptKey.Enabled = false;
                m_dbuamKey.Enabled = false;
                m_dbuvmKey.Enabled = false;
            }
            else
            {
                // Any other state first disables all thirteen keys, then the switch re-enables
                // exactly one of them; a state not listed leaves every key disabled. Example: Gain
                // leaves only dBg enabled, and V_per_m leaves only dBuA.
                m_aKey.Enabled = false;
                m_dbmaKey.Enabled = false;
                m_dbmKey.Enabled = false;
                m_dbmvKey.Enabled = false;
                m_wKey.Enabled = false;
                m_vKey.Enabled = false;
                m_dBpWButton.Enabled = false;
                m_dbuaKey.Enabled = false;
                m_dbuvKey.Enabled = false;
                m_dbgKey.Enabled = false;
                m_dbptKey.Enabled = false;
                m_dbuamKey.Enabled = false;
                m_dbuvmKey.Enabled = false;

                switch (antennaState)
                {
                    case AntennaUnit.A_per_m:
                        m_dbuamKey.Enabled = true;
                        break;
                    case AntennaUnit.Raw:
                        m_dbuvmKey.Enabled = true;
                        break;
                    case AntennaUnit.Gain:
                        m_dbgKey.Enabled = true;
                        break;
                    case AntennaUnit.T:
                        m_dbptKey.Enabled = true;
                        break;
                    case AntennaUnit.V_per_m:
                        m_dbuaKey.Enabled = true;
                        break;
            
                }
              
               
                
            }
            // Pushes each info's Enabled value onto its on-screen SoftKey, skipping any key whose
            // SoftKey is null.
            if (m_aKey.SoftKey != null)
                m_aKey.SoftKey.Enabled = m_aKey.Enabled;
            if (m_dbmaKey.SoftKey != null)
                m_dbmaKey.SoftKey.Enabled = m_dbmaKey.Enabled;
            if (m_dbmKey.SoftKey != null)
                m_dbmKey.SoftKey.Enabled = m_dbmKey.Enabled;
            if (m_dbmvKey.SoftKey != null)
                m_dbmvKey.SoftKey.Enabled = m_dbmvKey.Enabled;
            if (m_wKey.SoftKey != null)
                m_wKey.SoftKey.Enabled = m_wKey.Enabled;
            if (m_vKey.SoftKey != null)
                m_vKey.SoftKey.Enabled = m_vKey.Enabled;
            if (m_dbuaKey.SoftKey != null)
                m_dbuaKey.SoftKey.Enabled = m_dbuaKey.Enabled;
            if (m_dbuvKey.SoftKey != null)
                m_dbuvKey.SoftKey.Enabled = m_dbuvKey.Enabled;
            if (m_dbgKey.SoftKey != null)
                m_dbgKey.SoftKey.Enabled = m_dbgKey.Enabled;
            if (m_dbptKey.SoftKey != null)
                m_dbptKey.SoftKey.Enabled = m_dbptKey.Enabled;
            if (m_dbuamKey.SoftKey != null)
                m_dbuamKey.SoftKey.Enabled = m_dbuamKey.Enabled;
            if (m_dbuvmKey.SoftKey != null)
                m_dbuvmKey.SoftKey.Enabled = m_dbuvmKey.Enabled;
        }
             
        #endregion
    }
}
