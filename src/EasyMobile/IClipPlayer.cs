/*
 * Plays an AnimatedClip with an optional start delay and looping, which is on by default, plus
 * pause, resume and stop.
 */
namespace EasyMobile
{
  public interface IClipPlayer
  {

    ClipPlayerScaleMode ScaleMode { get; set; }

    void Play (AnimatedClip clip, float startDelay = 0f, bool loop = true);

    void Pause ();

    void Resume ();

    void Stop ();
  }
}
