/*
 * Shows a result table that fills the control and keeps the table's colour theme in step with the
 * "Themes" enum parameter. The theme is applied at construction and again on each Activate.
 * Activate also subscribes to the parameter's AfterValueChanged, and InActivate unsubscribes, so
 * theme changes are followed only while the control is active.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [DesignerCategory("")]   //supress code generation for designer
    public class ResultTableResultControl : ResultControl
    {
        private SpotFrequencyResultTable spotFrequencyResultTable1;
        private IEnumParameter m_theme;
        private System.ComponentModel.Container components;

        public ResultTableResultControl(IDataDictionary data)
        {
            InitializeComponent();
            m_theme = data.SafeGet<IEnumParameter>("Themes");
            // Applies the theme immediately so the table has the right colours even before its
            // first activation.
            m_theme_ValueChanged(this, EventArgs.Empty);
        }

        protected override void Activate()
        {
            base.Activate();
            m_theme.AfterValueChanged += new EventHandler(m_theme_ValueChanged);
            m_theme_ValueChanged(this, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
            // Removing a newly created delegate still detaches the handler added in Activate,
            // because delegates compare equal by target and method.
            m_theme.AfterValueChanged -= new EventHandler(m_theme_ValueChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.spotFrequencyResultTable1 = new Agilent.SA.Graph.SpotFrequencyResultTable();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // spotFrequencyResultTable1
            // 
            this.spotFrequencyResultTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spotFrequencyResultTable1.Location = new System.Drawing.Point(0, 0);
            this.spotFrequencyResultTable1.Name = "spotFrequencyResultTable1";
            this.spotFrequencyResultTable1.TabIndex = 1;
            // 
            // ResultTableResultControl
            // 
            this.Controls.Add(this.spotFrequencyResultTable1);
            this.Name = "ResultTableResultControl";
            this.Controls.SetChildIndex(this.spotFrequencyResultTable1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        public SpotFrequencyResultTable ResultTable
        {
            get
            {
                return spotFrequencyResultTable1;
            }
        }
        /// <summary>
        /// Maps the theme value to the table's colour set, posting the change through
        /// SafeBeginInvoke. Both print themes share the print palette, and the dark background and
        /// any unlisted value fall back to the dark palette.
        /// </summary>
        private void m_theme_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
           {
               switch ((Themes)m_theme.Value)
               {
                   case Themes.LightBckgrnd:
                       spotFrequencyResultTable1.ChangeTheme(ColorThemes.Type.Light);
                       break;
                   case Themes.PrintMono:
                   case Themes.PrintColor:
                       spotFrequencyResultTable1.ChangeTheme(ColorThemes.Type.Print);
                       break;
                   case Themes.ReducedLight:
                       spotFrequencyResultTable1.ChangeTheme(ColorThemes.Type.ReducedLight);
                       break;
                   case Themes.DarkBckgrnd:
                   default:
                       spotFrequencyResultTable1.ChangeTheme(ColorThemes.Type.Dark);
                       break;
               }
           });
        }
    }
}
