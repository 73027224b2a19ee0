using System.Runtime.InteropServices;

namespace LEDDeviceServiceEx
{
    /// <summary>
    /// 控制卡厂商动态库QYLED.dll的接口
    /// </summary>
    public class QYLED_DLL
    {
        /// <summary>
        /// 发送内码文字，返回0表示成功
        /// </summary>
        [DllImport("QYLED.dll")]
        public static extern int SendInternalText_Net(string text, string cardIP, int netProtocol, int areaWidth
                                                        , int areaHeight, int uid, int ledColor, int showType
                                                        , int moveSpeed, int stopTime, int fontColor, int fontStyle
                                                        , int fontSize, int updateStyle, bool powerOffSave);
    }
}
