/*
 * Relays staff queries and changes to a StaffDAO owned by each instance; staff are written as
 * RelaxManagerMember entities and read back as RelaxStaffDataContract projections.
 */
using System.Linq;
using Core;
using Core.Contract.DataContract;
using Data.DAO;

using www.Models;

namespace Data.BO
{
    public class StaffBO
    {
        private readonly StaffDAO _staffDao = new StaffDAO();
        public IQueryable<RelaxStaffDataContract> GetStaffDataContracts()
        {
            return _staffDao.GetStaffDataContracts();
        }

        /// <summary>
        /// Differs from GetStaffDataContracts only in which DAO query it calls; both return
        /// sequences.
        /// </summary>
        public IQueryable<RelaxStaffDataContract> GetStaffDataContract()
        {
            return _staffDao.GetStaffDataContract();
        }
        public void Add(RelaxManagerMember staff)
        {
            _staffDao.Add(staff);
        }
        public void Update(RelaxManagerMember staff)
        {
            _staffDao.Update(staff);
        }
        public void Delete(long iId)
        {
            _staffDao.Delete(iId);
        }
    }
}
