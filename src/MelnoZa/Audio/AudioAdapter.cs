/*
 * Thin static facade that forwards open and close requests to AudioCore and shows the audio
 * settings window modally; CloseAudio discards AudioCore's result.
 */
namespace MelnoZa.Audio
{
    public class AudioAdapter
    {
        public static bool OpenAudio(int userId)
        {
            return AudioCore.OpenAudio(userId);
        }

        public static void CloseAudio(int userId)
        {
            AudioCore.CloseAudio(userId);
        }

        public static void ShowAudioProperty()
        {
            AudioPropertyWindow audioWindow = new AudioPropertyWindow();
            audioWindow.ShowDialog();
        }
    }
}
