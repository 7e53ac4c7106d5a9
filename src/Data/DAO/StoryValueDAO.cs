/*
 * Reads and writes the per-language rows of a story, keyed by newid and languagecode, through a
 * LINQ to SQL context this class creates for itself. Add, Update and the two counter methods
 * submit their change at once, and Update and the counters return false when no row matches the
 * key. Delete removes one language row, or all of them when given language code 0, and then has
 * the story reference DAO delete the parent record when no row would remain.
 */
using System;
using System.Linq;
using www.Models;

namespace Data.DAO
{
    public class StoryValueDAO
    {
        
        private RelaxDataContext _context = new RelaxDataContext();
        private StoryRefDAO _storyRefDao = new StoryRefDAO();

        public void Add(NEWS_VALUE story)
        {
            _context.NEWS_VALUEs.InsertOnSubmit(story);
            _context.SubmitChanges();
        }

        public Boolean Update(NEWS_VALUE story)
        {
            // Only the text fields below are copied; the stored report and like counts stay as
            // they are.
            var cv = _context.NEWS_VALUEs.FirstOrDefault(c => c.newid == story.newid && c.languagecode == story.languagecode);
            if (cv != null)
            {
                cv.name = story.name;
                cv.tag = story.tag;
                cv.keyword = story.keyword;
                cv.decription = story.decription;
                cv.detail = story.detail;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }

        public Boolean UpdateReport(Int64 id, Int64 languageCode)
        {
            var cv = _context.NEWS_VALUEs.FirstOrDefault(c => c.newid == id && c.languagecode == languageCode);
            if (cv != null)
            {
                // A null count is taken as 0, so the first report sets it to 1.
                cv.report = (cv.report ?? 0) + 1;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }

        public Boolean UpdateLike(Int64 id, Int64 languageCode)
        {
            var cv = _context.NEWS_VALUEs.FirstOrDefault(c => c.newid == id && c.languagecode == languageCode);
            if (cv != null)
            {
                cv.like = (cv.like ?? 0) + 1;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }

        public void Delete(Int64 iId, Int64 iLanguageCode)
        {
            // Worked out before any row is deleted: true when the given language holds the story's
            // only row, or when language 0 removes every row. With rows for languages 1 and 2,
            // Delete(id, 1) gives false, removes only the language 1 row and keeps the reference
            // record.
            var result = _context.NEWS_VALUEs.Where(c => c.newid == iId).Count() == 1 && _context.NEWS_VALUEs.Any(c => c.newid == iId && c.languagecode == iLanguageCode) || iLanguageCode == 0;
            IQueryable<NEWS_VALUE> query = _context.NEWS_VALUEs.Where(c => c.newid == iId);
            if (iLanguageCode != 0)
                query = query.Where(c => c.languagecode == iLanguageCode);
            foreach (NEWS_VALUE item in query)
                _context.NEWS_VALUEs.DeleteOnSubmit(item);
            _context.SubmitChanges();
            // Runs after SubmitChanges, so the value rows are already gone when the reference
            // record is deleted.
            if (result) _storyRefDao.Delete(iId);
        }
    }
}
