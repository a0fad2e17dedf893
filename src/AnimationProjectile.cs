/// <summary>
/// Projectile animation states; IdleDown is the only one defined.
/// </summary>
public enum AnimationProjectile
{
    IdleDown
}
