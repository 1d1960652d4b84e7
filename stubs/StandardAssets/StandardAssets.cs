// Stand-in for the Unity Standard Assets pieces that FirstPersonController calls:
// CrossPlatformInputManager, MouseLook, FOVKick, CurveControlledBob and LerpControlledBob.
// Small replacements written from that caller, working on the engine stand-in.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Hands on to Input: this stand-in has no touch controls.</summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>Mouse X turns the body, Mouse Y tilts the camera.</summary>
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        private float bodyYaw, cameraPitch;

        public void Init(Transform character, Transform camera)
        {
            bodyYaw = character.localEulerAngles.y;
            cameraPitch = camera.localEulerAngles.x;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            bodyYaw += Input.GetAxis("Mouse X") * XSensitivity;
            cameraPitch -= Input.GetAxis("Mouse Y") * YSensitivity;
            character.localEulerAngles = new Vector3(0, bodyYaw, 0);
            camera.localEulerAngles = new Vector3(cameraPitch, 0, 0);
        }

        /// <summary>The stand-in has no cursor to lock.</summary>
        public void UpdateCursorLock() { }
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>Widens the camera's field of view when running starts and narrows it back.</summary>
    [Serializable]
    public class FOVKick
    {
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;
        private Camera camera;
        private float originalFov;

        public void Setup(Camera camera)
        {
            this.camera = camera;
            originalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp() { return Ease(originalFov + FOVIncrease, TimeToIncrease); }
        public IEnumerator FOVKickDown() { return Ease(originalFov, TimeToDecrease); }

        private IEnumerator Ease(float target, float duration)
        {
            float from = camera.fieldOfView;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                camera.fieldOfView = Mathf.Lerp(from, target, t / duration);
                yield return null;
            }
            camera.fieldOfView = target;
        }
    }

    /// <summary>Sways the camera with the distance walked, one cycle a step interval.</summary>
    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;
        private Vector3 origin;
        private float interval, cycle;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            origin = camera.transform.localPosition;
            interval = bobBaseInterval;
        }

        public Vector3 DoHeadBob(float speed)
        {
            cycle += speed * Time.deltaTime / interval;
            float angle = cycle * 2 * Mathf.PI;
            return origin + new Vector3(Mathf.Sin(angle) * HorizontalBobRange, Mathf.Sin(2 * angle) * VerticalBobRange, 0);
        }
    }

    /// <summary>Dips an offset down and back after a landing.</summary>
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;
        private float offset;

        public float Offset() { return offset; }

        public IEnumerator DoBobCycle()
        {
            for (float t = 0; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(0, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(BobAmount, 0, t / BobDuration);
                yield return null;
            }
            offset = 0;
        }
    }
}
