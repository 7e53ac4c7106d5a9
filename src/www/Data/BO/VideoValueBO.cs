/*
 * Relays video-value writes to a VideoValueDAO it creates, addressing rows in UpdateReport,
 * UpdateLike and Delete by an id plus a language code.
 */
using Core.Contract.DataContract;
using Data.DAO;
using Core;
using Data;
using www.Models;

namespace www.Data.BO
{
    public class VideoValueBO
    {
        private readonly www.Data.DAO.VideoValueDAO _videoValueDao = new www.Data.DAO.VideoValueDAO();

        public void Add(VIDEO_VALUE videoValue)
        {
            _videoValueDao.Add(videoValue);
        }
        /// <summary>
        /// Update, UpdateReport and UpdateLike hand back the DAO's bool unchanged; what true or
        /// false means is set in VideoValueDAO.
        /// </summary>
        public bool Update(VIDEO_VALUE videoValue)
        {
            return _videoValueDao.Update(videoValue);
        }
        public bool UpdateReport(long id, long languageCode)
        {
            return _videoValueDao.UpdateReport(id, languageCode);
        }

        public bool UpdateLike(long id, long languageCode)
        {
            return _videoValueDao.UpdateLike(id, languageCode);
        }

        public void Delete(long iId, long iLanguageCode)
        {
            _videoValueDao.Delete(iId, iLanguageCode);
        }
    }
}
