/*
 * Builds a soft-key panel offering seventeen band choices, each key carrying one
 * ListSequencerRadioBand value. The constructor creates the resource manager first, then
 * InitialiseComponent creates, labels and adds every key to the panel, and only then does the
 * constructor group the keys into one one-of-N list bound to the "List Seq Acq Active Band" enum
 * parameter and attach each key's band value. That order is required: labels need the resource
 * manager, and the list and ButtonData lines need keys that already exist. Every key sends the
 * user back to the previous panel once pressed.
 */
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	/// <summary>
	/// Panel info class
	/// </summary>	
	internal class FlexCapCdma2KBandPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		#region Constructors

		/// <summary>
		/// Holds the resources looked up by this class's type; in this class it supplies the panel
		/// title and most key labels through GetString in InitialiseComponent.
		/// </summary>
		private System.Resources.ResourceManager m_ResourceManager;
		public FlexCapCdma2KBandPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict)
			: base(dict)
		{
			// Must be set before InitialiseComponent runs, because that method calls GetString on
			// this field; swapping the two lines would dereference a null field.
			m_ResourceManager = new ResourceManager(typeof(FlexCapCdma2KBandPanelInfo));
			// Replaces every null key field with a configured instance. It must come before the
			// list below, which takes whatever the fields hold at this point, so a key created
			// later would not belong to the selection group.
			InitialiseComponent();
			// Groups all seventeen keys into one selection set, passed in the same order in which
			// InitialiseComponent adds them to the panel; a new band key has to be added here as
			// well as in InitialiseComponent.
			Agilent.SA.Application.OneOfNInfoList theList = new Agilent.SA.Application.OneOfNInfoList(m_NoneBtn, m_UsCellBtn, m_USPCSBtn, m_JapanBtn,
				m_KoreanBtn, m_NMT450Btn, m_IMT2000Btn, m_upper700Btn, m_secondary800Btn, m_EuroPAMRBtn, m_PAMR800Btn, m_ImtExtBtn,
				m_USPCS1_9Btn, m_AWSBtn, m_US2_5Btn, m_publicBtn, m_lowerBtn);
			// The as cast gives null rather than throwing when the dictionary entry is missing or
			// is not an IEnumParameter. When the cast succeeds, choosing a key in this group is
			// tied to that parameter.
			theList.BindParameter = _dataDictionary["List Seq Acq Active Band"] as Keysight.SA.Data.IEnumParameter;
			OneOfNInfoListCollection.Add(theList);

			// Each key is given the enum value it stands for. The mapping is by field, not
			// position, so m_lowerBtn carries C2KLower and m_ImtExtBtn carries IMTEXT even though
			// their labels come from differently named resources.
			m_NoneBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.None;
			m_UsCellBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.USCell;
			m_USPCSBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.USPCS;
			m_JapanBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.Japan;
			m_KoreanBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.Korean;
			m_NMT450Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.NMT450;
			m_IMT2000Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.IMT2000;
			m_upper700Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.Upper700;
			m_secondary800Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.Secondary800;
			m_EuroPAMRBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.EuroPAMR;
			m_PAMR800Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.PAMR800;
			m_ImtExtBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.IMTEXT;
			m_USPCS1_9Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.USPCS1_9G;
			m_AWSBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.AWS;
			m_US2_5Btn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.US2_5G;
			m_publicBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.Public;
			m_lowerBtn.ButtonData = Agilent.SA.Types.ListSequencerRadioBand.C2KLower;
		}

		#endregion

		#region Buttons

		// local copies of the Soft Keys
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_NoneBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_UsCellBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_USPCSBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_JapanBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_KoreanBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_NMT450Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_IMT2000Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_upper700Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_secondary800Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_EuroPAMRBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_PAMR800Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_ImtExtBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_USPCS1_9Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_AWSBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_US2_5Btn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_publicBtn;
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_lowerBtn;
		

		/// <summary>
		/// Called from the constructor after the resource manager exists and before the selection
		/// list is built. Each call creates new key instances and adds them to the panel, and the
		/// constructor's list holds the instances present when it is built.
		/// </summary>
		public void InitialiseComponent()
		{
			// The panel title comes from the "C2K1xEVDO" resource and is looked up once, when the
			// panel is built.
			Title = m_ResourceManager.GetString("C2K1xEVDO");

			// Every key block follows the same steps: create through the factory, set the label
			// style, read the label from resources, return to the previous panel on press, set a
			// help id, then add the key to the panel. The order of the Add calls fixes the order
			// of the keys on the panel.
			m_NoneBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
			m_NoneBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
			m_NoneBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			// The None key uses help id 35235; the other keys use consecutive ids from 35073 (US
			// Cell) to 35088 (lower band).
			m_NoneBtn.HelpContext = 35235;
			Add(m_NoneBtn);

			m_UsCellBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_UsCellBtn);
			m_UsCellBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_UsCellBtn.LabelText1 = m_ResourceManager.GetString("USCell");
			m_UsCellBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_UsCellBtn.HelpContext = 35073;
			Add(m_UsCellBtn);

			m_USPCSBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_USPCSBtn);
			m_USPCSBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_USPCSBtn.LabelText1 = m_ResourceManager.GetString("USPCS");
			m_USPCSBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_USPCSBtn.HelpContext = 35074;
			Add(m_USPCSBtn);

			m_JapanBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_JapanBtn);
			m_JapanBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_JapanBtn.LabelText1 = m_ResourceManager.GetString("JapanCell");
			m_JapanBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_JapanBtn.HelpContext = 35075;
			Add(m_JapanBtn);

			m_KoreanBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_KoreanBtn);
			m_KoreanBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_KoreanBtn.LabelText1 = m_ResourceManager.GetString("KoreanPCS");
			m_KoreanBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			// Korean's label comes from the "KoreanPCS" resource, and the Japan key above reads
			// "JapanCell", so resource keys and field names do not always match.
			m_KoreanBtn.HelpContext = 35076;
			Add(m_KoreanBtn);

			m_NMT450Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_NMT450Btn);
			m_NMT450Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_NMT450Btn.LabelText1 = m_ResourceManager.GetString("NMT450");
			m_NMT450Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_NMT450Btn.HelpContext = 35077;
			Add(m_NMT450Btn);

			m_IMT2000Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_IMT2000Btn);
			m_IMT2000Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_IMT2000Btn.LabelText1 = m_ResourceManager.GetString("IMT2000");
			m_IMT2000Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_IMT2000Btn.HelpContext = 35078;
			Add(m_IMT2000Btn);

			m_upper700Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_upper700Btn);
			m_upper700Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_upper700Btn.LabelText1 = m_ResourceManager.GetString("Upper700");
			m_upper700Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_upper700Btn.HelpContext = 35079;
			Add(m_upper700Btn);

			m_secondary800Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_secondary800Btn);
			m_secondary800Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_secondary800Btn.LabelText1 = m_ResourceManager.GetString("Secondary800");
			m_secondary800Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_secondary800Btn.HelpContext = 35080;
			Add(m_secondary800Btn);

			m_EuroPAMRBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_EuroPAMRBtn);
			m_EuroPAMRBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_EuroPAMRBtn.LabelText1 = m_ResourceManager.GetString("EuroPAMR");
			m_EuroPAMRBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_EuroPAMRBtn.HelpContext = 35081;
			Add(m_EuroPAMRBtn);

			m_PAMR800Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PAMR800Btn);
			m_PAMR800Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			// The label resource is "PAMR" even though the field and its band value say PAMR800.
			m_PAMR800Btn.LabelText1 = m_ResourceManager.GetString("PAMR");
			m_PAMR800Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_PAMR800Btn.HelpContext = 35082;
			Add(m_PAMR800Btn);

			m_ImtExtBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_ImtExtBtn);
			m_ImtExtBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_ImtExtBtn.LabelText1 = m_ResourceManager.GetString("IMTEXT");
			m_ImtExtBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_ImtExtBtn.HelpContext = 35083;
			Add(m_ImtExtBtn);

			m_USPCS1_9Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_USPCS1_9Btn);
			m_USPCS1_9Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_USPCS1_9Btn.LabelText1 = m_ResourceManager.GetString("USPCS1_9G");
			m_USPCS1_9Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_USPCS1_9Btn.HelpContext = 35084;
			Add(m_USPCS1_9Btn);

			m_AWSBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_AWSBtn);
			m_AWSBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_AWSBtn.LabelText1 = m_ResourceManager.GetString("AWS");
			m_AWSBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_AWSBtn.HelpContext = 35085;
			Add(m_AWSBtn);

			m_US2_5Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_US2_5Btn);
			m_US2_5Btn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLabel;
			m_US2_5Btn.LabelText1 = m_ResourceManager.GetString("US25GHz");
			m_US2_5Btn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_US2_5Btn.HelpContext = 35086;
			Add(m_US2_5Btn);

			m_publicBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_publicBtn);
			// This key and the last one use the double-label style, so they set a second line of
			// text, which the single-label keys above leave unset.
			m_publicBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DoubleLabel;
			m_publicBtn.LabelText1 = m_ResourceManager.GetString("Public");
			// Both label lines on this key come from resources, "Public" on the first line and
			// "Safety" on the second.
			m_publicBtn.LabelText2 = m_ResourceManager.GetString("Safety");
			m_publicBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_publicBtn.HelpContext = 35087;
			Add(m_publicBtn);

			m_lowerBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_lowerBtn);
			m_lowerBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DoubleLabel;
			m_lowerBtn.LabelText1 = m_ResourceManager.GetString("C2KLower");
			// The second line is the literal "700" rather than a resource lookup, so it stays the
			// same whatever resource set is loaded.
			m_lowerBtn.LabelText2 = "700";
			m_lowerBtn.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			m_lowerBtn.HelpContext = 35088;
			Add(m_lowerBtn);
			// The panel's own help id is set last, after all keys are added; 35072 sits just below
			// the 35073–35088 range used by the band keys.
			HelpContext = 35072;
		}		
		#endregion
	}
}
