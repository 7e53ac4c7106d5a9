/*
 * Forwards photo value writes for PHOTO_VALUE entities to one PhotoValueDAO held by the instance.
 * Updates return the DAO's bool result.
 */
using www.Data.DAO;
using www.Models;

namespace www.Data.BO
{
    public class PhotoValueBO
    {
        private readonly PhotoValueDAO _photoValueDao = new PhotoValueDAO();
        
        //Add
        public void Add(PHOTO_VALUE photoValue)
        {
            _photoValueDao.Add(photoValue);
        }

        //Update
        public bool Update(PHOTO_VALUE photoValue)
        {
            return _photoValueDao.Update(photoValue);
        }

        //Update
        public bool UpdateReport(long id, long languageCode)
        {
            // UpdateReport and UpdateLike take only the id and the language code; the DAO applies
            // the change.
            return _photoValueDao.UpdateReport(id, languageCode);
        }

        //Update
        public bool UpdateLike(long id, long languageCode)
        {
            return _photoValueDao.UpdateLike(id, languageCode);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            // Delete also needs both the id and the language code.
            _photoValueDao.Delete(iId, iLanguageCode);
        }
    }
}
