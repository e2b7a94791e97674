namespace VELVERO.Validations
{
    /// <summary>
    /// Adds nothing to the entries it is attached to yet; like CustomBorderlessEntry, the type only
    /// marks them.
    /// </summary>
    public class EntryFocusBehavior : Behavior<Entry>
    {
    }
}
