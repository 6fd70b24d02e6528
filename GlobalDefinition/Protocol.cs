/*
 * Defines the byte codes used to build and read frames exchanged with a USB HID conference device,
 * plus the Windows message IDs used to pass received device data along. Protocol groups the codes
 * by direction: PC-to-device commands, device-initiated reports, and device replies. Each
 * top-level command byte is followed by the sub-code constants listed under it. Many sub-codes
 * reuse the same small numbers across groups, so a byte's meaning depends on the command byte it
 * is read with.
 */
namespace GlobalDefinition
{
    /// <summary>
    /// Holds only constants, so the class is never instantiated.
    /// </summary>
    public class Protocol
    {
        /**************************PC到设备协议帧定义***************************/
        //设备连接和复位重启
        public const byte USB_PTC_CONNECT = 0XCA;
        /// <summary>
        /// These are sub-codes sent after USB_PTC_CONNECT (0xCA), not standalone commands.
        /// </summary>
        public const byte USB_PTC_CONNECT_TO_ENABLE = 0x0A; //表示PC申请通过网口连接
        public const byte USB_PTC_CONNECT_TO_DISABLE = 0x05; //表示PC断开到的网口链路

        //设置参数
        public const byte USB_PTC_PARAMETER_SET = 0xCB;
        /// <summary>
        /// Setting sub-codes 0xA1 to 0xA7 under 0xCB line up one-to-one with the getting sub-codes
        /// under 0xCC below.
        /// </summary>
        public const byte USB_PTC_SET_MEET_MODE = 0xA1;//设置会议模式
        public const byte USB_PTC_SET_CAMERA_MODE = 0xA2;//设置摄像头模式
        public const byte USB_PTC_SET_SPEAK_NUMBER = 0xA3;//设置发言人数
        public const byte USB_PTC_SET_SPEAK_TIME = 0xA4;//设置发言时间
        public const byte USB_PTC_SET_VOLUME = 0xA5;//设置语音音量
        public const byte USB_PTC_SET_CAPACITY = 0xA6;//设置单元容量
        public const byte PTC_SET_BAUDRATE = 0XA7;      //设置串口波特率

        //获取参数
        public const byte USB_PTC_PARAMETER_GET = 0xCC;
        public const byte USB_PTC_GET_MEET_MODE = 0xA1;//获取会议模式
        public const byte USB_PTC_GET_CAMERA_MODE = 0xA2;//获取摄像头模式
        public const byte USB_PTC_GET_SPEAK_NUMBER = 0xA3;//获取发言人数
        public const byte USB_PTC_GET_SPEAK_TIME = 0xA4;//获取发言时间
        public const byte USB_PTC_GET_VOLUME = 0xA5;//获取语音音量
        public const byte USB_PTC_GET_CAPACITY = 0xA6;//获取单元容量
        public const byte USB_PTC_GET_BAUDRATE = 0XA7;//获取串口波特率
        /// <summary>
        /// Has the same value as USB_PTC_GET_ALL (0xAF).
        /// </summary>
        public const byte USB_PTC_GET_BAUDRATE_ALL = 0XAF;//获取所有波特率

        //获取所有参数
        public const byte USB_PTC_GET_ALL = 0XAF;//获取所有参数

        //会议控制
        public const byte MEET_CONTROL_SET = 0XC6;

        //设置麦克风控制
        public const byte USB_PTC_MEET_CONTROL_MIC = 0XC1;  //设置麦克风控制    
        /// <summary>
        /// These are sub-codes sent after USB_PTC_MEET_CONTROL_MIC (0xC1).
        /// </summary>
        public const byte USB_PTC_MEET_CONTROL_MIC_CLOSE = 0X00;    //关闭麦克风
        public const byte USB_PTC_MEET_CONTROL_MIC_OPEN = 0X01;     //打开麦克风

        //控制关机
        public const byte USB_PTC_MEET_CONTROL_SHUT_DOWN = 0XC2;    //：除DSP、SIP不关机外，其他模块控制关机。

        //摄像头控制
        public const byte USB_PTC_CAMERA_SET = 0XC7;
        /// <summary>
        /// These are sub-codes sent after USB_PTC_CAMERA_SET (0xC7).
        /// </summary>
        public const byte USB_PTC_CAMERA_MOVE_TURN = 0xB1; //云台转动
        public const byte USB_PTC_CAMERA_MOVE_ZOOM = 0xB2; //镜头变焦
        public const byte USB_PTC_CAMERA_MOVE_SAVE = 0xB3; //镜头位置保存
        public const byte USB_PTC_CAMERA_MOVE_CALL = 0xB4; //镜头位置调用

        //表决控制
        public const byte USB_PTC_VOTE_CONTROL = 0XC5;

        //签到控制
        public const byte USB_PTC_CHECK_IN = 0X5A;  //签到
        /// <summary>
        /// Cancel, execute and finish are 0, 1 and 2. The vote sub-codes below reuse the same three
        /// values.
        /// </summary>
        public const byte USB_PTC_CHECK_IN_CANCEL = 0X00;   //签到取消
        public const byte USB_PTC_CHECK_IN_EXECUTE = 0X01;  //签到执行
        public const byte USB_PTC_CHECK_IN_FINISH = 0X02;   //签到结束

        //表决控制
        public const byte USB_PTC_VOTE = 0X5B;  //表决
        public const byte USB_PTC_VOTE_CANCEL = 0X00;   //表决取消
        public const byte USB_PTC_VOTE_EXECUTE = 0X01;  //表决执行
        public const byte USB_PTC_VOTE_FINISH = 0X02;   //表决结束

        /*************************设备到PC协议定义******************************/
        //主动上报设备状态
        public const byte USB_RPTC_CHANNEL_REFRESH = 0x9A; //与设备通信通道刷新

        //签到表决的主动上报
        public const byte USB_RPTC_CHECK_IN_FINISH = 0X9B;   //设备发起的签到结束

        public const byte USB_RPTC_CHECK_IN_COUNT = 0X9C;    //设备提示签到人数

        public const byte USB_RPTC_VOTE_RESULT_FINISH = 0X9D;  //设备发起的表决结束

        public const byte USB_RPTC_VOTE_RESULT_COUNT = 0X9E;   //设备提示表决结果

        //可控制设备动作的事件
        public const byte USB_RPTC_CONTROL_REPLY = 0X8A; //可控制设备动作的事件

        //1、麦克风控制
        public const byte RPTC_CONTROL_MIC = 0x01;
        /// <summary>
        /// Result codes reported after RPTC_CONTROL_MIC within a USB_RPTC_CONTROL_REPLY (0x8A)
        /// frame.
        /// </summary>
        public const byte MIC_OPEN_ALREADY = 0x00;
        public const byte MIC_OPEN_RESPONDED = 0x01;
        public const byte MIC_OPEN_NO_RESPOND = 0x02;
        public const byte MIC_OPEN_EXCEED_CAPACITY = 0x05;
        //2、摄像头相关控制
        public const byte RPTC_CONTROL_CAMERA = 0x02;
        //2.1镜头位置保存，失败原因
        public const byte CAMERA_SAVE_ERROR = 0x00;   //表示保存错误
        /// <summary>
        /// Result codes reported after RPTC_CONTROL_CAMERA for a saved lens position.
        /// </summary>
        public const byte CAMERA_SAVE_SUCCESS = 0x01; //表示成功

        //获取所有参数上报
        public const byte USB_RPTC_PARAMETER_GET_ALL = 0X9C;

        /**************************设备的回应帧定义****************************/
        //设备连接和复位重启的回应
        public const byte USB_REPLY_CONNECT = 0X5A; //设备回应CONNECT  
        /// <summary>
        /// These reply sub-codes have the same values as the PC-side connect sub-codes 0x0A and
        /// 0x05.
        /// </summary>
        public const byte USB_REPLY_CONNECT_TO_ENABLE = 0x0A;   //设备回应已连接
        public const byte USB_REPLY_CONNECT_TO_DISABLE = 0x05;  //设备回应断开到的连接

        //设置参数的回应帧定义
        public const byte USB_REPLY_PARAMETER_SET = 0X5B;   //设备成功/失败回应

        /// <summary>
        /// Status values carried in a USB_REPLY_PARAMETER_SET (0x5B) reply.
        /// </summary>
        public const byte PARAMETER_SET_ERROR_COMMAND = 0X01;   //设备断开数据通道
        public const byte PARAMETER_SET_ERROR_PARAMETER = 0X00; //错误参数的值


        //获取参数的回应帧定义
        public const byte USB_REPLY_PARAMETER_GET = 0X5C;   //设备回应获取参数


        //控制帧回应
        public const byte USB_REPLY_VOTE_CONTROL = 0X55; //表决回应


        //签到表决控制帧回应
        public const byte USB_REPLY_CHECK_IN = 0X5A;  //设备回应签到控制
        public const byte USB_REPLY_VOTE = 0X5B;  //设备回应表决控制
    }

    /// <summary>
    /// Integer IDs for custom Windows messages, offset from the Win32 user message range.
    /// </summary>
    public class Macro
    {
        /// <summary>
        /// WM_USER is the first Win32 message number free for application-defined messages.
        /// </summary>
        public const int WM_USER = 0x0400;          //32bit windows message handle define

        /// <summary>
        /// 0x0400 + 256 = 1280. This keeps the USB messages 256 above WM_USER.
        /// </summary>
        public const int USB_HID_MESSAGE_BASE = WM_USER + 256;   //usb 
        /// <summary>
        /// Device 1 receives 1281 and device 2 receives 1282, so each device gets its own message
        /// ID.
        /// </summary>
        public const int USB_HID_DEVICE1_RECEIVE = USB_HID_MESSAGE_BASE + 1;
        public const int USB_HID_DEVICE2_RECEIVE = USB_HID_MESSAGE_BASE + 2;
        
    }
}
