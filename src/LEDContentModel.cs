/*
 * Holds the display settings for one piece of text sent to an LED panel; most fields start from a
 * fixed default, while the content and UID start as null and 0. Every property simply reads or
 * writes its backing field with no checks, so any value is accepted. LEDProtocol.WriteLEDContent
 * reads one model per send and passes its content, size, UID, display and font settings unchanged
 * to QYLED_DLL.SendInternalText_Net.
 */
namespace LEDDeviceServiceEx
{
    /// <summary>
    /// LED设备内容模型
    /// </summary>
    public class LEDContentModel
    {
        /// <summary>
        /// These defaults are used as they stand for any model whose property is never set; the
        /// code gives the numbers no meaning beyond passing them on to the send call.
        /// </summary>
        private int _NetProtocol = 1;
        private int _AreaWidth = 112;
        private int _AreaHeight = 26;
        /// <summary>
        /// From here on the backing fields are public, so callers can write them directly as well
        /// as through the properties, and both routes change the same value.
        /// </summary>
        public int _LEDColor = 0;
        public int _ShowType = 9;
        public int _MoveSpeed = 1;
        public int _StopTime = 255;
        public int _FontColor = 1;
        public int _FontStyle = 1;
        public int _FontSize = 2;
        public int _UpdateStyle = 2;
        public bool _SaveType = false;
        /// <summary>
        /// 素材内容
        /// </summary>
        private string materialContent;

        public string MaterialContent
        {
            get { return materialContent; }
            set { materialContent = value; }
        }

        /// <summary>
        /// 网络协议
        /// </summary>
        public int NetProtocol
        {
            get
            {
                return _NetProtocol;
            }
            set
            {
                _NetProtocol = value;
            }
        }

        /// <summary>
        /// 素材宽度
        /// </summary>
        public int AreaWidth
        {
            // No check ties width or height to the panel size, so the values go to the device
            // exactly as given.
            get
            {
                return _AreaWidth;
            }
            set
            {
                _AreaWidth = value;
            }
        }

        /// <summary>
        /// 素材高度
        /// </summary>
        public int AreaHeight
        {
            get
            {
                return _AreaHeight;
            }
            set
            {
                _AreaHeight = value;
            }
        }

        /// <summary>
        /// 素材唯一标识
        /// </summary>
        private int uid;

        public int UID
        {
            get { return uid; }
            set { uid = value; }
        }

        /// <summary>
        /// LED设备颜色
        /// </summary>
        public int LEDColor
        {
            get
            {
                return _LEDColor;
            }
            set
            {
                _LEDColor = value;
            }
        }


        /// <summary>
        /// 动画效果
        /// </summary>
        public int ShowType
        {
            get
            {
                return _ShowType;
            }
            set
            {
                _ShowType = value;
            }
        }


        /// <summary>
        /// 动画速度
        /// </summary>
        public int MoveSpeed
        {
            get
            {
                return _MoveSpeed;
            }
            set
            {
                _MoveSpeed = value;
            }
        }


        /// <summary>
        /// 停留时间
        /// </summary>
        public int StopTime
        {
            get
            {
                return _StopTime;
            }
            set
            {
                _StopTime = value;
            }
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public int FontColor
        {
            get
            {
                return _FontColor;
            }
            set
            {
                _FontColor = value;
            }
        }

        /// <summary>
        /// 字体风格
        /// </summary>
        public int FontStyle
        {
            get
            {
                return _FontStyle;
            }
            set
            {
                _FontStyle = value;
            }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }

        /// <summary>
        /// Read by the send code and passed as the update style argument, right after the font
        /// size.
        /// </summary>
        public int UpdateStyle
        {
            get
            {
                return _UpdateStyle;
            }
            set
            {
                _UpdateStyle = value;
            }
        }

        public bool SaveType
        {
            get
            {
                return _SaveType;
            }
            set
            {
                _SaveType = value;
            }
        }
    }
}
