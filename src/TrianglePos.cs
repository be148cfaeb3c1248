/// <summary>
/// The three directions of Movement.TriangleJump.
/// </summary>
public enum TrianglePos
{
    up,
    left,
    right
}
