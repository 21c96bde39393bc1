/*
 * Drives a pawn's Animator: role and status choose a trigger, and for variant animations an
 * integer parameter taken from a UniqueRandomStack selects which one plays. Initialize must run
 * first, since it fetches the Animator and builds the stacks. The four stacks are static, so all
 * pawns share them.
 */
using UnityEngine;
using Assets.Content.Scripts.Utils; 

namespace Assets.Content.Scripts.Core.Pawn
{
    [RequireComponent(typeof(Animator))]
    public class PawnAnimatorControllerManager : MonoBehaviour
    {
        [SerializeField] private PawnRole _pawnRole;

        private Animator _animator;

        private static UniqueRandomStack _inWallBallReactionAnimationStack;
        private static UniqueRandomStack _posingHappyAnimationStack;
        private static UniqueRandomStack _posingWarmUpAnimationStack;
        private static UniqueRandomStack _inWallReadyAnimationStack;

        public void Initialize()
        {
            _animator = gameObject.GetComponent<Animator>();

            // Recreated here, so a later pawn's Initialize restarts the index sequences already in
            // use by earlier pawns.
            _inWallBallReactionAnimationStack = new UniqueRandomStack(3);
            _posingHappyAnimationStack = new UniqueRandomStack(5);
            _posingWarmUpAnimationStack = new UniqueRandomStack(3);
            _inWallReadyAnimationStack = new UniqueRandomStack(3);
        }
        /// <summary>
        /// Reads the Animator's playback speed multiplier; throws if Initialize has not run.
        /// </summary>
        public float GetAnimationSpeed()
        {
            return _animator.speed;
        }
        public void SetAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            // Only wall defenders react; forward and goalkeeper roles leave the animator
            // untouched.
            switch (_pawnRole)
            {
                case PawnRole.Forward:
                {
                    break;
                }
                case PawnRole.Goalkeeper:
                {
                    break;
                }
                case PawnRole.WallDefender:
                {
                    SetWallDefenderAction(pawnStatus, pawnFinalStatus);
                    break;
                }
            }
        }
        /// <summary>
        /// Posing works for any role, unlike SetAction.
        /// </summary>
        public void SetPosingAction(PawnPosingType posingType)
        {
            switch (posingType)
            {
                case PawnPosingType.Happy:
                    {
                        // The trigger and its index are set together, so the animator has both
                        // when it next evaluates its transitions.
                        _animator.SetTrigger("isHappy");
                        _animator.SetInteger("happyIndex", _posingHappyAnimationStack.GetIndex());
                        break;
                    }
                case PawnPosingType.Sad:
                    {
                        _animator.SetTrigger("isSad");
                        break;
                    }
                case PawnPosingType.WarmUp:
                    {
                        _animator.SetTrigger("isWarmUp");
                        _animator.SetInteger("warmUpIndex", _posingWarmUpAnimationStack.GetIndex());
                        break;
                    }
            }
        }
        private void SetWallDefenderAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            switch (pawnStatus)
            {
                case PawnStatus.Ready:
                {
                    // Ready and BallReaction each pair their trigger with an index from their own
                    // stack, so ready and reaction variants are drawn separately.
                    _animator.SetTrigger("isReady");
                    _animator.SetInteger("readyIndex", _inWallReadyAnimationStack.GetIndex());
                    break;
                }
                case PawnStatus.BallReaction:
                {
                    _animator.SetTrigger("isBallReaction");
                    _animator.SetInteger("ballReactionIndex", _inWallBallReactionAnimationStack.GetIndex());
                    break;
                }
                case PawnStatus.FinalReaction:
                {
                    // Neither final status sets a parameter, so FinalReaction leaves the animator
                    // unchanged.
                    switch (pawnFinalStatus)
                    {
                        case PawnFinalStatus.Win:
                        {
                            break;
                        }
                        case PawnFinalStatus.Lose:
                        {
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }
}
