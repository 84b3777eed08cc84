/*
 * Presents the downlink user list with keys to add and delete users and to edit the selected
 * user's PDSCH include flag, RNTI and UERS settings. The constructor creates one shadow parameter
 * per tag and binds a soft key to each. It then points Users at the description's downlink user
 * collection. OnSelectedUserChanged reacts to a new selection by labelling every key with the
 * user's name and setting SelectedUser. AdjustButtonsEnabled recomputes which keys may be used
 * from the user count, the RB auto state and the current UERS active and port values.
 * ConnectEvents reruns AdjustButtonsEnabled whenever the UERS active or port parameter changes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;
    //******************************
    // Add Delete downlink User Panel
    //******************************
    internal class AddDelUserPanelDownlink : AddDelUserPanelBase
    {
        #region Private member data

        // Tags of the shadow parameters: the names of the selected user's properties.
        private const string IncludeTag = "Include";
        private const string RntiTag = "RNTI";
        private const string UersActiveTag = "UERSActive";
        private const string UersIncludeTag = "UERSInclude";
        private const string UersPowerBoostTag = "UERSPowerBoost";
        private const string UersTxPortNoTag = "UERSTxPortNo";
        private const string UersNScIdTag = "UERSNScId";
        // Users can be added up to this count, as on the uplink panel.
        private const int MaxDownlinkUsers = 50;

        // soft keys
        private IImmediateActionSoftKeyInfo _addUser = null;
        private IImmediateActionSoftKeyInfo _deleteUser = null;
        private IRotarySoftKeyInfo _include = null;
        private IActiveFunctionSoftKeyInfo _rnti = null;
        private IRotarySoftKeyInfo _uersActive = null;
        private IRotarySoftKeyInfo _uersInclude = null;
        private IActiveFunctionSoftKeyInfo _uersPowerBoost = null;
        private IOneOfNMenuSoftKeyInfo _uersTxPortNo = null;

        private LteDuplexMode _duplexMode = LteDuplexMode.FDD;

        /// <summary>
        /// Each parameter is created under one of the tags above and bound to the soft key of the
        /// same property; the enable rules below read the UERS active and port values straight from
        /// these objects.
        /// </summary>
        private IBooleanParameter _includeParam;
        private IActiveFunctionSoftKeyInfo _uersNScId = null;
        private IIntParameter _rntiParam;
        private IBooleanParameter _uersActiveParam;
        private IBooleanParameter _uersIncludeParam;
        private IRelativeAmplitudeParameter _uersPowerBoostParam;
        private IEnumParameter _uersTxPortNoParam;
        private IIntParameter _uersNScIdParam;
        #endregion

        #region Constructor

        /// <summary>
        /// Parameters are created before the keys that bind them, and AdjustButtonsEnabled
        /// dereferences every key field, so it must stay after the last key is added.
        /// </summary>
        public AddDelUserPanelDownlink(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _duplexMode = LteDuplexMode.FDD;
            if (null != MeasViewContainer)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }

            _includeParam = CreateParameter<BooleanParameter>(IncludeTag, LteResources.Include);

            // Add User
            _addUser = AddAddUserSoftKey((int)HelpStrings.LteAddDelUserAddDl);

            // Delete User
            _deleteUser = AddDeleteUserSoftKey((int)HelpStrings.LteAddDelUserDeleteDl);

            // Include
            _include = AddIncludeSoftKey(LteResources.Pdsch, _includeParam, (int)HelpStrings.LteAddDelUserPdschInclude);

            _rntiParam = CreateIntParameter(RntiTag, LteResources.RNTI);
            _uersActiveParam = CreateParameter<BooleanParameter>(UersActiveTag, LteResources.UERSActive);
            _uersIncludeParam = CreateParameter<BooleanParameter>(UersIncludeTag, LteResources.UERSInclude);
            _uersPowerBoostParam = CreatePowerBoostParameter(UersPowerBoostTag, LteResources.UERSPowerBoost);
            _uersTxPortNoParam = CreateEnumParameter(UersTxPortNoTag, LteResources.UERSTxPortNo, typeof(LteUersAntennaPort));
            _uersNScIdParam = CreateIntParameter(UersNScIdTag, LteResources.UERSNScId);
            // Restricts the UERS n_SCID entry to 0 or 1, so any other number cannot be entered.
            _uersNScIdParam.MinValue = 0; ;
            _uersNScIdParam.MaxValue = 1;

            _rnti = AddActiveFunctionSoftKey(LteResources.RNTI, _rntiParam, (int)HelpStrings.LteAddDelUserRntiDl);
            _uersActive = AddOnOffSoftKey(LteResources.UERSActive, _uersActiveParam, (int)HelpStrings.LteAddDelUserUersActiveDl);
            _uersInclude = AddIncludeSoftKey(LteResources.UERSInclude, _uersIncludeParam, (int)HelpStrings.LteAddDelUserUersIncludeDl);
            _uersPowerBoost = AddActiveFunctionSoftKey(LteResources.UERSPowerBoost, _uersPowerBoostParam, (int)HelpStrings.LteAddDelUserUersPowerBoostDl);

            // Three identical help ids are passed to the one-of-N menu alongside the menu key's
            // own help id.
            int[] hidss = new int[]
            {
                (int)HelpStrings.LteAddDelUserUersPortNoDl,
                (int)HelpStrings.LteAddDelUserUersPortNoDl,
                (int)HelpStrings.LteAddDelUserUersPortNoDl,
            };
            _uersTxPortNo = AddOneOfNMenuSoftKey(LteResources.UERSTxPortNo, _uersTxPortNoParam,
                (int)HelpStrings.LteAddDelUserUersTxPortNoDl,
                hidss);

            _uersNScId = AddActiveFunctionSoftKey(LteResources.UERSNScId, _uersNScIdParam, (int)HelpStrings.LteAddDelUserUersScIdDl);

            AdjustButtonsEnabled();
            HelpContext = (int)HelpStrings.LteAddDelUser;

            Title = LteResources.DownlinkUsers;

            Users = Description.DownlinkUsers as INotifyPropertyChanged;

        }

        #endregion

        /// <summary>
        /// Names the seven shadow parameters, using the same tags the constructor passed to the
        /// Create methods.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]   {
                IncludeTag, RntiTag, UersActiveTag, UersIncludeTag, UersPowerBoostTag, UersTxPortNoTag, UersNScIdTag
            };
            }
        }

        protected override void OnSelectedUserChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only a change of SelectedIndex is handled; any other property change on the user
            // collection is ignored.
            if (e.PropertyName == "SelectedIndex")
            {
                _LteDownlinkUsers users = (_LteDownlinkUsers)sender;
                // A negative index means no user is selected; AdjustButtonsEnabled then takes its
                // else branch and disables and unstyles every per-user key.
                if (users.SelectedIndex < 0)
                {
                    _include.ButtonStyle = RotaryStyle.SelectOnly;
                    SelectedUser = null;
                    AdjustButtonsEnabled();
                    return;
                }

                // The sender is cast to the downlink collection, so this handler only works when
                // attached to DownlinkUsers.
                _LteDownlinkUser user = (_LteDownlinkUser)users.Item(users.SelectedIndex);

                _include.ButtonStyle = RotaryStyle.Highlight;
                _include.SupplementalText = String.Format("[{0}]", user.Name);
                _includeParam.Enabled = true;

                _rnti.ButtonStyle = ActiveFunctionStyle.Selected;
                _rnti.SupplementalText = String.Format("[{0}]", user.Name);
                // RNTI is editable only when editing is allowed and UERS is active and port 7 is
                // chosen. Editing is allowed when RB auto is off or its detect mode is power
                // based. For example, with RB auto on in a mode that is not power based, RNTI
                // stays disabled whatever the UERS settings are.
                _rntiParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value && (LteUersAntennaPort)_uersTxPortNoParam.Value == LteUersAntennaPort.LteUersAntennaPort7;

                _uersActive.ButtonStyle = RotaryStyle.Highlight;
                _uersActive.SupplementalText = String.Format("[{0}]", user.Name);
                _uersActiveParam.Enabled = !IsRbAuto || ISRbAutoDetectModePowerBased;

                _uersInclude.ButtonStyle = RotaryStyle.Highlight;
                _uersInclude.SupplementalText = String.Format("[{0}]", user.Name);
                _uersIncludeParam.Enabled = !IsRbAuto || ISRbAutoDetectModePowerBased;
                // An inactive UERS forces its include flag to false and overrides the enable set
                // just above, so the include key cannot be turned on while UERS is off.
                if ((!((IParameter<bool>)_uersActiveParam).Value))
                {
                    _uersIncludeParam.Value = false;
                    _uersIncludeParam.Enabled = false;
                }

                _uersPowerBoost.ButtonStyle = ActiveFunctionStyle.Selected;
                _uersPowerBoost.SupplementalText = String.Format("[{0}]", user.Name);
                _uersPowerBoostParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value;

                _uersTxPortNo.ButtonStyle = OneOfNBranchStyle.BranchOnly;
                _uersTxPortNo.SupplementalText = String.Format("[{0}]", user.Name);
                _uersTxPortNoParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value;

                _uersNScId.ButtonStyle = ActiveFunctionStyle.Selected;
                _uersNScId.SupplementalText = String.Format("[{0}]", user.Name);
                // n_SCID follows the same rule as power boost and port, except that it is also
                // disabled when port 11 is chosen.
                _uersNScIdParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value && (LteUersAntennaPort)_uersTxPortNoParam.Value != LteUersAntennaPort.LteUersAntennaPort11;

                SelectedUser = user as INotifyPropertyChanged;
            }
        }

        /// <summary>
        /// Enable states are kept here as well as in OnSelectedUserChanged; the per-user
        /// expressions in both places must stay identical.
        /// </summary>
        protected override void AdjustButtonsEnabled()
        {
            _DemodLTE desc = Description;
            if (desc == null)
            {
                // With no demodulation description there is no user list to count, so all enable
                // states are left as they are.
                return;
            }

            _LteDownlinkUsers users = desc.DownlinkUsers;
            int count = users.Count;

            // Add and delete are disabled whenever RB auto is on, even in power-based mode where
            // the per-user fields stay editable. Add stops at 50 users; delete needs at least one
            // user.
            _addUser.Enabled = (!IsRbAuto && (count < MaxDownlinkUsers));
            _deleteUser.Enabled = (!IsRbAuto && (count > 0));

            // Per-user keys are enabled only when a user exists and one is selected; an empty list
            // with a stale index still falls to the else branch.
            if ((count > 0) && (users.SelectedIndex >= 0))
            {
                _includeParam.Enabled = true;
                _rntiParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value && (LteUersAntennaPort)_uersTxPortNoParam.Value == LteUersAntennaPort.LteUersAntennaPort7;
                _uersActiveParam.Enabled = !IsRbAuto || ISRbAutoDetectModePowerBased;
                _uersIncludeParam.Enabled = !IsRbAuto || ISRbAutoDetectModePowerBased;
                if ((!((IParameter<bool>)_uersActiveParam).Value))
                {
                    _uersIncludeParam.Value = false;
                    _uersIncludeParam.Enabled = false;
                }
                _uersPowerBoostParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value;
                _uersTxPortNoParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value;
                _uersNScIdParam.Enabled = (!IsRbAuto || ISRbAutoDetectModePowerBased) && ((IParameter<bool>)_uersActiveParam).Value && (LteUersAntennaPort)_uersTxPortNoParam.Value != LteUersAntennaPort.LteUersAntennaPort11;
            }
            else
            {
                // Without a selection, every per-user parameter is disabled and every key returns
                // to its unselected style.
                _includeParam.Enabled = false;
                _include.ButtonStyle = RotaryStyle.SelectOnly;
                _rntiParam.Enabled = false;
                _uersActiveParam.Enabled = false;
                _uersIncludeParam.Enabled = false;
                _uersPowerBoostParam.Enabled = false;
                _uersTxPortNoParam.Enabled = false;
                _uersNScIdParam.Enabled = false;

                _rnti.ButtonStyle = ActiveFunctionStyle.Unselected;
                _uersActive.ButtonStyle = RotaryStyle.SelectOnly;
                _uersInclude.ButtonStyle = RotaryStyle.SelectOnly;
                _uersPowerBoost.ButtonStyle = ActiveFunctionStyle.Unselected;
                _uersTxPortNo.ButtonStyle = OneOfNBranchStyle.Unselected;
                _uersNScId.ButtonStyle = ActiveFunctionStyle.Unselected;
            }
        }

        //*******************************
        // Event Handlers
        //*******************************
        private void uersActiveParam_ValueChanged(object sender, EventArgs e)
        {
            // A change to UERS active or to the port alters the enable rules of the other UERS
            // keys, so they are all recomputed.
            AdjustButtonsEnabled();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (null != _uersActiveParam)
            {
                // Removing a new delegate in DisconnectEvents still works because C# delegates
                // compare equal by target and method.
                var eh = new EventHandler(uersActiveParam_ValueChanged);
                _uersActiveParam.AfterValueChanged += eh;
                // The port parameter is subscribed as well because the RNTI and n_SCID rules
                // depend on which port is chosen.
                _uersTxPortNoParam.AfterValueChanged += eh;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (null != _uersActiveParam)
            {
                var eh = new EventHandler(uersActiveParam_ValueChanged);
                _uersActiveParam.AfterValueChanged -= eh;
                _uersTxPortNoParam.AfterValueChanged -= eh;
            }
        }
    }
}
