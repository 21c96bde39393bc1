/*
 * Enums for pawn state: end-of-match outcome, move direction, kind of pose, role on the field and
 * behaviour status; two of them end with a Default member.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnFinalStatus
    {
        Win,
        Lose,
        Default
    }
    public enum PawnMoveDirection
    {
        Left,
        Right,
        Forward,
        Backward
    }
    public enum PawnPosingType
    {
        Happy,
        Sad,
        WarmUp
    }

    public enum PawnRole
    {
        Goalkeeper,
        Forward,
        WallDefender,
        Posing
    }

    public enum PawnStatus
    {
        Idle,
        Ready,
        BallReaction,
        FinalReaction,
        Default
    }
}
