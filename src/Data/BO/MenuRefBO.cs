/*
 * Forwards menu reads and writes unchanged to a MenuRefDAO that each instance creates for itself;
 * Delete takes an int key.
 */
using Core.Contract.DataContract;
using Data.DAO;
using System.Linq;
using Core;
using Data;
using www.Models;



namespace Data.BO
{
    public class MenuRefBO
    {
        private readonly MenuRefDAO _menuDao = new MenuRefDAO();
        public IQueryable<RelaxMenuDataContract> GetAllMenuDataContracts()
        {
            return _menuDao.GetAllMenu();
        }

        /// <summary>
        /// Yields a sequence of menu data contracts rather than one id; its content is set by
        /// MenuRefDAO.GetMenuId.
        /// </summary>
        public IQueryable<RelaxMenuDataContract> GetMenuId()
        {
            return _menuDao.GetMenuId();
        }

        public void Add(MENU_REF menu)
        {
            _menuDao.Add(menu);
        }
        public void Update(MENU_REF menu)
        {
            _menuDao.Update(menu);
        }
        public void Delete(int iId)
        {
            _menuDao.Delete(iId);
        }
    }

}
