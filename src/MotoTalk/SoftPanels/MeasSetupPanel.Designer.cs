namespace Agilent.SA.Measurements.MotoTalk.SoftPanels
{
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [System.Diagnostics.DebuggerNonUserCode]
  internal class MeasSetupPanel
  {
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal MeasSetupPanel()
    {
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Agilent.SA.Measurements.MotoTalk.SoftPanels.MeasSetupPanel", typeof(MeasSetupPanel).Assembly);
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

    internal static string _advanced_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_advanced_LabelText1", resourceCulture);
      }
    }

    internal static string _analysisSlot_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_analysisSlot_LabelText1", resourceCulture);
      }
    }

    internal static string _burstSearch_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_burstSearch_LabelText1", resourceCulture);
      }
    }

    internal static string _burstSearch_LeftLabel
    {
      get
      {
        return ResourceManager.GetString("_burstSearch_LeftLabel", resourceCulture);
      }
    }

    internal static string _burstSearch_RightLabel
    {
      get
      {
        return ResourceManager.GetString("_burstSearch_RightLabel", resourceCulture);
      }
    }

    internal static string _gaussianBT_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_gaussianBT_LabelText1", resourceCulture);
      }
    }

    internal static string _iqNorm_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_iqNorm_LabelText1", resourceCulture);
      }
    }

    internal static string _iqNorm_LeftLabel
    {
      get
      {
        return ResourceManager.GetString("_iqNorm_LeftLabel", resourceCulture);
      }
    }

    internal static string _iqNorm_RightLabel
    {
      get
      {
        return ResourceManager.GetString("_iqNorm_RightLabel", resourceCulture);
      }
    }

    internal static string _preset_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_preset_LabelText1", resourceCulture);
      }
    }

    internal static string _searchLen_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_searchLen_LabelText1", resourceCulture);
      }
    }

    internal static string _symbolRate_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_symbolRate_LabelText1", resourceCulture);
      }
    }

    internal static string AdvancedPanel_Title
    {
      get
      {
        return ResourceManager.GetString("AdvancedPanel_Title", resourceCulture);
      }
    }

    internal static string MeasSetupPanel_Title
    {
      get
      {
        return ResourceManager.GetString("MeasSetupPanel_Title", resourceCulture);
      }
    }
  }
}
