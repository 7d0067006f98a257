// Stand-in for EZ Camera Shake: moves the camera about its resting place for a while, then puts it back.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        System.Random random = new System.Random();
        Vector3 rest;
        float magnitude;
        float end;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Roughness is ignored here and the offset does not fade in or out, unlike EZ Camera
        /// Shake, which uses roughness for its noise and fades the shake.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (this.magnitude == 0)
            {
                rest = transform.position;
            }
            this.magnitude = magnitude;
            end = Time.time + fadeInTime + fadeOutTime;
        }

        void LateUpdate()
        {
            if (magnitude == 0)
            {
                return;
            }
            if (Time.time < end)
            {
                transform.position = rest + new Vector3(Offset(), Offset()) * (magnitude * 0.05f);
            }
            else
            {
                transform.position = rest;
                magnitude = 0;
            }
        }

        float Offset()
        {
            return (float)random.NextDouble() * 2 - 1;
        }
    }
}
