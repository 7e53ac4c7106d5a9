/*
 * Forwards photo reads and writes to one PhotoRefDAO created with the instance. Two getters return
 * photo contracts from separately named DAO queries. Writes take the PHOTO_REF entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Core.Contract.DataContract;
using www.Data.DAO;
using www.Models;

namespace www.Data.BO
{
    public class PhotoReBO
    {
        private readonly PhotoRefDAO _photoRefDao = new PhotoRefDAO();
        
        //Get
        public IQueryable<RelaxPhotoDataContract> GetPhotoDataContracts()
        {
            return _photoRefDao.GetPhotoDataContracts();
        }

        //Get
        public IQueryable<RelaxPhotoDataContract> GetPhotoDataContract()
        {
            // Not an overload of the getter above; it calls the DAO's singular-named query.
            return _photoRefDao.GetPhotoDataContract();
        }

        //Add
        public void Add(PHOTO_REF photoRef)
        {
            _photoRefDao.Add(photoRef);
        }

        //Update
        public void Update(PHOTO_REF photoRef)
        {
            _photoRefDao.Update(photoRef);
        }

        //Update
        public void UpdateView(long id)
        {
            // Takes only the id; the DAO performs the view update itself.
            _photoRefDao.UpdateView(id);
        }



        //Delete
        public void Delete(int iId)
        {
            // Takes an int id and passes it on unchanged.
            _photoRefDao.Delete(iId);
        }
    }
}
