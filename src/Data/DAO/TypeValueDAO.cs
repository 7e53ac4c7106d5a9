/*
 * Manages the per-language rows of a type, keyed by typeid and languagecode, with its own data
 * context. Add and Update submit at once, and Delete removes one language row, or all rows for
 * language 0, then may remove the parent type reference.
 */
using System;
using System.Linq;
using www.Models;

namespace Data.DAO
{
    public class TypeValueDAO
    {
        private RelaxDataContext _context = new RelaxDataContext();
        private TypeRefDAO _typeRefDao = new TypeRefDAO();
        public void Add(TYPE_VALUE type)
        {
            _context.TYPE_VALUEs.InsertOnSubmit(type);
            _context.SubmitChanges();
        }

        public Boolean Update(TYPE_VALUE type)
        {
            var pv = _context.TYPE_VALUEs.FirstOrDefault(p => p.languagecode == type.languagecode && p.typeid == type.typeid);
            if (pv != null)
            {
                pv.name = type.name;
                pv.tag = type.tag;
                pv.decription = type.decription;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public void Delete(Int64 iId, Int64 iLanguageCode)
        {
            IQueryable<TYPE_VALUE> query = _context.TYPE_VALUEs.Where(p => p.typeid == iId);
            // Taken before the query is narrowed and before anything is deleted, since either step
            // would change what Count sees; true only when this deletion leaves the type with no
            // rows.
            var result = query.Count() == 1 && query.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0;
            if (iLanguageCode != 0)
                query = query.Where(p => p.languagecode == iLanguageCode);
            foreach (TYPE_VALUE item in query)
                _context.TYPE_VALUEs.DeleteOnSubmit(item);
            _context.SubmitChanges();
            // Runs after SubmitChanges, so the value rows are gone before the reference record is
            // deleted.
            if (result) _typeRefDao.Delete(iId);
        }
    }
}
