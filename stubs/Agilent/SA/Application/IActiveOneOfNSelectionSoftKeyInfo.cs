// Stand-in for the host's IActiveOneOfNSelectionSoftKeyInfo: a one-of-N choice that also makes its parameter the active function.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface IActiveOneOfNSelectionSoftKeyInfo : IActiveFunctionSoftKeyInfo {
        new ActiveOneOfNSelectionStyle ButtonStyle { get; set; }
    }
}
