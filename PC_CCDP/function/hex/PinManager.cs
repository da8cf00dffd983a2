using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// 引脚检测
    /// </summary>
    public class PinManager
    {
        /// <summary>
        /// 默认电压
        /// </summary>
        public readonly static string VoltageV50 = "5V0";

        /// <summary>
        /// 默认电压
        /// </summary>
        public readonly static string VoltageV33 = "3V3";

        /// <summary>
        /// 默认电压
        /// </summary>
        public readonly static string VoltageV120 = "ICP";
        /// <summary>
        /// OBP
        /// </summary>
        public readonly static int VoltageObp = 1;

        /// <summary>
        /// ICP
        /// </summary>
        public readonly static int VoltageIcp = 2;

        /// <summary>
        /// 管理器
        /// </summary>
        private readonly static PinManager MPinManager = new PinManager();

        /// <summary>
        /// 管理器
        /// </summary>
        public static PinManager Pin
        {
            get
            {
                // There is a single shared instance, because the constructor is private and the
                // instance is created once in a static field.
                return MPinManager;
            }
        }

        /// <summary>
        /// 读取初始状态EOL.bin,OBP 引脚检测
        /// </summary>
        public readonly static int PinStatusStartup = 0x0000;

        /// <summary>
        /// 读取时 Hex 数据 两个0xFF引脚检测
        /// </summary>
        public readonly static int PinStatusRead = 0x0001;

        /// <summary>
        /// 写 Hex 数据 两个0xFF引脚检测
        /// </summary>
        public readonly static int PinStatusWrite = 0x0002;

        /// <summary>
        /// 校验 Hex 数据 两个0xFF引脚检测
        /// </summary>
        public readonly static int PinStatusCheck = 0x0003;

        /// <summary>
        /// 点击检测 ICP 引脚检测
        /// </summary>
        public readonly static int PinStatusDetect = 0x0004;

        /// <summary>
        /// 指定引脚描述
        /// </summary>
        private PinInformation _mPinInformation;

        /// <summary>
        /// 构造函数
        /// </summary>
        private PinManager()
        {
        }

        /// <summary>
        /// 引脚描述
        /// </summary>
        public PinInformation PinInfo
        {
            get
            {
                return _mPinInformation;
            }
        }

        /// <summary>
        /// 状态值
        /// </summary>
        public int PinStatus { get; set; }

        /// <summary>
        /// 电压状态值
        /// </summary>
        public int VoltageState { get; set; }

        /// <summary>
        /// 读取引脚描述文件
        /// </summary>
        /// <param name="path">引脚描述文件</param>
        /// <returns>引脚描述</returns>
        public PinInformation ReadPinInformation(string path)
        {
            // The previous description is cleared first, so after any failure PinInfo is null
            // rather than stale.
            _mPinInformation = null;

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // A missing file is downloaded only when online, and the same path is then read. Being
            // offline or a failed download returns null.
            if (false == File.Exists(path))
            {
                //如果当前本地文件不存在，那么判断当前是否为离线状态
                if (YCache.Cache.Online)
                {
                    //去远程下载资源
                    if (false == ResourceDownloader.DownloadResource(path))
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            _mPinInformation = PinReader.Read(path);

            return _mPinInformation;
        }
    }

    /// <summary>
    /// 引脚描述 
    /// 例如:
    /// <?xml version="1.0" encoding="utf-8"?>
    /// <!--5V0电压 70组件引脚检测-->
    /// <XDocument>
    ///     <PinInformation PinName="70组件" Voltage="5V0" PinTotal="8">
    ///         <PinItem Number="1" Name="CAN+" Mark="" Class="00" StatusOffset="1"/>
    ///         <PinItem Number="2" Name="CAN分裂点(120Ω)" Mark="串接电阻" Class="01" StatusOffset="2"/>
    ///         <PinItem Number="3" Name="GND" Mark="" Class="02" StatusOffset="3"/>
    ///         <PinItem Number="4" Name="CAN分列点(120Ω)" Mark="串接电阻" Class="01" StatusOffset="4"/>
    ///         <PinItem Number="5" Name="TXD" Mark="内网通信" Class="00" StatusOffset="5"/>
    ///         <PinItem Number="6" Name="低速CAN" Mark="多媒体CAN" Class="00" StatusOffset="6"/>
    ///         <PinItem Number="7" Name="RXD" Mark="内网通信" Class="00" StatusOffset="7"/>
    ///         <PinItem Number="8" Name="CAN-" Mark="" Class="00" StatusOffset="8"/>
    ///         <HelpPath>
    ///             <PinItem Name="Help1" Path="Resource/image/Help.png"/>
    ///             <PinItem Name="Help2" Path="Resource/image/Help.png"/>
    ///         </HelpPath>
    ///     </PinInformation>
    /// </XDocument>
    /// </summary>
    public class PinInformation
    {
        /// <summary>
        /// 引脚名称
        /// </summary>
        public string PinName;
        /// <summary>
        /// 引脚使用电压
        /// </summary>
        public string Voltage;
        /// <summary>
        /// 引脚数量
        /// </summary>
        public int PinTotal;
        /// <summary>
        /// 引脚描述
        /// </summary>
        public List<PinItem> PinItems;
        /// <summary>
        /// 帮助信息图片路径
        /// </summary>
        public Dictionary<string, string> HelpPath;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PinInformation()
        {
            // Both collections exist from construction, so they are never null unless reassigned.
            PinItems = new List<PinItem>();
            HelpPath = new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// 引脚描述 
    /// 例如:
    /// <PinItem Number="2" Name="CAN分裂点(120Ω)" Mark="串接电阻" Class="01" StatusOffset="2"/> 
    /// Number="2"
    /// Name="CAN分裂点(120Ω)" 
    /// Mark="串接电阻" 
    /// Class="01" 
    /// StatusOffset="2"
    /// </summary>
    public class PinItem
    {
        /// <summary>
        /// 引脚物理序号
        /// </summary>
        public int Number;

        /// <summary>
        /// 引脚名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 引脚备注
        /// </summary>
        public string Mark;

        /// <summary>
        /// 异常等级
        /// </summary>
        public string Clase;

        /// <summary>
        /// 引脚状态值中的偏移
        /// </summary>
        public int StatusOffset;

        /// <summary>
        /// 文本显示大小
        /// </summary>
        public SizeF TextSize;

        /// <summary>
        /// 绘制图标颜色
        /// 默认  Color.Silver
        /// 注意  Color.Yellow
        /// 异常  Color.Red
        /// 正常  Color.LawnGreen
        /// </summary>
        public Color PinColor;

        /// <summary>
        /// 引脚值
        /// </summary>
        public int PinValue;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PinItem()
        {
            // New pins start grey, matching the empty-pin legend in the check dialog.
            PinColor = Pin.ColorNull;
        }
    }
}
