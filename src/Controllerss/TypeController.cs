namespace Controllerss
{
    /// <summary>
    /// Holds no members; it is an empty class in a namespace spelled Controllerss.
    /// </summary>
    public class TypeController
    {
    }
}
