/*
 * Reads and writes contact rows through a LINQ to SQL data context created once per instance. The
 * read method returns a deferred query that maps every contact column into a data contract, with
 * mail renamed to Email. Add inserts and submits at once. Update and Delete look the row up by id
 * and submit, returning without change when no row matches.
 */
using Core.Contract.DataContract;
using www.Models;
using System;
using System.Linq;

namespace Data.DAO
{
    public class ContactDAO
    {
        private readonly RelaxDataContext _context;

        public ContactDAO()
        {
            _context = new RelaxDataContext();
        }

        public IQueryable<RelaxContactDataContract> GetContactDataContracts()
        {
            // The query does not run here but when the caller enumerates it, against this
            // instance's context, so the DAO must still be in use at that point.
            return (from c in _context.CONTACTs
                    select new RelaxContactDataContract
                    {
                        Id = Convert.ToInt32(c.id),
                        Name = c.name,
                        Company = c.company,
                        Address = c.address,
                        Tel = c.tel,
                        Email = c.mail,
                        Title = c.title,
                        Detail = c.detail,
                        Decription = c.decription,
                        Date = Convert.ToDateTime(c.date),
                        IsAnswer = Convert.ToInt32(c.isanswer),
                        Type = Convert.ToInt32(c.type),
                        Active = Convert.ToInt32(c.active)
                    });
        }

        public void Add(CONTACT contact)
        {
            _context.CONTACTs.InsertOnSubmit(contact);
            _context.SubmitChanges();
        }

        public void Update(CONTACT contact)
        {
            var _contact = (from c in _context.CONTACTs
                            where c.id == contact.id
                            select c).FirstOrDefault();

            // Every column except id is overwritten, including date and isanswer, so callers must
            // pass a fully filled contact, or unset fields will replace the stored values.
            if (_contact != null)
            {
                _contact.name = contact.name;
                _contact.company = contact.company;
                _contact.address = contact.address;
                _contact.tel = contact.tel;
                _contact.mail = contact.mail;
                _contact.title = contact.title;
                _contact.decription = contact.decription;
                _contact.detail = contact.detail;
                _contact.date = contact.date;
                _contact.isanswer = contact.isanswer;
                _contact.type = contact.type;
                _contact.active = contact.active;

                _context.SubmitChanges();
            }
        }

        public void Delete(long iId)
        {
            var _contact = (from c in _context.CONTACTs
                            where c.id == iId
                            select c).FirstOrDefault();

            // A missing id is not treated as an error, and the call just returns.
            if (_contact == null) return;

            _context.CONTACTs.DeleteOnSubmit(_contact);
            _context.SubmitChanges();
        }
    }
}
