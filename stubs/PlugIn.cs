// Stand-in for the host program's plug-in API (BelneVel.PlugIn). The operator panel that loads,
// connects and shows plug-ins can't be had here: this plain stand-in lets a plug-in run.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BelneVel.KRCModel;

namespace BelneVel.PlugIn
{
    public enum DispPlacement { View }

    public enum DispMode { Show }

    public enum CmdBarMode { MenuItem }

    public enum PlugInRole { SystemIti }

    public enum PlugInLoadingType { AfterStartup }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInPlacementAttribute : Attribute
    {
        public PlugInPlacementAttribute(DispPlacement placement)
        {
        }

        public DispMode DisplayMode { get; set; }
        public CmdBarMode CommandBarMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInQualityAttribute : Attribute
    {
        public PlugInQualityAttribute(PlugInRole role)
        {
        }

        public PlugInLoadingType LoadingType { get; set; }
        public Boolean CanUnLoad { get; set; }
    }

    public interface IPlugIn
    {
        String ModuleName { get; }
    }

    public class CommandItem
    {
        public delegate void CommandDelegate(object[] args);

        public CommandItem(Int16 id, CommandDelegate command)
        {
            Id = id;
            Command = command;
        }

        public Int16 Id { get; private set; }
        public CommandDelegate Command { get; private set; }
    }

    public class PlugInBase : UserControl, IPlugIn
    {
        protected IKRCModel krcModel;
        private readonly Dictionary<Int16, CommandItem> commands = new Dictionary<Int16, CommandItem>();

        public PlugInBase(DispMode dispMode, CmdBarMode commandBarMode)
        {
        }

        public String ModuleName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Name of the soft key bar the plug-in put in force.
        /// </summary>
        public String SoftKeyBar { get; private set; }

        #region What the host calls

        public void Connect(IKRCModel model)
        {
            krcModel = model;
            OnConnection();
        }

        public void Disconnect()
        {
            OnDisconnection();
        }

        public void RunCommand(Int16 id)
        {
            commands[id].Command(new object[0]);
        }

        #endregion

        protected virtual void OnConnection()
        {
        }

        protected virtual void OnDisconnection()
        {
        }

        protected virtual void OnNewLanguage()
        {
        }

        // Accept and cancel close the view, as the host does.
        protected virtual void OnAccept()
        {
            Hide();
        }

        protected virtual void OnCancel()
        {
            Hide();
        }

        public virtual void Show(object[] parameter)
        {
            Show();
        }

        /// <summary>
        /// Tab and Shift+Tab move the focus by keyData, as on .NET: Mono's ContainerControl reads
        /// the keyboard's Shift instead, which a plug-in's own Shift+Tab does not press.
        /// </summary>
        protected override Boolean ProcessDialogKey(Keys keyData)
        {
            if ((keyData & ~Keys.Shift) == Keys.Tab) return SelectNextControl(ActiveControl, (keyData & Keys.Shift) == 0, true, true, true);
            return base.ProcessDialogKey(keyData);
        }

        protected void SetCommandMap(params CommandItem[] items)
        {
            foreach (CommandItem item in items) commands[item.Id] = item;
        }

        protected void SetSoftKeyBar(String name)
        {
            SoftKeyBar = name;
        }
    }
}
