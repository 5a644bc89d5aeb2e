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
        /// A missing target or InputField leaves storeFloat unchanged.
        /// </summary>
        public override void OnEnter()
        {
            if (target.Value != null)
            {
                InputField inputField = target.Value.GetComponent<InputField>();

                if (inputField != null)
                {
                    // float.Parse throws on empty or non-numeric text and uses the current
                    // culture, so "1,5" and "1.5" read differently by locale.
                    storeFloat.Value = float.Parse(inputField.text);
                }

            }

            Finish();
        }


    }
}
