/*
 * Makes the given GameObject the current EventSystem's selection when its state is entered. An
 * empty target clears the selection instead.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using UnityEngine.EventSystems;

namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("Set the currently active selection.")]
    [ActionCategory("UI")]

    public class SetSelection : FsmStateAction
    {
        [Tooltip("New active selection")]
        public FsmGameObject target;

        public override void Reset()
        {
            target = null;
        }

        public override void OnEnter()
        {
            if (target.Value != null)
            {
                EventSystem.current.SetSelectedGameObject(target.Value);
            }
            else
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
            // The action finishes at once. The selection stays in the EventSystem after the state
            // exits.
            Finish();
        }

    }
}
