// Stand-in for Unity Visual Effect Graph (UnityEngine.VFX): a visual effect holding its exposed values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        Dictionary<string, float> m_Floats;
        bool m_Playing = true;

        public void Play() => m_Playing = true;
        public void Stop() => m_Playing = false;
        public void SetFloat(string name, float f) => (m_Floats ??= new Dictionary<string, float>())[name] = f;
        public float GetFloat(string name) => m_Floats != null && m_Floats.TryGetValue(name, out float f) ? f : 0f;
    }
}
