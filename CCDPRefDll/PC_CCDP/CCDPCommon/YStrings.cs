namespace CCDPRefDll.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// The text keys. Each key's value is its own path; YTextMap.Get turns it into the text of the
    /// current language (Lang/&lt;lang&gt;.txt).
    /// </summary>
    public static class YStrings
    {
        /// <summary>
        /// The text of a key in the current language.
        /// </summary>
        public static string Get(string key)
        {
            return YTextMap.Get(key);
        }

        public static class AddLicense
        {
            public const string IfBuy = "AddLicense.IfBuy";
            public const string TipAddLicense = "AddLicense.TipAddLicense";
            public const string TipAddLicense2 = "AddLicense.TipAddLicense2";
            public const string TipAddLicense4 = "AddLicense.TipAddLicense4";
            public const string TipCardNo = "AddLicense.TipCardNo";
            public const string TipCommit = "AddLicense.TipCommit";
            public const string TipInput = "AddLicense.TipInput";
            public const string TipMoveLicense = "AddLicense.TipMoveLicense";
            public const string TipMoveLicense2 = "AddLicense.TipMoveLicense2";
            public const string TipMoveLicense3 = "AddLicense.TipMoveLicense3";
            public const string TipMoveLicense4 = "AddLicense.TipMoveLicense4";
            public const string TipMoveLicense5 = "AddLicense.TipMoveLicense5";
            public const string TipMoveLicense6 = "AddLicense.TipMoveLicense6";
            public const string TipMoveLicense7 = "AddLicense.TipMoveLicense7";
        }

        public static class Authorize
        {
            public const string AuthAlready = "Authorize.AuthAlready";
            public const string AuthAuthTime = "Authorize.AuthAuthTime";
            public const string AuthCurrent = "Authorize.AuthCurrent";
            public const string AuthDeviceId = "Authorize.AuthDeviceId";
            public const string AuthFileNotDownload = "Authorize.AuthFileNotDownload";
            public const string AuthFileStatus = "Authorize.AuthFileStatus";
            public const string AuthFileYetDownload = "Authorize.AuthFileYetDownload";
            public const string AuthFunctionId = "Authorize.AuthFunctionId";
            public const string AuthFunctionName = "Authorize.AuthFunctionName";
            public const string AuthModuleName = "Authorize.AuthModuleName";
            public const string AuthNotConnected = "Authorize.AuthNotConnected";
            public const string AuthUpdate = "Authorize.AuthUpdate";
        }

        public static class Bluetooth
        {
            public const string Cancel = "Bluetooth.Cancel";
            public const string ClosePort = "Bluetooth.ClosePort";
            public const string Config = "Bluetooth.Config";
            public const string Configuring = "Bluetooth.Configuring";
            public const string Connecting = "Bluetooth.Connecting";
            public const string Device = "Bluetooth.Device";
            public const string ListWifiTitle = "Bluetooth.ListWifiTitle";
            public const string ManualWifi = "Bluetooth.ManualWifi";
            public const string NoPassword = "Bluetooth.NoPassword";
            public const string NoSerialport = "Bluetooth.NoSerialport";
            public const string NoWifi = "Bluetooth.NoWifi";
            public const string Occupied = "Bluetooth.Occupied";
            public const string Ok = "Bluetooth.Ok";
            public const string OpenPort = "Bluetooth.OpenPort";
            public const string OpenPortFirst = "Bluetooth.OpenPortFirst";
            public const string Password = "Bluetooth.Password";
            public const string ResetNext = "Bluetooth.ResetNext";
            public const string ResetTip = "Bluetooth.ResetTip";
            public const string RetryConfig = "Bluetooth.RetryConfig";
            public const string RetryConnect = "Bluetooth.RetryConnect";
            public const string Rssi = "Bluetooth.Rssi";
            public const string Scan = "Bluetooth.Scan";
            public const string SelectDevice = "Bluetooth.SelectDevice";
            public const string SelectPort = "Bluetooth.SelectPort";
            public const string SelectPort2 = "Bluetooth.SelectPort2";
            public const string SelectPort3 = "Bluetooth.SelectPort3";
            public const string Serialport = "Bluetooth.Serialport";
            public const string Start = "Bluetooth.Start";
            public const string StopScan = "Bluetooth.StopScan";
            public const string WifiName = "Bluetooth.WifiName";
            public const string WifiType = "Bluetooth.WifiType";
        }

        public static class Bottom
        {
            public const string MainFrameTech1 = "Bottom.MainFrameTech1";
            public const string MainFrameTech2 = "Bottom.MainFrameTech2";
        }

        public static class Business
        {
            public const string Back = "Business.Back";
            public const string BoxNotBind = "Business.BoxNotBind";
            public const string BoxOnBusy = "Business.BoxOnBusy";
            public const string BoxSearching = "Business.BoxSearching";
            public const string Detail = "Business.Detail";
            public const string Help = "Business.Help";
            public const string OpenHexEditor = "Business.OpenHexEditor";
            public const string TipBusiness3 = "Business.TipBusiness3";
            public const string ViewPicture = "Business.ViewPicture";
        }

        public static class Chat
        {
            public const string SaleSupportSuffix = "Chat.SaleSupportSuffix";
            public const string TechSupportSuffix = "Chat.TechSupportSuffix";
        }

        public static class DeviceBind
        {
            public const string BindDeviceList = "DeviceBind.BindDeviceList";
            public const string Unbound = "DeviceBind.Unbound";
            public const string Untie = "DeviceBind.Untie";
        }

        public static class Diagniosis
        {
            public const string ConnectObdDoing = "Diagniosis.ConnectObdDoing";
            public const string ConnectObdDone = "Diagniosis.ConnectObdDone";
            public const string ConnectToObdWarn1 = "Diagniosis.ConnectToObdWarn1";
            public const string DeductDoing = "Diagniosis.DeductDoing";
            public const string DeductDone = "Diagniosis.DeductDone";
            public const string DiagDataErr = "Diagniosis.DiagDataErr";
            public const string DiagDownloading = "Diagniosis.DiagDownloading";
            public const string DiagFileError = "Diagniosis.DiagFileError";
            public const string DiagResend2 = "Diagniosis.DiagResend2";
            public const string DiagUploading = "Diagniosis.DiagUploading";
            public const string DisconnectObdDoing = "Diagniosis.DisconnectObdDoing";
            public const string DisconnectObdDone = "Diagniosis.DisconnectObdDone";
            public const string DownloadDoing = "Diagniosis.DownloadDoing";
            public const string DownloadDone = "Diagniosis.DownloadDone";
            public const string DownloadProgress = "Diagniosis.DownloadProgress";
            public const string LoadProgram = "Diagniosis.LoadProgram";
            public const string LoginDoing = "Diagniosis.LoginDoing";
            public const string LoginDone = "Diagniosis.LoginDone";
            public const string QuitDiagniosisDoing = "Diagniosis.QuitDiagniosisDoing";
            public const string QuitDiagniosisDone = "Diagniosis.QuitDiagniosisDone";
            public const string StartDiagniosisDoing = "Diagniosis.StartDiagniosisDoing";
            public const string StartDiagniosisDone = "Diagniosis.StartDiagniosisDone";
            public const string StartDiagnoseWarn1 = "Diagniosis.StartDiagnoseWarn1";
            public const string StartFunDoing = "Diagniosis.StartFunDoing";
            public const string StartFunDone = "Diagniosis.StartFunDone";
            public const string StartProgramDone = "Diagniosis.StartProgramDone";
            public const string StopDiagniosisDoing = "Diagniosis.StopDiagniosisDoing";
            public const string StopDiagniosisDone = "Diagniosis.StopDiagniosisDone";
            public const string TcpDeviceDoing = "Diagniosis.TcpDeviceDoing";
            public const string TcpDeviceDone = "Diagniosis.TcpDeviceDone";
            public const string TcpSecurityDoing = "Diagniosis.TcpSecurityDoing";
            public const string TcpSecurityDone = "Diagniosis.TcpSecurityDone";
            public const string WaitForDirect = "Diagniosis.WaitForDirect";
        }

        public static class Filter
        {
            public const string ImageFilter = "Filter.ImageFilter";
        }

        public static class Global
        {
            public const string Cancel = "Global.Cancel";
            public const string Caption = "Global.Caption";
            public const string Ok = "Global.Ok";
            public const string PleaseInput = "Global.PleaseInput";
            public const string Search = "Global.Search";
        }

        public static class Hex
        {
            public const string HexDataChooseCancel = "Hex.HexDataChooseCancel";
            public const string HexDataChooseEnd = "Hex.HexDataChooseEnd";
            public const string HexDataChooseOk = "Hex.HexDataChooseOk";
            public const string HexDataChooseStart = "Hex.HexDataChooseStart";
            public const string HexDataChooseTitle = "Hex.HexDataChooseTitle";
            public const string HexDataImportCancel = "Hex.HexDataImportCancel";
            public const string HexDataImportChars = "Hex.HexDataImportChars";
            public const string HexDataImportCyclic = "Hex.HexDataImportCyclic";
            public const string HexDataImportEnd = "Hex.HexDataImportEnd";
            public const string HexDataImportFile = "Hex.HexDataImportFile";
            public const string HexDataImportFileName = "Hex.HexDataImportFileName";
            public const string HexDataImportOk = "Hex.HexDataImportOk";
            public const string HexDataImportStart = "Hex.HexDataImportStart";
            public const string HexDataImportTitle = "Hex.HexDataImportTitle";
            public const string TipDataLengthNotMatch = "Hex.TipDataLengthNotMatch";
            public const string TipDevChoose1 = "Hex.TipDevChoose1";
            public const string TipDevChoose2 = "Hex.TipDevChoose2";
            public const string TipDevChoose3 = "Hex.TipDevChoose3";
            public const string TipDevChoose4 = "Hex.TipDevChoose4";
            public const string TipErrorMenuFile = "Hex.TipErrorMenuFile";
            public const string TipLengthNotMultiple = "Hex.TipLengthNotMultiple";
            public const string TipNotCorrectAddress = "Hex.TipNotCorrectAddress";
            public const string TipNotCorrectFillData = "Hex.TipNotCorrectFillData";
            public const string TipNotCorrectLength = "Hex.TipNotCorrectLength";
            public const string TipOverflowMax = "Hex.TipOverflowMax";
            public const string TipPin1 = "Hex.TipPin1";
            public const string TipPin10 = "Hex.TipPin10";
            public const string TipPin11 = "Hex.TipPin11";
            public const string TipPin12 = "Hex.TipPin12";
            public const string TipPin13 = "Hex.TipPin13";
            public const string TipPin14 = "Hex.TipPin14";
            public const string TipPin15 = "Hex.TipPin15";
            public const string TipPin16 = "Hex.TipPin16";
            public const string TipPin17 = "Hex.TipPin17";
            public const string TipPin2 = "Hex.TipPin2";
            public const string TipPin3 = "Hex.TipPin3";
            public const string TipPin4 = "Hex.TipPin4";
            public const string TipPin5 = "Hex.TipPin5";
            public const string TipPin6 = "Hex.TipPin6";
            public const string TipPin7 = "Hex.TipPin7";
            public const string TipPin8 = "Hex.TipPin8";
            public const string TipPin9 = "Hex.TipPin9";
            public const string TipStartAddressMustLess = "Hex.TipStartAddressMustLess";
            public const string TitleIcp = "Hex.TitleIcp";
            public const string TitleObp = "Hex.TitleObp";
        }

        public static class Hotspot
        {
            public const string ConfigWifi = "Hotspot.ConfigWifi";
            public const string Password = "Hotspot.Password";
            public const string PasswordTip = "Hotspot.PasswordTip";
            public const string Set1 = "Hotspot.Set1";
            public const string Set2 = "Hotspot.Set2";
            public const string Set3 = "Hotspot.Set3";
            public const string Set4 = "Hotspot.Set4";
            public const string WifiName = "Hotspot.WifiName";
            public const string WifiStatus = "Hotspot.WifiStatus";
        }

        public static class Lang
        {
            public const string LangChn = "Lang.LangChn";
            public const string LangEng = "Lang.LangEng";
            public const string LangSwicth = "Lang.LangSwicth";
        }

        public static class Me
        {
            public const string ItemAbout = "Me.ItemAbout";
            public const string ItemChangePassword = "Me.ItemChangePassword";
            public const string ItemDeviceAuth = "Me.ItemDeviceAuth";
            public const string ItemFtp = "Me.ItemFtp";
            public const string ItemMyDevice = "Me.ItemMyDevice";
            public const string ItemPersonalInfo = "Me.ItemPersonalInfo";
            public const string ItemSlience = "Me.ItemSlience";
            public const string ItemSystemSetting = "Me.ItemSystemSetting";
            public const string ItemVin = "Me.ItemVin";
            public const string LoginX = "Me.LoginX";
            public const string Logout = "Me.Logout";
        }

        public static class Net
        {
            public const string Line1 = "Net.Line1";
            public const string Line2 = "Net.Line2";
        }

        public static class Placeholder
        {
            public const string Account = "Placeholder.Account";
        }

        public static class Process
        {
            public const string Check = "Process.Check";
            public const string Occupied = "Process.Occupied";
            public const string Port = "Process.Port";
            public const string Terminal = "Process.Terminal";
        }

        public static class RemoteFile
        {
            public const string ConnectFail = "RemoteFile.ConnectFail";
            public const string OpenFtpFail = "RemoteFile.OpenFtpFail";
            public const string Scanning = "RemoteFile.Scanning";
        }

        public static class Setup
        {
            public const string BindToDevice = "Setup.BindToDevice";
            public const string Clear = "Setup.Clear";
            public const string Hotspot = "Setup.Hotspot";
            public const string Init = "Setup.Init";
            public const string Net = "Setup.Net";
            public const string SwitchLang = "Setup.SwitchLang";
            public const string SwitchSrv = "Setup.SwitchSrv";
            public const string Update = "Setup.Update";
        }

        public static class Tips
        {
            public static class Incorrect
            {
                public const string DeviceStatusIncorret2 = "Tips.Incorrect.DeviceStatusIncorret2";
                public const string InvalidPassword = "Tips.Incorrect.InvalidPassword";
                public const string NetLinkFail = "Tips.Incorrect.NetLinkFail";
                public const string NoDev = "Tips.Incorrect.NoDev";
                public const string NoGroupIcon = "Tips.Incorrect.NoGroupIcon";
                public const string NoGroupName = "Tips.Incorrect.NoGroupName";
                public const string NoLic = "Tips.Incorrect.NoLic";
                public const string NotConnectDevice = "Tips.Incorrect.NotConnectDevice";
                public const string NotLogin = "Tips.Incorrect.NotLogin";
                public const string ReadResourceFileFail = "Tips.Incorrect.ReadResourceFileFail";
            }

            public static class Question
            {
                public const string ForceQuitBusiness = "Tips.Question.ForceQuitBusiness";
                public const string HasNewVersion = "Tips.Question.HasNewVersion";
                public const string HasNewVersion2 = "Tips.Question.HasNewVersion2";
                public const string RestartAppForServer = "Tips.Question.RestartAppForServer";
                public const string ShouldQuitApp = "Tips.Question.ShouldQuitApp";
                public const string SwitchToChineseApp = "Tips.Question.SwitchToChineseApp";
            }
        }

        public static class Title
        {
            public const string AddGroup = "Title.AddGroup";
            public const string AddGroupMember = "Title.AddGroupMember";
            public const string AuthTitle = "Title.AuthTitle";
            public const string BluetoothReset = "Title.BluetoothReset";
            public const string BluetoothWifi = "Title.BluetoothWifi";
            public const string ChangePassword = "Title.ChangePassword";
            public const string Detail = "Title.Detail";
            public const string Device = "Title.Device";
            public const string DeviceList = "Title.DeviceList";
            public const string ForgetPassword = "Title.ForgetPassword";
            public const string FriendList = "Title.FriendList";
            public const string GroupMember = "Title.GroupMember";
            public const string Groups = "Title.Groups";
            public const string Help = "Title.Help";
            public const string Hotspot = "Title.Hotspot";
            public const string MineInformation = "Title.MineInformation";
            public const string More = "Title.More";
            public const string NewFriend = "Title.NewFriend";
            public const string RemoteFileTitle = "Title.RemoteFileTitle";
            public const string RemotePhoneTitle = "Title.RemotePhoneTitle";
            public const string SearchTechnician = "Title.SearchTechnician";
            public const string Setting = "Title.Setting";
            public const string SwitchLang = "Title.SwitchLang";
            public const string SwitchServer = "Title.SwitchServer";
            public const string TechnicianSetup = "Title.TechnicianSetup";
            public const string Technicians = "Title.Technicians";
        }
    }
}
