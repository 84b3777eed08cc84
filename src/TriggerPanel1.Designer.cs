using System.Collections;
using System.ComponentModel;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using System.Drawing;

namespace Agilent.SA.Measurements
{
    partial class TriggerPanel1
    {
        #region InitializeComponent

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TriggerPanel1));
            this.m_more = new Agilent.SA.AppCommon.MoreButton();
            this.m_freeRun = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_video = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_line = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_external1 = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_external2 = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_rfBurst = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.SuspendLayout();
            // 
            // m_more
            // 
            this.m_more.AccessibleDescription = resources.GetString("m_more.AccessibleDescription");
            this.m_more.AccessibleName = resources.GetString("m_more.AccessibleName");
            this.m_more.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_more.Anchor")));
            this.m_more.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_more.BackgroundImage")));
            this.m_more.BoolEnabled = false;
            this.m_more.BoolValue = false;
            this.m_more.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Up;
            this.m_more.DataEnabled = false;
            this.m_more.DataText = "DataText";
            this.m_more.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_more.Dock")));
            this.m_more.Enabled = ((bool)(resources.GetObject("m_more.Enabled")));
            this.m_more.EnumEnabled = false;
            this.m_more.EnumValue = null;
            this.m_more.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_more.FlatStyle")));
            this.m_more.Font = ((System.Drawing.Font)(resources.GetObject("m_more.Font")));
            this.m_more.HelpContext = -1;
            this.m_more.Hint = "";
            this.m_more.Image = ((System.Drawing.Image)(resources.GetObject("m_more.Image")));
            this.m_more.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_more.ImageAlign")));
            this.m_more.ImageIndex = ((int)(resources.GetObject("m_more.ImageIndex")));
            this.m_more.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_more.ImeMode")));
            this.m_more.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_more.LabelText1 = resources.GetString("m_more.LabelText1");
            this.m_more.LabelText2 = resources.GetString("m_more.LabelText2");
            this.m_more.LabelText3 = resources.GetString("m_more.LabelText3");
            this.m_more.Location = ((System.Drawing.Point)(resources.GetObject("m_more.Location")));
            this.m_more.Name = "m_more";
            this.m_more.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button6;
            this.m_more.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_more.RightToLeft")));
            this.m_more.SelectedBooleanParameter = null;
            this.m_more.SelectedDataParameter = null;
            this.m_more.SelectedEnumParameter = null;
            this.m_more.SelectedKeyState = false;
            this.m_more.Size = ((System.Drawing.Size)(resources.GetObject("m_more.Size")));
            this.m_more.SupplementalText = resources.GetString("m_more.SupplementalText");
            this.m_more.SupplementalText2 = resources.GetString("m_more.SupplementalText2");
            this.m_more.TabIndex = ((int)(resources.GetObject("m_more.TabIndex")));
            this.m_more.Text = resources.GetString("m_more.Text");
            this.m_more.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_more.TextAlign")));
            this.m_more.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_more.UserEnabled = false;
            this.m_more.Visible = ((bool)(resources.GetObject("m_more.Visible")));
            // 
            // m_freeRun
            // 
            this.m_freeRun.AccessibleDescription = resources.GetString("m_freeRun.AccessibleDescription");
            this.m_freeRun.AccessibleName = resources.GetString("m_freeRun.AccessibleName");
            this.m_freeRun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_freeRun.Anchor")));
            this.m_freeRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_freeRun.BackgroundImage")));
            this.m_freeRun.BoolEnabled = false;
            this.m_freeRun.BoolValue = false;
            this.m_freeRun.DataEnabled = false;
            this.m_freeRun.DataText = "DataText";
            this.m_freeRun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_freeRun.Dock")));
            this.m_freeRun.Enabled = ((bool)(resources.GetObject("m_freeRun.Enabled")));
            this.m_freeRun.EnumEnabled = false;
            this.m_freeRun.EnumValue = null;
            this.m_freeRun.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_freeRun.FlatStyle")));
            this.m_freeRun.Font = ((System.Drawing.Font)(resources.GetObject("m_freeRun.Font")));
            this.m_freeRun.HelpContext = -1;
            this.m_freeRun.Hint = "";
            this.m_freeRun.Image = ((System.Drawing.Image)(resources.GetObject("m_freeRun.Image")));
            this.m_freeRun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_freeRun.ImageAlign")));
            this.m_freeRun.ImageIndex = ((int)(resources.GetObject("m_freeRun.ImageIndex")));
            this.m_freeRun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_freeRun.ImeMode")));
            this.m_freeRun.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_freeRun.LabelText1 = resources.GetString("m_freeRun.LabelText1");
            this.m_freeRun.LabelText2 = resources.GetString("m_freeRun.LabelText2");
            this.m_freeRun.LabelText3 = resources.GetString("m_freeRun.LabelText3");
            this.m_freeRun.Location = ((System.Drawing.Point)(resources.GetObject("m_freeRun.Location")));
            this.m_freeRun.Name = "m_freeRun";
            this.m_freeRun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_freeRun.RightToLeft")));
            this.m_freeRun.SelectedBooleanParameter = null;
            this.m_freeRun.SelectedDataParameter = null;
            this.m_freeRun.SelectedEnumParameter = null;
            this.m_freeRun.SelectedKeyState = false;
            this.m_freeRun.Size = ((System.Drawing.Size)(resources.GetObject("m_freeRun.Size")));
            this.m_freeRun.SupplementalText = resources.GetString("m_freeRun.SupplementalText");
            this.m_freeRun.SupplementalText2 = resources.GetString("m_freeRun.SupplementalText2");
            this.m_freeRun.TabIndex = ((int)(resources.GetObject("m_freeRun.TabIndex")));
            this.m_freeRun.Text = resources.GetString("m_freeRun.Text");
            this.m_freeRun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_freeRun.TextAlign")));
            this.m_freeRun.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_freeRun.UserEnabled = false;
            this.m_freeRun.Visible = ((bool)(resources.GetObject("m_freeRun.Visible")));
            // 
            // m_video
            // 
            this.m_video.AccessibleDescription = resources.GetString("m_video.AccessibleDescription");
            this.m_video.AccessibleName = resources.GetString("m_video.AccessibleName");
            this.m_video.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_video.Anchor")));
            this.m_video.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_video.BackgroundImage")));
            this.m_video.BoolEnabled = false;
            this.m_video.BoolValue = false;
            this.m_video.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Live;
            this.m_video.DataEnabled = false;
            this.m_video.DataText = "DataText";
            this.m_video.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_video.Dock")));
            this.m_video.Enabled = ((bool)(resources.GetObject("m_video.Enabled")));
            this.m_video.EnumEnabled = false;
            this.m_video.EnumValue = null;
            this.m_video.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_video.FlatStyle")));
            this.m_video.Font = ((System.Drawing.Font)(resources.GetObject("m_video.Font")));
            this.m_video.HelpContext = -1;
            this.m_video.Hint = "";
            this.m_video.Image = ((System.Drawing.Image)(resources.GetObject("m_video.Image")));
            this.m_video.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_video.ImageAlign")));
            this.m_video.ImageIndex = ((int)(resources.GetObject("m_video.ImageIndex")));
            this.m_video.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_video.ImeMode")));
            this.m_video.IndirectText = resources.GetString("m_video.IndirectText");
            this.m_video.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_video.LabelText1 = resources.GetString("m_video.LabelText1");
            this.m_video.LabelText2 = resources.GetString("m_video.LabelText2");
            this.m_video.LabelText3 = resources.GetString("m_video.LabelText3");
            this.m_video.Location = ((System.Drawing.Point)(resources.GetObject("m_video.Location")));
            this.m_video.Name = "m_video";
            this.m_video.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button1;
            this.m_video.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_video.RightToLeft")));
            this.m_video.SelectedBooleanParameter = null;
            this.m_video.SelectedDataParameter = null;
            this.m_video.SelectedEnumParameter = null;
            this.m_video.SelectedKeyState = false;
            this.m_video.Size = ((System.Drawing.Size)(resources.GetObject("m_video.Size")));
            this.m_video.SupplementalText = resources.GetString("m_video.SupplementalText");
            this.m_video.SupplementalText2 = resources.GetString("m_video.SupplementalText2");
            this.m_video.TabIndex = ((int)(resources.GetObject("m_video.TabIndex")));
            this.m_video.Text = resources.GetString("m_video.Text");
            this.m_video.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_video.TextAlign")));
            this.m_video.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_video.UserEnabled = false;
            this.m_video.Visible = ((bool)(resources.GetObject("m_video.Visible")));
            // 
            // m_line
            // 
            this.m_line.AccessibleDescription = resources.GetString("m_line.AccessibleDescription");
            this.m_line.AccessibleName = resources.GetString("m_line.AccessibleName");
            this.m_line.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_line.Anchor")));
            this.m_line.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_line.BackgroundImage")));
            this.m_line.BoolEnabled = false;
            this.m_line.BoolValue = false;
            this.m_line.DataEnabled = false;
            this.m_line.DataText = "DataText";
            this.m_line.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_line.Dock")));
            this.m_line.Enabled = ((bool)(resources.GetObject("m_line.Enabled")));
            this.m_line.EnumEnabled = false;
            this.m_line.EnumValue = null;
            this.m_line.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_line.FlatStyle")));
            this.m_line.Font = ((System.Drawing.Font)(resources.GetObject("m_line.Font")));
            this.m_line.HelpContext = -1;
            this.m_line.Hint = "";
            this.m_line.Image = ((System.Drawing.Image)(resources.GetObject("m_line.Image")));
            this.m_line.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_line.ImageAlign")));
            this.m_line.ImageIndex = ((int)(resources.GetObject("m_line.ImageIndex")));
            this.m_line.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_line.ImeMode")));
            this.m_line.IndirectText = resources.GetString("m_line.IndirectText");
            this.m_line.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_line.LabelText1 = resources.GetString("m_line.LabelText1");
            this.m_line.LabelText2 = resources.GetString("m_line.LabelText2");
            this.m_line.LabelText3 = resources.GetString("m_line.LabelText3");
            this.m_line.Location = ((System.Drawing.Point)(resources.GetObject("m_line.Location")));
            this.m_line.Name = "m_line";
            this.m_line.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button2;
            this.m_line.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_line.RightToLeft")));
            this.m_line.SelectedBooleanParameter = null;
            this.m_line.SelectedDataParameter = null;
            this.m_line.SelectedEnumParameter = null;
            this.m_line.SelectedKeyState = false;
            this.m_line.Size = ((System.Drawing.Size)(resources.GetObject("m_line.Size")));
            this.m_line.SupplementalText = resources.GetString("m_line.SupplementalText");
            this.m_line.SupplementalText2 = resources.GetString("m_line.SupplementalText2");
            this.m_line.TabIndex = ((int)(resources.GetObject("m_line.TabIndex")));
            this.m_line.Text = resources.GetString("m_line.Text");
            this.m_line.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_line.TextAlign")));
            this.m_line.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_line.UserEnabled = false;
            this.m_line.Visible = ((bool)(resources.GetObject("m_line.Visible")));
            // 
            // m_external1
            // 
            this.m_external1.AccessibleDescription = resources.GetString("m_external1.AccessibleDescription");
            this.m_external1.AccessibleName = resources.GetString("m_external1.AccessibleName");
            this.m_external1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_external1.Anchor")));
            this.m_external1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_external1.BackgroundImage")));
            this.m_external1.BoolEnabled = false;
            this.m_external1.BoolValue = false;
            this.m_external1.DataEnabled = false;
            this.m_external1.DataText = "DataText";
            this.m_external1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_external1.Dock")));
            this.m_external1.Enabled = ((bool)(resources.GetObject("m_external1.Enabled")));
            this.m_external1.EnumEnabled = false;
            this.m_external1.EnumValue = null;
            this.m_external1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_external1.FlatStyle")));
            this.m_external1.Font = ((System.Drawing.Font)(resources.GetObject("m_external1.Font")));
            this.m_external1.HelpContext = -1;
            this.m_external1.Hint = "";
            this.m_external1.Image = ((System.Drawing.Image)(resources.GetObject("m_external1.Image")));
            this.m_external1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external1.ImageAlign")));
            this.m_external1.ImageIndex = ((int)(resources.GetObject("m_external1.ImageIndex")));
            this.m_external1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_external1.ImeMode")));
            this.m_external1.IndirectText = resources.GetString("m_external1.IndirectText");
            this.m_external1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_external1.LabelText1 = resources.GetString("m_external1.LabelText1");
            this.m_external1.LabelText2 = resources.GetString("m_external1.LabelText2");
            this.m_external1.LabelText3 = resources.GetString("m_external1.LabelText3");
            this.m_external1.Location = ((System.Drawing.Point)(resources.GetObject("m_external1.Location")));
            this.m_external1.Name = "m_external1";
            this.m_external1.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button3;
            this.m_external1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_external1.RightToLeft")));
            this.m_external1.SelectedBooleanParameter = null;
            this.m_external1.SelectedDataParameter = null;
            this.m_external1.SelectedEnumParameter = null;
            this.m_external1.SelectedKeyState = false;
            this.m_external1.Size = ((System.Drawing.Size)(resources.GetObject("m_external1.Size")));
            this.m_external1.SupplementalText = resources.GetString("m_external1.SupplementalText");
            this.m_external1.SupplementalText2 = resources.GetString("m_external1.SupplementalText2");
            this.m_external1.TabIndex = ((int)(resources.GetObject("m_external1.TabIndex")));
            this.m_external1.Text = resources.GetString("m_external1.Text");
            this.m_external1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external1.TextAlign")));
            this.m_external1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_external1.UserEnabled = false;
            this.m_external1.Visible = ((bool)(resources.GetObject("m_external1.Visible")));
            // 
            // m_external2
            // 
            this.m_external2.AccessibleDescription = resources.GetString("m_external2.AccessibleDescription");
            this.m_external2.AccessibleName = resources.GetString("m_external2.AccessibleName");
            this.m_external2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_external2.Anchor")));
            this.m_external2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_external2.BackgroundImage")));
            this.m_external2.BoolEnabled = false;
            this.m_external2.BoolValue = false;
            this.m_external2.DataEnabled = false;
            this.m_external2.DataText = "DataText";
            this.m_external2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_external2.Dock")));
            this.m_external2.Enabled = ((bool)(resources.GetObject("m_external2.Enabled")));
            this.m_external2.EnumEnabled = false;
            this.m_external2.EnumValue = null;
            this.m_external2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_external2.FlatStyle")));
            this.m_external2.Font = ((System.Drawing.Font)(resources.GetObject("m_external2.Font")));
            this.m_external2.HelpContext = -1;
            this.m_external2.Hint = "";
            this.m_external2.Image = ((System.Drawing.Image)(resources.GetObject("m_external2.Image")));
            this.m_external2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external2.ImageAlign")));
            this.m_external2.ImageIndex = ((int)(resources.GetObject("m_external2.ImageIndex")));
            this.m_external2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_external2.ImeMode")));
            this.m_external2.IndirectText = resources.GetString("m_external2.IndirectText");
            this.m_external2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_external2.LabelText1 = resources.GetString("m_external2.LabelText1");
            this.m_external2.LabelText2 = resources.GetString("m_external2.LabelText2");
            this.m_external2.LabelText3 = resources.GetString("m_external2.LabelText3");
            this.m_external2.Location = ((System.Drawing.Point)(resources.GetObject("m_external2.Location")));
            this.m_external2.Name = "m_external2";
            this.m_external2.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button4;
            this.m_external2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_external2.RightToLeft")));
            this.m_external2.SelectedBooleanParameter = null;
            this.m_external2.SelectedDataParameter = null;
            this.m_external2.SelectedEnumParameter = null;
            this.m_external2.SelectedKeyState = false;
            this.m_external2.Size = ((System.Drawing.Size)(resources.GetObject("m_external2.Size")));
            this.m_external2.SupplementalText = resources.GetString("m_external2.SupplementalText");
            this.m_external2.SupplementalText2 = resources.GetString("m_external2.SupplementalText2");
            this.m_external2.TabIndex = ((int)(resources.GetObject("m_external2.TabIndex")));
            this.m_external2.Text = resources.GetString("m_external2.Text");
            this.m_external2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external2.TextAlign")));
            this.m_external2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_external2.UserEnabled = false;
            this.m_external2.Visible = ((bool)(resources.GetObject("m_external2.Visible")));
            // 
            // m_rfBurst
            // 
            this.m_rfBurst.AccessibleDescription = resources.GetString("m_rfBurst.AccessibleDescription");
            this.m_rfBurst.AccessibleName = resources.GetString("m_rfBurst.AccessibleName");
            this.m_rfBurst.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rfBurst.Anchor")));
            this.m_rfBurst.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rfBurst.BackgroundImage")));
            this.m_rfBurst.BoolEnabled = false;
            this.m_rfBurst.BoolValue = false;
            this.m_rfBurst.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Live;
            this.m_rfBurst.DataEnabled = false;
            this.m_rfBurst.DataText = "DataText";
            this.m_rfBurst.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rfBurst.Dock")));
            this.m_rfBurst.Enabled = ((bool)(resources.GetObject("m_rfBurst.Enabled")));
            this.m_rfBurst.EnumEnabled = false;
            this.m_rfBurst.EnumValue = null;
            this.m_rfBurst.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_rfBurst.FlatStyle")));
            this.m_rfBurst.Font = ((System.Drawing.Font)(resources.GetObject("m_rfBurst.Font")));
            this.m_rfBurst.HelpContext = -1;
            this.m_rfBurst.Hint = "";
            this.m_rfBurst.Image = ((System.Drawing.Image)(resources.GetObject("m_rfBurst.Image")));
            this.m_rfBurst.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rfBurst.ImageAlign")));
            this.m_rfBurst.ImageIndex = ((int)(resources.GetObject("m_rfBurst.ImageIndex")));
            this.m_rfBurst.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rfBurst.ImeMode")));
            this.m_rfBurst.IndirectText = resources.GetString("m_rfBurst.IndirectText");
            this.m_rfBurst.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyFlyoutOff;
            this.m_rfBurst.LabelText1 = resources.GetString("m_rfBurst.LabelText1");
            this.m_rfBurst.LabelText2 = resources.GetString("m_rfBurst.LabelText2");
            this.m_rfBurst.LabelText3 = resources.GetString("m_rfBurst.LabelText3");
            this.m_rfBurst.Location = ((System.Drawing.Point)(resources.GetObject("m_rfBurst.Location")));
            this.m_rfBurst.Name = "m_rfBurst";
            this.m_rfBurst.Position = Agilent.SA.AppCommon.SoftKeyPosition.Button5;
            this.m_rfBurst.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rfBurst.RightToLeft")));
            this.m_rfBurst.SelectedBooleanParameter = null;
            this.m_rfBurst.SelectedDataParameter = null;
            this.m_rfBurst.SelectedEnumParameter = null;
            this.m_rfBurst.SelectedKeyState = false;
            this.m_rfBurst.Size = ((System.Drawing.Size)(resources.GetObject("m_rfBurst.Size")));
            this.m_rfBurst.SupplementalText = resources.GetString("m_rfBurst.SupplementalText");
            this.m_rfBurst.SupplementalText2 = resources.GetString("m_rfBurst.SupplementalText2");
            this.m_rfBurst.TabIndex = ((int)(resources.GetObject("m_rfBurst.TabIndex")));
            this.m_rfBurst.Text = resources.GetString("m_rfBurst.Text");
            this.m_rfBurst.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rfBurst.TextAlign")));
            this.m_rfBurst.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_rfBurst.UserEnabled = false;
            this.m_rfBurst.Visible = ((bool)(resources.GetObject("m_rfBurst.Visible")));
            // 
            // TriggerPanel1
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_rfBurst);
            this.Controls.Add(this.m_external2);
            this.Controls.Add(this.m_external1);
            this.Controls.Add(this.m_line);
            this.Controls.Add(this.m_freeRun);
            this.Controls.Add(this.m_video);
            this.Controls.Add(this.m_more);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TriggerPanel1";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Title = resources.GetString("$this.Title");
            this.ResumeLayout(false);

        }
        #endregion
        #region Private Data Members

        private MoreButton m_more;
        private OneOfNSelectionButton m_freeRun;
        private OneOfNSelectionBranchButton m_video;
        private OneOfNSelectionBranchButton m_line;
        private OneOfNSelectionBranchButton m_external1;
        private OneOfNSelectionBranchButton m_external2;
        private OneOfNSelectionBranchButton m_rfBurst;
        private System.ComponentModel.IContainer components;
        #endregion  

        #region declarations

        // our measurement data dictionary
        Agilent.SA.InstInterfaces.IDataDictionary m_state;
        // our TriggerSource
        IEnumParameter m_triggerSource;
        OneOfNButtonCollection m_oneOfNList;
        // maps one of N buttons to enums
        Hashtable m_enumToKey;
        // our input port (used for external signals)
        protected IEnumParameter m_InputPort;
        private IEnumParameter m_gateSource;
        // set while the panel itself changes button Enabled/Visible
        protected bool m_internalVisibilityChangeInProcess;
        #endregion
    }
}
