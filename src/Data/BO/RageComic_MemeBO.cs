/*
 * Forwards image-entry reads and writes to one RageComic_MemeDAO created with the instance. Reads
 * return image data contracts, and writes take the MEME_RAGCOMIC entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class RageComic_MemeBO
    {
        private readonly RageComic_MemeDAO _rageComicMemeDao = new RageComic_MemeDAO();

        //Get
        public IQueryable<RelaxRagcomicMemeDataContract> GetRagcomicMemeDataContracts()
        {
            // The method name differs from the DAO's, but the DAO query is returned as is.
            return _rageComicMemeDao.GetRelaxRagcomicMemeDataContracts();
        }

        //Add
        public void Add(MEME_RAGCOMIC memeRagcomic)
        {
            _rageComicMemeDao.Add(memeRagcomic);
        }

        //Update
        public void Update(MEME_RAGCOMIC memeRagcomic)
        {
            _rageComicMemeDao.Update(memeRagcomic);
        }

        //Delete
        public void Delete(long iId)
        {
            // Takes a long id and passes it on unchanged.
            _rageComicMemeDao.Delete(iId);
        }

    }
}
