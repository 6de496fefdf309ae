/// <summary>
/// Obstacle kinds; Scene builds two obstacles of each kind.
/// </summary>
public enum ObstacleType
{
    ZIG_ZAG,
    JUMPING,
    RANDOM_ROTATION
}
