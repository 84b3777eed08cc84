/*
 * Builds the LTE bandwidth soft panel: six flat one-of-N keys, from 1.4 MHz to 20 MHz, each tagged
 * with an LteBWType value. Each key returns to the previous panel when pressed. The keys are
 * grouped into a single OneOfNInfoList, which is bound to the enum parameter the caller passes in
 * the constructor arguments.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

// Panel for LTE bandwidth panel.
namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Soft panel for bandwidth
	/// </summary>
	public class MsrLteBWPanel : SoftPanelInfo
    {
		// Members
		private IOneOfNSelectionSoftKeyInfo _B1M4;
		private IOneOfNSelectionSoftKeyInfo _B3M;
		private IOneOfNSelectionSoftKeyInfo _B5M;
		private IOneOfNSelectionSoftKeyInfo _B10M;
		private IOneOfNSelectionSoftKeyInfo _B15M;
		private IOneOfNSelectionSoftKeyInfo _B20M;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		public MsrLteBWPanel(Agilent.SA.InstInterfaces.IDataDictionary dic)
			: this(dic, null)
		{
        }

		/// <summary>
		/// Constructor with argument
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		/// <param name="constructorArgs">array</param>
		public MsrLteBWPanel(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			Title = "Bandwidth";  
			HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysBW;

			// Create keys	
			_B1M4 = SoftKeyInfoFactory.CreateInstance(_B1M4);
			// Each field is still null here; it is passed only so the generic factory can infer
			// which key interface to create.
			_B3M = SoftKeyInfoFactory.CreateInstance(_B3M);
			_B5M = SoftKeyInfoFactory.CreateInstance(_B5M);
			_B10M = SoftKeyInfoFactory.CreateInstance(_B10M);
			_B15M = SoftKeyInfoFactory.CreateInstance(_B15M);
			_B20M = SoftKeyInfoFactory.CreateInstance(_B20M);

			// setup keys
			// 1.4MHz
			_B1M4.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B1M4.Name = _B1M4.ToString();
			_B1M4.LabelText1 = "1.4 MHz";
			// The supplemental text is the LTE resource-block count for that channel bandwidth,
			// e.g. 1.4 MHz carries 6 RB and 20 MHz carries 100 RB.
			_B1M4.SupplementalText = "(6 RB)";
			_B1M4.UserEnabled = true;
			// ButtonData ties this key to its LteBWType member within the one-of-N list built
			// below.
			_B1M4.ButtonData = LteBWType.E_Bw1M4;  // BW_OPT_1M4

			// Selecting a bandwidth branches straight back to the panel that opened this one, so
			// no extra confirmation step is needed.
			_B1M4.BranchContext = ReturnToPrevious;
			Add(_B1M4);

			// 3M
			_B3M.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B3M.Name = _B1M4.ToString();
			_B3M.LabelText1 = "3 MHz";
			_B3M.SupplementalText = "(15 RB)";
			_B3M.UserEnabled = true;
			_B3M.ButtonData = LteBWType.E_Bw3M;  // BW_OPT_3M

			_B3M.BranchContext = ReturnToPrevious;
			Add(_B3M);

			// 5M
			_B5M.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B5M.Name = _B1M4.ToString();
			_B5M.LabelText1 = "5 MHz";
			_B5M.SupplementalText = "(25 RB)";
			_B5M.UserEnabled = true;
			_B5M.ButtonData = LteBWType.E_Bw5M;  // BW_OPT_5M

			_B5M.BranchContext = ReturnToPrevious;
			Add(_B5M);

			// 10M
			_B10M.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B10M.Name = _B1M4.ToString();
			_B10M.LabelText1 = "10 MHz";
			_B10M.SupplementalText = "(50 RB)";
			_B10M.UserEnabled = true;
			_B10M.ButtonData = LteBWType.E_Bw10M;  // BW_OPT_10M

			_B10M.BranchContext = ReturnToPrevious;
			Add(_B10M);

			// 15M
			_B15M.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B15M.Name = _B1M4.ToString();
			_B15M.LabelText1 = "15 MHz";
			_B15M.SupplementalText = "(75 RB)";
			_B15M.UserEnabled = true;
			_B15M.ButtonData = LteBWType.E_Bw15M;  // BW_OPT_15M

			_B15M.BranchContext = ReturnToPrevious;
			Add(_B15M);

			// 20M
			_B20M.ButtonStyle = ImmediateActionStyle.AllStatesFlat;
			_B20M.Name = _B1M4.ToString();
			_B20M.LabelText1 = "20 MHz";
			_B20M.SupplementalText = "(100 RB)";
			_B20M.UserEnabled = true;                               
			_B20M.ButtonData = LteBWType.E_Bw20M;  // BW_OPT_20M

			_B20M.BranchContext = ReturnToPrevious;
			Add(_B20M);

			// add keys to list
			OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _B1M4, _B3M, _B5M, _B10M, _B15M, _B20M });
			// The caller must pass an array with at least two elements whose index 1 is an
			// IEnumParameter; a shorter or null array or another type throws here.
			list.BindParameter = (IEnumParameter)constructorArgs[1];

			// add key list
			OneOfNInfoListCollection.Add(list);
		}  // constructor
	}  // class
} // namespace
