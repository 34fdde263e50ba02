// Stand-in for EZ Camera Shake's CameraShaker. There is no screen: a shake is counted and printed.
using System;

namespace EZCameraShake
{
    public class CameraShaker
    {
        public static readonly CameraShaker Instance = new CameraShaker();

        public int ShakesStarted { get; private set; }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            ShakesStarted++;
            Console.WriteLine("[CameraShaker] shake: magnitude " + magnitude + ", roughness " + roughness
                + ", fade in " + fadeInTime + "s, fade out " + fadeOutTime + "s");
        }
    }
}
