/*
 * Base class for power-versus-time result controls. It holds the parent measurement, its data
 * dictionary and an event connection manager, all shared with subclasses. Initialize resolves the
 * measurement and dictionary. Subclasses must call it before using them. UpdateResults is an empty
 * hook for subclasses to override.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

#endregion

namespace Agilent.SA.Measurements.PvT {
    [DesignerCategory("")]
    public class PvTResultControlBase : ResultControl {
        #region Fields

        private Container components = null;
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        protected IDataDictionary m_data = null;
        /// <summary>
        /// Null until Initialize runs, or after it when the measurement is not a PvTMeasurement.
        /// </summary>
        protected PvTMeasurement m_parentMeas;

        /// <summary>
        /// Supplied only by the parameterized constructor.
        /// </summary>
        protected EventConnectionManager m_EventConnectionMgr = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves m_EventConnectionMgr null and does not create components.
        /// </summary>
        public PvTResultControlBase() {
        }

        public PvTResultControlBase(EventConnectionManager eventConnectionMgr) {
            m_EventConnectionMgr = eventConnectionMgr;
            InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void Dispose( bool disposing ) {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// theMeas must be a PvTMeasurement that implements IDataContainer. Otherwise the cast
        /// gives null and the DataDictionary access cannot succeed.
        /// </summary>
        public virtual void Initialize(IMeasurement theMeas) {
            m_parentMeas = theMeas as PvTMeasurement;
            m_data = ( m_parentMeas as IDataContainer ).DataDictionary;
        }

        /// <summary>
        /// Does nothing here; derived controls copy their results in their overrides.
        /// </summary>
        public virtual void UpdateResults() {
        }
    }
}
