using System.Windows;

namespace MelnoZa.Video
{
    /// <summary>
    /// 视频列表中的一项
    /// </summary>
    public class VideoEntity
    {
        // 视频窗口
        public Window VideoWindow { get; set; }
    }
}
