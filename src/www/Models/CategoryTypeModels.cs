/*
 * Entity Framework context class declaring no entity sets.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace www.Models
{
    public class CategoryTypeModels : DbContext
    {
    }

}
