/*
 * Connection states exchanged with the COM server as fixed integer values.
 */
namespace OPCTypeLibrary
{
	/// <summary>
	/// ConnStatTypes 
	///</summary>
	public enum ConnStatTypes
	{
		ConnectionPending = 0,
		ConnectionOk = 1,
		ConnectionKo = 2
	}
}
