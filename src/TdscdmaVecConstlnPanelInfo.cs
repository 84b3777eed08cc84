/*
 * Builds a three-key panel that picks the I/Q polar display: vector and constellation, vector
 * only, or constellation only. The three keys form one OneOfNInfoList, which is bound to the
 * "VecAndConstln" enum parameter when the data dictionary holds one. Each key's VecConstlnEnum
 * ButtonData identifies its choice. The constructor creates the keys, then groups them, then
 * applies any help ids passed in args[0] over the defaults.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TdEvm;

namespace Agilent.SA.Measurements
{
    public class TdscdmaVecConstlnPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// args[0], when present, must be an int[] of at least 4 entries: panel,
        /// vector-and-constellation, vector, then constellation help ids. A shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public TdscdmaVecConstlnPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanelInfo();
            // Must follow InitializePanelInfo, because the selection list holds the key instances
            // created there.
            CreateSelections();

            if (args != null)
            {
                if (args.Length > 0 && args[0] != null)
                {
                    int[] ids = (int[])args[0];
                    if (ids != null)
                    {
                        this.HelpContext = ids[0];
                        _vectorAndConstellation.HelpContext = ids[1];
                        _vector.HelpContext = ids[2];
                        _constellation.HelpContext = ids[3];
                    }
                }
            }
        }
        #region Private Stuff

        private void InitializePanelInfo()
        {
            _vectorAndConstellation = SoftKeyInfoFactory.CreateInstance(_vectorAndConstellation);
            _vectorAndConstellation.ButtonData = VecConstlnEnum.vectorAndConstellation;
            _vectorAndConstellation.ButtonStyle = ImmediateActionStyle.OnePress;
            // Each key branches to ReturnToPrevious, so choosing a display leaves this panel
            // rather than staying on it.
            _vectorAndConstellation.BranchContext = ReturnToPrevious;
            _vectorAndConstellation.Enabled = true;
            _vectorAndConstellation.HelpContext = 0x6932;
            _vectorAndConstellation.KeyState = SoftKeyStates.None;
            // The label is split over two lines, giving "Vector &" above "Constellation".
            _vectorAndConstellation.LabelText1 = "Vector &";
            _vectorAndConstellation.LabelText2 = "Constellation";
            _vectorAndConstellation.Name = "_vectorAndConstellation";
            _vectorAndConstellation.Position = 0;
            _vectorAndConstellation.UserEnabled = true;
            _vectorAndConstellation.Visible = true;

            _vector = SoftKeyInfoFactory.CreateInstance(_vector);
            _vector.ButtonData = VecConstlnEnum.vector;
            _vector.ButtonStyle = ImmediateActionStyle.OnePress;
            _vector.BranchContext = ReturnToPrevious;
            _vector.Enabled = true;
            _vector.HelpContext = 0x6933;
            _vector.KeyState = SoftKeyStates.None;
            _vector.LabelText1 = "Vector";
            _vector.Name = "_vector";
            _vector.Position = 1;
            _vector.UserEnabled = true;
            _vector.Visible = true;

            _constellation = SoftKeyInfoFactory.CreateInstance(_constellation);
            _constellation.ButtonData = VecConstlnEnum.constellation;
            _constellation.ButtonStyle = ImmediateActionStyle.OnePress;
            _constellation.BranchContext = ReturnToPrevious;
            _constellation.Enabled = true;
            _constellation.HelpContext = 0x6934;
            _constellation.KeyState = SoftKeyStates.None;
            _constellation.LabelText1 = "Constellation";
            _constellation.Name = "_constellation";
            _constellation.Position = 2;
            _constellation.UserEnabled = true;
            _constellation.Visible = true;

            Add(_vectorAndConstellation);
            Add(_vector);
            Add(_constellation);

            this.Name = "VecConstlnPanel";
            this.Title = "I/Q Polar";
            this.HelpContext = 0x6931;
        }

        private void CreateSelections()
        {
            // The list order matches the key Positions 0, 1 and 2.
            OneOfNInfoList vecConstln = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _vectorAndConstellation, _vector, _constellation });
            var vecConstlnEnum = _dataDictionary["VecAndConstln"] as Keysight.SA.Data.IEnumParameter;
            // If the entry is missing or is not an IEnumParameter, the group is still registered,
            // just without a bound parameter.
            if (vecConstlnEnum != null)
            {
                vecConstln.BindParameter = vecConstlnEnum;
            }
            OneOfNInfoListCollection.Add(vecConstln);

        }

        #endregion

        #region Private Membars
        private IOneOfNSelectionSoftKeyInfo _vector;
        private IOneOfNSelectionSoftKeyInfo _constellation;
        private IOneOfNSelectionSoftKeyInfo _vectorAndConstellation;
        #endregion
    }
}
