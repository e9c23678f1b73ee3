/// <summary>
/// Where a notification shows and how large.
/// </summary>
public enum UINotificationParameters
{
    TopSmall
}
