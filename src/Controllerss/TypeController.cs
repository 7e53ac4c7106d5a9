/*
 * Declares a public class in this namespace that has no members.
 */
namespace Controllerss
{
    public class TypeController
    {
    }
}
