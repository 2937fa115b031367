/*
 * Keeps one process-wide list of video entries, reachable only through GetVideoList.
 */
using System.Collections.Generic;

namespace MelnoZa.Video
{
    /// <summary>
    /// 会议中各视频窗口的列表，整个程序共用一个；宿主程序打开视频窗口时加入其中。
    /// </summary>
    public class VideoList : List<VideoEntity>
    {
        private static VideoList videoList = new VideoList();

        /// <summary>
        /// Private, so the static field holds the only instance.
        /// </summary>
        private VideoList()
        {
        }

        public static VideoList GetVideoList()
        {
            return videoList;
        }
    }
}
