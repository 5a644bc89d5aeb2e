/*
 * Every half second, reads a named field from a target component by reflection and writes its
 * ToString into this Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

namespace Menu {
    public class SyncTextToValue : MonoBehaviour {
        [SerializeField]
        private Component targetComponent;
        [SerializeField]
        private string fieldName;

        private static float delay = 0.5f;
        private float delayCount;
        private Text txt;
        private FieldInfo field;

        private void Awake() {
            var type = targetComponent.GetType();

            txt = GetComponent<Text>();
            // GetField with only a name finds public fields only; a private name gives null.
            field = type.GetField(fieldName);
        }

        private void Update() {
            delayCount -= Time.deltaTime;

            // delayCount starts at zero, so the first Update writes at once, then about every 0.5
            // seconds.
            if (delayCount < 0) {
                txt.text = field.GetValue(targetComponent).ToString();
                delayCount = delay;
            }
        }
    }
}
