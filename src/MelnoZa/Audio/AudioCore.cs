/*
 * Turns speaking on or off for a user through NetworkAPI and reads or sets microphone and speaker
 * volume. For the -1 id, open, test and close first read the speak state: 0 is off, 1 is on and
 * any other value is an error. They act only when the change fits that state; otherwise they show
 * a modal localized alert and return false. Any other id is switched without that check. Alert
 * text and the alert window are held in static fields that each alert path overwrites.
 */
using MelnoZa.Network;
using MelnoZa.UserControl;
using System.Windows;
using MelnoZa.Video;

namespace MelnoZa.Audio
{
    public class AudioCore
    {
        /// <summary>
        /// Shared by every alert path below; each path reassigns all three before showing, so
        /// nothing carries over between calls.
        /// </summary>
        private static string title = null;
        private static string content = null;
        private static AlertWindow alertWindow;

        // 打开语音
        /*
         * 参数：userId
         * 返回值：true:成功 false:自身已开启语音或状态异常
         * 说明：  1. 根据userId调用用户会议控制接口 打开用户语音
         **/
        public static bool OpenAudio(int userId)
        {
            // Only -1 is checked against the current state; example: state 1 shows the
            // already-open alert and returns false without calling UserSpeakControl.
            if (userId == -1)
            {
                // Starts at -1, so if GetSpeakState leaves it untouched the switch falls into the
                // error branch.
                int state = -1;
                NetworkAPI.GetSpeakState(-1, ref state);

                switch (state)
                {
                    case 0: // 0:关闭状态
                        NetworkAPI.UserSpeakControl(-1, true);
                        return true;
                    case 1: // 1:已打开状态
                        // FindResource throws if the key is missing from the application
                        // resources, and the cast throws if the resource is not a string.
                        title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Has_Open_Title");
                        content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Has_Open_Content");
                        alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                        // ShowDialog blocks until the alert is dismissed, so the false return
                        // reaches the caller only afterwards.
                        alertWindow.ShowDialog();
                        return false;
                    default:// 其他
                        title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Title");
                        content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Content");
                        alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                        alertWindow.ShowDialog();
                        return false;
                }
            }
            else
            {
                // Any id other than -1 is switched on directly, and true is returned without
                // reading that user's state.
                NetworkAPI.UserSpeakControl(userId, true);
                return true;
            }
        }

        // 测试语音
        public static bool TestAudio()
        {
            // Only checks the -1 speak state and changes nothing: 1 gives true, while 0 or any
            // other value shows an alert and gives false.
            int state = -1;
            NetworkAPI.GetSpeakState(-1, ref state);

            switch (state)
            {
                case 0: // 0:关闭状态
                    title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_No_Open_Title");
                    content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_No_Open_Content");
                    alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                    alertWindow.ShowDialog();
                    return false;
                case 1: // 1:已打开状态
                    return true;
                default:// 其他
                    title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Title");
                    content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Content");
                    alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                    alertWindow.ShowDialog();
                    return false;
            }
        }

        // 关闭语音
        public static bool CloseAudio(int userId)
        {
            // Mirror of OpenAudio for -1: state 0 reports not open, state 1 switches speaking off,
            // and any other value reports an error.
            if (userId == -1)
            {
                int state = -1;
                NetworkAPI.GetSpeakState(-1, ref state);

                switch (state)
                {
                    case 0: // 0:关闭状态
                        title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_No_Open_Title");
                        content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_No_Open_Content");
                        alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                        alertWindow.ShowDialog();
                        return false;
                    case 1: // 1:已打开状态
                        NetworkAPI.UserSpeakControl(-1, false);
                        return true;
                    default:// 其他
                        title = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Title");
                        content = (string)System.Windows.Application.Current.FindResource("Msg_Audio_Error_Content");
                        alertWindow = new AlertWindow(AlertType.OkWindow, title, content);
                        alertWindow.ShowDialog();
                        return false;
                }
            }
            else// 关闭其他人的语音，不再询问
            {
                // Returns true without checking whether this user's speaking was on.
                NetworkAPI.UserSpeakControl(userId, false);
                return true;
            }
        }

        // 获取声卡音量
        public static int GetAudioVolume(NetworkAPI.AudioDevice deviceType)
        {
            // Stays -1 when deviceType is neither microphone nor speaker, so callers get -1 for
            // any other device.
            int volume = -1;
            if (deviceType == NetworkAPI.AudioDevice.WAVEIN_MIC)
            {
                NetworkAPI.AudioGetVolume(NetworkAPI.AudioDevice.WAVEIN_MIC, ref volume);
            }
            else if (deviceType == NetworkAPI.AudioDevice.WAVEOUT_SPEAK)
            {
                NetworkAPI.AudioGetVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK, ref volume);
            }
            return volume;
        }

        // 设置声卡音量
        public static void SetAudioVolume(NetworkAPI.AudioDevice deviceType, int volume)
        {
            // Other device types are ignored; the volume is passed to AudioSetVolume unchanged, so
            // keeping it in range is up to the caller.
            if (deviceType == NetworkAPI.AudioDevice.WAVEIN_MIC)
            {
                NetworkAPI.AudioSetVolume(NetworkAPI.AudioDevice.WAVEIN_MIC, volume);
            }
            else if (deviceType == NetworkAPI.AudioDevice.WAVEOUT_SPEAK)
            {
                NetworkAPI.AudioSetVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK, volume);
            }
        }
    }
}
