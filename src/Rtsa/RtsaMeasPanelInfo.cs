/*
 * Builds the RTSA Measurements softkey panel: a Layout key that picks one of six display layouts
 * with icons, and one selection key per RtsaVirtualMeas value. The constructor takes the RTSA
 * sub-dictionary, then InitializePanel reads parameters and enum data, then AddKeys creates the
 * keys. That order matters because AddKeys reads every field InitializePanel fills. The selection
 * keys are then gathered into a one-of-N list bound to the virtual-measurement parameter and
 * registered with the panel's list collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Image = System.Drawing.Image;
using ImmediateActionStyle = Agilent.SA.AppCommon.ImmediateActionStyle;
using OneOfNBranchStyle = Agilent.SA.AppCommon.OneOfNBranchStyle;

using Keysight.Ccl.Api;
namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This is the Measurement panel info widget for RTSA.
    /// </summary>
    public class RtsaMeasPanelInfo : MeasurePanelInfo
    {
        /// <summary>
        /// The RTSA sub-dictionary, or null when data holds no dictionary under the RTSA key.
        /// </summary>
        private IDataDictionary m_data;
        private IEnumParameter m_virtualMeasurements;
        private IEnumParameter m_displayLayout;
        private IOneOfNMenuSoftKeyInfo m_layout = null;
        private IOneOfNSelectionInfo[] m_measSelection;
        /// <summary>
        /// Filled from Enum.GetValues alongside names from Enum.GetNames; both are ordered by
        /// underlying value, so index i refers to the same member in each.
        /// </summary>
        private RtsaVirtualMeas[] m_virtualMeas;
        /// <summary>
        /// Help-context id per virtual measurement; AddKeys looks up every enum value here with
        /// First, which throws if a value has no entry.
        /// </summary>
        private List<Tuple<RtsaVirtualMeas, int>> m_virMeasHelpIds;
        private OneOfNInfoList m_selections;
        private string[] m_measNames;
        /// <summary>
        /// Constructor for RtsaMeasPanelInfo
        /// </summary>
        public RtsaMeasPanelInfo(IDataDictionary data, IApplication app) : base(data, app)
        {
            m_data = data["RTSA"] as IDataDictionary;
            InitializePanel();
            AddKeys();
            m_selections = new OneOfNInfoList(m_measSelection);
            m_selections.BindParameter = m_virtualMeasurements;
            OneOfNInfoListCollection.Add(m_selections);
        }

        #region Functions
        /// <summary>
        /// This function is used to add all keys needed for this panel.
        /// </summary>
        protected override void AddKeys()
        {
            // A call made before the constructor has assigned m_data returns here without adding
            // keys.
            if (m_data == null)
                return;

            Title = "Measurements";
            Name = "_measruements";
            HelpContext = 4008;
            var res = ResourceMgr;
            m_layout = SoftKeyInfoFactory.CreateInstance(m_layout);
            m_layout.Name = "m_layout";
            m_layout.ButtonStyle = OneOfNBranchStyle.Default;
            m_layout.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Layout);
            // Readback shows the enum name of the current layout value.
            m_layout.SetMultilineReadback(((RtsaDisplayLayoutType)m_displayLayout.Value).ToString());
            // Pressing Layout opens a OneOfNMenuPanelInfo built around this key, and Param ties
            // the choice to the display-layout parameter.
            m_layout.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { m_layout });
            m_layout.Param = m_displayLayout;
            m_layout.Add(RtsaDisplayLayoutType.kLayoutSingle, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutSingle, null), null, null, -1, ResImage(res, "Layout_Single")); 
            m_layout.Add(RtsaDisplayLayoutType.kLayoutDualHorz, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutDualHorz, null), null, null, -1, ResImage(res, "Layout_Dual_Horizontal"));
            m_layout.Add(RtsaDisplayLayoutType.kLayoutDualVert, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutDualVert, null), null, null, -1, ResImage(res, "Layout_Dual_Vertical"));
            m_layout.Add(RtsaDisplayLayoutType.kLayoutThreeHorz, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutThreeHorz, null), null, null, -1, ResImage(res, "Layout_Three_Horizontal"));
            m_layout.Add(RtsaDisplayLayoutType.kLayoutThreeVert, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutThreeVert, null), null, null, -1, ResImage(res, "Layout_Three_Vertical"));
            m_layout.Add(RtsaDisplayLayoutType.kLayoutQuad, EnumUtils.GetGuiName(RtsaDisplayLayoutType.kLayoutQuad, null), null, null, -1, ResImage(res, "Layout_Quad"));

            //Create the One of n for the selections.
            //Assiciate a button for each of the available virtual measuremnts
            for (int i = 0; i < m_virtualMeas.Length; ++i)
            {
                IOneOfNSelectionSoftKeyInfo selectButton = null;
                selectButton = SoftKeyInfoFactory.CreateInstance(selectButton);
                // Casts the index to the enum, which matches m_virtualMeas[i] only when the enum
                // values run 0 to n-1. For i = 1 the key carries (RtsaVirtualMeas)1 and is named
                // m_measNames[1].
                selectButton.ButtonData = (RtsaVirtualMeas)i;
                selectButton.ButtonStyle = ImmediateActionStyle.Default;
                selectButton.SetMultilineLabels(EnumUtils.GetGuiName((RtsaVirtualMeas)i, null));
                selectButton.Name = m_measNames[i];
                selectButton.HelpContext = m_virMeasHelpIds.First(item => item.Item1.Equals(m_virtualMeas[i])).Item2;
                // Stored by index so the constructor can build m_selections from the filled array.
                m_measSelection[i] = selectButton;
                Add(selectButton);
            }
        }

        /// <summary>
        /// This function is used to initialize the parameters and selection data of this panel.
        /// </summary>
        private void InitializePanel()
        {
            m_virtualMeasurements = m_data.SafeGet<IEnumParameter>(Parameters.RtsaVirtualMeas);
            m_displayLayout = m_data.SafeGet<IEnumParameter>(Parameters.RtsaDisplayLayout);
            m_measNames = System.Enum.GetNames(typeof(RtsaVirtualMeas));
            m_virtualMeas = (RtsaVirtualMeas[])System.Enum.GetValues(typeof(RtsaVirtualMeas));
            m_virMeasHelpIds = new List<Tuple<RtsaVirtualMeas, int>>();
            m_virMeasHelpIds.Add(new Tuple<RtsaVirtualMeas, int>(RtsaVirtualMeas.VirMeasSpectrum, 52002));
            m_virMeasHelpIds.Add(new Tuple<RtsaVirtualMeas, int>(RtsaVirtualMeas.VirMeasWaveform, 52084));
      
            // Sized to the enum count; AddKeys fills each slot.
            m_measSelection = new IOneOfNSelectionInfo[m_virtualMeas.Length];
        }
       

        private ResourceManager ResourceMgr
        {
            get
            {
                // Creates a new ResourceManager over this type's embedded resources on each
                // access; AddKeys reads it once into res for all six icons.
                return new ResourceManager(typeof(RtsaMeasPanelInfo));
            }
        }

        /// <summary>
        /// Returns an image that corresponds to the parameters given
        /// </summary>
        protected System.Drawing.Image ResImage(ResourceManager res, string key)
        {
            // The key must name an Icon resource, because the as-cast yields null otherwise and
            // ToBitmap then throws. The icon's bitmap is copied into a new Bitmap, which is
            // returned.
            object o = res.GetObject(key);
            System.Drawing.Icon icon = o as System.Drawing.Icon;
            System.Drawing.Image img = new System.Drawing.Bitmap(icon.ToBitmap());
            return img;
        }
        #endregion
    }
}
