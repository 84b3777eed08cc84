/*
 * Builds a sweep-control soft panel whose only working key is pause/resume, placed among blank
 * keys. A press flips the dictionary's "m_isPausing" boolean, and the key is then relabelled from
 * that stored value, so the label follows the parameter after each press. The one-argument
 * constructor forwards a one-element array holding null.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Orfs
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        // Fields
		protected IDataDictionary m_dataDictionary;

		/// <summary>
		/// Bound by name through DicUtil.SafeBind; both the click handler and UpdatePauseKey read
		/// it.
		/// </summary>
		private IBooleanParameter m_isPausing;
		protected IImmediateActionSoftKeyInfo m_pauseButton;

        // Methods
        public SweepControlPanelInfo(IDataDictionary dic) : this(dic, new object[1])
        {
        }

		/// <summary>
		/// InitializePanel runs before Name, Title and help are set. Because it is virtual, a
		/// derived override also runs here, before the derived constructor body.
		/// </summary>
		public SweepControlPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
			this.m_dataDictionary = dic;
			this.m_isPausing = (IBooleanParameter)DicUtil.SafeBind(this.m_dataDictionary, "m_isPausing", typeof(IBooleanParameter));

			this.InitializePanel();
			base.Name = "SweepControlPanel";
			base.Title = ResourceCatalog.SoftpanelResources.SweepControl;
			base.ActiveContext = new System.EventHandler(this.OnActivate);
			base.HelpContext = 0xcc9;
		}
		
		protected virtual void InitializePanel()
        {
			this.m_pauseButton = SoftKeyInfoFactory.CreateInstance(this.m_pauseButton);
			this.m_pauseButton.ButtonStyle = ImmediateActionStyle.Normal;
			this.m_pauseButton.Enabled = true;
			this.m_pauseButton.HelpContext = 0xcda;
			this.m_pauseButton.KeyState = SoftKeyStates.Normal;
			this.m_pauseButton.LabelText1 = ResourceCatalog.SoftpanelResources.Pause;
			this.m_pauseButton.Name = "m_pauseButton";
			this.m_pauseButton.UserEnabled = false;
			this.m_pauseButton.Visible = true;

			// Two blank keys before and three after make the pause key the third of six slots.
			base.AddBlankKey();
			base.AddBlankKey();
			base.Add(this.m_pauseButton);
			base.AddBlankKey();
			base.AddBlankKey();
			base.AddBlankKey();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

			this.m_pauseButton.Click += new System.EventHandler(this.OnPauseButtonClick);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			this.m_pauseButton.Click -= new System.EventHandler(this.OnPauseButtonClick);
		}

		#region EventHandlers       

		/// <summary>
		/// The current label decides the direction: "Resume" means the sweep is paused, so the
		/// press clears the flag, and any other label sets it. UpdatePauseKey then rewrites the
		/// label from the stored value.
		/// </summary>
		private void OnPauseButtonClick(object sender, System.EventArgs e)
		{
			if (m_pauseButton.LabelText1 == "Resume")
				m_isPausing.Value = false;
			else
				m_isPausing.Value = true;
			UpdatePauseKey();
		}

		/// <summary>
		/// True shows the Resume label and false shows Pause, so the next press reverses the
		/// current state.
		/// </summary>
		private void UpdatePauseKey()
		{
			if (this.m_isPausing.Value)
			{
				this.m_pauseButton.LabelText1 = ResourceCatalog.SoftpanelResources.Resume;
			}
			else
			{
				this.m_pauseButton.LabelText1 = ResourceCatalog.SoftpanelResources.Pause;
			}			
		}

		/// <summary>
		/// Empty, so activation neither refreshes the label from the parameter nor changes any key.
		/// </summary>
		private void OnActivate(object sender, System.EventArgs e)
		{
		}
		
		#endregion
    }
}
