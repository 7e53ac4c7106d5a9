/*
 * Forwards add, update and delete calls for MENU_VALUE entities to one DAO held by the instance.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class MenuValueBO
    {
        private readonly MenuValueDAO _menuValueDao = new MenuValueDAO();

        //Add
        public void Add(MENU_VALUE menu)
        {
            _menuValueDao.Add(menu);
        }

        //Update
        public bool Update(MENU_VALUE menu)
        {
            // Returns the DAO's bool result unchanged.
            return _menuValueDao.Update(menu);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _menuValueDao.Delete(iId, iLanguageCode);
        }
    }
}
