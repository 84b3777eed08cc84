/*
 * Builds the NTSC-B channel table selection panel with two keys, whose ButtonData values are
 * grouped in one list bound to the "DVB NTSC-B Table" parameter. Each key returns to the previous
 * panel when pressed. The constructor reads the standard name, creates the keys, and then picks
 * the panel help id from that name.
 */
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCore;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.GraphUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementCore;
using Agilent.SA.Physics;
using Agilent.SA.Plot;
using Agilent.SA.PluginLoader;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
	public class NTSCBPanelInfo : SoftPanelInfo
	{
		private IEnumParameter m_ChannelTable;
		private ResourceManager m_res;
		string m_dtvStd;
		private IOneOfNSelectionSoftKeyInfo _NTSCBVHF;
		private IOneOfNSelectionSoftKeyInfo _NTSCBUHF;

		#region constructos and overrides

		public NTSCBPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{

		}

		public NTSCBPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
			// Label and title strings come from DVBChannelTablePanelInfo's resources, not from
			// this type's own.
			m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
			m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
			InitializeComponent();
			AddHelpMapID();
		}


		void InitializeComponent()
		{
			_NTSCBVHF = SoftKeyInfoFactory.CreateInstance(_NTSCBVHF);
			_NTSCBUHF = SoftKeyInfoFactory.CreateInstance(_NTSCBUHF);

			#region ***_NTSCBVHF***
			// 
			// _NTSCBVHF
			// 
			_NTSCBVHF.ButtonStyle = ImmediateActionStyle.Key;
			_NTSCBVHF.LabelText1 = m_res.GetString("NTSCBVHFLabelText1");
			_NTSCBVHF.LabelText2 = m_res.GetString("NTSCBVHFLabelText2");
			_NTSCBVHF.ButtonData = DVBCommonStateFactory.enumNTSCBTable.VHF_2_4;
			_NTSCBVHF.BranchContext = ReturnToPrevious;
			_NTSCBVHF.Position = 0;
			#endregion

			#region ***_NTSCBUHF***
			// 
			// _NTSCBUHF
			// 
			_NTSCBUHF.ButtonStyle = ImmediateActionStyle.Key;
			_NTSCBUHF.LabelText1 = m_res.GetString("NTSCBUHFLabelText1");
			_NTSCBUHF.LabelText2 = m_res.GetString("NTSCBUHFLabelText2");
			_NTSCBUHF.ButtonData = DVBCommonStateFactory.enumNTSCBTable.UHF_5_69;
			_NTSCBUHF.BranchContext = ReturnToPrevious;
			_NTSCBUHF.Position = 1;
			#endregion

			OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _NTSCBVHF, _NTSCBUHF });
			list.BindParameter = _dataDictionary["DVB NTSC-B Table"] as IParameter;
			OneOfNInfoListCollection.Add(list);


			Add(_NTSCBVHF);
			Add(_NTSCBUHF);
			Title = m_res.GetString("ChannelTableTitle");
		}
		#endregion

		private void AddHelpMapID()
		{
			// Only the panel help id depends on the standard here; a name matching no case leaves
			// it unchanged.
			switch(m_dtvStd)
			{
				#region DigitalVideo
				case ("DigitalVideo"):
					HelpContext = 31096;
					break;
				#endregion
				#region DTMB
				case ("DTMB"):
					HelpContext = 30880;
					break;		
				#endregion
				#region ISDB-T
				case ("ISDB-T"):
					HelpContext = 40288;
					break;		
				#endregion
				#region CMMB
				case ("CMMB"):
					HelpContext = 40075;
					break;		
				#endregion
				#region DigitalCATV
				case ("DigitalCATV"):
					HelpContext = 41916;
					break;
				#endregion
			}
		}
	}
}
