/*
 * Keeps the per-language name, tag, keyword and description rows of a category, each found by
 * category id plus language code. Add and Update write through this instance's own context, while
 * Delete removes one language, or every language when the code is 0, and then calls the category
 * reference DAO's Delete for the id when no translation would remain.
 */
using System.Linq;
using www.Models;
namespace Data.DAO
{
    public class CategoryValueDAO 
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();
        private readonly CategoryRefDAO _categoryRefDao = new CategoryRefDAO();

        public void Add(CATEGORY_VALUE category)
        {
            _context.CATEGORY_VALUEs.InsertOnSubmit(category);
            _context.SubmitChanges();
        }

        public bool Update(CATEGORY_VALUE category)
        {
            // Returns false instead of inserting when the translation does not exist yet, so
            // callers must use Add for new languages.
            var data = _context.CATEGORY_VALUEs.FirstOrDefault(c => c.categoryid == category.categoryid && c.languagecode == category.languagecode);
            if (data != null)
            {
                data.name = category.name;
                data.tag = category.tag;
                data.keyword = category.keyword;
                data.decription = category.decription;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public void Delete(long iId, long iLanguageCode)
        {
            var lst = _context.CATEGORY_VALUEs.Where(c => c.categoryid == iId);
            // Counted before the language filter is applied, so a count of 1 in the requested
            // language means that row is the only translation left.
            var IsReset = (lst.Count() == 1 && lst.Any(p => p.languagecode == iLanguageCode) || iLanguageCode==0);
            if(iLanguageCode != 0)
                lst = lst.Where(p => p.languagecode == iLanguageCode);
            foreach (var item in lst)
            {
                _context.CATEGORY_VALUEs.DeleteOnSubmit(item);
            }
            _context.SubmitChanges();
            // The reference delete runs only after the value rows have been submitted, so those
            // rows are removed first.
            if(IsReset) _categoryRefDao.Delete(iId);
        }
    }
}
