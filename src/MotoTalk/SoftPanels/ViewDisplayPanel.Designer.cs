namespace Agilent.SA.Measurements.MotoTalk.SoftPanels
{
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [System.Diagnostics.DebuggerNonUserCode]
  internal class ViewDisplayPanel
  {
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal ViewDisplayPanel()
    {
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Agilent.SA.Measurements.MotoTalk.SoftPanels.ViewDisplayPanel", typeof(ViewDisplayPanel).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    internal static string _slotView_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_slotView_LabelText1", resourceCulture);
      }
    }

    internal static string _slotView_LabelText2
    {
      get
      {
        return ResourceManager.GetString("_slotView_LabelText2", resourceCulture);
      }
    }

    internal static string _stdView_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_stdView_LabelText1", resourceCulture);
      }
    }

    internal static string _stdView_LabelText2
    {
      get
      {
        return ResourceManager.GetString("_stdView_LabelText2", resourceCulture);
      }
    }
  }
}
