/*
 * Declares the members a receiver of log and progress notifications implements.
 */
namespace Utils
{
	public interface ILogReceiver
	{
		void AddLog(string msg, bool isError);
		void PrgInit(long size);
		void PrgChange(long p);
		void PrgDone();
		void PrgCircle(bool start);
		void DoEvents();
	}
}
