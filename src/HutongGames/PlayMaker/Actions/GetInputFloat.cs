using System.Globalization;
using UnityEngine;
using HutongGames.PlayMaker;
using UnityEngine.UI;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("UI")]
    [Tooltip("Get an input field as a float.")]
    public class GetInputFloat : FsmStateAction
    {
        [Tooltip("New active selection")]
        [RequiredField]
        [CheckForComponent(typeof(InputField))]
        public FsmGameObject target;

        [RequiredField]
        public FsmFloat storeFloat;

        public override void Reset()
        {
            target = null;
        }

        /// <summary>
        /// A missing target or InputField, or text that is not a number, leaves storeFloat unchanged.
        /// </summary>
        public override void OnEnter()
        {
            if (target.Value != null)
            {
                InputField inputField = target.Value.GetComponent<InputField>();

                if (inputField != null)
                {
                    // Read with a point for the decimals, whatever the player's locale.
                    float value;
                    if (float.TryParse(inputField.text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        storeFloat.Value = value;
                    }
                }

            }

            Finish();
        }


    }
}
