/// <summary>
/// The sound effects the cat plays; SoundManager holds one clip per item, in this order.
/// </summary>
public enum SoundItem
{
    JumpClip,
    ScoreClip,
    SpeedUpClip,
    BiggerClip,
    GravityUpClip,
    JumpBoardClip,
    EagleClip,
    CupClip,
    UFOClip,
}
