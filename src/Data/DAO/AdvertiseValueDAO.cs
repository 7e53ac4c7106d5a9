/*
 * Stores and edits the per-language value rows of an advertise through a LINQ to SQL context that
 * each instance owns, where a row is identified by advertise id plus language code. Delete removes
 * one translation or all of them, and clears the advertise's reference record through the
 * reference DAO once no translation is left.
 */
using Core.Contract.DataContract;
using System;
using System.Linq;
using www.Models;

namespace Data.DAO
{
    public class AdvertiseValueDAO 
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();
        AdvertiseRefDAO _advertiseRefDao = new AdvertiseRefDAO();

        public void Add(ADVERTISE_VALUE advertise)
        {
            _context.ADVERTISE_VALUEs.InsertOnSubmit(advertise);
            _context.SubmitChanges();
        }

        public bool Update(ADVERTISE_VALUE advertise)
        {
            // Matching on both id and language code edits exactly one translation, and the key
            // fields themselves are never overwritten.
            var data = _context.ADVERTISE_VALUEs.FirstOrDefault(a => a.advertiseid == advertise.advertiseid && a.languagecode == advertise.languagecode);
            if (data != null)
            {
                data.name = advertise.name;
                data.decription = advertise.decription;
                data.image = advertise.image;
                data.link = advertise.link;
                data.target = advertise.target;
                data.Price = advertise.Price;
                data.FromDate = advertise.FromDate;
                data.ToDate = advertise.ToDate;
                data.active = advertise.active;
                _context.SubmitChanges();
                return true;
            }
            return false;
        }
        public void Delete(long iId, long iLanguageCode)
        {
            var lst = _context.ADVERTISE_VALUEs.Where(a => a.advertiseid == iId);
            // && binds tighter than ||, so a reset happens when the language code is 0, or when
            // the id has exactly one row and it is in that language; for example, with rows in
            // languages 1 and 2, Delete(id, 1) counts 2, so only the language-1 row goes and the
            // reference stays.
            var IsReset = (lst.Count() == 1 && lst.Any(p => p.languagecode == iLanguageCode) || iLanguageCode == 0);
            if (iLanguageCode != 0)
                lst = lst.Where(p => p.languagecode == iLanguageCode);
            foreach (var item in lst)
            {
                _context.ADVERTISE_VALUEs.DeleteOnSubmit(item);
            }
            _context.SubmitChanges();
            if (IsReset) _advertiseRefDao.Delete(iId);
        }
    }
}
