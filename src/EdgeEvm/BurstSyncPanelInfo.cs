/*
 * Builds the burst-sync soft key panel with four one-of-N keys, one per GsmBurstSyncType value,
 * followed by three blank keys. The keys are grouped and bound to the dictionary's "Burst Sync"
 * parameter. The constructor must call InitializePanel before building the OneOfNInfoList: the
 * list is built from the key fields and would otherwise capture nulls. Every key's Click goes to
 * OnClick, which calls the inherited Previous() once a choice is made.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.EdgeEvm
{
	public class BurstSyncPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo _trainingSeq;
		private IOneOfNSelectionSoftKeyInfo _rfAmptd;
		private IOneOfNSelectionSoftKeyInfo _none;
		private IOneOfNSelectionSoftKeyInfo _polarModulation;

		#region Constructor / Initialize
		public BurstSyncPanelInfo(IDataDictionary dic) : base(dic)
		{
			InitializePanel();
			// The group order (training sequence, RF amplitude, polar modulation, none) matches
			// the order in which the keys are added to the panel.
			OneOfNInfoList oneOfInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_trainingSeq, _rfAmptd, _polarModulation, _none});
			// The as-cast yields null rather than throwing when the entry is not an IParameter,
			// which leaves BindParameter null.
			oneOfInfoList.BindParameter = dic["Burst Sync"] as Keysight.SA.Data.IParameter;
			OneOfNInfoListCollection.Add(oneOfInfoList);
		}

		private void InitializePanel()
		{
            ResourceManager resourceMgr = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.BurstSyncPanelInfo", Assembly.GetExecutingAssembly());
            // Each field is passed while still unassigned here, so only its declared type decides
            // which factory overload is called, and the returned key replaces the field.
            _trainingSeq = SoftKeyInfoFactory.CreateInstance(_trainingSeq);
            _rfAmptd = SoftKeyInfoFactory.CreateInstance(_rfAmptd);
            _none = SoftKeyInfoFactory.CreateInstance(_none);
            _polarModulation = SoftKeyInfoFactory.CreateInstance(_polarModulation);

		    // Each prefix names the key's own entries in the BurstSyncPanelInfo resources, and the
		    // panel title further down comes from the same ResourceManager.
		    _trainingSeq.SetPropertiesFromResource("BurstSync.TrainingSeq.", resourceMgr);
		    _rfAmptd.SetPropertiesFromResource("BurstSync.RfAmptd.", resourceMgr);
		    _none.SetPropertiesFromResource("BurstSync.None.", resourceMgr);
		    _polarModulation.SetPropertiesFromResource("BurstSync.PolarModulation.", resourceMgr);

		    // _trainingSeq
			_trainingSeq.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_trainingSeq.Enabled = true;
			// All four keys and the panel itself use this same help context value.
			_trainingSeq.HelpContext = 10519;
			_trainingSeq.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_trainingSeq.Name = "_trainingSeq";
			_trainingSeq.UserEnabled = false;
			_trainingSeq.Visible = true;
			// ButtonData holds the GsmBurstSyncType value that this key stands for within the
			// one-of-N group.
			_trainingSeq.ButtonData = GsmBurstSyncType.TrainingSeq;
			_trainingSeq.Click += new EventHandler(OnClick);

            // _rfAmptd
			_rfAmptd.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_rfAmptd.Enabled = true;
			_rfAmptd.HelpContext = 10519;
			_rfAmptd.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_rfAmptd.Name = "_rfAmptd";
			_rfAmptd.UserEnabled = false;
			_rfAmptd.Visible = true;
			_rfAmptd.ButtonData = GsmBurstSyncType.RfAmptd;
			_rfAmptd.Click += new EventHandler(OnClick);

            // _polarModulation
			_polarModulation.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Disabled;
			_polarModulation.Enabled = true;
			_polarModulation.HelpContext = 10519;
			_polarModulation.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_polarModulation.Name = "_polarModulation";
			_polarModulation.UserEnabled = false;
			_polarModulation.Visible = true;
			_polarModulation.ButtonData = GsmBurstSyncType.PolarModulation;
			_polarModulation.Click += new EventHandler(OnClick);

            // _none
			_none.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_none.Enabled = true;
			_none.HelpContext = 10519;
			_none.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_none.Name = "_none";
			_none.UserEnabled = false;
			_none.Visible = true;
			_none.ButtonData = GsmBurstSyncType.None;
			_none.Click += new EventHandler(OnClick);

		    // BurstSyncPanel PlanarComposite
			Add(_trainingSeq);
			Add(_rfAmptd);
			Add(_polarModulation);
			Add(_none);
			// Three blank keys after the four selections fill seven slots in all.
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
            Title = resourceMgr.GetString("BurstSync.Title");
			Name = "BurstSyncPanel";
			HelpContext = 10519;
		}
		#endregion

		/// <summary>
		/// All four keys share this handler, and it does not read sender, so every key behaves the
		/// same here.
		/// </summary>
		private void OnClick(object sender, System.EventArgs e)
		{
			Previous();
		}

		#region properties
        public IOneOfNSelectionSoftKeyInfo TrainingSeq
        {
            get
            { return _trainingSeq; }
        }

        public IOneOfNSelectionSoftKeyInfo RfAmptd
        {
            get
            { return _rfAmptd; }
        }

        public IOneOfNSelectionSoftKeyInfo None
        {
            get
            { return _none; }
        }

        public IOneOfNSelectionSoftKeyInfo PolarModulation
        {
            get
            { return _polarModulation; }
        }
		#endregion
	}
}
