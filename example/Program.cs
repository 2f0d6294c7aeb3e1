using System;
using System.Linq;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.KRCModel.Messages;
using BelneVel.PlugIn;

namespace BelneVel.Reboot.Example
{
    /// <summary>
    /// Does the host's part: loads PowerOnStartType, connects it to the stand-in controller model
    /// and shows it with a soft key bar. Arguments: none for the normal view, 20 for the shutdown view.
    /// </summary>
    static class Program
    {
        const Int16 skShutDown = 21;

        [STAThread]
        static void Main(String[] args)
        {
            PlugInPlacementAttribute placement = (PlugInPlacementAttribute)Attribute.GetCustomAttribute(typeof(PowerOnStartType), typeof(PlugInPlacementAttribute));
            PowerOnStartType plugIn = new PowerOnStartType(placement.DisplayMode, placement.CommandBarMode);
            ControllerModel model = new ControllerModel();
            model.UserMode = 10;
            plugIn.Connect(model);

            Form window = new Form();
            // Tool strip buttons take no focus from the view, as the host's soft keys.
            ToolStrip softKeys = new ToolStrip();
            softKeys.Dock = DockStyle.Bottom;
            ToolStripButton expert = new ToolStripButton("Expert");
            expert.CheckOnClick = true;
            expert.CheckedChanged += delegate { model.UserMode = expert.Checked ? 20 : 10; };
            plugIn.Dock = DockStyle.Fill;
            window.Controls.Add(plugIn);
            window.Controls.Add(softKeys);
            window.ClientSize = new System.Drawing.Size(320, 360);
            plugIn.TextChanged += delegate { window.Text = plugIn.Text; };

            // The soft keys: the plug-in's command, or the visible answers of an open dialog.
            Action showSoftKeys = null;
            showSoftKeys = delegate
            {
                softKeys.Items.Clear();
                DialogData dialog = model.Messages.Items.OfType<DialogData>().LastOrDefault(d => d.Answer < 0);
                if (dialog == null)
                {
                    AddSoftKey(softKeys, "Shut down", delegate { plugIn.RunCommand(skShutDown); showSoftKeys(); });
                }
                else
                {
                    for (Int32 i = 0; i < dialog.Answers.Length; i++)
                    {
                        Int32 answer = i;
                        if (dialog.IsVisible[i]) AddSoftKey(softKeys, dialog.Answers[i], delegate { dialog.SetAnswer(answer); showSoftKeys(); });
                    }
                }
                softKeys.Items.Add(expert);
            };

            plugIn.Show(args);
            showSoftKeys();

            // The view hides itself on accept and cancel: the host closes it then.
            Boolean closed = false;
            window.FormClosed += delegate { closed = true; plugIn.Disconnect(); };
            plugIn.VisibleChanged += delegate { if (!plugIn.Visible && !closed) window.Close(); };
            Application.Run(window);
        }

        static void AddSoftKey(ToolStrip softKeys, String text, EventHandler click)
        {
            softKeys.Items.Add(new ToolStripButton(text, null, click));
        }
    }
}
