/// <summary>
/// Three movement patterns that Scenes assigns to ModelsMovement objects.
/// </summary>
public enum MoveType
{
    Type1,
    Type2,
    Type3
}
