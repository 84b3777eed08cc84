/*
 * Builds the soft-key panel for adding and deleting uplink users and for editing the selected
 * user's cell ID, RNTI, system frame number, hopping switches and per-channel include switches.
 * The constructor creates the parameters and subscribes handlers that copy each PUSCH and PUCCH
 * include change into a DMRS include parameter. It then lays the keys out over two pages and binds
 * the panel to the description's uplink user list. When the selection changes,
 * OnSelectedUserChanged restyles and labels the keys, sets SelectedUser and calls
 * AdjustButtonsEnabled. AdjustButtonsEnabled works out what is enabled from the user count, RB
 * auto mode, and each channel's Active flag and allocation count.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.PlatformInterfaces;
using Agilent.Vsa.LTE;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class AddDelUserPanelUplink : AddDelUserPanelBase
	{
		private const string PuschInclude = "PUSCH.Include";
		private const string PucchInclude = "PUCCH.Include";
		private const string PrachInclude = "PRACH.Include";
		private const string SrsInclude = "SRS.Include";
		private IImmediateActionSoftKeyInfo _addUser;
		private IImmediateActionSoftKeyInfo _deleteUser;
		private IActiveFunctionSoftKeyInfo _cellID;
		private IActiveFunctionSoftKeyInfo _rnti;
		private IActiveFunctionSoftKeyInfo _sysFrameNo;
		private IRotarySoftKeyInfo _groupHopping;
		private IRotarySoftKeyInfo _seqHopping;
		private IRotarySoftKeyInfo _PUSCHInclude;
		private IRotarySoftKeyInfo _PUCCHInclude;
		private IRotarySoftKeyInfo _PRACHInclude;
		private IRotarySoftKeyInfo _SRSInclude;
		/// <summary>
		/// The DMRS include parameters have no soft key; the value-changed handlers and
		/// InitializeParameters keep them in step with the PUSCH and PUCCH include switches.
		/// </summary>
		private IBooleanParameter _puschIncludeParam;
		private IBooleanParameter _puschDmrsIncludeParam;
		private IBooleanParameter _pucchIncludeParam;
		private IBooleanParameter _pucchDmrsIncludeParam;
		private IBooleanParameter _prachIncludeParam;
		private IBooleanParameter _srsIncludeParam;
		private IIntParameter _cellIDParam;
		private IIntParameter _rntiParam;
		private IIntParameter _sysFrameNoParam;
		private IBooleanParameter _groupHoppingParam;
		private IBooleanParameter _seqHoppingParam;

		public AddDelUserPanelUplink(IDataDictionary data, object[] args)
			: base(data, args)
		{
			this._puschIncludeParam = this.CreateParameter<BooleanParameter>("PUSCH.Include", LteResources.Pusch);
			// The label is empty because no key ever shows this parameter; it only mirrors
			// PUSCH.Include.
			this._puschDmrsIncludeParam = this.CreateParameter<BooleanParameter>("IncludePuschDmrs", string.Empty);
			this._pucchIncludeParam = this.CreateParameter<BooleanParameter>("PUCCH.Include", LteResources.Pucch);
			this._pucchDmrsIncludeParam = this.CreateParameter<BooleanParameter>("IncludePucchDmrs", string.Empty);
			this._prachIncludeParam = this.CreateParameter<BooleanParameter>("PRACH.Include", LteResources.Prach);
			this._srsIncludeParam = this.CreateParameter<BooleanParameter>("SRS.Include", LteResources.Srs);
			this._cellIDParam = this.CreateIntParameter("CellID", LteResources.CellId);
			this._rntiParam = this.CreateIntParameter("RNTI", LteResources.RNTI);
			this._sysFrameNoParam = this.CreateIntParameter("SysFrameNo", LteResources.SysFrameNo);
			this._groupHoppingParam = this.CreateParameter<BooleanParameter>("GroupHopping", LteResources.GroupHopping);
			this._seqHoppingParam = this.CreateParameter<BooleanParameter>("SequenceHopping", LteResources.SeqHopping);
			// The subscriptions come after every parameter exists, because each handler writes the
			// matching DMRS parameter.
			this._puschIncludeParam.AfterValueChanged += new global::System.EventHandler(this.OnPuschInclude_ValueChanged);
			this._pucchIncludeParam.AfterValueChanged += new global::System.EventHandler(this.OnPucchInclude_ValueChanged);
			// Both keys start in whatever state the factory gives them; AdjustButtonsEnabled sets
			// their real enabled state from the user count.
			this._addUser = this.AddAddUserSoftKey(0xE2DC1);
			this._deleteUser = this.AddDeleteUserSoftKey(0xE2E50);
			this._cellID = this.AddActiveFunctionSoftKey(LteResources.CellId, this._cellIDParam, 0xE2DC5);
			this._rnti = this.AddActiveFunctionSoftKey(LteResources.RNTI, this._rntiParam, 0xE2DDA);
			this._sysFrameNo = this.AddActiveFunctionSoftKey(LteResources.SysFrameNo, this._sysFrameNoParam, 0xE2D39);
			this._groupHopping = this.AddOnOffSoftKey(LteResources.GroupHopping, this._groupHoppingParam, 0xE2DC6);
			// Group hopping ends the first page and sequence hopping starts the next one, which
			// also holds the four include keys.
			this.AddPageBreak();
			this._seqHopping = this.AddOnOffSoftKey(LteResources.SeqHopping, this._seqHoppingParam, 0xE2DC7);
			this._PUSCHInclude = this.AddIncludeSoftKey(LteResources.Pusch, this._puschIncludeParam, 0xE2DBC);
			this._PUCCHInclude = this.AddIncludeSoftKey(LteResources.Pucch, this._pucchIncludeParam, 0xE2DBE);
			this._PRACHInclude = this.AddIncludeSoftKey(LteResources.Prach, this._prachIncludeParam, 0xE5AFF);
			this._SRSInclude = this.AddIncludeSoftKey(LteResources.Srs, this._srsIncludeParam, 0xE5B01);
			// One handler serves all six rotary keys, so clicking any of them moves focus back to
			// the RB editor's user list.
			global::System.EventHandler eventHandler = new global::System.EventHandler(this.OnRotarySoftKey_Click);
			this._groupHopping.Click = eventHandler;
			this._seqHopping.Click = eventHandler;
			this._PUSCHInclude.Click = eventHandler;
			this._PUCCHInclude.Click = eventHandler;
			this._PRACHInclude.Click = eventHandler;
			this._SRSInclude.Click = eventHandler;
			// This reads the user list straight from Description, so it works before Users is
			// assigned below.
			this.AdjustButtonsEnabled();
			base.HelpContext = 0xE2DC0;
			base.Title = LteResources.UplinkUsers;
			// The as cast gives null if the uplink list does not implement INotifyPropertyChanged.
			this.Users = base.Description.UplinkUsers as global::System.ComponentModel.INotifyPropertyChanged;
		}

		protected override string[] ShadowProperties
		{
			get
			{
				return new string[]
				{
					"CellID",
					"RNTI",
					"SysFrameNo",
					"NrbPucch",
					"GroupHopping",
					"SequenceHopping",
					"PUSCH.Include",
					"PUCCH.Include",
					"PRACH.Include",
					"SRS.Include"
				};
			}
		}

		/// <summary>
		/// CellID is the focus target only while CurrentPage is 1; on any other page an empty
		/// string is returned.
		/// </summary>
		protected override string FocusProperty
		{
			get
			{
				if (
					this.CurrentPage == 1)
				{
					return this.GetFocusProperty("CellID");
				}
				return string.Empty;
			}
		}

		protected override void OnSelectedUserChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Other property changes on the user list are ignored; only a new selection restyles
			// the keys.
			if (e.PropertyName == "SelectedIndex")
			{
				_LteUplinkUsers uplinkUsers = (_LteUplinkUsers)sender;
				// A negative index means no user is selected, so every key goes to the Down style
				// and SelectedUser is cleared.
				if (uplinkUsers.SelectedIndex < 0)
				{
					this._cellID.ButtonStyle = ActiveFunctionStyle.Down;
					this._rnti.ButtonStyle = ActiveFunctionStyle.Down;
					this._sysFrameNo.ButtonStyle = ActiveFunctionStyle.Down;
					// All six rotary keys are reset here, but only four are restyled when a user
					// is selected, so PRACH and SRS keep the Down style until something else
					// changes them.
					IRotarySoftKeyInfo[] array = new IRotarySoftKeyInfo[]
					{
						this._groupHopping,
						this._seqHopping,
						this._PUSCHInclude,
						this._PUCCHInclude,
						this._PRACHInclude,
						this._SRSInclude
					};
					for (int i = 0; i < array.Length; i++)
					{
						IRotarySoftKeyInfo rotarySoftKeyInfo = array[i];
						rotarySoftKeyInfo.ButtonStyle = RotaryStyle.Down;
					}
					this.SelectedUser = null;
				}
				else
				{
					_LteUplinkUser uplinkUser = uplinkUsers.Item(uplinkUsers.SelectedIndex);
					// For example, a user named UE1 gives the text "[UE1]" beside each key below.
					string supplementalText = string.Format("[{0}]", uplinkUser.Name);
					this._cellID.ButtonStyle = ActiveFunctionStyle.NotAuto;
					this._cellID.SupplementalText = supplementalText;
					this._rnti.ButtonStyle = ActiveFunctionStyle.NotAuto;
					this._rnti.SupplementalText = supplementalText;
					this._sysFrameNo.ButtonStyle = ActiveFunctionStyle.NotAuto;
					this._sysFrameNo.SupplementalText = supplementalText;
					IRotarySoftKeyInfo[] array = new IRotarySoftKeyInfo[]
					{
						this._groupHopping,
						this._seqHopping,
						this._PUSCHInclude,
						this._PUCCHInclude
					};
					for (int i = 0; i < array.Length; i++)
					{
						IRotarySoftKeyInfo rotarySoftKeyInfo = array[i];
						rotarySoftKeyInfo.ButtonStyle = RotaryStyle.SelectedFalse;
						rotarySoftKeyInfo.SupplementalText = supplementalText;
					}
					// PUSCH and PUCCH include are enabled only if the channel has at least one
					// allocation; AdjustButtonsEnabled then narrows this further with the Active
					// flags.
					this._puschIncludeParam.Enabled = (uplinkUser.PUSCH.Allocations.Count != 0);
					this._pucchIncludeParam.Enabled = (uplinkUser.PUCCH.Allocations.Count != 0);
					this.SelectedUser = (uplinkUser as global::System.ComponentModel.INotifyPropertyChanged);
				}
				// This runs after SelectedUser is set, so the enabled state reflects the newly
				// selected user.
				this.AdjustButtonsEnabled();
			}
		}

		/// <summary>
		/// Add is allowed below 50 users and Delete with at least one user, both only when RB auto
		/// mode is off. For example, 50 users in manual mode disables Add and leaves Delete
		/// enabled.
		/// </summary>
		protected override void AdjustButtonsEnabled()
		{
			_DemodLTE description = base.Description;
			if (description == null)
			{
				return;
			}
			_LteUplinkUsers uplinkUsers = description.UplinkUsers;
			int count = uplinkUsers.Count;
			this._addUser.Enabled = (!base.IsRbAuto && count < 50);
			this._deleteUser.Enabled = (!base.IsRbAuto && count > 0);
			// With users present, the PUSCH and PUCCH include rules depend on the mode. In RB auto
			// mode they need only Active, in manual mode they need Active plus at least one
			// allocation, and with no selection both are disabled.
			if (count > 0)
			{
				if (base.IsRbAuto && uplinkUsers.SelectedIndex >= 0)
				{
					// In RB auto mode this reads the selected user, enabling by Active state alone.
					_LteUplinkUser lteUplinkUser = uplinkUsers.Item(uplinkUsers.SelectedIndex);
					this._pucchIncludeParam.Enabled = lteUplinkUser.PUCCH.Active;
					this._puschIncludeParam.Enabled = lteUplinkUser.PUSCH.Active;
				}
				else if (uplinkUsers.SelectedIndex >= 0)
				{
					_LteUplinkUser lteUplinkUser = uplinkUsers.Item(uplinkUsers.SelectedIndex);
					this._puschIncludeParam.Enabled = (lteUplinkUser.PUSCH.Active && lteUplinkUser.PUSCH.Allocations.Count != 0);
					this._pucchIncludeParam.Enabled = (lteUplinkUser.PUCCH.Active && lteUplinkUser.PUCCH.Allocations.Count != 0);
				}
				else
				{
					this._puschIncludeParam.Enabled = false;
					this._pucchIncludeParam.Enabled = false;
				}
				// PRACH and SRS follow only their Active flags; with no selection they keep their
				// previous enabled state.
				if (uplinkUsers.SelectedIndex >= 0)
				{
					this._prachIncludeParam.Enabled = uplinkUsers.Item(uplinkUsers.SelectedIndex).PRACH.Active;
					this._srsIncludeParam.Enabled = uplinkUsers.Item(uplinkUsers.SelectedIndex).SRS.Active;
				}
				// The shared user fields are enabled whenever any user exists, even when none is
				// selected.
				this._cellIDParam.Enabled = true;
				this._rntiParam.Enabled = true;
				this._sysFrameNoParam.Enabled = true;
				this._groupHoppingParam.Enabled = true;
				this._seqHoppingParam.Enabled = true;
				return;
			}
			// With an empty list, every parameter is disabled and the PUSCH and PUCCH include keys
			// are shown Down.
			this._puschIncludeParam.Enabled = false;
			this._pucchIncludeParam.Enabled = false;
			this._prachIncludeParam.Enabled = false;
			this._srsIncludeParam.Enabled = false;
			this._cellIDParam.Enabled = false;
			this._rntiParam.Enabled = false;
			this._sysFrameNoParam.Enabled = false;
			this._groupHoppingParam.Enabled = false;
			this._seqHoppingParam.Enabled = false;
			this._PUSCHInclude.ButtonStyle = RotaryStyle.Down;
			this._PUCCHInclude.ButtonStyle = RotaryStyle.Down;
		}

		/// <summary>
		/// After the base initialization, a stored DMRS include value of true forces the matching
		/// include switch on; false or null leaves the include value as the base set it.
		/// </summary>
		protected override void InitializeParameters()
		{
			base.InitializeParameters();
			// GetValue returns an object, so the null check must come before the unboxing cast,
			// which would throw on null.
			object value = this.GetValue("IncludePuschDmrs");
			if (value != null && (bool)value)
			{
				this._puschIncludeParam.Value = true;
			}
			object value2 = this.GetValue("IncludePucchDmrs");
			if (value2 != null && (bool)value2)
			{
				this._pucchIncludeParam.Value = true;
			}
		}

		private void OnRotarySoftKey_Click(object sender, global::System.EventArgs e)
		{
			this.MeasViewContainer.RbEdit.FocusUserList();
		}

		private void OnPuschInclude_ValueChanged(object sender, global::System.EventArgs e)
		{
			this._puschDmrsIncludeParam.Value = this._puschIncludeParam.Value;
		}

		private void OnPucchInclude_ValueChanged(object sender, global::System.EventArgs e)
		{
			this._pucchDmrsIncludeParam.Value = this._pucchIncludeParam.Value;
		}
	}
}
