namespace TigerSwLoadUtils.Update.ReleaseNotes
{
    /// <summary>
    /// Categories of the notes of a release, in the order they are shown.
    /// </summary>
    public enum NoteCategory
    {
        NewFeature,
        Improvement,
        BugFix,
        KnownIssue
    }
}
