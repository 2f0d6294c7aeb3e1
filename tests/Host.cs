/*
 * Builds PowerOnStartType as the host does and lets tests drive it. Each Host owns a fresh
 * ControllerModel and a shown form holding the view, sets the power values and user mode, then
 * connects and shows the view. Its helpers find controls by name and reach the view's protected
 * click and key handling through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Robot.PowerManagement;
using BelneVel.PlugIn;
using Syncfusion.Windows.Forms.Tools;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BelneVel.Reboot.Tests
{
    /// <summary>
    /// Joins PowerOnStartType as the host does: created from its PlugInPlacement attribute,
    /// connected to the stand-in model and shown in a form.
    /// </summary>
    sealed class Host : IDisposable
    {
        public readonly ControllerModel Model = new ControllerModel();
        public readonly PowerOnStartType View;
        private readonly Form window = new Form();

        public Host(PowerStartTypes startType, Boolean reboot, Int32 userMode, params object[] parameter)
        {
            PlugInPlacementAttribute placement = (PlugInPlacementAttribute)Attribute.GetCustomAttribute(typeof(PowerOnStartType), typeof(PlugInPlacementAttribute));
            View = new PowerOnStartType(placement.DisplayMode, placement.CommandBarMode);
            // Power values and user mode are set before Connect and Show, so they are already in
            // place when the view reads the model.
            Power.StartType = startType;
            Power.Reboot = reboot;
            Model.UserMode = userMode;
            window.Controls.Add(View);
            // The form is shown first, so the view's boxes can take the focus that Click and the
            // key tests depend on.
            window.Show();
            View.Connect(Model);
            View.Show(parameter);
        }

        public PowerControl Power
        {
            get { return ((IRobot)Model.GetService(typeof(IRobot))).PowerManagement; }
        }

        public CheckBoxAdv Box(String name)
        {
            // Find also searches nested controls; indexing [0] throws when no control has that
            // name.
            return (CheckBoxAdv)View.Controls.Find(name, true)[0];
        }

        public String Info
        {
            get { return View.Controls.Find("lblInfo", true)[0].Text; }
        }

        public Boolean RebootEnabled
        {
            get { return View.Controls.Find("grpShutDown", true)[0].Enabled; }
        }

        /// <summary>
        /// A user's click: the box takes the focus, then toggles.
        /// </summary>
        public void Click(String name)
        {
            CheckBoxAdv box = Box(name);
            box.Focus();
            // OnClick is protected; invoking it dispatches to CheckBox's override, which toggles
            // the box as a real click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        }

        public Boolean Key(Keys key)
        {
            // The result is true when the view handled the key.
            return (Boolean)typeof(PowerOnStartType).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View, new object[] { key });
        }

        public void Dispose()
        {
            // Disposing the form also disposes the view it holds.
            window.Dispose();
        }
    }
}
