// Stand-in for the host's event categories of a panel's event subscriptions (AddEventInfo): each names the parameter event.
namespace Agilent.SA.Application {
    public enum EventInfoCategory {
        AfterValueChanged,
    }
}
