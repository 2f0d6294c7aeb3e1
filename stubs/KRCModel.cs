// Stand-in for the host program's controller model (BelneVel.KRCModel and below) and the robot
// controller behind it, which can't be had here. What reaches it is kept in memory, where the host
// reads it, and printed to standard output.
using System;
using System.Collections.Generic;
using System.IO;

using BelneVel.KRCModel.Commands;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Robot.PowerManagement;

namespace BelneVel.KRCModel
{
    public interface IKRCModel
    {
        LanguageTexts Language { get; }
        MessageList Messages { get; }
        LogList LogBook { get; }
        CommandList Commands { get; }
        Int32 UserMode { get; }
        event EventHandler UserModeChanged;
    }

    public class ControllerModel : IKRCModel, IServiceProvider
    {
        private readonly IRobot robot = new RobotController();
        private Int32 userMode = 10;

        public ControllerModel()
        {
            Language = new LanguageTexts();
            Messages = new MessageList(Language);
            LogBook = new LogList(Language);
            Commands = new CommandList();
        }

        public LanguageTexts Language { get; private set; }
        public MessageList Messages { get; private set; }
        public LogList LogBook { get; private set; }
        public CommandList Commands { get; private set; }

        /// <summary>
        /// The user's mode as the host's user handling sets it; 20 and above is expert.
        /// </summary>
        public Int32 UserMode
        {
            get { return userMode; }
            set
            {
                userMode = value;
                if (UserModeChanged != null) UserModeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler UserModeChanged;

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IRobot) ? robot : null;
        }
    }

    /// <summary>
    /// Texts of a module from its file "module.txt" in the application's folder, one Key=Text a line.
    /// </summary>
    public class LanguageTexts
    {
        private readonly Dictionary<String, Dictionary<String, String>> modules = new Dictionary<String, Dictionary<String, String>>();

        public String GetLanguageString(String module, String key)
        {
            Dictionary<String, String> texts;
            if (!modules.TryGetValue(module, out texts))
            {
                texts = new Dictionary<String, String>();
                String path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module + ".txt");
                if (File.Exists(path))
                {
                    foreach (String line in File.ReadAllLines(path))
                    {
                        Int32 split = line.IndexOf('=');
                        if (split > 0) texts[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
                modules[module] = texts;
            }

            String text;
            return (key != null) && texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// The line printed for a message or log entry: its text with {0}, {1}... filled in.
        /// </summary>
        internal String Line(Object type, Object number, String module, String key, String[] parameter)
        {
            String text = String.Format(GetLanguageString(module, key), parameter);
            return String.Format("{0} {1} {2}: {3}", type, number, module, text);
        }
    }
}

namespace BelneVel.KRCModel.Messages
{
    public delegate void MessageEventHandler(object sender, MessageEventArgs ea);

    public class MessageEventArgs : EventArgs
    {
    }

    public class MessageData
    {
        public enum MessageTypes { Info, Dialog }

        public MessageData(MessageTypes type, String source, Int32 number, String module, String key, String[] parameter)
        {
            Type = type;
            Number = number;
            Module = module;
            Key = key;
            Parameter = parameter;
        }

        public MessageTypes Type { get; private set; }
        public Int32 Number { get; private set; }
        public String Module { get; private set; }
        public String Key { get; private set; }
        public String[] Parameter { get; private set; }
    }

    public class DialogData : MessageData
    {
        public DialogData(MessageTypes type, String source, Int32 number, String module, String key, String[] answers, Boolean[] isVisible, String[] parameter, Boolean[] isDeletable, DateTime time)
            : base(type, source, number, module, key, parameter)
        {
            Answers = answers;
            IsVisible = isVisible;
            Answer = -1;
        }

        public String[] Answers { get; private set; }
        public Boolean[] IsVisible { get; private set; }

        /// <summary>
        /// Index of the answer given; -1 while the dialog is open.
        /// </summary>
        public Int32 Answer { get; private set; }

        public event MessageEventHandler Answered;

        /// <summary>
        /// The host answers the dialog.
        /// </summary>
        public void SetAnswer(Int32 answer)
        {
            Answer = answer;
            Console.WriteLine("Answer {0} to dialog {1}", answer, Number);
            if (Answered != null) Answered(this, new MessageEventArgs());
        }
    }

    public class MessageList
    {
        private readonly LanguageTexts language;

        public MessageList(LanguageTexts language)
        {
            this.language = language;
            Items = new List<MessageData>();
        }

        public List<MessageData> Items { get; private set; }

        public MessageData CreateMessage(MessageData.MessageTypes type, String source, Int32 number, String module, String key, String[] parameter)
        {
            return new MessageData(type, source, number, module, key, parameter);
        }

        public DialogData CreateDialog(MessageData.MessageTypes type, String source, Int32 number, String module, String key, String[] answers, Boolean[] isVisible, String[] parameter, Boolean[] isDeletable, DateTime time)
        {
            return new DialogData(type, source, number, module, key, answers, isVisible, parameter, isDeletable, time);
        }

        public MessageData Add(MessageData message)
        {
            Items.Add(message);
            Console.WriteLine(language.Line(message.Type, message.Number, message.Module, message.Key, message.Parameter));
            return message;
        }
    }
}

namespace BelneVel.KRCModel.LogBook
{
    public class LogData
    {
        public enum LogClasses { Application }

        public enum LogTypes { Information }

        public LogData(LogClasses logClass, LogTypes type, String source, UInt32 number, String module, String key, String[] parameter)
        {
            Type = type;
            Number = number;
            Module = module;
            Key = key;
            Parameter = parameter;
        }

        public LogTypes Type { get; private set; }
        public UInt32 Number { get; private set; }
        public String Module { get; private set; }
        public String Key { get; private set; }
        public String[] Parameter { get; private set; }
    }

    public class LogList
    {
        private readonly LanguageTexts language;

        public LogList(LanguageTexts language)
        {
            this.language = language;
            Items = new List<LogData>();
        }

        public List<LogData> Items { get; private set; }

        public LogData CreateLog(LogData.LogClasses logClass, LogData.LogTypes type, String source, UInt32 number, String module, String key, String[] parameter)
        {
            return new LogData(logClass, type, source, number, module, key, parameter);
        }

        public void Add(LogData log)
        {
            Items.Add(log);
            Console.WriteLine("Log " + language.Line(log.Type, log.Number, log.Module, log.Key, log.Parameter));
        }
    }
}

namespace BelneVel.KRCModel.Commands
{
    public class ModulProcIdentifyer
    {
        public ModulProcIdentifyer(String module, Int16 procedure, String parameter)
        {
            Module = module;
            Procedure = procedure;
            Parameter = parameter;
        }

        public String Module { get; private set; }
        public Int16 Procedure { get; private set; }
        public String Parameter { get; private set; }
    }

    public class CommandList
    {
        public CommandList()
        {
            Items = new List<ModulProcIdentifyer>();
        }

        public List<ModulProcIdentifyer> Items { get; private set; }

        public void Invoke(ModulProcIdentifyer command)
        {
            Items.Add(command);
            Console.WriteLine("Command {0} procedure {1} '{2}'", command.Module, command.Procedure, command.Parameter);
        }
    }
}

namespace BelneVel.KRCModel.Robot
{
    public interface IRobot
    {
        PowerControl PowerManagement { get; }
    }

    /// <summary>
    /// The robot controller, a device: its power management holds the values in memory.
    /// </summary>
    public class RobotController : IRobot
    {
        public RobotController()
        {
            PowerManagement = new PowerControl();
        }

        public PowerControl PowerManagement { get; private set; }
    }
}

namespace BelneVel.KRCModel.Robot.PowerManagement
{
    public enum PowerStartTypes { PowerCold, PowerWarm, PowerHibernate }

    public class PowerControl
    {
        private PowerStartTypes startType = PowerStartTypes.PowerCold;
        private Boolean reboot = true;

        public PowerStartTypes StartType
        {
            get { return startType; }
            set
            {
                startType = value;
                Console.WriteLine("PowerManagement StartType = {0}", value);
            }
        }

        public Boolean Reboot
        {
            get { return reboot; }
            set
            {
                reboot = value;
                Console.WriteLine("PowerManagement Reboot = {0}", value);
            }
        }

        public Boolean ShutDownCalled { get; private set; }

        public void ShutDown()
        {
            ShutDownCalled = true;
            Console.WriteLine("PowerManagement ShutDown()");
        }
    }
}
