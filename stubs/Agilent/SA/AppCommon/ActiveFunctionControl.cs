// Stand-in for the host's active function object (panels group owns it; this is the views group's placeholder until that branch merges).
namespace Agilent.SA.AppCommon {
    public class ActiveFunctionControl {
    }
}
