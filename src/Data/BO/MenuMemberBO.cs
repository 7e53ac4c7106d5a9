/*
 * Passes menu-member reads, inserts, updates and deletes straight to a MenuMemberDAO that each
 * instance creates for itself, adding no validation or logic of its own.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;

using www.Models;

namespace Data.BO
{
    public class MenuMemberBO
    {
        private readonly MenuMemberDAO _menuMemberDao = new MenuMemberDAO();
       public IQueryable<RelaxMenuMemberDataContract> GetMenuMemberDataContracts()
        {
            // Returns the DAO's query unchanged, so callers can compose further operators on it.
            return _menuMemberDao.GetModulDataContracts();
        }

        public void Add(RelaxMenu_ManagerMember menuManagerMember)
        {
            _menuMemberDao.Add(menuManagerMember);
        }
        public void Update(RelaxMenu_ManagerMember menuManagerMember)
        {
            _menuMemberDao.Update(menuManagerMember);
        }
        public void Delete(long iId)
        {
            _menuMemberDao.Delete(iId);
        }
    }
}
