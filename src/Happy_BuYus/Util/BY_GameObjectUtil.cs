using UnityEngine;

namespace Happy_BuYus.Util
{
    public class BY_GameObjectUtil
    {
        /// <summary>
        /// Puts t and everything under it on the named layer.
        /// </summary>
        public static void SetLayer(Transform t, string layerName)
        {
            if (t == null)
            {
                return;
            }
            Sdk.Tools.setLayerRecursively(t.gameObject, LayerMask.NameToLayer(layerName));
        }

        /// <summary>
        /// Plays a clip at the given speed (negative plays backwards). With isFromStart the clip
        /// starts at its beginning, or at its end when played backwards; otherwise it goes on from
        /// where it is.
        /// </summary>
        public static void PlayAni(Animation anim, string clipName, float fSpeed, bool isFromStart)
        {
            if (anim == null)
            {
                return;
            }
            AnimationState state = anim[clipName];
            if (state == null)
            {
                return;
            }
            state.speed = fSpeed;
            if (isFromStart)
            {
                state.time = fSpeed >= 0 ? 0f : state.length;
            }
            anim.Play(clipName);
        }
    }
}
