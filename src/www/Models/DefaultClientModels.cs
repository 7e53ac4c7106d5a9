/*
 * Empty Entity Framework context subclass with no sets or configuration.
 */
using System.Data.Entity;

namespace www.Models
{
    public class DefaultClientModels : DbContext
    {
    }
}
