// Stand-in for the device object of CCDPDeviceRefDll (the C++/CLI device-link library that can't
// be built here; DeviceManager.Manager.Device). It plays ONE diagnosis box on this machine and
// answers through ListenerManager, on its background thread.
//
// The box's details come from settings.txt in the program's folder ("key=value" lines, "#" starts
// a comment line), read again at every use:
//   Box.Name        name the box announces                       (default CCDP-Box)
//   Box.Id          its device id                                (default CCDP000001)
//   Box.Ip          address it answers on                        (default 127.0.0.1)
//   Box.Port        TCP port of its device functions             (default 6002)
//   Box.Fpga        firmware version it reports                  (default 1.0)
//   Box.Wifi        raw Wi-Fi strength, dBm + 255                (default 200)
//   Box.Voltage     supply voltage in mV                         (default 12600)
//   Box.Bios        1: a bind is answered with BindBios and the box starts in its loader (default 0)
//   Box.Scenario    path of the scenario file (relative to the program's folder)
// It hears detect broadcasts on UDP port 6001, names its own name as its Wi-Fi network, and every
// 2 s announces itself: Step1 while unbound, BS_STATUS while bound and idle.
//
// Messages (process_important's msg):
//   Detect, Step1              {"deviceNameAscii":"..","deviceId":"..","ip":"..","port":"..","fpga":".."}
//   Bind, BindBios, DataBin    {"id":"..","strength":"..","voltageH":"..","voltageL":"..","isBios":"0|1"}
//   BindFailTwice, Unbind      the device id
//   BS_STATUS                  ssid,enabled,associated,ip,signal,nameHex (nameHex: the ASCII name in hex)
//   other steps                a short text or ""
//
// Scenario file: one "command => hexframe" per line; "#" starts a comment line, spaces inside a
// frame are ignored. When the program sends a command, the box sends the frames of every line
// with that command, in file order, through process_dev. A command is the text passed to
// business_antisteel_command (the answer of a pop-up, or "01" + node address to connect the OBD
// link), or the name of the call: business_start, business_start_diagnose,
// business_start_antisteel, business_disconnect_obd. A frame is "mark1 mark2 flag win data...",
// e.g. "51 04 00 40 00 12" (diagnosis started at node 00.40.00.12), "71 09 01 00 00" (OBD link up),
// "71 09 60 01 ..." (pop-up window 01), "12 01" (diagnosis stopped). Every command is kept in
// Commands, in order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace CCDPDeviceRefDll
{
    public class DeviceInterface
    {
        // process_notify command that carries the answer of business_encrypt
        private const int EncryptNotify = 65535;

        private readonly object mLock = new object();
        private readonly List<string> mCommands = new List<string>();
        private readonly List<string> mLog = new List<string>();
        private readonly Timer mAnnouncer;
        private bool mBound;
        private bool mBios;
        private bool mOnApplication;
        private int mDetectPort = 6001;

        public DeviceInterface()
        {
            mBios = Setting("Box.Bios", "0") == "1";
            mAnnouncer = new Timer(Announce, null, 2000, 2000);
        }

        // Every command the program sent to the box, in order.
        public List<string> Commands
        {
            get
            {
                lock (mLock)
                {
                    return new List<string>(mCommands);
                }
            }
        }

        public void broadcast_detect(int port)
        {
            Log("> detect " + port);
            mDetectPort = port;
            if (port == 6001)
            {
                Send(EBusinessStep.Detect, DeviceJson());
            }
        }

        public void broadcast_detect_once()
        {
            broadcast_detect(mDetectPort);
        }

        public void broadcast_bind(string deviceId, string ip, int port)
        {
            Log("> bind " + deviceId + " " + ip + ":" + port);
            if (deviceId != Setting("Box.Id", "CCDP000001") || ip != Setting("Box.Ip", "127.0.0.1"))
            {
                Send(EBusinessStep.BindFailTwice, deviceId);
                return;
            }
            lock (mLock)
            {
                mBound = true;
            }
            Send(Setting("Box.Bios", "0") == "1" ? EBusinessStep.BindBios : EBusinessStep.Bind, StatusJson());
        }

        public void broadcast_unbind()
        {
            Log("> unbind");
            lock (mLock)
            {
                mBound = false;
                mOnApplication = false;
            }
            Send(EBusinessStep.Unbind, Setting("Box.Id", "CCDP000001"));
        }

        // The box restarts into its loader; the program it ran is gone.
        public void broadcast_reset()
        {
            Log("> reset");
            lock (mLock)
            {
                mBios = true;
                mOnApplication = false;
            }
        }

        // Stops the program the box was started with.
        public void bootstrap_stop()
        {
            Log("> bootstrap_stop");
            lock (mLock)
            {
                mOnApplication = false;
            }
        }

        public bool is_on_application()
        {
            lock (mLock)
            {
                return mOnApplication;
            }
        }

        // Closes the link: the box is no longer bound and says nothing about it.
        public void shutdown()
        {
            Log("> shutdown");
            lock (mLock)
            {
                mBound = false;
                mOnApplication = false;
            }
        }

        public void ExitProcess()
        {
            shutdown();
            mAnnouncer.Dispose();
        }

        // Hands the link's log over: appended to device.log in the program's folder.
        public void SendLog()
        {
            lock (mLock)
            {
                File.AppendAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.log"), mLog);
                mLog.Clear();
            }
        }

        public void reset_timeout()
        {
            Log("> reset_timeout");
        }

        public void resume_resent()
        {
            Log("> resume_resent");
        }

        // Connects to the box, loads the function's program and starts diagnosis (DeviceManager.StartDevice).
        public void business_start(string ip, int port, string license, string devFile, string xml)
        {
            Keep("business_start");
            if (!Bound() || ip != Setting("Box.Ip", "127.0.0.1") || port.ToString() != Setting("Box.Port", "6002"))
            {
                Error(EBusinessError.Timeout, EBusinessStep.TcpDeviceDoing, "no answer from " + ip + ":" + port);
                return;
            }
            Send(EBusinessStep.TcpDeviceDoing, "");
            Send(EBusinessStep.TcpDeviceDone, "");
            if (!File.Exists(devFile))
            {
                Send(EBusinessStep.DataNoDev, devFile);
                return;
            }
            if (!File.Exists(license))
            {
                Send(EBusinessStep.DataNoLicense, license);
                return;
            }
            Send(EBusinessStep.LoginDoing, "");
            Send(EBusinessStep.LoginDone, "");
            Send(EBusinessStep.DownloadDoing, "");
            Send(EBusinessStep.DownloadProgress, new FileInfo(devFile).Length + " bytes");
            Send(EBusinessStep.DownloadDone, "");
            Send(EBusinessStep.DataJumpingApp, Path.GetFileName(devFile));
            lock (mLock)
            {
                mBios = false;
                mOnApplication = true;
            }
            Send(EBusinessStep.JumpProgramDone, "");
            Send(EBusinessStep.DataBin, StatusJson());
            Send(EBusinessStep.StartDiagnoseDoing, "");
            Frames("business_start");
            Send(EBusinessStep.StartDiagnoseDone, "");
        }

        public void business_start_diagnose()
        {
            Keep("business_start_diagnose");
            Send(EBusinessStep.StartDiagnoseDoing, "");
            Frames("business_start_diagnose");
            Send(EBusinessStep.StartDiagnoseDone, "");
        }

        public void business_start_antisteel()
        {
            Keep("business_start_antisteel");
            Send(EBusinessStep.StartFunDoing, "");
            Frames("business_start_antisteel");
            Send(EBusinessStep.StartFunDone, "");
        }

        public void business_disconnect_obd()
        {
            Keep("business_disconnect_obd");
            Send(EBusinessStep.DisconnectObdDoing, "");
            Frames("business_disconnect_obd");
            Send(EBusinessStep.DisconnectObdDone, "");
        }

        public void business_antisteel_command(string command)
        {
            Keep(command);
            Frames(command);
        }

        // The box encrypts (or decrypts) a hex block with its id: each byte XOR the id's bytes.
        public void business_encrypt(string hex)
        {
            Keep("business_encrypt");
            byte[] key = Encoding.ASCII.GetBytes(Setting("Box.Id", "CCDP000001"));
            var sb = new StringBuilder();
            for (int i = 0; i + 1 < hex.Length; i += 2)
            {
                sb.Append((Convert.ToByte(hex.Substring(i, 2), 16) ^ key[i / 2 % key.Length]).ToString("X2"));
            }
            string answer = sb.ToString();
            ListenerManager.manager().Post(l => l.process_notify(EncryptNotify, true, answer));
        }

        // ---- the box's side

        private void Announce(object state)
        {
            try
            {
                if (!Bound())
                {
                    Send(EBusinessStep.Step1, DeviceJson());
                }
                else if (!is_on_application())
                {
                    Send(EBusinessStep.BS_STATUS, StatusCsv());
                }
            }
            catch (IOException)
            {
                // settings.txt is being written by the program: the box announces next time
            }
        }

        private bool Bound()
        {
            lock (mLock)
            {
                return mBound;
            }
        }

        private void Keep(string command)
        {
            Log("> " + command);
            lock (mLock)
            {
                mCommands.Add(command);
            }
        }

        private void Log(string line)
        {
            lock (mLock)
            {
                mLog.Add(DateTime.Now.ToString("HH:mm:ss.fff ") + line);
            }
        }

        private void Send(EBusinessStep step, string msg)
        {
            Log("< " + step + " " + msg);
            var level = step <= EBusinessStep.RereadyConnectBind ? EBusinessLevel.Important : EBusinessLevel.Normal;
            ListenerManager.manager().Post(l => l.process_important(level, step, msg));
        }

        private void Error(EBusinessError error, EBusinessStep step, string msg)
        {
            Log("< " + error + " " + step + " " + msg);
            ListenerManager.manager().Post(l => l.process_error(error, step, msg));
        }

        // Sends the scenario's frames for a command.
        private void Frames(string command)
        {
            string path = Setting("Box.Scenario", "");
            if (path.Length == 0)
            {
                return;
            }
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            foreach (var line in File.ReadAllLines(path))
            {
                int arrow = line.IndexOf("=>", StringComparison.Ordinal);
                if (line.TrimStart().StartsWith("#") || arrow < 0)
                {
                    continue;
                }
                string key = line.Substring(0, arrow).Trim();
                if (key == command)
                {
                    string frame = line.Substring(arrow + 2).Replace(" ", "").Replace("\t", "").ToUpperInvariant();
                    Log("< frame " + frame);
                    ListenerManager.manager().Post(l => l.process_dev(frame));
                }
            }
        }

        private string DeviceJson()
        {
            return Json("deviceNameAscii", Setting("Box.Name", "CCDP-Box"),
                        "deviceId", Setting("Box.Id", "CCDP000001"),
                        "ip", Setting("Box.Ip", "127.0.0.1"),
                        "port", Setting("Box.Port", "6002"),
                        "fpga", Setting("Box.Fpga", "1.0"));
        }

        private string StatusJson()
        {
            int mv = int.Parse(Setting("Box.Voltage", "12600"));
            bool bios;
            lock (mLock)
            {
                bios = mBios;
            }
            return Json("id", Setting("Box.Id", "CCDP000001"),
                        "strength", Setting("Box.Wifi", "200"),
                        "voltageH", ((mv >> 8) & 0xFF).ToString(),
                        "voltageL", (mv & 0xFF).ToString(),
                        "isBios", bios ? "1" : "0");
        }

        private string StatusCsv()
        {
            string name = Setting("Box.Name", "CCDP-Box");
            return string.Join(",", name, "1", "1", Setting("Box.Ip", "127.0.0.1"),
                               Setting("Box.Wifi", "200"), BitConverter.ToString(Encoding.ASCII.GetBytes(name)).Replace("-", ""));
        }

        private static string Json(params string[] pairs)
        {
            var sb = new StringBuilder("{");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                sb.Append(i == 0 ? "\"" : ",\"").Append(pairs[i]).Append("\":\"")
                  .Append(pairs[i + 1].Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            }
            return sb.Append('}').ToString();
        }

        private static string Setting(string key, string fallback)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (!line.StartsWith("#") && eq > 0 && line.Substring(0, eq).Trim() == key)
                    {
                        return line.Substring(eq + 1).Trim();
                    }
                }
            }
            return fallback;
        }
    }
}
