/*
 * One node in a skill tree. It reads its skill's unlocked and available state from ExperienceApi,
 * shows the "Unlocked" check mark child, and dims its images when the skill is unavailable. On
 * hover it sends the skill and availability to the shared SkillManager, which shows or hides the
 * unlock button from that.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;
using Skill;

namespace Menu {
    public class SkillNode : MonoBehaviour, IPointerEnterHandler {
        [SerializeField]
        private SkillData skillData;

        private ExperienceApi exp;
        /// <summary>
        /// Static, so every node shares one manager; the node that wakes last sets it.
        /// </summary>
        private static SkillManager skillManager;
        private bool unlocked;
        private bool available;
        private List<Image> imgs = new List<Image>();
        private static Color unavailableColor = new Color(1, 1, 1, 0.3f);

        [HideInInspector]
        private bool Unlocked {
            get {
                return unlocked;
            }
            set {
                unlocked = value;
                // Enable/disable check mark
                transform.Find("Unlocked").gameObject.SetActive(unlocked);
            }
        }

        [HideInInspector]
        private bool Available {
            get {
                return available;
            }
            set {
                available = value;
                foreach (Image img in imgs) {
                    Color color = img.color;
                    // Use alpha to flag available and unlocked nodes
                    color.a = value ? 1.0f : unavailableColor.a;
                    img.color = color;
                }
            }
        }

        private void Awake() {
            exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();

            imgs.Add(GetComponent<Image>());
            // Requires the SkillManager on this node's great-grandparent.
            skillManager = transform.parent.parent.parent.GetComponent<SkillManager>();
            foreach (Image img in GetComponentsInChildren<Image>()) {
                imgs.Add(img);
            }
        }

        private void Start() {
            RefreshNode();
        }

        public void RefreshNode() {
            // Fixes null reference for exp
            if (exp == null) {
                exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();
            }

            Unlocked = exp.IsSkillUnlocked(skillData.name);
            Available = exp.IsSkillAvailable(skillData.name);
        }

        public void OnPointerEnter(PointerEventData e) {
            skillManager.SetDetails(skillData, Available);
        }
    }
}
