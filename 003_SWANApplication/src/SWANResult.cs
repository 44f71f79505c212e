/*
 * Result codes: S_OK means success and each E_ member a failure; E_Unknown is the default.
 */
namespace SWANApplication
{
    public enum SWANResult
    {
        E_Unknown,
        S_OK,
        E_CameraFunctionFailed,
        E_ProcessingFailed,
        E_WriteFileFailed,
        E_Failed,
    }
}
