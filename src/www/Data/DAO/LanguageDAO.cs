/*
 * Exposes languages as data contracts by joining each language reference row to its value rows on
 * the language code.
 */
using System;
using System.Linq;
using www.Core.Contract.DataContract;
using www.Models;
namespace www.Data.DAO
{
    public class LanguageDAO 
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();

        public string NextId()
        {
            return null;
        }

        public IQueryable<RelaxLanguageDataContract> GetLanguageDataContracts()
        {
            // As an inner join, this leaves out a language that has no value row and lists one
            // with several value rows once per row.
            var lst = _context.LANGUAGE_REFs.Join(_context.LANGUAGE_VALUEs, c => c.id, v => v.languagecode,
                         (c, v) => new RelaxLanguageDataContract
                         {
                             Id = Convert.ToInt32(c.id),
                             Name = v.name,
                             ShortName = v.short_name,
                             Image = c.image,
                             Active = Convert.ToInt32(c.active),
                             IsDefault = Convert.ToInt32(c.isdefault),
                             Type = Convert.ToInt32(v.type)
                         });
            // Callers get null instead of an empty query when nothing joins, so they must check
            // for null before enumerating.
            return lst.Any() ? lst : null;
        }
    }
}
