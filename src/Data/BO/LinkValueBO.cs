/*
 * Forwards add, update and delete calls for LINK_VALUE entities to one DAO held by the instance.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class LinkValueBO
    {
        private readonly LinkValueDAO _linkValueDao = new LinkValueDAO();


        //Add
        public void Add(LINK_VALUE link)
        {
            _linkValueDao.Add(link);
        }

        //Update
        public bool Update(LINK_VALUE link)
        {
            // Returns the DAO's bool result unchanged.
            return _linkValueDao.Update(link);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _linkValueDao.Delete(iId, iLanguageCode);
        }
    }
}
