namespace Proteus
{
    /// <summary>The user action that made a grid raise its last event.</summary>
    public enum UserInteractiveType { None, Resize }
}
