/*
 * Points the input/output panel's RF entry at DanRFIOPanel, so choosing RF opens that panel;
 * everything else comes from IOPanelInfo with the same arguments.
 */
using System.Windows;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanIOPanelInfo: IOPanelInfo
    {
        public DanIOPanelInfo(IDataDictionary dd, object[] args): base(dd, args)
        {
            this._rf.BranchContext = null;
            this._rf.BranchContext = new SoftPanelActivationInfo(typeof(DanRFIOPanel));
        }
    }
}
