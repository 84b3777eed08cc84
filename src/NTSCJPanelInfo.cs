/*
 * Builds the NTSC-J channel table selection panel with three keys, whose ButtonData values form
 * one list bound to the "DVB NTSC-J Table" parameter. Each key returns to the previous panel when
 * pressed. Labels come from DVBChannelTablePanelInfo's resources, and the panel help id is chosen
 * from the parent's name after the keys exist.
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
	public class NTSCJPanelInfo : SoftPanelInfo
	{
		private IEnumParameter m_ChannelTable;
		private ResourceManager m_res;

		string m_dtvStd;
		private IOneOfNSelectionSoftKeyInfo _NTSCJCBL;
		private IOneOfNSelectionSoftKeyInfo _NTSCJAIR;
		private IOneOfNSelectionSoftKeyInfo _NTSCJDCBL;

        #region constructors and overrides

        public NTSCJPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {

        }

        public NTSCJPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
			m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
            InitializeComponent();
			AddHelpMapID();
        }


        /// <summary>
        /// The third key uses the ItemMulti style and adds supplemental text, unlike the two plain
        /// Item keys; the list order CBL, Air, DCBL matches positions 0 to 2.
        /// </summary>
        void InitializeComponent()
        {
            _NTSCJCBL = SoftKeyInfoFactory.CreateInstance(_NTSCJCBL);
            _NTSCJAIR = SoftKeyInfoFactory.CreateInstance(_NTSCJAIR);
            _NTSCJDCBL = SoftKeyInfoFactory.CreateInstance(_NTSCJDCBL);


            #region ***_NTSCJCBL***
            _NTSCJCBL.ButtonStyle = ImmediateActionStyle.Item;
            _NTSCJCBL.LabelText1 = m_res.GetString("NTSCJCBLLabelText1");
            _NTSCJCBL.ButtonData = DVBCommonStateFactory.enumNTSCJTable.CBL;
            _NTSCJCBL.BranchContext = ReturnToPrevious;
            _NTSCJCBL.Position = 0;
            #endregion

            #region ***_NTSCJAIR***
            _NTSCJAIR.ButtonStyle = ImmediateActionStyle.Item;
            _NTSCJAIR.LabelText1 = m_res.GetString("NTSCJAIRLabelText1");
            _NTSCJAIR.ButtonData = DVBCommonStateFactory.enumNTSCJTable.Air;
            _NTSCJAIR.BranchContext = ReturnToPrevious;
            _NTSCJAIR.Position = 1;
            #endregion

            #region ***_NTSCJDCBL***
            _NTSCJDCBL.ButtonStyle = ImmediateActionStyle.ItemMulti;
            _NTSCJDCBL.LabelText1 = m_res.GetString("NTSCJDCBLLabelText1");
            _NTSCJDCBL.SupplementalText = m_res.GetString("NTSCJDCBLSupplementalText1");
            _NTSCJDCBL.ButtonData = DVBCommonStateFactory.enumNTSCJTable.DCBL;
            _NTSCJDCBL.BranchContext = ReturnToPrevious;
            _NTSCJDCBL.Position = 2;
            #endregion

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _NTSCJCBL, _NTSCJAIR, _NTSCJDCBL });
            list.BindParameter =  _dataDictionary["DVB NTSC-J Table"] as IParameter ;
            OneOfNInfoListCollection.Add(list);

            Add(_NTSCJCBL);
            Add(_NTSCJAIR);
            Add(_NTSCJDCBL);
            Title = m_res.GetString("ChannelTableTitle");
        }
        #endregion

        private void AddHelpMapID()
        {
			// Sets only the panel help id from the standard name; a name outside the five cases
			// leaves it unchanged.
			switch(m_dtvStd)
			{
				#region DigitalVideo
				case ("DigitalVideo"):
					HelpContext = 31080;
					break;
				#endregion
				#region DTMB
				case ("DTMB"):
					HelpContext = 30875;
					break;		
				#endregion
				#region ISDB-T
				case ("ISDB-T"):
					HelpContext = 40283;
					break;		
				#endregion
				#region CMMB
				case ("CMMB"):
					HelpContext = 40070;
					break;		
				#endregion
				#region DigitalCATV
				case ("DigitalCATV"):
					HelpContext = 41915;
					break;
				#endregion
			}
		}
	}
}
