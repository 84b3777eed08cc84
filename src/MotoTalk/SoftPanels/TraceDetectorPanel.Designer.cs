namespace Agilent.SA.Measurements.MotoTalk.SoftPanels
{
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [System.Diagnostics.DebuggerNonUserCode]
  internal class TraceDetectorPanel
  {
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal TraceDetectorPanel()
    {
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Agilent.SA.Measurements.MotoTalk.SoftPanels.TraceDetectorPanel", typeof(TraceDetectorPanel).Assembly);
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

    internal static string _preDemod_LabelText1
    {
      get
      {
        return ResourceManager.GetString("_preDemod_LabelText1", resourceCulture);
      }
    }

    internal static string Error_Summary1
    {
      get
      {
        return ResourceManager.GetString("Error_Summary1", resourceCulture);
      }
    }

    internal static string Error_Vector_Time1
    {
      get
      {
        return ResourceManager.GetString("Error_Vector_Time1", resourceCulture);
      }
    }

    internal static string Inst_Spectrum1
    {
      get
      {
        return ResourceManager.GetString("Inst_Spectrum1", resourceCulture);
      }
    }

    internal static string Main_Time1
    {
      get
      {
        return ResourceManager.GetString("Main_Time1", resourceCulture);
      }
    }

    internal static string Raw_Main_Time1
    {
      get
      {
        return ResourceManager.GetString("Raw_Main_Time1", resourceCulture);
      }
    }

    internal static string Search_Time1
    {
      get
      {
        return ResourceManager.GetString("Search_Time1", resourceCulture);
      }
    }

    internal static string Slot_Error_Summary1
    {
      get
      {
        return ResourceManager.GetString("Slot_Error_Summary1", resourceCulture);
      }
    }

    internal static string Slot_Error_Vector_Time1
    {
      get
      {
        return ResourceManager.GetString("Slot_Error_Vector_Time1", resourceCulture);
      }
    }

    internal static string Spectrum1
    {
      get
      {
        return ResourceManager.GetString("Spectrum1", resourceCulture);
      }
    }

    internal static string TraceDetectorPanel_Title
    {
      get
      {
        return ResourceManager.GetString("TraceDetectorPanel_Title", resourceCulture);
      }
    }
  }
}
