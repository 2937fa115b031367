/*
 * Code-behind for a draggable settings window for microphone and speaker volume and for choosing
 * video and audio capture devices. Volume goes through two dependency properties whose change
 * callbacks push each new value to AudioCore at once. Device lists come from NetworkAPI
 * enumerations, with the current device preselected. Close applies a device only if its selection
 * differs from the one recorded at construction, and closing shows every video window again.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using MelnoZa.Network;
using MelnoZa.Video;

namespace MelnoZa.Audio
{
    /// <summary>
    /// AudioPropertyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AudioPropertyWindow : Window
    {
        public AudioPropertyWindow()
        {
            InitializeComponent();
            this.Closed += new EventHandler(AudioPropertyWindow_Closed);

            // 刷新音量
            AudioVolumeIn = AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC);
            // These assignments fire the change callbacks only when the read value differs from
            // the metadata default; the callback then writes that value plus one back to the
            // device.
            AudioVolumeOut = AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK);
            // 刷新音视频 列表
            videoSelect = RefreshVideo();
            // These indices are the baseline btnClose_Click compares against; the refresh buttons
            // do not update them.
            audioSelect = RefreshAudio();

            // 窗口拖拽
            this.MouseLeftButtonDown += new MouseButtonEventHandler(moveWindow);
        }

        #region 自定义DependencyProperty

        /// <summary>
        /// The default is read from the microphone once, when the static field is initialized; WPF
        /// calls SetVolumeIn only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty AudioVolumeInProperty =
            DependencyProperty.Register("AudioVolumeIn", typeof(int), typeof(AudioPropertyWindow), new PropertyMetadata(AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC), SetVolumeIn));
        public int AudioVolumeIn
        {
            get { return (int)GetValue(AudioVolumeInProperty); }
            set { SetValue(AudioVolumeInProperty, value); }
        }
        private static void SetVolumeIn(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Writes the new value plus one, capped at 100; example: 49 becomes 50, and 100
            // becomes 101 and is then capped to 100. Values below zero are not raised, so -1 is
            // written as 0.
            int volume = (int)e.NewValue + 1;
            if (volume > 100) { volume = 100; }
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC, volume);
        }

        public static readonly DependencyProperty AudioVolumeOutProperty =
            DependencyProperty.Register("AudioVolumeOut", typeof(int), typeof(AudioPropertyWindow), new PropertyMetadata(AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK), SetVolumeOut));
        public int AudioVolumeOut
        {
            get { return (int)GetValue(AudioVolumeOutProperty); }
            set { SetValue(AudioVolumeOutProperty, value); }
        }
        private static void SetVolumeOut(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same plus-one offset and cap of 100 as SetVolumeIn, applied to the speaker.
            int volume = (int)e.NewValue + 1;
            if (volume > 100) { volume = 100; }
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK, volume);
        }

        #endregion

        #region Event Function.

        void AudioPropertyWindow_Closed(object sender, EventArgs e)
        {
            // 关闭时重新显示各视频窗口
            foreach (VideoEntity item in VideoList.GetVideoList())
            {
                // Each video window is shown, made topmost and focused, in list order.
                item.VideoWindow.Show();
                item.VideoWindow.Topmost = true;
                item.VideoWindow.Focus();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // A null selection, from an empty list or no matching device, skips the device change.
            if (cbVideoInput.SelectedItem != null)
            {
                // A device is sent only when the chosen position differs from the
                // construction-time index; it is then selected by its displayed name.
                if (cbVideoInput.SelectedIndex != videoSelect)
                {
                    NetworkAPI.SelectVideoCapture(cbVideoInput.SelectedItem.ToString());
                }
            }
            if (cbAudioInput.SelectedItem != null)
            {
                if (cbAudioInput.SelectedIndex != audioSelect)
                {
                    NetworkAPI.SelectAudioCapture(cbAudioInput.SelectedItem.ToString());
                }
            }
            this.Close();
        }

        private void moveWindow(object sender, MouseEventArgs e)
        {
            // DragMove requires the left button to be down, which the MouseLeftButtonDown
            // subscription ensures.
            this.DragMove();
        }

        #endregion

        #region Private method.
        private int videoSelect = -1;
        private int audioSelect = -1;

        private int RefreshVideo()
        {
            cbVideoInput.Items.Clear();
            // The array holds five pointers; videoCount goes in as that capacity, and the loop
            // uses the value EnumVideoCapture leaves in it.
            int videoCount = 5;
            IntPtr[] videolist = new IntPtr[videoCount];
            NetworkAPI.EnumVideoCapture(videolist, ref videoCount);
            for (int i = 0; i < videoCount; i++)
            {
                // IntPtrToString frees each pointer, so videolist entries cannot be read again
                // after this loop.
                String device = this.IntPtrToString(videolist[i]);
                cbVideoInput.Items.Add(device);
            }
            StringBuilder curSelectVideo = new StringBuilder(50);
            // The current name is read into a 50-character buffer and matched exactly; with no
            // match, SelectedIndex stays -1 after Items.Clear, and -1 is returned.
            NetworkAPI.GetCurVideoCapture(curSelectVideo, 50);
            for (int i = 0; i < cbVideoInput.Items.Count; i++)
            {
                if (cbVideoInput.Items[i].ToString() == curSelectVideo.ToString())
                {
                    cbVideoInput.SelectedIndex = i;
                    break;
                }
            }
            return cbVideoInput.SelectedIndex;
        }

        private int RefreshAudio()
        {
            cbAudioInput.Items.Clear();
            int audioCount = 5;
            IntPtr[] audiolist = new IntPtr[audioCount];
            // Same five-entry capacity and by-ref count as RefreshVideo, here for audio capture
            // devices.
            NetworkAPI.EnumAudioCapture(audiolist, ref audioCount);
            for (int i = 0; i < audioCount; i++)
            {
                String device = this.IntPtrToString(audiolist[i]);
                cbAudioInput.Items.Add(device);
            }
            StringBuilder curSelectAudio = new StringBuilder(50);
            NetworkAPI.GetCurAudioCapture(curSelectAudio, 50);
            for (int i = 0; i < cbAudioInput.Items.Count; i++)
            {
                if (cbAudioInput.Items[i].ToString() == curSelectAudio.ToString())
                {
                    cbAudioInput.SelectedIndex = i;
                    break;
                }
            }
            return cbAudioInput.SelectedIndex;
        }

        private string IntPtrToString(IntPtr intPtr)
        {
            // Exactly 50 bytes are copied whatever the native string's length, so the block
            // pointed to must be at least that large.
            int len = 50;
            byte[] bytes = new byte[len];

            Marshal.Copy(intPtr, bytes, 0, len);

            // Everything from the first NUL on is dropped below; example: bytes 'C','a','m',0,…
            // give "Cam", and with no NUL all 50 bytes are kept.
            var text = Encoding.Default.GetString(bytes);

            // The memory is released here, so the caller must not use or free the pointer
            // afterwards.
            Marshal.FreeHGlobal(intPtr);

            return text.Split(new char[] { '\0' })[0];
        }
        #endregion

        #region Event handle.
        private void btnVideoInput_Click(object sender, RoutedEventArgs e)
        {
            // The returned index is discarded, so videoSelect keeps its construction-time value.
            RefreshVideo();
        }

        private void btnAudioInput_Click(object sender, RoutedEventArgs e)
        {
            // The returned index is discarded, so audioSelect keeps its construction-time value.
            RefreshAudio();
        }
        #endregion

    }
}
