/*
 * Chartboost click failure reasons, numbered zero to three.
 */
namespace ChartboostSDK
{
	public enum CBClickError : int {
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3
	}
}
