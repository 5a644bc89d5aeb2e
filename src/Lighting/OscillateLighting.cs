/*
 * Serializable data for lighting: a named light color and intensity, and a cycle step that names a
 * source by key and lasts a duration.
 */
using UnityEngine;

namespace Lighting {
    [System.Serializable]
    public class Source {
        public string key;
        public Color color;
        [Range(0, 10)]
        public float intensity;

        public Source() { }
    }

    [System.Serializable]
    public class Cycle {
        public string sourceKey;
        public float duration;
    }
}
