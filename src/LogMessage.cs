/*
 * Log entry numbers; CreateLog sends the value as the log number.
 */
namespace BelneVel.Reboot
{
	enum LogMessage
	{
		LogStartTypeChanged = 2,
	}
}
