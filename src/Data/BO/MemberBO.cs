/*
 * Forwards member reads and writes to one MemberDAO created with the instance. GetMbDataContracts
 * returns member contracts. The two other getters return login contracts, one filtered by a
 * username and one without a filter.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class MemberBO
    {
        private readonly MemberDAO _memberDao = new MemberDAO();

        //Get
        public IQueryable<RelaxMemberDataContract> GetMbDataContracts()
        {
            return _memberDao.GetMbDataContracts();
        }

        //Get
        public IQueryable<RelaxLoginsDataContract> GetMemberDataContracts(string sUsername)
        {
            // Calls the DAO overload that takes the username string.
            return _memberDao.GetMemberDataContracts(sUsername);
        }

        //Get
        public IQueryable<RelaxLoginsDataContract> GetAllMemberDataContracts()
        {
            // Calls the parameterless DAO overload of the same name as the method above, not a
            // differently named query.
            return _memberDao.GetMemberDataContracts();
        }

        //Add
        public void Add(RelaxMember member)
        {
            _memberDao.Add(member);
        }

        //Update
        public void Update(RelaxMember member)
        {
            _memberDao.Update(member);
        }

        //Delete
        public void Delete(long iId)
        {
            _memberDao.Delete(iId);
        }
    }
}
