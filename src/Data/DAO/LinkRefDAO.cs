/*
 * Reads and writes link records through one data context that each instance holds. The query
 * inner-joins every link row with its matching value rows, so a link with two value rows yields
 * two contracts and a link with none is left out. Add, Update and Delete each submit their change
 * at once.
 */
using Core.Contract.DataContract;
using System;
using System.Linq;
using www.Models;

namespace Data.DAO
{
    public class LinkRefDAO
    {
        /// <summary>
        /// Entities loaded by one method stay tracked here for later calls on the same instance.
        /// </summary>
        private readonly RelaxDataContext _context = new RelaxDataContext();

        public IQueryable<RelaxLinkDataContract> GetLinkDataContracts(int numrecord = 0)
        {
            var query = (from l in _context.LINK_REFs
                         join v in _context.LINK_VALUEs on l.id equals v.linkid
                         select new RelaxLinkDataContract
                         {
                             Id = System.Convert.ToInt32(l.id),
                             Name = v.name,
                             Keyword = v.keyword,
                             Decription = v.decription,
                             Link = l.link,
                             Target = l.target,
                             Ord = System.Convert.ToInt32(l.ord),
                             Active = System.Convert.ToInt32(l.active),
                             Languagecode = System.Convert.ToInt32(v.languagecode),
                         });
            // Zero or negative returns every joined row, unordered; for example, 5 returns the
            // five rows with the highest Id.
            if (numrecord > 0)
                query = query.OrderByDescending(p => p.Id).Take(numrecord);

            return query;
        }

        public void Add(LINK_REF link)
        {
            _context.LINK_REFs.InsertOnSubmit(link);
            _context.SubmitChanges();
        }

        public void Update(LINK_REF link)
        {
            // Only the link, target, ord and active fields are copied, and an unknown id changes
            // nothing.
            var p = _context.LINK_REFs.FirstOrDefault(x => x.id == link.id);
            if (p != null)
            {
                p.link = link.link;
                p.target = link.target;
                p.ord = link.ord;
                p.active = link.active;
                _context.SubmitChanges();
            }
        }

        public void Delete(long iId)
        {
            // An id with no matching row is ignored without an error.
            var p = _context.LINK_REFs.FirstOrDefault(x => x.id == iId);
            if (p != null)
            {
                _context.LINK_REFs.DeleteOnSubmit(p);
                _context.SubmitChanges();
            }
        }
    }
}
