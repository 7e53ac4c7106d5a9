namespace www.Controllers
{
    /// <summary>
    /// Photo categories the photo pages list (category ids: 6 comic photos, 7 sexy photos).
    /// </summary>
    public enum CategoryDiaryCode
    {
        RelaxComics = 6,
        RelaxCamera = 7
    }
}
