/*
 * Forwards story value writes for NEWS_VALUE entities to one StoryValueDAO held by the instance.
 * Updates return the DAO's bool result.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class StoryValueBO
    {
        private readonly StoryValueDAO _storyValueDao = new StoryValueDAO();
        
        //Add
        public void Add(NEWS_VALUE story)
        {
            _storyValueDao.Add(story);
        }

        //Update
        public bool Update(NEWS_VALUE story)
        {
            return _storyValueDao.Update(story);
        }

        //Update
        public bool UpdateReport(long id, long languageCode)
        {
            // UpdateReport and UpdateLike take only the id and the language code; the DAO performs
            // the change itself.
            return _storyValueDao.UpdateReport(id, languageCode);
        }

        //Update
        public bool UpdateLike(long id, long languageCode)
        {
            return _storyValueDao.UpdateLike(id, languageCode);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            // Delete also needs both keys.
            _storyValueDao.Delete(iId, iLanguageCode);
        }
    }
}
