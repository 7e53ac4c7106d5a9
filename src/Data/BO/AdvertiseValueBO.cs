using Data.DAO;
using www.Models;

namespace Data.BO
{
    /// <summary>
    /// Handles per-language advert values, keyed by id plus language code.
    /// </summary>
    public class AdvertiseValueBO
    {
        private readonly AdvertiseValueDAO DAO = new AdvertiseValueDAO();


        //Add
        public void Add(ADVERTISE_VALUE advertise)
        {
            DAO.Add(advertise);
        }

        //Update
        public bool Update(ADVERTISE_VALUE advertise)
        {
            return DAO.Update(advertise);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            DAO.Delete(iId, iLanguageCode);
        }
    }
}
