/*
 * Phases of a camera shake; FadingIn is zero, so it is the default.
 */
namespace EZCameraShake
{
  public enum CameraShakeState
  {
    FadingIn,
    FadingOut,
    Sustained,
    Inactive,
  }
}
