/*
 * Reads and writes per-language video rows, keyed by video id plus language code, through a data
 * context owned by each instance. Updates look up the matching row first and return false when
 * none exists. Delete removes one language, or every language when the code is 0, then deletes the
 * parent video when no translation remains.
 */
using System.Linq;
using www.Models;

namespace www.Data.DAO
{
    public class VideoValueDAO
    {
        /// <summary>
        /// Inserts and commits at once; a repeated video id and language pair fails at
        /// SubmitChanges, since the mapping makes both the key.
        /// </summary>
        public void Add(VIDEO_VALUE videoValue)
        {
            _context.VIDEO_VALUEs.InsertOnSubmit(videoValue);
            _context.SubmitChanges();
        }
        /// <summary>
        /// Copies name, tag, link, report and image onto the stored row; like is left as stored and
        /// the key fields serve only for lookup.
        /// </summary>
        public bool Update(VIDEO_VALUE videoValue)
        {
            VIDEO_VALUE entityVideoValue = (from p in _context.VIDEO_VALUEs
                                            where p.languagecode == videoValue.languagecode && p.videoid == videoValue.videoid
                                            select p).FirstOrDefault();
            if (entityVideoValue != null)
            {
                entityVideoValue.name = videoValue.name;
                entityVideoValue.tag = videoValue.tag;
                entityVideoValue.link = videoValue.link;
                entityVideoValue.report = videoValue.report;
                entityVideoValue.image = videoValue.image;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public bool UpdateReport(long id, long languageCode)
        {
            VIDEO_VALUE videoValue = (from c in _context.VIDEO_VALUEs
                                      where c.videoid == id && c.languagecode == languageCode
                                      select c).FirstOrDefault();
            if (videoValue != null)
            {
                // A null count counts as zero, so the first report stores 1; a stored 4 becomes 5.
                videoValue.report = (videoValue.report ?? 0) + 1;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public bool UpdateLike(long id, long languageCode)
        {
            VIDEO_VALUE videoValue = (from c in _context.VIDEO_VALUEs
                                      where c.videoid == id && c.languagecode == languageCode
                                      select c).FirstOrDefault();
            if (videoValue != null)
            {
                // Same null-as-zero rule as reports.
                videoValue.like = (videoValue.like ?? 0) + 1;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public void Delete(long iId, long iLanguageCode)
        {
            var videoCurrent = from p in _context.VIDEO_VALUEs
                               where p.videoid == iId
                               select p;
            // Computed before the language filter below narrows the query: true when the language
            // deleted is the video's only translation or when every language is being deleted.
            // Example: two rows, one language removed, gives false, so the parent stays.
            bool status = videoCurrent.Count() == 1 && videoCurrent.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0;
            // Code 0 skips this filter, so every language row of the video is deleted.
            if (iLanguageCode != 0)
            {
                videoCurrent = from p in videoCurrent
                               where p.languagecode == iLanguageCode
                               select p;
            }
            foreach (var detail in videoCurrent)
            {
                _context.VIDEO_VALUEs.DeleteOnSubmit(detail);
            }
            _context.SubmitChanges();
            // The parent goes only after its language rows are committed.
            if (status) _videoRefDao.Delete(iId);

        }
        /// <summary>
        /// Entities read here are tracked by this instance's own context.
        /// </summary>
        private RelaxDataContext _context = new RelaxDataContext();
        private VideoRefDAO _videoRefDao = new VideoRefDAO();
    }

}
