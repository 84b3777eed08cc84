/*
 * Builds a soft-key panel for choosing a reference filter, with five one-of-N keys, each carrying
 * its filter value as ButtonData and sitting at positions 0 through 4. BindData then groups the
 * keys into one list bound to the "RefFilterType" parameter of the data dictionary. Every key's
 * click handler returns to the previous panel.
 */
using System;

using Keysight.SA.Data;
using Keysight.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DigitalCATVEvmMeasurement;
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// Summary description for RefFilterTypePanelInfo.
	/// </summary>
	///
	public class RefFilterTypePanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;

		protected IOneOfNSelectionSoftKeyInfo _noFilterBtn;

		protected IOneOfNSelectionSoftKeyInfo _rrcFilterBtn;

		protected IOneOfNSelectionSoftKeyInfo _gaussianFilterBtn;

		protected IOneOfNSelectionSoftKeyInfo _rectangularFilterBtn;

		protected IOneOfNSelectionSoftKeyInfo _lowPassFilterBtn;

		public RefFilterTypePanelInfo(IDataDictionary data)
			: base(data)
		{
			m_data = data;
			InitializeComponent();
			// BindData must follow InitializeComponent, because its list holds the button fields,
			// which stay null until the factory creates them.
			BindData();
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(RefFilterTypePanelInfo));
			this._noFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._noFilterBtn);
			this._rrcFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._rrcFilterBtn);
			this._gaussianFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._gaussianFilterBtn);
			this._rectangularFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._rectangularFilterBtn);
			this._lowPassFilterBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._lowPassFilterBtn);

			// create softkeys


			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._noFilterBtn)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._noFilterBtn)).LabelText1 = resourceManager.GetString("_noFilterBtnLabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this._noFilterBtn)).Name = "No Filter";
			((Agilent.SA.Application.ISoftKeyInfo)(this._noFilterBtn)).UserEnabled = false;

			((Agilent.SA.Application.IOneOfNSelectionInfo)(this._noFilterBtn)).ButtonData = RefFilterType.None;
			((Agilent.SA.Application.ISoftKeyInfo)(this._noFilterBtn)).Click += new EventHandler(_noFilterBtn_Clicked);

			((Agilent.SA.Application.ISoftKeyInfo)(this._noFilterBtn)).Position = 0;

			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._rrcFilterBtn)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoLinesCentered;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._rrcFilterBtn)).LabelText1 = resourceManager.GetString("_rrcFilterBtnLabelText1");
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._rrcFilterBtn)).LabelText2 = resourceManager.GetString("_rrcFilterBtnLabelText2");
			((Agilent.SA.Application.ISoftKeyInfo)(this._rrcFilterBtn)).Name = "Root Raised Cosine";
			((Agilent.SA.Application.ISoftKeyInfo)(this._rrcFilterBtn)).UserEnabled = false;

			((Agilent.SA.Application.IOneOfNSelectionInfo)(this._rrcFilterBtn)).ButtonData = MeasFilterType.MeasRootRaisedCosine;

			((Agilent.SA.Application.ISoftKeyInfo)(this._rrcFilterBtn)).Click += new EventHandler(_rrcFilterBtn_Clicked);

			((Agilent.SA.Application.ISoftKeyInfo)(this._rrcFilterBtn)).Position = 1;

			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._gaussianFilterBtn)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._gaussianFilterBtn)).LabelText1 = resourceManager.GetString("_gaussianFilterBtnLabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this._gaussianFilterBtn)).Name = "Gaussian";
			((Agilent.SA.Application.ISoftKeyInfo)(this._gaussianFilterBtn)).UserEnabled = false;

			((Agilent.SA.Application.IOneOfNSelectionInfo)(this._gaussianFilterBtn)).ButtonData = MeasFilterType.MeasGaussian;
			((Agilent.SA.Application.ISoftKeyInfo)(this._gaussianFilterBtn)).Click += new EventHandler(_gaussianFilterBtn_Clicked);

			((Agilent.SA.Application.ISoftKeyInfo)(this._gaussianFilterBtn)).Position = 2;

			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._rectangularFilterBtn)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._rectangularFilterBtn)).LabelText1 = resourceManager.GetString("_rectangularFilterBtnLabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this._rectangularFilterBtn)).Name = "Rectangular";
			((Agilent.SA.Application.ISoftKeyInfo)(this._rectangularFilterBtn)).UserEnabled = false;

			((Agilent.SA.Application.IOneOfNSelectionInfo)(this._rectangularFilterBtn)).ButtonData = MeasFilterType.MeasRectangular;
			((Agilent.SA.Application.ISoftKeyInfo)(this._rectangularFilterBtn)).Click += new EventHandler(_rectangularFilterBtn_Clicked);

			((Agilent.SA.Application.ISoftKeyInfo)(this._rectangularFilterBtn)).Position = 3;

			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._lowPassFilterBtn)).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)(this._lowPassFilterBtn)).LabelText1 = resourceManager.GetString("_lowPassFilterBtnLabelText1");
			((Agilent.SA.Application.ISoftKeyInfo)(this._lowPassFilterBtn)).Name = "Low Pass";
			((Agilent.SA.Application.ISoftKeyInfo)(this._lowPassFilterBtn)).UserEnabled = false;

			((Agilent.SA.Application.IOneOfNSelectionInfo)(this._lowPassFilterBtn)).ButtonData = MeasFilterType.MeasLowPass;
			((Agilent.SA.Application.ISoftKeyInfo)(this._lowPassFilterBtn)).Click += new EventHandler(_lowPassFilterBtn_Clicked);

			((Agilent.SA.Application.ISoftKeyInfo)(this._lowPassFilterBtn)).Position = 4;


			// Add soft keys to the branch panel
			Add(this._noFilterBtn);
			Add(this._rrcFilterBtn);
			Add(this._gaussianFilterBtn);
			Add(this._rectangularFilterBtn);
			Add(this._lowPassFilterBtn);

			Title = resourceManager.GetString("Title");
			Name = "Ref Filter";

			ActiveContext += new EventHandler(OnActiveContext);


		}
		private void BindData()
		{
			OneOfNInfoList noFilterList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _noFilterBtn, _rrcFilterBtn, _gaussianFilterBtn, _rectangularFilterBtn, _lowPassFilterBtn });
			// The "as" cast leaves BindParameter null, rather than throwing, when the entry is not
			// an IParameter.
			noFilterList.BindParameter = _dataDictionary["RefFilterType"] as IParameter;
			OneOfNInfoListCollection.Add(noFilterList);
		}
		#region ISoftPanelInfo Members
		public IOneOfNSelectionSoftKeyInfo NoFilter { get { return _noFilterBtn; } }
		public IOneOfNSelectionSoftKeyInfo RRCFilter { get { return _rrcFilterBtn; } }
		public IOneOfNSelectionSoftKeyInfo GaussianFilter { get { return _gaussianFilterBtn; } }
		public IOneOfNSelectionSoftKeyInfo RectangularFilter { get { return _rectangularFilterBtn; } }
		public IOneOfNSelectionSoftKeyInfo LowPassFilter { get { return _lowPassFilterBtn; } }

		private void OnActiveContext(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each click handler only calls Previous(); none of them writes the filter value itself.
		/// </summary>
		private void _noFilterBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}

		private void _rrcFilterBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}

		private void _gaussianFilterBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}

		private void _rectangularFilterBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}

		private void _lowPassFilterBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}
		#endregion
	}
}
