public enum ButtonShareState
{
    /// <summary>
    /// The members take the values 0, 1 and 2 in order, so inserting a new member shifts any stored
    /// integers.
    /// </summary>
    isClosed = 0
    , isIcon
    , isShareWindows
}
