/*
 * Positions and animates a kicking pawn around the ball. Initialize caches the transform,
 * optionally randomizes the look and grounds the pawn at y = 0, then runs role setup. For a
 * forward, that setup subscribes to static match and swipe events, initializes the spline walker
 * and places the pawn. Each shoot state moves the pawn to a fixed offset from the ball, orbits it
 * by an angle tied to its x position and turns it back toward the ball. A shot then fires the kick
 * trigger and starts the spline walk after a delay, and OnDestroy unsubscribes the forward's
 * events.
 */
using Assets.Content.Scripts.Core.Pawn.Appearance;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn
{
    public class PawnController : MonoBehaviour
    {
        [SerializeField] private PawnRole _soccerPlayerType;
        [SerializeField] private Animator _animator;
        [SerializeField] private PawnAppearance _pawnAppearance;
        [SerializeField] private SplineWalker _splineWalker;
        [Space]
        [SerializeField] private bool _useRandomSkins;

        [Header("Delays")]
        [SerializeField] private float _aiKickAnimationDelay = 1.75f;
        [SerializeField] private float _userKickAnimationDelay = 1f;

        [Header("Shoot Position Options")]
        [SerializeField] private float _xShootPositionDelta = -1.1f;
        [SerializeField] private float _zShootPositionDelta = -4.432f;
        
        [Header("Shoot Rotation Options")]
        [SerializeField] private float _shootRotationFactor = 3;
        [SerializeField] private float _defaultShootRotationEndDelta = 0.04f;
        [SerializeField] private float _defaultShootRotationStartDelta = 10;
        [SerializeField] private int _textureMaxIndex = 6;

        /// <summary>
        /// Cached in InitializeComponents; ResetPawnTransform and every shoot step read it, so
        /// Initialize must run before any of them.
        /// </summary>
        private Transform _transform;

        private const string KickStateTrigger = "KickStateMachine";
        public void Initialize()
        {
            InitializeComponents();

            if (_useRandomSkins)
            {
                SetRandomAppearance();
            }
            ResetPawnTransform();

            InitializePawn();
        }
        public void UpdateShootPosition()
        {
            ApplyUserShootState();
        }
        public void DoShoot()
        {     
            // Unlike DoUserShoot, this does not check that the pawn is active.
            RunAfter.runAfter(gameObject, PlayShootAnimation, _userKickAnimationDelay);
        }
        public void DoShoot(float preShotDelay)
        {
            // preShotDelay replaces _aiKickAnimationDelay as the wait before the kick.
            ApplyAIShootState(preShotDelay);
        }
        public void SetTextures(int teamId)
        {
            _pawnAppearance.SetUniform(teamId);
        }
        public void SetRandomAppearance()
        {       
            _pawnAppearance.GenerateAppearance();
        }
        private void SetForwardPawn()
        {
            SignForwardEvents();
            _splineWalker.Initialize();
            // Places the forward at its shot spot right away, before any turn event arrives.
            ApplyUserShootState();
        }
        private void SetWallDefenderPawn()
        {
        }
        private void SetGoalkeeperPawn()
        {
        }
        private void SetPosingPawn()
        {
        }
        private void SignForwardEvents()
        {
            // The events are static, so they outlive this object; DisablePawn removes the same
            // handlers on destroy so a destroyed pawn is no longer called.
            MatchLogic.OnAITurn += ApplyAIShootState;
            MatchLogic.OnUserTurn += ApplyUserShootState;
            StrikeController.OnSwipeFinished += DoUserShoot;
        }
        private void UnSignForwardEvents()
        {
            MatchLogic.OnAITurn -= ApplyAIShootState;
            MatchLogic.OnUserTurn -= ApplyUserShootState;
            StrikeController.OnSwipeFinished -= DoUserShoot;
        }
        private void InitializeComponents()
        {
            InitializeAnimator();
            InitializeTransform();
        }
        private void InitializeAnimator()
        {
            // Only warns when no Animator is assigned; nothing is looked up in its place.
            if (_animator) return;
            Debug.LogWarning("Animator is not set!");
        }
        private void InitializeTransform()
        {
            _transform = transform;
        }
        private void InitializePawn()
        {
            // WallDefender and Goalkeeper setups are empty, so only forwards get events and shot
            // placement.
            switch (_soccerPlayerType)
            {
                case PawnRole.Forward:
                    {
                        SetForwardPawn();
                        break;
                    }
                case PawnRole.WallDefender:
                    {
                        SetWallDefenderPawn();
                        break;
                    }
                case PawnRole.Goalkeeper:
                    {
                        SetGoalkeeperPawn();
                        break;
                    }
            }
        }
        private void DisablePawn()
        {
            switch (_soccerPlayerType)
            {
                case PawnRole.Forward:
                    {
                        UnSignForwardEvents();
                        break;
                    }
                case PawnRole.WallDefender:
                    {
                        break;
                    }
                case PawnRole.Goalkeeper:
                    {
                        break;
                    }
            }
        }
        private void ApplyAIShootState(float preShootDelay)
        {
            // AI turns reuse the user placement, then schedule the kick.
            ApplyUserShootState();
            DoAIShoot(preShootDelay); 
        }
        private void ApplyAIShootState()
        {   
            ApplyUserShootState();
            DoAIShoot();
        }
        private void ApplyUserShootState()
        {
            // Position first, then rotation: the orbit angle in SetShootRotation depends on the x
            // set by SetShootPosition.
            ResetShootTransform();
            SetShootRotation();
        }
        private void SetKickerActiveState(bool activeState)
        {
            gameObject.SetActive(activeState);
        }
        private void DoUserShoot()
        {
            // Every subscribed forward receives the static event, so an inactive one ignores it.
            if (!gameObject.activeSelf) return;
            RunAfter.runAfter(gameObject, PlayShootAnimation, _userKickAnimationDelay);
        }
        private void DoAIShoot()
        {
            if (!gameObject.activeSelf) return;
            RunAfter.runAfter(gameObject, PlayShootAnimation, _aiKickAnimationDelay);
        }
        private void DoAIShoot(float preShootDelay)
        {
            if (!gameObject.activeSelf) return;
            RunAfter.runAfter(gameObject, PlayShootAnimation, preShootDelay);
        }
        private void ResetShootTransform()
        {
            SetShootPosition();
            ResetShootRotation();
        }
        private void SetShootPosition()
        {
            var ballPosition = Ball.BallTransform.position;
            // Pawn and spline parents get the same spot: ball x plus _xShootPositionDelta and ball
            // z plus _zShootPositionDelta, keeping the pawn's height. With the defaults and the
            // ball at (2, 0, 10), that is x 0.9 and z 5.568.
            _splineWalker.SetSplineParentsPosition(new Vector3(ballPosition.x + _xShootPositionDelta, _transform.position.y, ballPosition.z + _zShootPositionDelta));
            _transform.position = new Vector3(ballPosition.x + _xShootPositionDelta, _transform.position.y, ballPosition.z + _zShootPositionDelta);
        }
        private void SetShootRotation()
        {
            // The orbit angle in degrees is -factor times the pawn's x plus the start delta; at x
            // 0.9 with the defaults that is -3 × 0.9 + 10 = 7.3. Orbiting keeps the distance to
            // the ball but leaves the facing off, so ResetShootRotation turns the pawn back.
            _transform.RotateAround(Ball.BallTransform.position, Vector3.up, -_shootRotationFactor * _transform.position.x + _defaultShootRotationStartDelta);
            // Only here does the spline take the orbited position; ResetShootRotation below copies
            // rotation alone.
            _splineWalker.Spline.transform.rotation = _transform.rotation;
            _splineWalker.Spline.transform.position = _transform.position;
            ResetShootRotation();
        }
        private void ResetShootRotation()
        {
            _transform.LookAt(Ball.BallTransform);
            _splineWalker.Spline.transform.LookAt(Ball.BallTransform);

            // Subtracts _defaultShootRotationEndDelta (0.04 by default) straight from the
            // quaternion's y component, offsetting the pawn slightly from an exact facing; the
            // spline copies the result.
            _transform.rotation = new Quaternion(_transform.rotation.x, _transform.rotation.y - _defaultShootRotationEndDelta, _transform.rotation.z, _transform.rotation.w);
            _splineWalker.Spline.transform.rotation = _transform.rotation;
        }
        private void PlayShootAnimation()
        {
            _animator.SetTrigger(KickStateTrigger);
            // The kick animation and the spline walk start in the same frame.
            _splineWalker.StartWalking();
        }
        private void ResetPawnTransform()
        {
            // Only y is changed; x and z stay where the pawn was placed.
            _transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);
        }
        private void OnDestroy()
        {
            DisablePawn();
        }
    }
}
