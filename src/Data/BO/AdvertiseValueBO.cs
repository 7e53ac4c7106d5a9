/*
 * Forwards add, update and delete calls for ADVERTISE_VALUE entities to one DAO created with the
 * instance.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class AdvertiseValueBO
    {
        private readonly AdvertiseValueDAO _advertiseValueDao = new AdvertiseValueDAO();


        //Add
        public void Add(ADVERTISE_VALUE advertise)
        {
            _advertiseValueDao.Add(advertise);
        }

        //Update
        public bool Update(ADVERTISE_VALUE advertise)
        {
            // Returns the DAO's bool result unchanged.
            return _advertiseValueDao.Update(advertise);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            // Passes both the id and the language code through.
            _advertiseValueDao.Delete(iId, iLanguageCode);
        }
    }
}
