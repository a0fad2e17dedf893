/// <summary>
/// Member order is both the sprite-sheet row and the animationFrameCounts index used by Player.
/// </summary>
public enum AnimationPlayer
{
    UpIdle,
    RightIdle,
    DownIdle,
    Up,
    Right,
    Down
}
