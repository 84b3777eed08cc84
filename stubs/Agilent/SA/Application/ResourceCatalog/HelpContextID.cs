// Stand-in for the host's help topics of the application's own soft key menus.
namespace Agilent.SA.Application.ResourceCatalog {
    public enum HelpContextID {
        Left_Softpanel_Menu,
    }
}
