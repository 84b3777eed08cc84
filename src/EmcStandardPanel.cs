/*
 * Builds the "EMC Std" soft panel. The designer code places three buttons (None, CISPR, MIL), and
 * the data constructor groups them into a one-of-N collection tied to the EmcStandard enum
 * parameter from the instrument data dictionary. Read-only accessors expose each button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Threads;
using Agilent.SA.Utils;
using Agilent.SA.GpsaEngine;
using Keysight.SA.Scpi;

namespace Agilent.SA.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public partial class EmcStandardPanel : SoftPanel
    {
        #region Private Fields

        /// <summary>
        /// Groups the three buttons so that each one stands for a single EmcStandard value; it is
        /// set only by BindParameters.
        /// </summary>
        private OneOfNButtonCollection m_collection;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public EmcStandardPanel()
        {
            // This path only lays out the buttons, so m_collection stays null and no parameter is
            // bound.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EmcStandardPanel(IDataDictionary data)
        {
            InitializeComponent();
            BindParameters(data);
        }

        /// <summary>
        /// Binds parameters to control
        /// </summary>
        /// <param name="data">Instrument data dictionary</param>
        private void BindParameters(IDataDictionary data)
        {
            Title = "EMC Std";
            m_collection = new OneOfNButtonCollection();
            m_collection.Add(m_noneButton);
            m_collection.Add(m_cisprButton);
            m_collection.Add(m_milButton);
            // SetOrder pairs values with buttons by position in the order they were added: None
            // with m_noneButton, Cispr with m_cisprButton, and Mil with m_milButton. Both lists
            // must be reordered together.
            m_collection.SetOrder(
                (ValueType)EmcStandard.None,
                (ValueType)EmcStandard.Cispr,
                (ValueType)EmcStandard.Mil
                );
            m_collection.SelectedEnumParameter = data.SafeGet<IEnumParameter>(Names.EmcStandard);
            // The collection is handed to the panel only after its buttons, order and parameter
            // are all set.
            OneOfNButtonList = m_collection;
        }
        #region Accessors

        /// <summary>
        /// Reference to None button
        /// </summary>
        public OneOfNSelectionButton None
        {
            get { return m_noneButton; }
        }

        /// <summary>
        /// Reference to CISPR button
        /// </summary>
        public OneOfNSelectionButton Cispr
        {
            get { return m_cisprButton; }
        }

        /// <summary>
        /// Reference to MIL button
        /// </summary>
        public OneOfNSelectionButton Mil
        {
            get { return m_milButton; }
        }

        #endregion 
    }
}
