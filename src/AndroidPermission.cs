/// <summary>
/// Android permissions, named as Android's constants.
/// </summary>
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}
