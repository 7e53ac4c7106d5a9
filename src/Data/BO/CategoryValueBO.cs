using Data.DAO;
using www.Models;

namespace Data.BO
{
    /// <summary>
    /// Handles per-language category values, keyed by id plus language code.
    /// </summary>
    public class CategoryValueBO
    {
        private readonly CategoryValueDAO _category = new CategoryValueDAO();

        //Add
        public void Add(CATEGORY_VALUE category)
        {
            _category.Add(category);
        }

        //Update
        public bool Update(CATEGORY_VALUE category)
        {
            return _category.Update(category);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _category.Delete(iId, iLanguageCode);
        }
    }
}
