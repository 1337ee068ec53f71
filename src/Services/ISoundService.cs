/*
 * Declares playback of a named sound through the ear speaker or the speaker, and a check for
 * whether sound is playing.
 */
namespace ZalriVo.DeviceCheck.Services
{
    public interface ISoundService
    {
        double PlayUsingEarSpeaker(string name);
        double PlayUsingSpeaker(string name);
        bool IsPlaying();
    }
}
