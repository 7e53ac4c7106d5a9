namespace www.Controllers
{
    /// <summary>
    /// News categories the news page lists beside its items (category ids: 9 hot news, 10 technology).
    /// </summary>
    public enum EnumRelaxCategory
    {
        Entertainment = 9,
        Culture = 10
    }
}
