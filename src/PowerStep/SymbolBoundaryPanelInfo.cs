/*
 * Shows the Symbol Boundary subpanel, a one-of-N group of Auto and Custom keys bound to the Symbol
 * Boundary MS enum parameter. Clicking either key writes its value to that parameter and returns
 * with Previous, and the Slot Phase panel, which listens to the same parameter, refreshes its
 * readback.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TestModel;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class SymbolBoundaryPanelInfo : SoftPanelInfo
    {
        #region Data Members

        private IOneOfNSelectionSoftKeyInfo m_AutoBtn;
        private IOneOfNSelectionSoftKeyInfo m_CustomBtn;
        IEnumParameter _symbolBoundary;
        #endregion

        #region Constructor

        public SymbolBoundaryPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The parameter is fetched before AddKeys because the group binding and the click
            // handlers use it.
            _symbolBoundary = data.SafeGet<IEnumParameter>("Symbol Boundary MS");
            AddKeys();
        }

        #endregion

        private void AddKeys()
        {
            Title = "Symbol Boundary";
            Name = "_boundary";
            HelpContext = 16043;


            m_AutoBtn = AddOneOfN("_auto", "Auto", TestModelWcdmaMsType.None);
            m_CustomBtn = AddOneOfN("_custom", "Custom", TestModelWcdmaMsType.WCDMA4DPCH);
            m_AutoBtn.HelpContext = 16043;
            m_CustomBtn.HelpContext = 16043;

            // Grouping the two keys binds them to the parameter as a single set.
            OneOfNInfoList boundaryOneOfNGroup = new OneOfNInfoList( new IOneOfNSelectionInfo[] { m_AutoBtn, m_CustomBtn } );
            boundaryOneOfNGroup.BindParameter = _symbolBoundary;
            OneOfNInfoListCollection.Add( boundaryOneOfNGroup );
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, TestModelWcdmaMsType val)
        {
            IOneOfNSelectionSoftKeyInfo temp = null;
            temp = SoftKeyInfoFactory.CreateInstance(temp);
            temp.Name = name;
            temp.LabelText1 = label;
            temp.ButtonStyle = ImmediateActionStyle.StandardKey;
            temp.ButtonData = val;
            // The lambda captures this call's val, so Auto writes None and Custom writes
            // WCDMA4DPCH. The value is written before Previous leaves the panel.
            temp.Click = (sender, e) =>
                              {
                                  _symbolBoundary.Value = val;
                                  this.Previous();
                              };
            Add(temp);
            return temp;
        }
    }
}
