/*
 * At Start, makes the nested dialogueUi object the Dialogue System's active dialogue UI.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.Jalronia
{
    public class DialogueUiManager : MonoBehaviour
    {

        [Tooltip("UI element nested inside the prefab"), SerializeField]
        GameObject dialogueUi;

        void Start()
        {
            DialogueManager.UseDialogueUI(dialogueUi);
        }

    }
}
