/*
 * Wraps the model's message and logbook services so plug-in code can post info messages, log
 * entries and dialogs from an enum id plus string parameters. Every item is tagged with "POS", the
 * id as number and as name, and the plug-in's module name. Both static fields must be assigned
 * before any call; PowerOnStartType does so in OnConnection.
 */
using System;
using System.Globalization;

using BelneVel.KRCModel;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.LogBook;
using BelneVel.PlugIn;

namespace BelneVel.Reboot
{
	sealed class MessageHelper
	{
		#region Internal Members
		
		internal static IKRCModel krcModel;
        internal static IPlugIn plugIn;

		#endregion

		#region Constructors
		
		private MessageHelper()
		{
			
		}
		
		#endregion
		
		#region Methods
		
		internal static MessageData CreateInfo(Message id, params String[] parameter)
		{
			
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.Info, "POS", (Int32)id, plugIn.ModuleName,id.ToString(), parameter);

		}
		
		internal static MessageData SendInfo(Message id, params String[] parameter)
		{
			
			return krcModel.Messages.Add(CreateInfo(id, parameter));
		}
		
		/// <summary>
		/// The id is converted to an unsigned number, so a negative id would make Convert.ToUInt32
		/// throw OverflowException.
		/// </summary>
		internal static LogData CreateLog(LogMessage id, params String[] parameter)
		{
			return krcModel.LogBook.CreateLog(
				LogData.LogClasses.Application,
				LogData.LogTypes.Information,
				"POS",
				Convert.ToUInt32((Int32)id, CultureInfo.CurrentCulture),
				plugIn.ModuleName,
				Convert.ToString(id, CultureInfo.CurrentCulture),
				parameter);
		}
		
		internal static void WriteLog(LogMessage id, params String[] parameter)
		{
			krcModel.LogBook.Add(CreateLog(id, parameter));
		}

        /// <summary>
        /// The answers become the dialog's buttons and no parameters are passed, so isDeletable
        /// ends up empty.
        /// </summary>
        internal static DialogData ShowDialog(Message id, params String[] answers)
        {
            return (DialogData)krcModel.Messages.Add(CreateDialog(id, answers));

        }

        internal static DialogData CreateDialog(Message id, String[] answers, params String[] parameter)
        {

            // A button is visible only if its text is not blank after trimming, e.g. answers
            // "Yes", "", "No" give visible true, false, true.
            Boolean[] isDeletable = new Boolean[parameter.Length];
            Boolean[] isVisible = new Boolean[answers.Length];

            for (Int32 i = 0; i < isVisible.Length; i++)
            {
                if (answers[i].Trim().Length > 0)
                {
                    isVisible[i] = true;
                }
            }

            return krcModel.Messages.CreateDialog(MessageData.MessageTypes.Dialog, "POS", (Int32)id, plugIn.ModuleName, id.ToString(), answers, isVisible, parameter, isDeletable, DateTime.Now);
        }



		#endregion
	}
}
