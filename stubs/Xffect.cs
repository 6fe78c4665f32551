// Stand-in for the Xffect particle effects: nothing is drawn; an effect holds its state (off, emitting,
// stopping) and the scale set per layer. An effect plays while its object is active.
using System.Collections.Generic;
using UnityEngine;

namespace Xft
{
    public class XffectComponent : MonoBehaviour
    {
        public string state = "off";
        public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        void OnEnable() { Active(); }
        void OnDisable() { DeActive(); }

        public void Active() { state = "emitting"; }
        public void DeActive() { state = "off"; }
        public void StopSmoothly(float fadeTime) { StopEmit(); }

        public void StopEmit()
        {
            if (state != "off") state = "stopping";
        }

        public void SetScale(Vector2 scale, string layerName) { scales[layerName] = scale; }
    }

    public class EffectLayer : MonoBehaviour { }
}
