/*
 * Cutscene global event that mirrors a target transform left or right by setting its x scale. It
 * remembers the facing it replaced so reverse playback can put it back, and CacheState offers the
 * whole local scale for revert.
 */
using UnityEngine;
using CinemaDirector;
using CinemaDirector.Helpers;

namespace CinemaDirector
{
    [CutsceneItem("Transform", "Flip", CutsceneItemGenre.GlobalItem)]
    public class TransformFlip : CinemaGlobalEvent, IRevertable
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private FlipDirection flip;

        [SerializeField]
        private RevertMode editorRevertMode;
        [SerializeField]
        private RevertMode runtimeRevertMode;

        /// <summary>
        /// Stays None until the first Trigger, which stops Reverse from touching the target before
        /// anything was flipped.
        /// </summary>
        private FlipDirection prevDir = FlipDirection.None;

        private void SetFlip(Transform actor, FlipDirection dir) {
            Vector3 scale = actor.localScale;
            // Left gives -1 and any other direction gives 1, so an x scale of 2 becomes 1 or -1
            // and loses its magnitude.
            scale.x = dir==FlipDirection.Left?-1:1;
            actor.transform.localScale = scale;
        }

        private FlipDirection GetFlip(Transform actor) {
            // A positive x scale maps to enum value 1; zero or negative maps to 0.
            return (FlipDirection) (actor.localScale.x>0?1:0);
        }

        public override void Trigger()
        {
            if(target == null) {
                return;
            }

            // Captured before the flip so Reverse restores exactly the facing this trigger
            // overwrote.
            prevDir = GetFlip(target);
            SetFlip(target, flip);
        }

        public override void Reverse()
        {
            if(target != null && prevDir != FlipDirection.None) {
                SetFlip(target, prevDir);
            }
        }

        public RevertInfo[] CacheState()
        {
            if(target == null) {
                return new RevertInfo[0];
            }

            return new RevertInfo[] { 
                new RevertInfo(this, target, "localScale", target.transform.localScale)
            };
        }


        public RevertMode EditorRevertMode
        {
            get { return editorRevertMode; }
            set { editorRevertMode = value; }
        }

        public RevertMode RuntimeRevertMode
        {
            get { return runtimeRevertMode; }
            set { runtimeRevertMode = value; }
        }
    }
}
