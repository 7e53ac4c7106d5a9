/*
 * Forwards link reads and writes to one LinkRefDAO created with the instance. Writes take the
 * LINK_REF entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class LinkRefBO
    {
        private readonly LinkRefDAO _linkDao = new LinkRefDAO();

        //Get
        public IQueryable<RelaxLinkDataContract> GetLinkDataContracts()
        {
            // Always passes 0 as the DAO argument, so callers cannot choose another value through
            // this class.
            return _linkDao.GetLinkDataContracts(0);
        }

        //Add
        public void Add(LINK_REF link)
        {
            _linkDao.Add(link);
        }

        //Update
        public void Update(LINK_REF link)
        {
            _linkDao.Update(link);
        }

        //Delete
        public void Delete(int iId)
        {
            _linkDao.Delete(iId);
        }
    }
}
