/*
 * Builds a soft-key panel with three mutually exclusive choices, bound as a one-of-N group to the
 * "VectConstln" entry in the data dictionary. Key labels and the panel title come from one
 * resource set. Each key carries a VecConstlnType value as its button data, and clicking any of
 * the keys returns to the previous panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EdgeEvm
{
	public class VecConstlnPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo _vecConstln;
		private IOneOfNSelectionSoftKeyInfo _vector;
		private IOneOfNSelectionSoftKeyInfo _constellation;

		public VecConstlnPanelInfo(IDataDictionary dic)
			: base(dic)
		{
			// Must run first: it creates the three keys that the one-of-N list groups next.
			InitializePanel();
			var oneofn = new OneOfNInfoList(_vecConstln, _vector, _constellation);
			// The as cast leaves BindParameter null if the entry is not an IParameter.
			oneofn.BindParameter = dic["VectConstln"] as Keysight.SA.Data.IParameter;
			OneOfNInfoListCollection.Add(oneofn);
		}

		private void InitializePanel()
		{
			var resource = new System.Resources.ResourceManager(
				"Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.VecConstlnPanelInfo",
				System.Reflection.Assembly.GetExecutingAssembly());

			_vecConstln = SoftKeyInfoFactory.CreateInstance(_vecConstln);
			_vector = SoftKeyInfoFactory.CreateInstance(_vector);
			_constellation = SoftKeyInfoFactory.CreateInstance(_constellation);

			// Each key reads its resource entries under its own prefix from the same resource set.
			_vecConstln.SetPropertiesFromResource("VecConstln.VecConstln.", resource);
			_vector.SetPropertiesFromResource("VecConstln.Vector.", resource);
			_constellation.SetPropertiesFromResource("VecConstln.Constellation.", resource);

			#region Properties


			_vecConstln.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_vecConstln.Enabled = true;
			_vecConstln.HelpContext = 10515;
			_vecConstln.KeyState = Agilent.SA.AppCommon.SoftKeyStates.OFF;
			_vecConstln.Name = "_vecConstln";
			_vecConstln.UserEnabled = false;
			_vecConstln.Visible = true;
			// Identifies which choice this key stands for within the one-of-N group.
			_vecConstln.ButtonData = VecConstlnType.VecConstln;
			_vecConstln.Click += new EventHandler(OnClick);

			_vector.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_vector.Enabled = true;
			_vector.HelpContext = 10515;
			_vector.KeyState = Agilent.SA.AppCommon.SoftKeyStates.OFF;
			_vector.Name = "_vector";
			_vector.UserEnabled = false;
			_vector.Visible = true;
			_vector.ButtonData = VecConstlnType.Vector;
			_vector.Click += new EventHandler(OnClick);

			_constellation.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_constellation.Enabled = true;
			_constellation.HelpContext = 10515;
			_constellation.KeyState = Agilent.SA.AppCommon.SoftKeyStates.OFF;
			_constellation.Name = "_constellation";
			_constellation.UserEnabled = false;
			_constellation.Visible = true;
			_constellation.ButtonData = VecConstlnType.Constellation;
			_constellation.Click += new EventHandler(OnClick);
			#endregion

			Add(_vecConstln);
			Add(_vector);
			Add(_constellation);
			// Four blank keys after the three choices fill the panel out to seven key slots.
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();

			this.Title = resource.GetString("VecConstln.Title");
			this.Name = "VecConstlnPanel";
			this.HelpContext = 10515;
		}

		public IOneOfNSelectionSoftKeyInfo VecConstln
		{
			get { return _vecConstln; }
		}

		public IOneOfNSelectionSoftKeyInfo Vector
		{
			get { return _vector; }
		}

		public IOneOfNSelectionSoftKeyInfo Constellation
		{
			get { return _constellation; }
		}

		private void OnClick(object sender, EventArgs e)
		{
			// Any of the three keys goes back to the previous panel after its selection.
			Previous();
		}
	}
}
