/*
 * Lets the user pick the controller's power-on start type (cold, warm or hibernate) and, in
 * shutdown mode, whether to reboot; the choice is written to the robot's power management, and the
 * controller can then be shut down. Show picks the mode from its first parameter and calls DoShow,
 * which snapshots the current settings into the init and cur fields. Checkbox handlers edit only
 * the cur fields, and UpdateGui redraws from them. SaveConfigSettings, reached from Accept or the
 * shutdown softkey, writes and logs only when cur differs from init. OnConnection must run first
 * because it fills the robot reference and the static helpers.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.KRCModel.Commands;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Robot.PowerManagement;
using BelneVel.PlugIn;

namespace BelneVel.Reboot
{

    /// <summary>
    /// Summary description for PowerOnStartType.
    /// </summary>
    [PlugInPlacement(DispPlacement.View, DisplayMode = DispMode.Show, CommandBarMode = CmdBarMode.MenuItem)]
    [PlugInQuality(PlugInRole.SystemIti, LoadingType = PlugInLoadingType.AfterStartup, CanUnLoad = false)]

    public class PowerOnStartType : PlugInBase, IPlugIn
    {

        #region constants....
        const Int16 hmiBofExit = 161; // exit ext moduls...
        #endregion

        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv chkColdStart;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv chkWarmStart;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv chkHibernate;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv chkShutDown;

        #region local member variables....

        /// <summary>
        /// Power-management source obtained in OnConnection; DoShow, SaveConfigSettings and
        /// OnAnswerShutdown all read it, so none of them may run before connection.
        /// </summary>
        internal IRobot robot;

        /// <summary>
        /// True only when Show received option 20; it allows the reboot group to be enabled, lets
        /// the softkey open the shutdown dialog and suppresses the "not changed" message.
        /// </summary>
        private bool shutdownMode;
        /// <summary>
        /// True when the user mode is 20 or higher, recomputed by UpdateExpertFlag; non-experts
        /// cannot edit the reboot box and have reboot forced on.
        /// </summary>
        private bool expert;

        /// <summary>
        /// Dialog returned by the last ShutDown call, whose Answered event is routed to
        /// OnAnswerShutdown.
        /// </summary>
        private DialogData dialogShutDown;

        /// <summary>
        /// Values read from power management in DoShow; SaveConfigSettings compares the cur values
        /// against them to decide whether anything changed.
        /// </summary>
        private PowerStartTypes initStartTypeDefinition;
        /// <summary>
        /// Working copy edited by the checkbox handlers and OnUserModeChanged, and drawn by
        /// UpdateGui.
        /// </summary>
        private PowerStartTypes curStartTypeDefinition;
        private bool initReboot;
        private bool curReboot;
        /// <summary>
        /// Holds a language key, not display text; it is translated each time lblInfo is refreshed.
        /// </summary>
        private string infoText;
        /// <summary>
        /// Language key for the view title, chosen in Show and translated in OnNewLanguage.
        /// </summary>
        private string header;

        #endregion

        /// <summary>
        /// Member names serve as language keys through ToString, so renaming a member changes the
        /// lookup key.
        /// </summary>
        private enum LanguageDatabase
        {
            GrpShutDownTypes,
            ColdStart,
            WarmStart,
            Hibernate,
            ShutDown,
            PowerOnStartType,
            InfoColdStart,
            InfoWarmStart,
            InfoHibernate,
            PowerOnStartTypeShutDown,
        }

        /// <summary>
        /// Softkey command number for the shutdown key, registered in the constructor.
        /// </summary>
        enum MP
        {
            skShutDown = 21
        }

        public PowerOnStartType(DispMode dispMode, CmdBarMode commandBarMode) :
            base(dispMode, commandBarMode)
        {

            InitializeComponent();   //  ... das macht der Konstruktor
            this.panel1.BringToFront();

            // Routes the softkey command to OnSKShutDown.
            SetCommandMap(new CommandItem((short)MP.skShutDown, new CommandItem.CommandDelegate(this.OnSKShutDown)));

        }

        protected override void OnConnection()
        {
            base.OnConnection();

            // These static fields must be set before any language lookup or message call; until
            // then GlobalData returns raw keys and MessageHelper has no model to use.
            MessageHelper.krcModel = this.krcModel;
            MessageHelper.plugIn = this;
            GlobalData.krcModel = this.krcModel;
            GlobalData.plugIn = this;

            // Resolved through the model's service-provider interface; the cast assumes the model
            // implements IServiceProvider.
            this.robot = (IRobot)((IServiceProvider)this.krcModel).GetService(typeof(IRobot));

            krcModel.UserModeChanged += new EventHandler(OnUserModeChanged);
        }

        /// <summary>
        /// Detaches the start-type checkbox handlers and the user-mode handler before the base
        /// class disconnects.
        /// </summary>
        protected override void OnDisconnection()
        {

            this.chkColdStart.CheckStateChanged -= new EventHandler(this.chkColdStart_CheckStateChanged);
            this.chkColdStart.GotFocus -= new EventHandler(this.ColdStartGotFocus);
            this.chkWarmStart.CheckStateChanged -= new EventHandler(this.chkWarmStart_CheckStateChanged);
            this.chkWarmStart.GotFocus -= new EventHandler(this.WarmStartGotFocus);
            this.chkHibernate.CheckStateChanged -= new EventHandler(this.chkHibernate_CheckStateChanged);
            this.chkHibernate.GotFocus -= new EventHandler(this.HibernateGotFocus);

            krcModel.UserModeChanged -= new EventHandler(this.OnUserModeChanged);

            base.OnDisconnection();

        }

        /// <summary>
        /// Parses the first parameter as an integer mode: 20 selects shutdown mode, and anything
        /// else, including no parameter (default 10), selects the normal view. A non-numeric
        /// parameter makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public override void Show(object[] parameter)
        {
            int option = 10;

            if ((parameter != null) && (parameter.Length > 0))
            {
                option = Convert.ToInt32(parameter[0].ToString(), CultureInfo.CurrentCulture);
            }

            base.Show(parameter);

            // header must be set before DoShow, because DoShow calls OnNewLanguage, which
            // translates it into the title.
            if (option == 20)
            {
                shutdownMode = true;
                SetSoftKeyBar("skShutDown");
                header = LanguageDatabase.PowerOnStartTypeShutDown.ToString();
            }
            else
            {
                shutdownMode = false;
                SetSoftKeyBar("skMain");
                header = LanguageDatabase.PowerOnStartType.ToString();
            }

            DoShow();

        }

        /// <summary>
        /// The expert flag and the snapshot must exist before UpdateGui reads them; copying init
        /// into cur means an immediate Accept sees no change.
        /// </summary>
        public void DoShow()
        {

            UpdateExpertFlag();
            this.initStartTypeDefinition = this.robot.PowerManagement.StartType;
            this.initReboot = this.robot.PowerManagement.Reboot;
            this.curStartTypeDefinition = this.initStartTypeDefinition;
            this.curReboot = this.initReboot;

            // update form using language settings ...
            this.OnNewLanguage();
            // Runs after OnNewLanguage so that lblInfo ends up with the info text for the current
            // start type rather than the previous one.
            UpdateGui();

        }

        /// <summary>
        /// Settings are saved before the base class handles Accept.
        /// </summary>
        protected override void OnAccept()
        {
            SaveConfigSettings();
            base.OnAccept();
        }

        protected override void OnCancel()
        {

            base.OnCancel();
        }

        /// <summary>
        /// Handler for softkey 21: it saves in both modes, but only shutdown mode goes on to ask
        /// for the shutdown.
        /// </summary>
        private void OnSKShutDown(object[] args)
        {

            SaveConfigSettings();

            if (shutdownMode == true)
            {
                ShutDown();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows.Forms Designer support.
        /// Do not change the contents of this method with the Code Editor.
        /// </summary>
        /// 
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grpShutDownTypes;
        private System.Windows.Forms.GroupBox grpShutDown;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.Label lblInfo;

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpShutDown = new System.Windows.Forms.GroupBox();
            this.chkShutDown = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.grpShutDownTypes = new System.Windows.Forms.GroupBox();
            this.chkHibernate = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.chkWarmStart = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.chkColdStart = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.panel1.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.grpShutDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShutDown)).BeginInit();
            this.grpShutDownTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHibernate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarmStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdStart)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpInfo);
            this.panel1.Controls.Add(this.grpShutDown);
            this.panel1.Controls.Add(this.grpShutDownTypes);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(216, 304);
            this.panel1.TabIndex = 1;
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.lblInfo);
            this.grpInfo.Location = new System.Drawing.Point(8, 192);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(192, 88);
            this.grpInfo.TabIndex = 2;
            this.grpInfo.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(8, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(176, 64);
            this.lblInfo.TabIndex = 0;
            // 
            // grpShutDown
            // 
            this.grpShutDown.Controls.Add(this.chkShutDown);
            this.grpShutDown.Enabled = false;
            this.grpShutDown.Location = new System.Drawing.Point(8, 136);
            this.grpShutDown.Name = "grpShutDown";
            this.grpShutDown.Size = new System.Drawing.Size(192, 48);
            this.grpShutDown.TabIndex = 1;
            this.grpShutDown.TabStop = false;
            // 
            // chkShutDown
            // 
            this.chkShutDown.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkShutDown.Checked = true;
            this.chkShutDown.CheckedInt = 1;
            this.chkShutDown.CheckedString = "Checked";
            this.chkShutDown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShutDown.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.chkShutDown.GradientStart = System.Drawing.SystemColors.Control;
            this.chkShutDown.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkShutDown.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.chkShutDown.IndeterminateInt = -1;
            this.chkShutDown.IndeterminateString = "Indeterminate";
            this.chkShutDown.Location = new System.Drawing.Point(16, 16);
            this.chkShutDown.Name = "chkShutDown";
            this.chkShutDown.ShadowColor = System.Drawing.Color.Black;
            this.chkShutDown.ShadowOffset = new System.Drawing.Point(2, 2);
            this.chkShutDown.Size = new System.Drawing.Size(168, 24);
            this.chkShutDown.StretchImage = false;
            this.chkShutDown.TabIndex = 0;
            this.chkShutDown.ThemesEnabled = false;
            this.chkShutDown.UncheckedInt = 0;
            this.chkShutDown.UncheckedString = "Unchecked";
            this.chkShutDown.CheckStateChanged += new System.EventHandler(this.chkShutDown_CheckStateChanged);
            // 
            // grpShutDownTypes
            // 
            this.grpShutDownTypes.Controls.Add(this.chkHibernate);
            this.grpShutDownTypes.Controls.Add(this.chkWarmStart);
            this.grpShutDownTypes.Controls.Add(this.chkColdStart);
            this.grpShutDownTypes.Location = new System.Drawing.Point(8, 24);
            this.grpShutDownTypes.Name = "grpShutDownTypes";
            this.grpShutDownTypes.Size = new System.Drawing.Size(192, 104);
            this.grpShutDownTypes.TabIndex = 0;
            this.grpShutDownTypes.TabStop = false;
            // 
            // chkHibernate
            // 
            this.chkHibernate.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkHibernate.Checked = false;
            this.chkHibernate.CheckedInt = 1;
            this.chkHibernate.CheckedString = "Checked";
            this.chkHibernate.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkHibernate.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.chkHibernate.GradientStart = System.Drawing.SystemColors.Control;
            this.chkHibernate.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkHibernate.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.chkHibernate.IndeterminateInt = -1;
            this.chkHibernate.IndeterminateString = "Indeterminate";
            this.chkHibernate.Location = new System.Drawing.Point(16, 72);
            this.chkHibernate.Name = "chkHibernate";
            this.chkHibernate.ShadowColor = System.Drawing.Color.Black;
            this.chkHibernate.ShadowOffset = new System.Drawing.Point(2, 2);
            this.chkHibernate.Size = new System.Drawing.Size(168, 24);
            this.chkHibernate.StretchImage = false;
            this.chkHibernate.TabIndex = 3;
            this.chkHibernate.ThemesEnabled = false;
            this.chkHibernate.UncheckedInt = 0;
            this.chkHibernate.UncheckedString = "Unchecked";
            this.chkHibernate.GotFocus += new System.EventHandler(this.HibernateGotFocus);
            this.chkHibernate.CheckStateChanged += new System.EventHandler(this.chkHibernate_CheckStateChanged);
            // 
            // chkWarmStart
            // 
            this.chkWarmStart.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkWarmStart.Checked = false;
            this.chkWarmStart.CheckedInt = 1;
            this.chkWarmStart.CheckedString = "Checked";
            this.chkWarmStart.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkWarmStart.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.chkWarmStart.GradientStart = System.Drawing.SystemColors.Control;
            this.chkWarmStart.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkWarmStart.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.chkWarmStart.IndeterminateInt = -1;
            this.chkWarmStart.IndeterminateString = "Indeterminate";
            this.chkWarmStart.Location = new System.Drawing.Point(16, 48);
            this.chkWarmStart.Name = "chkWarmStart";
            this.chkWarmStart.ShadowColor = System.Drawing.Color.Black;
            this.chkWarmStart.ShadowOffset = new System.Drawing.Point(2, 2);
            this.chkWarmStart.Size = new System.Drawing.Size(168, 24);
            this.chkWarmStart.StretchImage = false;
            this.chkWarmStart.TabIndex = 2;
            this.chkWarmStart.ThemesEnabled = false;
            this.chkWarmStart.UncheckedInt = 0;
            this.chkWarmStart.UncheckedString = "Unchecked";
            this.chkWarmStart.GotFocus += new System.EventHandler(this.WarmStartGotFocus);
            this.chkWarmStart.CheckStateChanged += new System.EventHandler(this.chkWarmStart_CheckStateChanged);
            // 
            // chkColdStart
            // 
            this.chkColdStart.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkColdStart.Checked = false;
            this.chkColdStart.CheckedInt = 1;
            this.chkColdStart.CheckedString = "Checked";
            this.chkColdStart.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkColdStart.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.chkColdStart.GradientStart = System.Drawing.SystemColors.Control;
            this.chkColdStart.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.chkColdStart.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.chkColdStart.IndeterminateInt = -1;
            this.chkColdStart.IndeterminateString = "Indeterminate";
            this.chkColdStart.Location = new System.Drawing.Point(16, 24);
            this.chkColdStart.Name = "chkColdStart";
            this.chkColdStart.ShadowColor = System.Drawing.Color.Black;
            this.chkColdStart.ShadowOffset = new System.Drawing.Point(2, 2);
            this.chkColdStart.Size = new System.Drawing.Size(168, 24);
            this.chkColdStart.StretchImage = false;
            this.chkColdStart.TabIndex = 1;
            this.chkColdStart.ThemesEnabled = false;
            this.chkColdStart.UncheckedInt = 0;
            this.chkColdStart.UncheckedString = "Unchecked";
            this.chkColdStart.GotFocus += new System.EventHandler(this.ColdStartGotFocus);
            this.chkColdStart.CheckStateChanged += new System.EventHandler(this.chkColdStart_CheckStateChanged);
            // 
            // PowerOnStartType
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PowerOnStartType";
            this.Size = new System.Drawing.Size(216, 320);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.grpInfo.ResumeLayout(false);
            this.grpShutDown.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShutDown)).EndInit();
            this.grpShutDownTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkHibernate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarmStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdStart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Overriden methods...

        /// <summary>
        /// Every label is looked up again, so a language switch also refreshes the title (from
        /// header) and the info text (from infoText).
        /// </summary>
        protected override void OnNewLanguage()
        {
            this.Text = GlobalData.GetLanguageString(header);
            this.grpShutDownTypes.Text = GlobalData.GetLanguageString(LanguageDatabase.GrpShutDownTypes.ToString());
            this.chkColdStart.Text = GlobalData.GetLanguageString(LanguageDatabase.ColdStart.ToString());
            this.chkWarmStart.Text = GlobalData.GetLanguageString(LanguageDatabase.WarmStart.ToString());
            this.chkHibernate.Text = GlobalData.GetLanguageString(LanguageDatabase.Hibernate.ToString());
            this.chkShutDown.Text = GlobalData.GetLanguageString(LanguageDatabase.ShutDown.ToString());
            this.lblInfo.Text = GlobalData.GetLanguageString(infoText);
            base.OnNewLanguage();
        }

        /// <summary>
        ///  basic key handling: this control does know how to switch to next or previous control
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {

            // Up and Down move focus backward and forward as Shift+Tab and Tab would; Left and
            // Right are swallowed.
            switch (keyData)
            {
                case Keys.Up:         // cursor buttons to navigate through panels
                    return base.ProcessDialogKey(Keys.Shift | Keys.Tab);

                case Keys.Down:
                    // A control with tab index 999 swallows Down instead of moving on.
                    if (this.TabIndex == 999)
                        return true;

                    return base.ProcessDialogKey(Keys.Tab);

                case Keys.Left:
                case Keys.Right:
                    return true;

                case Keys.Return:        // someone deposed enter button ... 
                    this.OnAccept();
                    // Return and Escape run accept or cancel, then return false, reporting the key
                    // as not processed.
                    return false;

                case Keys.Escape:        // someone pushed cancel...
                    this.OnCancel();
                    return false;

                default:
                    return base.ProcessDialogKey(keyData);
            }

        }

        #endregion

        #region Control events...
        /// <summary>
        /// The boxes act like radio buttons. A check always selects this type. An uncheck counts
        /// only if the box has focus, meaning the user clicked it off; the type is then reasserted,
        /// and UpdateGui checks the box again. Unchecks that UpdateGui makes on unfocused boxes are
        /// ignored, which keeps the handlers from overriding each other.
        /// </summary>
        private void chkColdStart_CheckStateChanged(object sender, EventArgs e)
        {

            if ((chkColdStart.BoolValue) || ((!chkColdStart.BoolValue) && chkColdStart.Focused))
            {

                this.curStartTypeDefinition = PowerStartTypes.PowerCold;

                UpdateGui();

            }

        }

        private void chkWarmStart_CheckStateChanged(object sender, EventArgs e)
        {

            if ((chkWarmStart.BoolValue) || ((!chkWarmStart.BoolValue) && chkWarmStart.Focused))
            {

                this.curStartTypeDefinition = PowerStartTypes.PowerWarm;

                UpdateGui();

            }

        }


        /// <summary>
        /// Same radio logic as the cold-start box; choosing hibernate also forces curReboot to
        /// true.
        /// </summary>
        private void chkHibernate_CheckStateChanged(object sender, EventArgs e)
        {

            if ((chkHibernate.BoolValue) || ((!chkHibernate.BoolValue) && chkHibernate.Focused))
            {

                this.curStartTypeDefinition = PowerStartTypes.PowerHibernate;
                curReboot = true;

                UpdateGui();

            }

        }

        /// <summary>
        /// Copies the box into curReboot; because UpdateGui also sets this box, a state change it
        /// causes, such as forcing it checked outside shutdown mode, flows back into curReboot.
        /// </summary>
        private void chkShutDown_CheckStateChanged(object sender, EventArgs e)
        {

            this.curReboot = chkShutDown.BoolValue;

            UpdateGui();

        }


        #endregion

        #region Logic ....

        private void UpdateExpertFlag()
        {

            // Example: user mode 20 or 30 gives expert true; 10 gives false.
            this.expert = krcModel.UserMode >= 20;

        }

        /// <summary>
        /// Redraws everything from the cur fields. The box matching curStartTypeDefinition is
        /// checked and the others are cleared, and the reboot box shows checked outside shutdown
        /// mode. The reboot group is editable only for experts in shutdown mode with a type other
        /// than hibernate; e.g. expert, shutdown mode and warm start enable it, while hibernate
        /// disables it.
        /// </summary>
        private void UpdateGui()
        {

            this.chkColdStart.BoolValue = (this.curStartTypeDefinition == PowerStartTypes.PowerCold);
            this.chkWarmStart.BoolValue = (this.curStartTypeDefinition == PowerStartTypes.PowerWarm);
            this.chkHibernate.BoolValue = (this.curStartTypeDefinition == PowerStartTypes.PowerHibernate);
            this.chkShutDown.BoolValue = this.curReboot || (!this.shutdownMode);
            this.grpShutDown.Enabled = this.expert && this.shutdownMode && (this.curStartTypeDefinition != PowerStartTypes.PowerHibernate);

            infoText = String.Empty;
            switch (this.curStartTypeDefinition)
            {
                case PowerStartTypes.PowerCold:
                    infoText = LanguageDatabase.InfoColdStart.ToString();
                    // Select moves focus to the chosen box, which can raise its GotFocus handler;
                    // that handler sets the same info key.
                    chkColdStart.Select();
                    break;
                case PowerStartTypes.PowerWarm:
                    infoText = LanguageDatabase.InfoWarmStart.ToString();
                    chkWarmStart.Select();
                    break;
                case PowerStartTypes.PowerHibernate:
                    infoText = LanguageDatabase.InfoHibernate.ToString();
                    chkHibernate.Select();
                    break;
            }

            this.lblInfo.Text = GlobalData.GetLanguageString(infoText);

        }

        /// <summary>
        /// Writes to the robot only when the type or the reboot flag differs from the DoShow
        /// snapshot. It then logs the old and new type names and posts an info with the new name
        /// quoted, so a translated name X becomes 'X'. Names are looked up with the PowerStartTypes
        /// member name as key. With no change, a "not changed" info is posted only outside shutdown
        /// mode. The snapshot is not refreshed here, so a second save before DoShow compares
        /// against the same old values.
        /// </summary>
        private void SaveConfigSettings()
        {
            if ((initStartTypeDefinition != curStartTypeDefinition) || (curReboot != initReboot))
            {
                robot.PowerManagement.StartType = curStartTypeDefinition;
                robot.PowerManagement.Reboot = curReboot;

                String fromType;
                String toType;
                String information;

                fromType = GlobalData.GetLanguageString(initStartTypeDefinition.ToString());
                toType = GlobalData.GetLanguageString(curStartTypeDefinition.ToString());
                information = String.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", "'", toType, "'");
                MessageHelper.WriteLog(LogMessage.LogStartTypeChanged, fromType, toType);
                MessageHelper.SendInfo(Message.MsgStartTypeChanged, information);
            }
            else if (!shutdownMode)
            {
                String actualType;
                String information;

                actualType = GlobalData.GetLanguageString(initStartTypeDefinition.ToString());
                information = String.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", "'", actualType, "'");
                MessageHelper.SendInfo(Message.MsgStartTypeNotChanged,information);
            }
        }

        /// <summary>
        /// Only opens the dialog and subscribes; the shutdown itself happens in OnAnswerShutdown
        /// once the user answers.
        /// </summary>
        private void ShutDown()
        {
            // Seven answer slots: slot 0 is "Yes" and slot 6 is "No"; CreateDialog hides the five
            // empty ones.
            this.dialogShutDown = MessageHelper.ShowDialog(Message.DlgShutDown, "Yes", "", "", "", "", "", "No");
            dialogShutDown.Answered += new MessageEventHandler(this.OnAnswerShutdown);
        }

        /// <summary>
        /// Any answer other than slot 0 does nothing here.
        /// </summary>
        protected void OnAnswerShutdown(object sender, MessageEventArgs ea)
        {

            // Answer 0 is the "Yes" button of the dialog that was answered.
            if (((DialogData)sender).Answer == 0)
            {

                //   send info message 'please wait........'
                MessageHelper.SendInfo(Message.MsgWait);

                // do the job...
                robot.PowerManagement.ShutDown();

                // For hibernate, only the power-management shutdown is requested; the other types
                // also invoke the HMI module procedure hmiBofExit.
                if (curStartTypeDefinition != PowerStartTypes.PowerHibernate) krcModel.Commands.Invoke(new ModulProcIdentifyer("HMI", hmiBofExit, ""));

            }

        }

        /// <summary>
        /// The focus handlers show the focused box's info text without changing the selected start
        /// type, so tabbing through the boxes previews their descriptions.
        /// </summary>
        private void WarmStartGotFocus(object sender, EventArgs e)
        {

            infoText = LanguageDatabase.InfoWarmStart.ToString();
            this.lblInfo.Text = GlobalData.GetLanguageString(infoText);

        }


        private void ColdStartGotFocus(object sender, EventArgs e)
        {

            infoText = LanguageDatabase.InfoColdStart.ToString();
            this.lblInfo.Text = GlobalData.GetLanguageString(infoText);

        }


        private void HibernateGotFocus(object sender, EventArgs e)
        {

            infoText = LanguageDatabase.InfoHibernate.ToString();
            this.lblInfo.Text = GlobalData.GetLanguageString(infoText);

        }


        #endregion

        #region Event handler...

        // this method is called on changing the user mode with the add in 'user handling'
        private void OnUserModeChanged(object sender, EventArgs ea)
        {

            // A user-mode change can lock the reboot box; when the user drops below expert, reboot
            // is forced back on before redrawing.
            UpdateExpertFlag();

            if (!expert && !curReboot) curReboot = true;

            UpdateGui();

        }

        #endregion
    }
}
