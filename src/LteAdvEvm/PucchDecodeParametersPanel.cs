/*
 * Builds a menu panel with two branch keys, HARQ-ACK and CQI/PMI. Each key opens the matching
 * PUCCH sub-panel through a SoftPanelActivationInfo that carries that panel's type. The panel
 * holds no parameters of its own and only passes the dictionary it receives to the base.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.LTE;
using Agilent.SA.Vsa.LTE.UI.ObjectModel.MeasurementAssist;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Lte;
using ADModel = Agilent.SA.Vsa.LTE.UI.ObjectModel.ADModel;
using System.Windows.Forms;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	    internal class PucchDecodeParametersPanel : SoftPanelInfo
        {
            private IBranchSoftKeyInfo _harqAck;
            private IBranchSoftKeyInfo _cqiPmi;
            public PucchDecodeParametersPanel(IDataDictionary data)
                : base(data)
            {
                // The field is still null when it is passed here; the instance the factory returns
                // replaces it.
                _harqAck = SoftKeyInfoFactory.CreateInstance(_harqAck);
                _harqAck.ButtonStyle = BranchStyle.Menu;
                // A type is stored here, not an instance. The key's help context 940809 matches
                // the HelpContext that PucchHarqAckPanel sets on itself.
                _harqAck.BranchContext = new SoftPanelActivationInfo(typeof(PucchHarqAckPanel));
                _harqAck.HelpContext = 940809;
                _harqAck.LabelText1 = LteResources.HarqAck;
                base.Add(_harqAck);

                _cqiPmi = SoftKeyInfoFactory.CreateInstance(_cqiPmi);
                _cqiPmi.ButtonStyle = BranchStyle.Menu;
                _cqiPmi.BranchContext = new SoftPanelActivationInfo(typeof(PucchCqiPmiPanel));
                // 940811 is the same value PucchCqiPmiPanel assigns to its own HelpContext, so the
                // branch key and the panel it opens share one help context.
                _cqiPmi.HelpContext = 940811;
                _cqiPmi.LabelText1 = LteResources.CqiPmi;
                base.Add(_cqiPmi);

                HelpContext = 940808;
                Title = LteResources.Pucch;
            }
        }
}
