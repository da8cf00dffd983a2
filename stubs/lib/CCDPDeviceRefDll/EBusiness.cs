// Stand-in for the enums of CCDPDeviceRefDll (the C++/CLI device-link library that can't be built
// here): the values the program's files use.
namespace CCDPDeviceRefDll
{
    public enum EBusinessLevel
    {
        Normal,
        Important
    }

    public enum EBusinessError
    {
        Retry,
        Timeout
    }

    public enum EBusinessStep
    {
        // Finding and binding the box
        Detect,
        Step1,
        Bind,
        BindBios,
        BindFailTwice,
        Unbind,
        LostLinkSure,
        LostBind,
        RereadyConnectBind,
        // Box status reports
        BS_CONNECT,
        BS_CONNECT2,
        BS_DISCONNECT,
        BS_STATUS,
        // Starting a device function
        TcpSecurityDoing,
        TcpSecurityDone,
        TcpDeviceDoing,
        TcpDeviceDone,
        LoginDoing,
        LoginDone,
        DeductDoing,
        DeductDone,
        DownloadDoing,
        DownloadProgress,
        DownloadDone,
        DataJumpingApp,
        JumpProgramDone,
        DataNoLicense,
        DataNoDev,
        DataLoc,
        DataBin,
        DataWds,
        StartFunDoing,
        StartFunDone,
        StartDiagnoseDoing,
        StartDiagnoseDone,
        ConnectObdDoing,
        ConnectObdDone,
        ConnectChassis,
        Authenticate,
        SubContinue,
        ShowInfo,
        ShowConfirmMessage2,
        // Ending a device function
        DisconnectObdDoing,
        DisconnectObdDone,
        QuitDiagnoseDoing,
        QuitDiagnoseDone,
        StopDiagnoseDoing,
        StopDiagnoseDone
    }
}
