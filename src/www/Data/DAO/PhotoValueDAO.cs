/*
 * Stores the per-language rows of a photo, keyed by photoid and languagecode, through a LINQ to
 * SQL context owned by this class. Add, Update and the report and like counters each submit at
 * once, and Update and the counters return false when no row matches. Delete removes the row for
 * one language, or every row for language code 0, and has the photo reference DAO delete the
 * parent record once no row would remain.
 */
using System;
using System.Linq;
using www.Models;
using www.Data.DAO;

namespace www.Data.DAO
{
    public class PhotoValueDAO
    {

        private RelaxDataContext _context = new RelaxDataContext();
        private PhotoRefDAO _photoRefDao = new PhotoRefDAO();

        public void Add(PHOTO_VALUE photoValue)
        {
            _context.PHOTO_VALUEs.InsertOnSubmit(photoValue);
            _context.SubmitChanges();
        }

        public Boolean Update(PHOTO_VALUE photoValue)
        {
            // Name, tag, image and detail are copied onto the stored row; other columns keep their
            // stored values.
            var cv = _context.PHOTO_VALUEs.FirstOrDefault(p => p.languagecode == photoValue.languagecode && p.photoid == photoValue.photoid);
            if (cv != null)
            {
                cv.name = photoValue.name;
                cv.tag = photoValue.tag;
                cv.image = photoValue.image;
                cv.detail = photoValue.detail;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }

        public Boolean UpdateReport(Int64 id, Int64 languageCode)
        {
            var cv = _context.PHOTO_VALUEs.FirstOrDefault(c => c.photoid == id && c.languagecode == languageCode);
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
            var cv = _context.PHOTO_VALUEs.FirstOrDefault(c => c.photoid == id && c.languagecode == languageCode);
            if (cv != null)
            {
                cv.like = cv.like + 1;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }

        public void Delete(Int64 iId, Int64 iLanguageCode)
        {
            IQueryable<PHOTO_VALUE> query = _context.PHOTO_VALUEs.Where(p => p.photoid == iId);
            // Must be taken before deletion. With only a language 1 row, Delete(id, 2) gives false
            // and deletes nothing, while Delete(id, 1) gives true and also removes the reference.
            var result = query.Count() == 1 && query.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0;
            if (iLanguageCode != 0)
                query = query.Where(p => p.languagecode == iLanguageCode);
            foreach (PHOTO_VALUE item in query)
                _context.PHOTO_VALUEs.DeleteOnSubmit(item);
            _context.SubmitChanges();
            if (result) _photoRefDao.Delete(iId);
        }
    }
}
