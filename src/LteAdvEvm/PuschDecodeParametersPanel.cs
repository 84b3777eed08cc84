/*
 * Builds a menu panel with three branch keys, HARQ-ACK, RI and CQI/PMI. Each key opens the
 * matching PUSCH sub-panel by the type it stores in a SoftPanelActivationInfo. The panel itself
 * binds no parameters.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	    internal class PuschDecodeParametersPanel : SoftPanelInfo
        {
            private IBranchSoftKeyInfo _harqAck;
            private IBranchSoftKeyInfo _ri;
            private IBranchSoftKeyInfo _cqiPmi;
            public PuschDecodeParametersPanel(IDataDictionary data)
                : base(data)
            {
                _harqAck = SoftKeyInfoFactory.CreateInstance(_harqAck);
                _harqAck.ButtonStyle = BranchStyle.Menu;
                // The help context 940782 is the same value PuschHarqAckPanel sets as its own
                // HelpContext.
                _harqAck.BranchContext = new SoftPanelActivationInfo(typeof(PuschHarqAckPanel));
                _harqAck.HelpContext = 940782;
                _harqAck.LabelText1 = LteResources.HarqAck;
                base.Add(_harqAck);

                _ri = SoftKeyInfoFactory.CreateInstance(_ri);
                _ri.ButtonStyle = BranchStyle.Menu;
                // 940794 matches PuschRiPanel's own HelpContext, so the key and its target panel
                // share one help context.
                _ri.BranchContext = new SoftPanelActivationInfo(typeof(PuschRiPanel));
                _ri.HelpContext = 940794;
                _ri.LabelText1 = LteResources.Ri;
                base.Add(_ri);

                _cqiPmi = SoftKeyInfoFactory.CreateInstance(_cqiPmi);
                _cqiPmi.ButtonStyle = BranchStyle.Menu;
                // 940800 likewise matches the HelpContext that PuschCqiPmiPanel assigns. The keys
                // are added in HARQ-ACK, RI, CQI/PMI order.
                _cqiPmi.BranchContext = new SoftPanelActivationInfo(typeof(PuschCqiPmiPanel));
                _cqiPmi.HelpContext = 940800;
                _cqiPmi.LabelText1 = LteResources.CqiPmi;
                base.Add(_cqiPmi);

                HelpContext = 940781;
                Title = LteResources.Pusch;
            }
        }
}
