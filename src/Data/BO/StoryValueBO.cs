using Data.DAO;
using www.Models;

namespace Data.BO
{
    /// <summary>
    /// Handles per-language story values, including report and like counts.
    /// </summary>
    public class StoryValueBO
    {
        private readonly StoryValueDAO _newRefDao = new StoryValueDAO();
        
        //Add
        public void Add(NEWS_VALUE story)
        {
            _newRefDao.Add(story);
        }

        //Update
        public bool Update(NEWS_VALUE story)
        {
            return _newRefDao.Update(story);
        }

        //Update
        public bool UpdateReport(long id, long languageCode)
        {
            return _newRefDao.UpdateReport(id, languageCode);
        }

        //Update
        public bool UpdateLike(long id, long languageCode)
        {
            return _newRefDao.UpdateLike(id, languageCode);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _newRefDao.Delete(iId, iLanguageCode);
        }
    }
}
