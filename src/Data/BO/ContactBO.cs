/*
 * Forwards contact reads and writes to one ContactDAO created with the instance. Reads return
 * contact data contracts, and writes take the CONTACT entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class ContactBO
    {
        private readonly ContactDAO _contactDao = new ContactDAO();
        
        //Get
        public IQueryable<RelaxContactDataContract> GetAllContactDataContracts()
        {
            // The getter's name differs from the DAO method it calls, but the query is returned
            // unchanged.
            return _contactDao.GetContactDataContracts();
        }

        //Add
        public void Add(CONTACT contact)
        {
            _contactDao.Add(contact);
        }

        //Update
        public void Update(CONTACT contact)
        {
            _contactDao.Update(contact);
        }

        //Delete
        public void Delete(long iId)
        {
            // Takes a long id here, unlike the int ids in some sibling classes.
            _contactDao.Delete(iId);
        }
    }
}
