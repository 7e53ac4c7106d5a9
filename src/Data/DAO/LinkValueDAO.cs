/*
 * Stores, edits and removes the per-language text rows of a link, each keyed by link id and
 * language code, through a data context that the object creates and keeps for its lifetime. Add
 * and Update commit at once. Delete removes one language, or every language when the code is 0,
 * and then passes the id to LinkRefDAO when the whole entry is being removed.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;
using www.Models;

namespace Data.DAO
{
    public class LinkValueDAO
    {
        /// <summary>
        /// All queries and submits in this class go through this one context, so the row loaded in
        /// Update stays tracked until SubmitChanges writes it.
        /// </summary>
        private readonly RelaxDataContext _context = new RelaxDataContext();
        private LinkRefDAO _linkRefDao = new LinkRefDAO();

        // Add new link
        public void Add(LINK_VALUE link)
        {
            _context.LINK_VALUEs.InsertOnSubmit(link);
            _context.SubmitChanges();
        }

        // Update link data
        public bool Update(LINK_VALUE link)
        {
            // Only name, keyword and decription are copied over; when no row has this linkid and
            // languagecode pair, nothing is inserted and false is returned.
            LINK_VALUE currentValue = _context.LINK_VALUEs.FirstOrDefault(p => p.linkid == link.linkid && p.languagecode == link.languagecode);
            if (currentValue != null)
            {
                currentValue.name = link.name;
                currentValue.keyword = link.keyword;
                currentValue.decription = link.decription;
                _context.SubmitChanges();
                return true;
            }
            else return false;
        }

        // Delete link value by Id and LanguageCode
        public void Delete(long iId, long iLanguageCode)
        {
            IQueryable<LINK_VALUE> linkValues = _context.LINK_VALUEs.Where(p => p.linkid == iId);
            // Counted before narrowing to one language, so 1 in this language means this is the
            // entry's only version; code 0 removes every version.
            bool DeleteLinkRefToo = linkValues.Count() == 1 && linkValues.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0;
            if (iLanguageCode != 0)
                linkValues = linkValues.Where(p => p.languagecode == iLanguageCode);
            foreach (LINK_VALUE link in linkValues)
            {
                _context.LINK_VALUEs.DeleteOnSubmit(link);
            }
            _context.SubmitChanges();
            // This runs only after SubmitChanges, so the value rows are already deleted before the
            // base record is removed.
            if (DeleteLinkRefToo) _linkRefDao.Delete(iId);
        }

    }
}
