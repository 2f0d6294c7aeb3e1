/*
 * Tests PowerOnStartType through Host. Each case sets a start type, a reboot flag, a user mode and
 * a view parameter. It then acts through clicks, focus, keys, the shut-down command or a dialog
 * answer. Finally it checks the boxes, the info text, the reboot group and what reached the
 * model's messages, log book, commands and power management.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Robot.PowerManagement;
using BelneVel.PlugIn;
using Xunit;

namespace BelneVel.Reboot.Tests
{
    public class PowerOnStartTypeTests
    {
        /// <summary>
        /// Id of the plug-in's shut-down command; RunCommand looks it up in the command map the
        /// plug-in set.
        /// </summary>
        const Int16 skShutDown = 21;
        /// <summary>
        /// UserMode values for a plain user and an expert.
        /// </summary>
        const Int32 user = 10;
        const Int32 expert = 20;

        [Fact]
        public void LoadAndConnect_ViewReadsTextsAndRobotThroughTheModel()
        {
            // The test reads the attribute the same way the host does, so both modes must be set
            // on the class.
            PlugInPlacementAttribute placement = (PlugInPlacementAttribute)Attribute.GetCustomAttribute(typeof(PowerOnStartType), typeof(PlugInPlacementAttribute));
            Assert.Equal(DispMode.Show, placement.DisplayMode);
            Assert.Equal(CmdBarMode.MenuItem, placement.CommandBarMode);

            using (Host host = new Host(PowerStartTypes.PowerWarm, true, user))
            {
                Assert.Equal("PowerOnStartType", host.View.ModuleName);
                Assert.True(host.Box("chkWarmStart").Checked);
                // Return accepts an unchanged warm start in the normal view; this still adds one
                // message, whose only parameter is the chosen type's text in quotes.
                host.Key(Keys.Return);
                MessageData message = host.Model.Messages.Items.Single();
                Assert.Equal("PowerOnStartType", message.Module);
                Assert.Equal(new[] { "'Warm start'" }, message.Parameter);
            }
        }

        [Fact]
        public void NormalView_ShowsCurrentTypeWithRebootFixedOn()
        {
            // Both a missing parameter and the string "21" give the normal view; the shut-down
            // view needs 20.
            foreach (object[] parameter in new[] { null, new object[] { "21" } })
            {
                using (Host host = new Host(PowerStartTypes.PowerHibernate, false, expert, parameter))
                {
                    Assert.Equal("skMain", host.View.SoftKeyBar);
                    Assert.Equal("Power-on start type", host.View.Text);
                    Assert.False(host.Box("chkColdStart").Checked);
                    Assert.False(host.Box("chkWarmStart").Checked);
                    Assert.True(host.Box("chkHibernate").Checked);
                    // In the normal view the reboot box is checked and its group disabled, even
                    // though Reboot is saved as false.
                    Assert.True(host.Box("chkShutDown").Checked);
                    Assert.False(host.RebootEnabled);
                    Assert.StartsWith("Hibernate:", host.Info);
                    Assert.Equal("Cold start", host.Box("chkColdStart").Text);
                    Assert.Equal("Reboot", host.Box("chkShutDown").Text);
                    Assert.Equal("Power-on start type", host.View.Controls.Find("grpShutDownTypes", true)[0].Text);
                }
            }
        }

        [Fact]
        public void ShutDownView_RebootChoiceOnlyForExpertWithColdOrWarm()
        {
            // The reboot group is enabled only for an expert with a warm start; a plain user with
            // a cold start and an expert with hibernate both get it disabled.
            using (Host host = new Host(PowerStartTypes.PowerWarm, false, expert, 20))
            {
                Assert.Equal("skShutDown", host.View.SoftKeyBar);
                Assert.Equal("Shut down the controller", host.View.Text);
                // Here the box shows the saved Reboot value of false, unlike in the normal view.
                Assert.False(host.Box("chkShutDown").Checked);
                Assert.True(host.RebootEnabled);
            }
            using (Host host = new Host(PowerStartTypes.PowerCold, false, user, 20))
            {
                Assert.False(host.RebootEnabled);
            }
            using (Host host = new Host(PowerStartTypes.PowerHibernate, true, expert, 20))
            {
                Assert.False(host.RebootEnabled);
            }
        }

        [Fact]
        public void ChooseStartType_LeavesOnlyThatBoxChecked()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, false, expert, 20))
            {
                host.Click("chkWarmStart");
                Assert.False(host.Box("chkColdStart").Checked);
                Assert.True(host.Box("chkWarmStart").Checked);
                Assert.StartsWith("Warm start:", host.Info);

                // Clicking the checked box again leaves it checked, so one type always stays
                // chosen.
                host.Click("chkWarmStart");
                Assert.True(host.Box("chkWarmStart").Checked);

                host.Click("chkHibernate");
                Assert.False(host.Box("chkWarmStart").Checked);
                Assert.True(host.Box("chkHibernate").Checked);
                // Choosing hibernate checks the reboot box and disables its group.
                Assert.True(host.Box("chkShutDown").Checked);
                Assert.False(host.RebootEnabled);
                Assert.StartsWith("Hibernate:", host.Info);
            }
        }

        [Fact]
        public void FocusStartType_ShowsItsInfo()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user))
            {
                // Focus alone changes the info text; the checked type stays cold.
                host.Box("chkHibernate").Focus();
                Assert.StartsWith("Hibernate:", host.Info);
                Assert.True(host.Box("chkColdStart").Checked);
            }
        }

        [Fact]
        public void ChooseReboot_SavesRebootOff()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, expert, 20))
            {
                // Reboot starts true, so this click unchecks it; Return then saves Reboot as false
                // and keeps the cold start.
                host.Click("chkShutDown");
                host.Key(Keys.Return);
                Assert.False(host.Power.Reboot);
                Assert.Equal(PowerStartTypes.PowerCold, host.Power.StartType);
            }
        }

        [Fact]
        public void Accept_WritesLogsAndReportsAChange()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user))
            {
                host.Click("chkWarmStart");
                // Return gives false, so the key is reported as not handled even though the view
                // accepted.
                Assert.False(host.Key(Keys.Return));
                Assert.Equal(PowerStartTypes.PowerWarm, host.Power.StartType);
                Assert.True(host.Power.Reboot);
                LogData log = host.Model.LogBook.Items.Single();
                // Log entry 2 holds the old and the new type's texts, in that order; message 2
                // holds only the new one, in quotes.
                Assert.Equal(2u, log.Number);
                Assert.Equal(new[] { "Cold start", "Warm start" }, log.Parameter);
                MessageData message = host.Model.Messages.Items.Single();
                Assert.Equal(MessageData.MessageTypes.Info, message.Type);
                Assert.Equal(2, message.Number);
                Assert.Equal("MsgStartTypeChanged", message.Key);
                Assert.Equal(new[] { "'Warm start'" }, message.Parameter);
                Assert.False(host.View.Visible);
            }
        }

        [Fact]
        public void Accept_Unchanged_ReportsOnlyInNormalView()
        {
            using (Host host = new Host(PowerStartTypes.PowerHibernate, true, user))
            {
                host.Key(Keys.Return);
                MessageData message = host.Model.Messages.Items.Single();
                // An unchanged accept gives message 3 and no log entry in the normal view, and
                // neither in the shut-down view.
                Assert.Equal(3, message.Number);
                Assert.Equal(new[] { "'Hibernate'" }, message.Parameter);
                Assert.Empty(host.Model.LogBook.Items);
            }
            using (Host host = new Host(PowerStartTypes.PowerCold, true, expert, 20))
            {
                host.Key(Keys.Return);
                Assert.Empty(host.Model.Messages.Items);
                Assert.Empty(host.Model.LogBook.Items);
            }
        }

        [Fact]
        public void Cancel_WritesAndSendsNothing()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user))
            {
                host.Click("chkHibernate");
                // Escape also gives false; the saved cold start stays, and nothing is added.
                Assert.False(host.Key(Keys.Escape));
                Assert.Equal(PowerStartTypes.PowerCold, host.Power.StartType);
                Assert.Empty(host.Model.Messages.Items);
                Assert.Empty(host.Model.LogBook.Items);
                Assert.False(host.View.Visible);
            }
        }

        [Fact]
        public void ShutDownSoftKey_SavesThenAsksInShutDownViewOnly()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user, 20))
            {
                host.Click("chkWarmStart");
                // In the shut-down view the command first saves the warm start. It then adds
                // dialog 1, whose only visible answers are Yes first and No last.
                host.View.RunCommand(skShutDown);
                Assert.Equal(PowerStartTypes.PowerWarm, host.Power.StartType);
                DialogData dialog = (DialogData)host.Model.Messages.Items.Last();
                Assert.Equal(MessageData.MessageTypes.Dialog, dialog.Type);
                Assert.Equal(1, dialog.Number);
                Assert.Equal("Yes", dialog.Answers.First());
                Assert.Equal("No", dialog.Answers.Last());
                Assert.Equal(2, dialog.IsVisible.Count(visible => visible));
                Assert.True(dialog.IsVisible.First() && dialog.IsVisible.Last());
            }
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user))
            {
                // In the normal view the command adds only message 3, as an unchanged accept does,
                // and shuts nothing down.
                host.View.RunCommand(skShutDown);
                Assert.Equal(3, host.Model.Messages.Items.Single().Number);
                Assert.False(host.Power.ShutDownCalled);
            }
        }

        [Fact]
        public void AnswerShutDown_YesShutsDownAndExitsModulesAfterColdOrWarm()
        {
            using (Host host = new Host(PowerStartTypes.PowerWarm, true, user, 20))
            {
                host.View.RunCommand(skShutDown);
                ((DialogData)host.Model.Messages.Items.Last()).SetAnswer(0);
                // Answer 0 (Yes) adds message 4 and calls ShutDown. After a warm start it also
                // invokes procedure 161 of the HMI module; after hibernate no command follows.
                Assert.Equal(4, host.Model.Messages.Items.Last().Number);
                Assert.True(host.Power.ShutDownCalled);
                Assert.Equal("HMI", host.Model.Commands.Items.Single().Module);
                Assert.Equal(161, host.Model.Commands.Items.Single().Procedure);
            }
            using (Host host = new Host(PowerStartTypes.PowerHibernate, true, user, 20))
            {
                host.View.RunCommand(skShutDown);
                ((DialogData)host.Model.Messages.Items.Last()).SetAnswer(0);
                Assert.True(host.Power.ShutDownCalled);
                Assert.Empty(host.Model.Commands.Items);
            }
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user, 20))
            {
                host.View.RunCommand(skShutDown);
                ((DialogData)host.Model.Messages.Items.Last()).SetAnswer(6);
                // Answer 6 adds nothing beyond the dialog, calls no ShutDown and invokes no
                // command.
                Assert.Single(host.Model.Messages.Items);
                Assert.False(host.Power.ShutDownCalled);
                Assert.Empty(host.Model.Commands.Items);
            }
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user, 20))
            {
                // Each dialog's own answer counts, also when the soft key asked twice.
                host.View.RunCommand(skShutDown);
                // The second call adds a second dialog while the first is still open; answering
                // the older one with 0 still shuts down.
                host.View.RunCommand(skShutDown);
                ((DialogData)host.Model.Messages.Items.First()).SetAnswer(0);
                Assert.True(host.Power.ShutDownCalled);
            }
        }

        [Fact]
        public void UserModeChange_LeavingExpertForcesRebootOn()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, expert, 20))
            {
                // This unchecks reboot while the user is an expert; dropping to a plain user
                // checks it again and disables the group.
                host.Click("chkShutDown");
                host.Model.UserMode = user;
                Assert.False(host.RebootEnabled);
                Assert.True(host.Box("chkShutDown").Checked);
                host.Model.UserMode = expert;
                // Back in expert mode the group is enabled again, but the box stays checked.
                // Return therefore finds Reboot unchanged and writes no log entry.
                Assert.True(host.RebootEnabled);
                host.Key(Keys.Return);
                Assert.Empty(host.Model.LogBook.Items);
            }
        }

        [Fact]
        public void Keys_UpAndDownMoveFocus_LeftAndRightAreSwallowed()
        {
            using (Host host = new Host(PowerStartTypes.PowerWarm, true, user))
            {
                // Up from the warm box moves the focus to cold, and Down moves it back; both give
                // true.
                Assert.True(host.Key(Keys.Up));
                Assert.True(host.Box("chkColdStart").Focused);
                Assert.True(host.Key(Keys.Down));
                Assert.True(host.Box("chkWarmStart").Focused);
                // Left and Right are reported as handled but leave the focus where it was.
                Assert.True(host.Key(Keys.Left));
                Assert.True(host.Key(Keys.Right));
                Assert.True(host.Box("chkWarmStart").Focused);
            }
        }

        [Fact]
        public void Disconnect_UserModeChangesNoLongerReachTheView()
        {
            using (Host host = new Host(PowerStartTypes.PowerCold, true, user, 20))
            {
                // A cold start in the shut-down view is enabled for an expert. After Disconnect,
                // switching to expert leaves the group disabled, so the view no longer follows the
                // user mode.
                host.View.Disconnect();
                host.Model.UserMode = expert;
                Assert.False(host.RebootEnabled);
            }
        }
    }
}
