/*
 * Native ad callback signatures, including a validation callback with a bool result; each internal
 * variant takes an int uniqueId before the same arguments as its public counterpart.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    internal delegate void FBNativeAdBridgeValidationExternalCallback(int uniqueId, bool success);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
