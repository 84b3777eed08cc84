/*
 * Implements a marker-trace selection panel with three one-of-N buttons for the flatness,
 * upper-limit and lower-limit traces. The buttons are created and placed by the designer part of
 * this class. The constructor then groups them into one collection, gives each the MarkerTrace
 * value it stands for, and sends every click to a shared SoftPanelUtilities.UpdateSelection
 * handler.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// Panel which contains buttons for selecting the marker trace: Flatness, Upper Limit and Lower Limit
    /// </summary>
    [DesignerCategory("")]
    public partial class SpectralFlatnessSelectTracePanel : Agilent.SA.AppCommon.SoftPanel
    {
        private Agilent.SA.AppCommon.OneOfNButtonCollection m_selections;
        private IDataDictionary _dataDictionary;

        public SpectralFlatnessSelectTracePanel(IDataDictionary data)
            : base(data)
        {
            _dataDictionary = data;

            // Must run before the lines below, because it creates the three button fields they
            // read.
            InitializeComponent();

            m_selections = new OneOfNButtonCollection();
            m_selections.Add(flatnessButton);
            m_selections.Add(upperLimitButton);
            m_selections.Add(lowerLimitButton);
           
            // ButtonData ties each button to its trace value, so the shared click handler can tell
            // which selection was made.
            flatnessButton.ButtonData = MarkerTrace.Flatness;
            upperLimitButton.ButtonData = MarkerTrace.UpperLimit;
            lowerLimitButton.ButtonData = MarkerTrace.LoweLimit;
            
            // Registers the collection with the base SoftPanel as the panel's one-of-N group.
            OneOfNButtonList = m_selections;
            flatnessButton.Click += Agilent.SA.Measurements.SoftPanelUtilities.UpdateSelection;
            upperLimitButton.Click += Agilent.SA.Measurements.SoftPanelUtilities.UpdateSelection;
            lowerLimitButton.Click += Agilent.SA.Measurements.SoftPanelUtilities.UpdateSelection;
        }

    }
}
