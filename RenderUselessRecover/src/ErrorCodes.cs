/*
 * Short codes a step writes to Message when the device answered but its answer was rejected.
 */
namespace RenderUselessRecover
{
	public static class ErrorCodes
	{
		public static readonly string ERROR_INV_STATE = "INV_STATE";
		public static readonly string ERROR_INV_RESP = "INV_RESP";
		public static readonly string ERROR_INV_SIG = "INV_SIG";
		public static readonly string ERROR_CALL_FAILED = "CALL_FAILED";
	}
}
