/*
 * Declares P/Invoke entry points into the native BRAnyChatCore library for speaking state, device
 * volume, and choosing video and audio capture devices. Each method passes straight through to one
 * native export with the cdecl convention, so nothing is cached here. Results come back as the
 * return code plus the ref arguments or buffers the native side fills.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelnoZa.Network
{
    /// <summary>
    /// 会议 SDK（BRAnyChatCore）的调用接口。每个方法返回 SDK 的错误码，0 为成功；userId -1 为本地用户。
    /// </summary>
    public class NetworkAPI
    {
        /// <summary>
        /// Library name shared by every import; the runtime resolves it on the first call, so a
        /// missing library shows up then as a DllNotFoundException rather than at startup.
        /// </summary>
        private const string AnyChatCore = "BRAnyChatCore";

        // 声卡设备
        public enum AudioDevice
        {
            WAVEIN_MIC = 0,     // 麦克风
            WAVEOUT_SPEAK = 1   // 扬声器
        }

        #region 语音控制

        /// <summary>
        /// state is passed by reference so the native call can write the speaking state into the
        /// caller's variable.
        /// </summary>
        [DllImport(AnyChatCore, EntryPoint = "BRAC_GetSpeakState", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSpeakState(int userId, ref int state);

        [DllImport(AnyChatCore, EntryPoint = "BRAC_UserSpeakControl", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UserSpeakControl(int userId, bool open);

        #endregion

        #region 音量

        /// <summary>
        /// The enum is passed as its int value, so WAVEIN_MIC goes over as 0 and WAVEOUT_SPEAK as
        /// 1.
        /// </summary>
        [DllImport(AnyChatCore, EntryPoint = "BRAC_AudioGetVolume", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AudioGetVolume(AudioDevice device, ref int volume);

        [DllImport(AnyChatCore, EntryPoint = "BRAC_AudioSetVolume", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AudioSetVolume(AudioDevice device, int volume);

        #endregion

        #region 采集设备

        /// <summary>
        /// deviceCount is passed by reference so the native side can read and update it; each
        /// deviceNames entry is a raw native pointer, not a managed string.
        /// </summary>
        [DllImport(AnyChatCore, EntryPoint = "BRAC_EnumVideoCapture", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnumVideoCapture(IntPtr[] deviceNames, ref int deviceCount);

        /// <summary>
        /// CharSet.Ansi converts the name to the system ANSI code page on the way in.
        /// </summary>
        [DllImport(AnyChatCore, EntryPoint = "BRAC_SelectVideoCapture", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int SelectVideoCapture(string captureName);

        /// <summary>
        /// length is passed separately from the StringBuilder, which receives the ANSI name on
        /// return.
        /// </summary>
        [DllImport(AnyChatCore, EntryPoint = "BRAC_GetCurVideoCapture", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int GetCurVideoCapture(StringBuilder deviceName, int length);

        [DllImport(AnyChatCore, EntryPoint = "BRAC_EnumAudioCapture", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnumAudioCapture(IntPtr[] deviceNames, ref int deviceCount);

        [DllImport(AnyChatCore, EntryPoint = "BRAC_SelectAudioCapture", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int SelectAudioCapture(string captureName);

        [DllImport(AnyChatCore, EntryPoint = "BRAC_GetCurAudioCapture", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int GetCurAudioCapture(StringBuilder deviceName, int length);

        #endregion
    }
}
