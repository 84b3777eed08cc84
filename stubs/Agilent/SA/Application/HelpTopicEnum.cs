// Stand-in for the host's help topics of the measurement pages, given to a soft key as its help number.
namespace Agilent.SA.Application {
    public enum HelpTopicEnum {
        MEASURE_PAGE_SEM_MEAS_ALL_CARRIER,
        MEASURE_PAGE_CARRIER_RESULTS,
        MEASURE_PAGE_CARRIER_LIST,
    }
}
