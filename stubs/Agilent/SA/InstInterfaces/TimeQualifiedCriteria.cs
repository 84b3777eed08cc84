// Stand-in for the host's TimeQualifiedCriteria enum: the time-qualified trigger rules the code names.
namespace Agilent.SA.InstInterfaces {
    public enum TimeQualifiedCriteria {
        Disabled,
        LessThanTD1,
        MoreThanTD1,
        LessTD1moreTD2,
        MoreTD1lessTD2
    }
}
