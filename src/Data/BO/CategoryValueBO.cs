/*
 * Forwards add, update and delete calls for CATEGORY_VALUE entities to one DAO held by the
 * instance.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class CategoryValueBO
    {
        private readonly CategoryValueDAO _categoryValueDao = new CategoryValueDAO();

        //Add
        public void Add(CATEGORY_VALUE category)
        {
            _categoryValueDao.Add(category);
        }

        //Update
        public bool Update(CATEGORY_VALUE category)
        {
            // Returns the DAO's bool result as is.
            return _categoryValueDao.Update(category);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            // Delete needs both the id and the language code.
            _categoryValueDao.Delete(iId, iLanguageCode);
        }
    }
}
