namespace www.Core.Entity.Data
{
    /// <summary>State of a post's Active column: 1 shown, 2 waiting for approval (visitors' posts).</summary>
    public enum ActiveType
    {
        Actived = 1,
        NoAction = 2
    }
}
