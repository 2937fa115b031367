/*
 * Checks that AudioCore keeps separate volumes for microphone and speaker, and that a device value
 * with no enum member is ignored.
 */
using MelnoZa.Audio;
using MelnoZa.Network;
using Xunit;

namespace Audio.Tests
{
    public class AudioCoreTests
    {
        /// <summary>
        /// Each test sets both levels itself before reading them, so the results do not depend on
        /// which test ran first.
        /// </summary>
        [Fact]
        public void SetAudioVolume_MicAndSpeaker_EachKeepsItsOwnLevel()
        {
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC, 30);
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK, 70);

            Assert.Equal(30, AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC));
            Assert.Equal(70, AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK));
        }

        [Fact]
        public void AudioVolume_OtherDevice_GetReturnsMinusOneAndSetChangesNothing()
        {
            // C# allows casting any int to an enum, so 2 is a valid value with no named member.
            NetworkAPI.AudioDevice other = (NetworkAPI.AudioDevice)2;
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC, 20);
            AudioCore.SetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK, 80);

            // Setting 5 on that value must leave the microphone at 20 and the speaker at 80, while
            // reading it gives -1.
            AudioCore.SetAudioVolume(other, 5);

            Assert.Equal(-1, AudioCore.GetAudioVolume(other));
            Assert.Equal(20, AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEIN_MIC));
            Assert.Equal(80, AudioCore.GetAudioVolume(NetworkAPI.AudioDevice.WAVEOUT_SPEAK));
        }
    }
}
