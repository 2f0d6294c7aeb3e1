/*
 * Numbers for info messages and the shutdown dialog; values run 1 to 4.
 */
namespace BelneVel.Reboot
{
	enum Message
	{
        DlgShutDown = 1,
        MsgStartTypeChanged,
        MsgStartTypeNotChanged,
        MsgWait
    }
}
