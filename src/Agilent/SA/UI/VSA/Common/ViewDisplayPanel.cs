/*
 * Builds the display soft panel's single menu key, which picks the measurement's display layout.
 * InitializePanel creates the key, binds it to the display-layout enum parameter and fills it with
 * layout choices whose labels and icons come through ResString and ResImage from the resource
 * manager that ResourceMgr returns.
 */
namespace Agilent.SA.UI.VSA.Common
{
using Drawing = System.Drawing;

using AppCommon = Agilent.SA.AppCommon;
using App = Agilent.SA.Application;
using VSA = Agilent.SA.Measurements.VSA;
using Data = Keysight.SA.Data;
using Res = System.Resources;

public class ViewDisplayPanel : App.ViewDisplayPanelInfo
{
   private App.IOneOfNMenuSoftKeyInfo _layout;

   /// <summary>Initializes a new instance of the <see cref="ViewDisplayPanel"/> class.</summary>
   public ViewDisplayPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
      : base(data, args)
   {
   }

   /// <summary>Initializes the panel's soft keys.</summary>
   override protected void InitializePanel()
   {
      base.InitializePanel();

         const int traceLimit = 4;
         // The measurement's trace count decides the menu size: with 6 traces, 6 > 4 adds the 2x3
         // and 3x2 grids (six choices); with 4 or fewer, only the four single, stacked and 2x2
         // layouts appear.
         int iTrcLimit = (int)_dataDictionary[VSA.NameStringTrace.NumTraces];

         Res.ResourceManager m = ResourceMgr;

         HelpContext = 25898;

         //-------------------_layout-----------------------
         _layout = App.SoftKeyInfoFactory.CreateInstance(_layout);
         // The name also serves as the prefix of the label's resource key, here
         // "_layout_LabelText1".
         _layout.Name = "_layout";
         _layout.ButtonStyle = AppCommon.OneOfNBranchStyle.Menu;
         _layout.LabelText1 = ResString(m, _layout.Name + "_LabelText1");
         // Pressing the key opens the generic one-of-N menu panel, which is handed this key as its
         // argument.
         _layout.BranchContext = new App.SoftPanelActivationInfo(typeof(App.OneOfNMenuPanelInfo), _layout);
         _layout.Param = _dataDictionary[VSA.NameStringMeas.DisplayLayout] as Data.IEnumParameter;
            // Each entry pairs a layout enum value with its resource label and icon; choosing one
            // sets the bound parameter to that value.
            _layout.Add(VSA.DisplayLayoutType.SingleView, ResString(m, "Single_LabelText1"), null, null, -1, ResImage(m, "Layout_Single"));
            _layout.Add(VSA.DisplayLayoutType.DoubleStackedView, ResString(m, "Stack2_LabelText1"), null, null, -1, ResImage(m, "Layout_Stack2"));
            _layout.Add(VSA.DisplayLayoutType.TripleStackedView, ResString(m, "Stack3_LabelText1"), null, null, -1, ResImage(m, "Layout_Stack3"));
            _layout.Add(VSA.DisplayLayoutType.Quad2x2View, ResString(m, "Grid2x2_LabelText1"), null, null, -1, ResImage(m, "Layout_Grid2x2"));
            if (iTrcLimit > traceLimit)
            {
              _layout.Add(VSA.DisplayLayoutType.Grid2x3View, ResString(m, "Grid2x3_LabelText1"), null, null, -1, ResImage(m, "Layout_Grid2x3"));
              _layout.Add(VSA.DisplayLayoutType.Grid3x2View, ResString(m, "Grid3x2_LabelText1"), null, null, -1, ResImage(m, "Layout_Grid3x2"));
            }
         _layout.HelpContext = 25855;
         Add(_layout);
      }

   /// <summary>Gets the resource manager for the ViewDisplayPanel.</summary>
   private Res.ResourceManager ResourceMgr
   {   
      // Resources are looked up by this panel's own type.
      get{return new Res.ResourceManager(typeof(ViewDisplayPanel));}
   }
   

   /// <summary>Loads a reference to an icon and converts it to a bitmap.</summary>
   /// <param name="res">The res.</param>
   /// <param name="key">The key.</param>
   protected Drawing.Image ResImage(Res.ResourceManager res, string key)
   {
      var obj = res.GetObject(key);
      var icon = obj as Drawing.Icon;
      // The icon resource is turned into a new Bitmap for the menu entry.
      var image = new Drawing.Bitmap(icon.ToBitmap ());
      return image;
   }
   
   /// <summary>Fetches a string resource for the key.</summary>
   protected string ResString(Res.ResourceManager res, string key)
   {
      // Returns GetString's result as is, with no fallback text for a missing key.
      var str = res.GetString(key);
      return str;
   }
   
   

}
}
