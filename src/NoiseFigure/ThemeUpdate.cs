/*
 * Maps the SA application theme onto one of the graph display's colour themes, and applies it to
 * the given display only when it differs from the theme already set.
 */
using AG = Agilent.SA.Graph;
using AT = Agilent.SA.Types;


namespace Agilent.SA.Measurements.NoiseFigure
{

    [System.ComponentModel.DesignerCategory("")]
    public class ThemeUpdate
    {
        // Call this to make the measurement update itself 
        // to follow the SA application theme when it changes.
        static public void Execute(AG.DisplayBase display, AT.Themes theTheme)
        {
            // Starting from the current value means any application theme not matched below leaves
            // the display unchanged.
            var theme = display.Themes.CurrentValue;  
            switch(theTheme)
            {
                case AT.Themes.Light:
                // Custom0 shares the Light colours, just as Custom1 shares Dark.
                case AT.Themes.Custom0:
                    theme =  AG.ColorThemes.Type.Light;
                    break;
                case AT.Themes.Dark:
                case AT.Themes.Custom1:
                    theme = AG.ColorThemes.Type.Dark;
                    break;
                case AT.Themes.DarkWithLightPlottingArea:
                    theme = AG.ColorThemes.Type.DarkWithLightPlotArea;
                    break;
                case AT.Themes.DarkWithLightPlottingAreaAndTraces:
                    theme = AG.ColorThemes.Type.DarkWithLightPlotAreaAndTraces;
                    break;
            }
            
            // The property is written only on a real change, so repeated calls with the same theme
            // leave it untouched.
            if (theme != display.Themes.CurrentValue)
            {
                display.Themes.CurrentValue = theme;
            }
        }
    }
}
