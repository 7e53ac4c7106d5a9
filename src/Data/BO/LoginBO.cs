/*
 * Forwards login reads and writes to one LoginDAO created with the instance, without checks of its
 * own. Two getters return login contracts from different DAO queries. Several update methods each
 * map to one DAO call.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class LoginBO
    {
        private readonly LoginDAO _loginDao = new LoginDAO();

        //Get
        public IQueryable<RelaxLoginsDataContract> GetAllUser()
        {
            // GetAllUser and GetAllClientUser call separate DAO queries, so their results can
            // differ.
            return _loginDao.GetAllUser();
        }

        //Get
        public IQueryable<RelaxLoginsDataContract> GetAllClientUser()
        {
            return _loginDao.GetAllClientUser();
        }

        //Add
        public void Add(RelaxLogin login)
        {
            _loginDao.Add(login);
        }

        //Update
        public void Update(RelaxLogin login)
        {
            _loginDao.Update(login);
        }

        //Update
        public void UpdateDisplayName(RelaxLogin login)
        {
            // UpdateDisplayName takes the whole entity, and the DAO decides which fields it
            // writes.
            _loginDao.UpdateDisplayName(login);
        }

        //Update
        public void UpdateCountDelete(long id)
        {
            // The three counter updates take only the id; the DAO performs the change itself.
            _loginDao.UpdateCountDelete(id);
        }

        //Update
        public void UpdateCountPost(long id)
        {
            _loginDao.UpdateCountPost(id);
        }

        //Update
        public void UpdateCountBrower(long id)
        {
            _loginDao.UpdateCountBrower(id);
        }

        //Delete
        public void Delete(long iId)
        {
            _loginDao.Delete(iId);
        }
    }
}
