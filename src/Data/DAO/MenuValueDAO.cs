/*
 * Handles the per-language text rows of a menu, keyed by menu id and language code, through a data
 * context held by the object. Add inserts and commits. Update copies name, tag, keyword and
 * decription onto the stored row for the same id and language, and reports whether such a row was
 * found. Delete drops one language or all of them, then removes the base menu record through
 * MenuRefDAO when nothing remains.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;
using www.Models;

namespace Data.DAO
{ 
    public class MenuValueDAO
    {

        private RelaxDataContext _context = new RelaxDataContext();
        private MenuRefDAO _menuRefDao = new MenuRefDAO();

        // Add new menu
        public void Add(MENU_VALUE menu)
        {
            _context.MENU_VALUEs.InsertOnSubmit(menu);
            _context.SubmitChanges();
        }

        public bool Update(MENU_VALUE menuRef)
        {
            var current = _context.MENU_VALUEs.Where(m => m.menuid == menuRef.menuid && m.languagecode == menuRef.languagecode);
            if (current.Any())
            {
                // Any has already confirmed a match, so this returns the first matching row.
                MENU_VALUE menu = current.FirstOrDefault();
                if (menu != null)
                {
                    menu.name = menuRef.name;
                    menu.tag = menuRef.tag;
                    menu.keyword = menuRef.keyword;
                    menu.decription = menuRef.decription;

                    _context.SubmitChanges();
                    return true;
                }
            } 
            return false;
        }

        // Delete menu value by Id and LanguageCode
        public void Delete(long iId, long iLanguageCode)
        {
            IQueryable<MENU_VALUE> menuValues = _context.MENU_VALUEs.Where(m => m.menuid == iId);
            // Counted over all languages before filtering; a single version in this language or
            // code 0 means the base menu record goes too.
            bool DeleteMenuRefToo = menuValues.Count() == 1 && menuValues.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0;
            // Example: with versions in languages 1 and 2, deleting language 2 counts 2, so only
            // that row goes and the base record stays. Code 0 skips this filter and deletes both.
            if (iLanguageCode != 0)
                menuValues = menuValues.Where(p => p.languagecode == iLanguageCode);

            foreach (MENU_VALUE menu in menuValues)
            {
                _context.MENU_VALUEs.DeleteOnSubmit(menu);
            }
            _context.SubmitChanges();
            // This is called after the value rows are committed, so the base record is removed
            // last.
            if (DeleteMenuRefToo) _menuRefDao.Delete(iId);  
        }
    }
}
